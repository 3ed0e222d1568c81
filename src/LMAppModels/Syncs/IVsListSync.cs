using LMAppModels.Models;

namespace LMAppModels.Syncs
{
    /// <summary>対戦カード情報の同期のインターフェース</summary>
    public interface IVsListSync
    {
        /// <summary>対戦カード情報</summary>
        IVsList VsList { get; set; }
    }
}
