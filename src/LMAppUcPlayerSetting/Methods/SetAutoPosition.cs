/*
 * Asks the user to pick players or teams in a Prism selection dialog, then assigns the chosen ids
 * at random to blocks that have no team yet. AutoPositionPlayer and AutoPositionTeam differ only
 * in which dialog they open and which parameter key they read. Both pass the selected list to
 * BlockAutoSet, which saves each assigned block through BlockInfoMethod. The list is kept in a
 * field that BlockAutoSet empties as it assigns ids. A SQLite error while saving ends in an error
 * message.
 */
using LMAppModels.Extentions;
using LMAppModels.Models;
using Prism.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using LMAppModels.Methods;
using LMAppDialog.Extentions;
using LMAppUcBlockSetting.Methods.IF;
using LMAppUcPlayerSetting.Properties;
using Prism.Ioc;

namespace LMAppUcPlayerSetting.Methods
{
    public class SetAutoPosition : ISetAutoPosition
    {
        /// <summary>
        /// Filled from the last dialog; BlockAutoSet removes ids from this same list as it assigns
        /// them.
        /// </summary>
        private List<int>? selectList = null;

        [Dependency]
        public IAppStatus? AppStatus { get; set; }

        [Dependency]
        public IDialogService? DialogService { get; set; }

        [Dependency]
        public IBlockInfoMethod? BlockInfoMethod { get; set; }

        public void AutoPositionPlayer()
        {
            // ダイアログ表示用データ作成 
            DialogParameters param = new DialogParameters();
            param.Add("Title", AppStatus!.AppName);
            param.Add("SelectMode", PlayerSelectType.AutoSet);

            // 選択画面ダイアログ
            IDialogResult ret = null!;
            DialogService!.ShowDialog("UcPlayerSelect", param,
                r =>
                {
                    ret = r;
                });

            // ret stays null unless the dialog callback has run, so a missing result is handled
            // like a cancel.
            if (ret == null ||
                ret.Result != ButtonResult.OK)
            {
                return;
            }

            // ダイアログから、選択リストを取得
            selectList = ret.Parameters.GetValue<List<int>>("selectPlayers");

            try
            {
                // Only SQLite errors from the assignment are caught and reported to the user; any
                // other exception propagates.
                BlockAutoSet(selectList!);
            }
            catch (System.Data.SQLite.SQLiteException)
            {
                DialogService!.ShowMessageErr(Resources.AutoSetError);
                return;
            }
        }

        public void AutoPositionTeam()
        {
            // ダイアログ表示用データ作成 
            DialogParameters param = new DialogParameters();
            param.Add("Title", AppStatus!.AppName);
            param.Add("SelectMode", PlayerSelectType.AutoSet);

            // 選択画面ダイアログ
            IDialogResult ret = null!;
            DialogService!.ShowDialog("UcTeamSelect", param,
                r =>
                {
                    ret = r;
                });

            if (ret == null ||
                ret.Result != ButtonResult.OK)
            {
                return;
            }

            // ダイアログから、選択リストを取得
            selectList = ret.Parameters.GetValue<List<int>>("selectTeams");

            try
            {
                BlockAutoSet(selectList!);
            }
            catch (System.Data.SQLite.SQLiteException)
            {
                DialogService!.ShowMessageErr(Resources.AutoSetError);
                return;
            }
        }

        /// <summary>
        /// ブロインデックス自動設定
        /// </summary>
        private void BlockAutoSet(List<int> selectList)
        {
            // A null or empty selection assigns nothing.
            if (selectList == null ||
                selectList.Count == 0)
            {
                return;
            }

            var blockItems = BlockInfoMethod!.GetBlockInfo(false, false);
            var random = new Random((int)System.DateTime.Now.Ticks);

            // Only blocks whose TeamID is TeamNotSet take part; blocks that already hold a team
            // keep it.
            var autoRatioBlockInfo = blockItems.Where(x => x.TeamID == Consts.TeamNotSet).ToList().Shuffle();
            foreach (var blockInfo in autoRatioBlockInfo)
            {
                // Each block gets a random remaining id, which is then removed so no id is used
                // twice. With blocks X, Y, Z and ids [4, 9], X might get 9, leaving [4]; Y then
                // gets 4, the list is empty and Z stays unassigned. Ids beyond the number of free
                // blocks go unused.
                var idx = random.Next(0, selectList.Count);
                blockInfo.TeamID = selectList[idx];
                BlockInfoMethod!.SaveValue(blockInfo);
                selectList.RemoveAt(idx);

                if (selectList.Count == 0)
                {
                    break;
                }
            }
        }
    }
}
