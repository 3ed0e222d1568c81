using LMAppModels.Models;

namespace LMAppUcBlockSetting.Models
{
    /// <summary>
    /// Player with the block ID, order number and position text attached for block views.
    /// </summary>
    public class PlayerInfoExt : PlayerInfo, IPlayerInfoExt
    {
        #region IPlayerInfoExtのプロパティ

        private int? blockId;
        public int? BlockId
        {
            get { return blockId; }
            set { SetProperty(ref blockId, value); }
        }

        private int? blockOrderNum;
        public int? BlockOrderNum
        {
            get { return blockOrderNum; }
            set { SetProperty(ref blockOrderNum, value); }
        }

        private string? blockPosition;
        public string? BlockPosition
        {
            get { return blockPosition; }
            set { SetProperty(ref blockPosition, value); }
        }

        #endregion
    }
}
