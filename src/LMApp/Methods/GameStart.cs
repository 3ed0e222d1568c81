/*
 * Starts the tournament. After checks and a user confirmation, it builds the match list from the
 * setsu information, the block settings and the pairings. It then seeds the results from that list
 * and marks the game as started in the app status. A second call finds the game already started
 * and returns false without any message. All collaborators are injected properties, so the class
 * has to be resolved through Unity.
 */
using LMApp.Methods.IF;
using LMAppDialog.Extentions;
using LMAppModels.Methods;
using LMAppModels.Models;
using log4net;
using Prism.Dialogs;
using Unity;

namespace LMApp.Methods
{
    /// <summary>
    /// 試合組み作成を実施するメソッド
    /// </summary>
    public class GameStart : IGameStart
    {
        /// <summary>
        /// log4net
        /// </summary>
        [Dependency]
        public ILog Log { get; set; } = default!;
        /// <summary>
        /// 画面遷移コンテナ
        /// </summary>
        [Dependency]
        public IUnityContainer Container { get; set; } = default!;

        /// <summary>
        /// ダイアログサービス
        /// </summary>
        [Dependency]
        public IDialogService DialogService { get; set; } = default!;

        /// <summary>
        /// システム起動時条件状態を保持するクラス
        /// </summary>
        [Dependency]
        public IBaseInfo BaseInfo { get; set; } = default!;

        /// <summary>
        /// アプリの状態を保持するクラス
        /// </summary>
        [Dependency]
        public IAppStatus AppStatus { get; set; } = default!;

        /// <summary>
        /// アプリの状態を保持するメソッド
        /// </summary>
        [Dependency]
        public IAppStatusMethod AppStatusMethod { get; set; } = default!;

        /// <summary>
        /// ブロック情報取得用メソッド
        /// </summary>
        [Dependency]
        public IBlockInfoMethod BlockInfoMethod { get; set; } = default!;

        /// <summary>
        /// 出場チーム情報取得用メソッド
        /// </summary>
        [Dependency]
        public ITeamMemberInfoMethod TeamMemberInfoMethod { get; set; } = default!;

        /// <summary>
        /// セツ情報取得用メソッド
        /// </summary>
        [Dependency]
        public ISetsuInfoMethod SetsuInfoMethod { get; set; } = default!;

        /// <summary>
        /// 対戦組リスト取得
        /// </summary>
        [Dependency]
        public IVsListMethod VsListMethod { get; set; } = default!;

        /// <summary>
        /// 対戦組取得情報取得用メソッド
        /// </summary>
        [Dependency]
        public VsMatchInfo VsMatchInfo { get; set; } = default!;

        /// <summary>
        /// ブロック設定情報取得メソッド
        /// </summary>
        [Dependency]
        public IBlockSettingMethod BlockSettingMethod { get; set; } = default!;

        /// <summary>
        /// 成績情報取得用メソッド
        /// </summary>
        [Dependency]
        public IVsResultMethod VsResultMethod { get; set; } = default!;

        /// <summary>
        /// 試合開始処理
        /// </summary>
        /// <returns>true OK／false:処理中断</returns>
        public bool Proc()
        {
            // 開始前チェック
            if (!Check()) { return false; }

            // 対戦組情報を作成するためのIVSlistを作成する
            List<ISetsuInfoDisp> setsu = SetsuInfoMethod.GetSetsuInfo();
            // Both lists are read only after Check passes, so the data used is the data that was
            // just validated.
            List<IBlockSetting> blockSetting = BlockSettingMethod.GetBlockSettings();

            // ブロック情報を流し込む
            VsListMethod.Init(BaseInfo, blockSetting, VsMatchInfo.VsMatch, setsu);
            Log.Debug("VsList Init.");

            // IVsListHasTeamInfo型クラス生成
            VsResultMethod.Init(VsListMethod.GetVsList(null, null, null, null, null, null, null));
            Log.Debug("VsResult Init.");

            // 状態を開始済みに更新する
            AppStatus.GameStart = GameStartType.Yes;
            // The status is changed in memory and then persisted, and only after both lists are
            // built, so an exception earlier leaves the game not started.
            AppStatusMethod.SetValue(AppStatus);
            Log.Debug("AppStatus Update.");
            return true;
        }

        /// <summary>
        /// Runs its tests in order and stops at the first failure, showing its message; only the
        /// already-started case returns false with no message.
        /// </summary>
        private bool Check()
        {
            //試合は開始済みかチェックする
            if (AppStatus.GameStart == GameStartType.Yes) { return false; }

            // 設定済みかチェックする
            if (AppStatus.Settings != SettingType.Done)
            {
                // Starting requires the settings state to be exactly SettingType.Done.
                DialogService.ShowMessageErr(Properties.Resources.DontSettingError);
                return false;
            }

            // 出場選手が未設定のチームがないかチェック
            if (TeamMemberInfoMethod.GetTeamMemberInfos().Any(x => x.PlayerID == Consts.PlayerNotSet))
            {
                // A single team-member slot that still holds Consts.PlayerNotSet is enough to
                // block the start.
                DialogService.ShowMessageErr(Properties.Resources.TeamMembersNotSet);
                return false;
            }

            // ブロック情報を取得し、ブロックにチームが未設定がないかチェック
            if (BlockInfoMethod.GetBlockInfo().Any(x => x.TeamID == Consts.TeamNotSet))
            {
                // A single block position that still holds Consts.TeamNotSet is enough to block
                // the start; after all three tests pass, the user still has to confirm with OK.
                DialogService.ShowMessageErr(Properties.Resources.BlockSettingNotSet);
                return false;
            }

            //確認を取って帰る
            return DialogService.ShowMessageQuestion(Properties.Resources.GameStartConfrim).Result == ButtonResult.OK;
        }
    }
}
