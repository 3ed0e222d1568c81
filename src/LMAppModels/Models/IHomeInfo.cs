/*
 * Affiliation record with validation errors and change notification. DispOrder is nullable, so the
 * sort position may be left unset.
 */
using System.ComponentModel;

namespace LMAppModels.Models
{
    /// <summary>「tb_homeinfo」テーブルのレコード</summary>
    public interface IHomeInfo : INotifyDataErrorInfo
    {
        /// <summary>所属ID</summary>
        int HomeID { get; set; }
        ///<summary>所属名称</summary>
        string HomeName { get; set; }
        ///<summary>所属名称 読み方</summary>
        string HomeNameKana { get; set; }
        /// <summary>所属名と所属名読み方を結合した文字列</summary>
        string HomeNameDisp { get; }
        /// <summary>表示順</summary>
        int? DispOrder { get; set; }

        /// <summary>
        /// Exposed so lists bound to affiliations can refresh on edits.
        /// </summary>
        event PropertyChangedEventHandler? PropertyChanged;
    }
}
