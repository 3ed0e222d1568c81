namespace LMAppModels.Models
{
    /// <summary>「tb_setsuinfo」テーブルのレコード + 画面表示用プロパティ</summary>
    public interface ISetsuInfoDisp : ISetsuInfo
    {
        /// <summary>節名称</summary>
        string SetsuName { get; set; }

        /// <summary>表示フラグ</summary>
        bool Visible { get; set; }

        /// <summary>コマンドパラメータ</summary>
        string CommandParam { get; }
    }
}
