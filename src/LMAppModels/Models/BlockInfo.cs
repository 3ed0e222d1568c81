/*
 * Holds one block's row data, which is its block ID, display order, team ID and pattern, together
 * with the block-name and team objects linked to it. Every setter goes through Prism's
 * SetProperty, so bound views are told about a change only when the value actually differs. The
 * numeric IDs and the linked objects are set independently, and nothing here keeps TeamID equal to
 * TeamInfo's ID or BlockID equal to BlockNameInfo's ID.
 */
using Prism.Mvvm;

namespace LMAppModels.Models
{
    /// <summary>
    /// ブロック情報クラス
    /// </summary>
    public class BlockInfo : BindableBase, IBlockInfo
    {
        private int blockID;
        /// <summary>
        /// ブロックID（ブロック名情報の主キー）
        /// </summary>
        public int BlockID
        {
            get { return blockID; }
            set { SetProperty(ref blockID, value); }
        }

        private int orderNum;

        /// <summary>
        /// 並順
        /// </summary>
        public int OrderNum
        {
            get { return orderNum; }
            set { SetProperty(ref orderNum, value); }
        }

        private int teamID;
        /// <summary>
        /// チームID
        /// </summary>
        public int TeamID
        {
            get { return teamID; }
            set { SetProperty(ref teamID, value); }
        }

        private int ptn;
        /// <summary>
        /// パターン
        /// </summary>
        public int Ptn
        {
            get { return ptn; }
            set { SetProperty(ref ptn, value); }
        }

        /// <summary>
        /// Filled in separately from BlockID; may stay null when only the numeric IDs were loaded.
        /// </summary>
        private IBlockNameInfo blockNameInfo;
        /// <summary>
        /// ブロック名情報
        /// </summary>
        public IBlockNameInfo BlockNameInfo
        {
            get { return blockNameInfo; }
            set { SetProperty(ref blockNameInfo, value); }
        }

        /// <summary>
        /// Filled in separately from TeamID; may stay null when only the numeric IDs were loaded.
        /// </summary>
        private ITeamInfo teamInfo;
        /// <summary>
        /// チーム情報
        /// </summary>
        public ITeamInfo TeamInfo
        {
            get { return teamInfo; }
            set { SetProperty(ref teamInfo, value); }
        }
    }
}
