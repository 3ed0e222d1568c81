using System.ComponentModel;

namespace LMAppModels.Models
{
    /// <summary>「tb_blocksetting」レコード
    /// <para>ブロック設定情報</para></summary>
    public interface IBlockSetting : INotifyDataErrorInfo
    {
        /// <summary>パターンNo</summary>
        int Ptn { get; set; }
        /// <summary>ブロック数</summary>
        int? BlockNum { get; set; }
        /// <summary>試合回数</summary>
        int GameCount { get; set; }
        /// <summary>ブロック別チーム数</summary>
        int? TeamNum { get; set; }
    }
}
