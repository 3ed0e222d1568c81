using System.ComponentModel;

namespace LMAppModels.Models
{
    /// <summary>「tb_playerinfo」テーブルのレコード</summary>
    public interface IPlayerInfo : INotifyDataErrorInfo
    {
        /// <summary>ランキングID</summary>
        int ClassID { get; set; }
        /// <summary>名（漢字表記）</summary>
        string FirstNameJ { get; set; }
        /// <summary>名（かな表記）</summary>
        string FirstNameK { get; set; }
        /// <summary>姓（漢字表記）</summary>
        string LastNameJ { get; set; }
        /// <summary>姓（かな表記）</summary>
        string LastNameK { get; set; }
        /// <summary>選手ID</summary>
        int PlayerID { get; set; }
        ///<summary>メモ</summary>
        string Memo { get; set; }
        /// <summary>選手リストで選択されているかのフラグ</summary>
        bool PlayerSelect { get; set; }

        /// <summary>姓 + 名（漢字表記）</summary>
        string NameJ { get; }
        /// <summary>姓 + 名（かな表記）</summary>
        string NameK { get; }
        /// <summary>所属名</summary>
        string HomeName { get; set; }
        /// <summary>所属名 読み仮名</summary>
        string HomeNameKana { get; set; }

        /// <summary>ランキング情報プロパティ</summary>
        IClassInfo ClassInfo { get; set; }

        /// <summary>プロパティの検証</summary>
        void ValidateProperties();
    }
}
