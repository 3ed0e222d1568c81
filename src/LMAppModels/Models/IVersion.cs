namespace LMAppModels.Models
{
    /// <summary>「tb_version」テーブルのレコード</summary>
    public interface IVersion
    {
        /// <summary>DBバージョン</summary>
        string DbVersion { get; set; }
    }
}
