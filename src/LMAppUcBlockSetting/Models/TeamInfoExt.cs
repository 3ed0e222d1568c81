/*
 * Extends TeamInfo with the block ID, slot number and position text that the team list fills in
 * and later copies into TeamInfoSync. Setters go through SetProperty, so bound rows refresh. Null
 * block values mean the team has no block entry and are published as 0.
 */
using LMAppModels.Models;

namespace LMAppUcBlockSetting.Models
{
    /// <summary>
    /// Team with the block ID, order number and position text attached; null means not placed.
    /// </summary>
    internal class TeamInfoExt : TeamInfo, ITeamInfoExt
    {
        #region Prop Defs
        private int? blockId = null;
        private int? blockOrderNum = null;
        /// <summary>
        /// Holds text such as "name - slot", or an empty string for an unplaced team.
        /// </summary>
        private string? blockPosition = null;
        #endregion Prop Defs

        #region プロパティ
        /// <summary>
        /// ブロックID
        /// </summary>
        public int? BlockId
        {
            get { return blockId; }
            set { SetProperty(ref blockId, value); }
        }
        /// <summary>
        /// ブロック内順番
        /// </summary>
        public int? BlockOrderNum
        {
            get { return blockOrderNum; }
            set { SetProperty(ref blockOrderNum, value); }
        }
        /// <summary>
        /// ブロック種別
        /// </summary>
        public string? BlockPosition
        {
            get { return blockPosition; }
            set { SetProperty(ref blockPosition, value); }
        }
        #endregion プロパティ

        #region メソッド
        #endregion メソッド
    }
}
