namespace LMAppModels.Models
{
    /// <summary>「tb_setsuinfo」テーブルのレコード</summary>
    public interface ISetsuInfo
    {
        /// <summary>パターンNo</summary>
        int Ptn { get; set; }
        /// <summary>節No</summary>
        int Setsu { get; set; }
        /// <summary>使用フラグ</summary>
        SetsuUseFlagType UseFlag { get; set; }
    }
}
