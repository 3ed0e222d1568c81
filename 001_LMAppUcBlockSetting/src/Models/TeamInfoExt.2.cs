using LMAppModels.Models;

namespace LMAppUcBlockSetting.Models
{
    /// <summary>
    /// Team with the block ID, order number and position text attached; null means not placed.
    /// </summary>
    internal class TeamInfoExt : TeamInfo, ITeamInfoExt
    {
        #region ITeamInfoExtのプロパティ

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
