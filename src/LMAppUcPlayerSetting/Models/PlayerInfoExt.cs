/*
 * Adds block placement to a player record: a block id, an order number and a position string, each
 * nullable and each set through SetProperty so that bindings are notified.
 */
using LMAppModels.Models;
using LMAppUcBlockSetting.Models;

namespace LMAppUcPlayerSetting.Models
{
    public class PlayerInfoExt : PlayerInfo, IPlayerInfoExt
    {
        private int? blockId;
        private int? blockOrderNum;
        private string? blockPosition;

        public int? BlockId
        {
            get => blockId;
            set
            {
                SetProperty(ref blockId, value);
            }
        }
        public int? BlockOrderNum
        {
            get => blockOrderNum;
            set
            {
                SetProperty(ref blockOrderNum, value);
            }
        }

        public string? BlockPosition
        {
            get => blockPosition;
            set
            {
                SetProperty(ref blockPosition, value);
            }
        }
    }
}
