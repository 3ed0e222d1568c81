/*
 * Fills in blocks whose TeamID is Consts.TeamNotSet with IDs picked in a selection dialog. Both
 * public methods open a modal dialog, read the chosen IDs from its result and pass them to
 * BlockAutoSet. BlockAutoSet gives each unset block a random unused ID and saves it at once. A
 * SQLiteException becomes an error message box.
 */
using LMAppDialog.Extentions;
using LMAppModels.Extentions;
using LMAppModels.Methods;
using LMAppModels.Models;
using LMAppUcBlockSetting.Methods.IF;
using LMAppUcBlockSetting.Properties;
using Prism.Dialogs;
using System.Data.SQLite;
using Unity;

namespace LMAppUcBlockSetting.Methods
{
    public class SetAutoPosition : ISetAutoPosition
    {
        List<int> selectList;

        [Dependency]
        public IAppStatus AppStatus { get; set; }

        [Dependency]
        public IDialogService DialogService { get; set; }

        [Dependency]
        public IBlockInfoMethod BlockInfoMethod { get; set; }

        public void AutoPositionPlayer()
        {
            DialogParameters dp = new DialogParameters
            {
                { "Title", AppStatus.AppName },
                { "SelectMode", PlayerSelectType.AutoSet },
            };

            // The callback sets ret. The check below depends on ShowDialog being modal, so the
            // callback has run before the next line.
            IDialogResult? ret = null;
            DialogService.ShowDialog(
                "UcPlayerSelect", dp, (r) => { ret = r; });

            // ret stays null if the callback never ran. Any button other than OK, such as cancel,
            // also ends the call with no change.
            if (ret == null || ret.Result != ButtonResult.OK) return;
            // The list is stored in the field and then consumed by BlockAutoSet, which removes
            // each ID as it is assigned.
            selectList = ret.Parameters.GetValue<List<int>>("selectPlayers");

            try
            {
                BlockAutoSet(selectList);
            }
            catch (SQLiteException)
            {
                DialogService.ShowMessageErr(Resources.AutoSetError);
                return;
            }

        }

        public void AutoPositionTeam()
        {
            DialogParameters dp = new DialogParameters
            {
                { "Title", AppStatus.AppName },
                { "SelectMode", PlayerSelectType.AutoSet },
            };

            IDialogResult? ret = null;
            DialogService.ShowDialog(
                "UcTeamSelect", dp, (r) => { ret = r; });

            if (ret == null || ret.Result != ButtonResult.OK) return;
            // The player path also writes the chosen IDs into TeamID, because BlockAutoSet uses
            // one field for both.
            selectList = ret.Parameters.GetValue<List<int>>("selectTeams");

            try
            {
                BlockAutoSet(selectList);
            }
            catch (SQLiteException)
            {
                DialogService.ShowMessageErr(Resources.AutoSetError);
                return;
            }
        }

        /// <summary>
        /// 未設定のブロックに選択されたIDをランダムに割り当てて保存する
        /// </summary>
        /// <param name="selectList">割り当てるIDの一覧</param>
        void BlockAutoSet(List<int> selectList)
        {
            // A null or empty selection leaves every block untouched.
            if (selectList == null || selectList.Count == 0) return;

            List<IBlockInfo> blockInfos = BlockInfoMethod.GetBlockInfo(false, false);

            // The seed is the tick count cut down to int.
            Random rnd = new Random((int)DateTime.Now.Ticks);

            // Unset blocks are shuffled and then handed out one by one. Example: with 3 unset
            // blocks and IDs {4,7,9,12,15}, the 3 blocks each get one random ID and 2 IDs remain
            // unused. With 5 blocks and 3 IDs, 2 blocks stay unset.
            foreach (var w in blockInfos.Where(x => x.TeamID == Consts.TeamNotSet).ToList().Shuffle())
            {
                int idx = rnd.Next(0, selectList.Count);
                w.TeamID = selectList[idx];
                BlockInfoMethod.SaveValue(w);
                // Removing the ID means no ID is given to two blocks.
                selectList.RemoveAt(idx);

                if (selectList.Count == 0) break;
            }

        }
    }
}
