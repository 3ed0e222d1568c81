/*
 * Match card with a Select flag marking whether it is printed in a batch.
 */
using System.ComponentModel;

namespace LMAppModels.Models
{
    /// <summary>一括出力で使用する対戦情報</summary>
    public interface IVsCardBatchPrint: IVsList
    {
        /// <summary>印刷の対象状態であるか否かのフラグ</summary>
        bool Select { get; set; }

        event PropertyChangedEventHandler? PropertyChanged;
    }
}
