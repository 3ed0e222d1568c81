using LMAppModels.Models;
using System.ComponentModel;

namespace LMAppUcBlockSetting.Models
{
    /// <summary>
    /// A player extended with block placement. The block fields are nullable, and
    /// INotifyDataErrorInfo carries validation errors to the view.
    /// </summary>
    public interface IPlayerInfoExt : IPlayerInfo, INotifyDataErrorInfo
    {
        /// <summary>
        /// IBlockInfoからのブロックID
        /// 　・選手のブロックIDを最大2件分取得できる
        /// </summary>
        int? BlockId { get; set; }

        /// <summary>
        /// IBlockInfoからのブロックの引き分け順
        /// 　・選手のブロックIDを最大2件分取得できる
        /// </summary>
        int? BlockOrderNum { get; set; }

        /// <summary>
        /// IBlockInfoからのブロックの選手のポジション
        /// 　・選手のブロックIDを最大2件分取得できる
        /// </summary>
        string BlockPosition { get; set; }
    }
}
