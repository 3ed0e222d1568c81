/*
 * View model of UcBlockSetting, shown within the base settings screen: the number of blocks and of teams per
 * block for pattern 1 and, when BaseInfo.Ptn2UseFlag is Use, pattern 2 (BlockSetting rows, which GameInit
 * reads), and which setsu each pattern uses (SetsuInfo use flags, which the confirm button and the game start
 * read). The BlockSetting checks (1-26 blocks, 3-15 teams; without a licence at most 2 blocks and 5 teams)
 * decide BaseInfo.IsBlockSettingError, which the confirm button reads; a setting with errors is not saved.
 */
using LMAppModels.Methods;
using LMAppModels.Models;
using log4net;
using Prism.Commands;
using Prism.Mvvm;
using Unity;

namespace LMAppUcBaseSetting.ViewModels
{
    public class UcBlockSettingViewModel : BindableBase, IDisposable
    {
        [Dependency]
        public IBaseInfo? BaseInfo { get; set; }
        [Dependency]
        public ILog? Log { get; set; }
        [Dependency]
        public IBlockSettingMethod? BlockSettingMethod { get; set; }
        [Dependency]
        public ISetsuInfoMethod? SetsuInfoMethod { get; set; }
        /// <summary>The pairings per team count: how many setsu a pattern's team count has.</summary>
        [Dependency]
        public VsMatchInfo? VsMatchInfo { get; set; }

        [InjectionMethod]
        public void Initialize()
        {
            var settings = BlockSettingMethod!.GetBlockSettings();
            BlockSettingPtn1 = settings.First(x => x.Ptn == 1);
            BlockSettingPtn2 = settings.First(x => x.Ptn == 2);
            SetPtn2();
            SetSetsuInfos();
            BaseInfo!.PropertyChanged += BaseInfoChange;
        }

        /// <summary>パターン１のブロック設定</summary>
        public IBlockSetting? BlockSettingPtn1 { get; private set; }
        /// <summary>パターン２のブロック設定</summary>
        public IBlockSetting? BlockSettingPtn2 { get; private set; }

        private bool ptn2Enabled;
        /// <summary>パターン２を使用するか（BaseInfo.Ptn2UseFlag）</summary>
        public bool Ptn2Enabled
        {
            get => ptn2Enabled;
            set => SetProperty(ref ptn2Enabled, value);
        }

        private List<ISetsuInfoDisp>? setsuInfos1;
        /// <summary>パターン１の節（Visible: the pattern's team count has this setsu）</summary>
        public List<ISetsuInfoDisp>? SetsuInfos1
        {
            get => setsuInfos1;
            set => SetProperty(ref setsuInfos1, value);
        }

        private List<ISetsuInfoDisp>? setsuInfos2;
        /// <summary>パターン２の節</summary>
        public List<ISetsuInfoDisp>? SetsuInfos2
        {
            get => setsuInfos2;
            set => SetProperty(ref setsuInfos2, value);
        }

        private void BaseInfoChange(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IBaseInfo.Ptn2UseFlag))
                SetPtn2();
        }

        /// <summary>Pattern 2 counts (input and errors) only while it is used.</summary>
        private void SetPtn2()
        {
            Ptn2Enabled = BaseInfo!.Ptn2UseFlag == Ptn2UseType.Use;
            BaseInfo.IsBlockSettingError = BlockSettingPtn1!.HasErrors || (Ptn2Enabled && BlockSettingPtn2!.HasErrors);
        }

        private void SetSetsuInfos()
        {
            var setsuInfos = SetsuInfoMethod!.GetSetsuInfo();
            foreach (var setsu in setsuInfos)
            {
                var teamNum = setsu.Ptn == 1 ? BlockSettingPtn1!.TeamNum : BlockSettingPtn2!.TeamNum;
                setsu.SetsuName = $"第{setsu.Setsu}節";
                setsu.Visible = setsu.Setsu <= (VsMatchInfo!.VsMatch.NumPeople.FirstOrDefault(x => x.Num == teamNum)?.SetsuList.Count ?? 0);
            }
            SetsuInfos1 = setsuInfos.Where(x => x.Ptn == 1).ToList();
            SetsuInfos2 = setsuInfos.Where(x => x.Ptn == 2).ToList();
        }

        private DelegateCommand? blockSettingSave;
        /// <summary>Saves the block settings after an entry.</summary>
        public DelegateCommand BlockSettingSave =>
            blockSettingSave ?? (blockSettingSave = new DelegateCommand(ExecuteBlockSettingSave));

        private void ExecuteBlockSettingSave()
        {
            var saved = BlockSettingMethod!.GetBlockSettings();
            var teamNumChanged = false;
            foreach (var setting in new[] { BlockSettingPtn1!, BlockSettingPtn2! }.Where(x => !x.HasErrors))
            {
                // Another team count has other setsu, so that pattern's setsu choice starts again.
                if (saved.First(x => x.Ptn == setting.Ptn).TeamNum != setting.TeamNum)
                {
                    SetsuInfoMethod!.Clear(setting.Ptn);
                    teamNumChanged = true;
                }
                BlockSettingMethod.SaveValue(setting);
            }
            SetPtn2();
            if (teamNumChanged)
                SetSetsuInfos();
        }

        private DelegateCommand<string>? setsuUseChange;
        /// <summary>Turns a setsu's use on or off; the parameter is its ISetsuInfoDisp.CommandParam ("ptn_setsu").</summary>
        public DelegateCommand<string> SetsuUseChange =>
            setsuUseChange ?? (setsuUseChange = new DelegateCommand<string>(ExecuteSetsuUseChange));

        private void ExecuteSetsuUseChange(string param)
        {
            var setsu = SetsuInfos1!.Concat(SetsuInfos2!).First(x => x.CommandParam == param);
            setsu.UseFlag = setsu.UseFlag == SetsuUseFlagType.Use ? SetsuUseFlagType.NotUse : SetsuUseFlagType.Use;
            SetsuInfoMethod!.SaveValue(setsu);
        }

        private DelegateCommand? windowClose;
        public DelegateCommand WindowClose =>
            windowClose ?? (windowClose = new DelegateCommand(Dispose));

        public void Dispose()
        {
            // BaseInfo is shared, so its handler would keep this instance alive.
            BaseInfo!.PropertyChanged -= BaseInfoChange;
            Log!.Info("UcBlockSetting Dispose Called!");
        }
    }
}
