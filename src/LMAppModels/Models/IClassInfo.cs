using System.ComponentModel;

namespace LMAppModels.Models
{
    /// <summary>ランキング情報</summary>
    public interface IClassInfo : INotifyDataErrorInfo
    {
        /// <summary>ランキングID</summary>
        int ClassID { get; set; }
        ///<summary>ランキング名</summary>
        string ClassName { get; set; }
        /// <summary>得点</summary>
        int Point { get; set; }
        /// <summary>ランク重複チェック用</summary>
        Func<string, int, bool>? LankCheckFunc { get; set; }
        /// <summary>得点重複チェック用</summary>
        Func<int, int, bool>? PointCheckFunc { get; set; }
    }
}
