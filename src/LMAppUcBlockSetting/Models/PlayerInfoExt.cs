/*
 * Extends PlayerInfo with the block ID, slot number and position text that the player list fills
 * in. Each setter goes through SetProperty, so bound rows refresh when the list sets these values.
 * Null BlockId and BlockOrderNum mean the player has no block entry.
 */
using LMAppModels.Models;

namespace LMAppUcBlockSetting.Models
{
    /// <summary>
    /// Player with the block ID, order number and position text attached for block views.
    /// </summary>
    public class PlayerInfoExt : PlayerInfo, IPlayerInfoExt
    {
        #region Prop Defs
        private int? blockId = null;
        private int? blockOrderNum = null;
        /// <summary>
        /// Holds text such as "name - slot", or an empty string for an unplaced player.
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
