namespace LMAppModels.Models
{
    /// <summary>「tb_blockname」レコード
    /// <para>ブロック名称</para></summary>
    public interface IBlockNameInfo
    {
        /// <summary>ブロックID</summary>
        int BlockID { get; set; }
        /// <summary>ブロック名称 数値タイプ</summary>
        int BlockNameNumeric { get; set; }
        /// <summary>ブロック名称 英字タイプ</summary>
        string BlockNameText { get; set; }

        /// <summary>ブロック名称 数値タイプ(表示用)</summary>
        string BlockNameNumericDisp { get; }
        /// <summary>ブロック名称 英字タイプ(表示用)</summary>
        string BlockNameTextDisp { get; }
    }
}
