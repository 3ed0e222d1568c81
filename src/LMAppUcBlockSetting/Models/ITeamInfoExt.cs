using LMAppModels.Models;
using System.ComponentModel;

namespace LMAppUcBlockSetting.Models
{
    /// <summary>
    /// A team extended with block placement. The block fields are nullable, and
    /// INotifyDataErrorInfo carries validation errors.
    /// </summary>
    public interface ITeamInfoExt : ITeamInfo, INotifyDataErrorInfo
    {
        /// <summary>
        /// IBlockInfoからのブロックID
        /// 　・チームのブロックIDを最大2件分取得できる
        /// </summary>
        int? BlockId { get; set; }

        /// <summary>
        /// IBlockInfoからのブロックの引き分け順
        /// 　・チームのブロックIDを最大2件分取得できる
        /// </summary>
        int? BlockOrderNum { get; set; }

        /// <summary>
        /// IBlockInfoからのブロックの選手のポジション
        /// 　・チームのブロックIDを最大2件分取得できる
        /// </summary>
        string BlockPosition { get; set; }
    }
}
