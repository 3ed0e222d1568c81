using LMApp.Models;
using LMAppModels.Extentions;
using LMAppModels.Properties;
using System.ComponentModel.DataAnnotations;
using System.Windows;

namespace LMAppModels.Models
{
    /// <summary>
    /// 大会情報モデル
    /// </summary>
    public class HomeInfo : ValidateableBase, IHomeInfo
    {
        private int homeID;
        /// <summary>
        /// 大会ID
        /// </summary>
        public int HomeID
        {
            get { return homeID; }
            set { SetProperty(ref homeID, value); }
        }

        private string homeName;
        /// <summary>
        /// 大会名
        /// </summary>
        [CustomValidation(typeof(HomeInfo), "HomeNameValidation")]
        public string HomeName
        {
            get { return homeName; }
            // Validation runs on each set, so the error list tracks the name as it is typed.
            set { SetProperty(ref homeName, value); ValidateProperty(value); }
        }

        private string homeNameKana;
        /// <summary>
        /// 大会名ふりがな
        /// </summary>
        public string HomeNameKana
        {
            get { return homeNameKana; }
            set { SetProperty(ref homeNameKana, value); }
        }

        /// <summary>
        /// 大会名表示用文字列
        /// </summary>
        public string HomeNameDisp { get { return "< " + HomeName + " >"; } }

        /// <summary>
        /// Starts at 1 so a new entry is valid before anything is typed.
        /// </summary>
        private int? dispOrder = 1;
        /// <summary>
        /// 表示順（ 大会情報照会用）
        /// </summary>
        [CustomValidation(typeof(HomeInfo), "DispOrderValidation")]
        public int? DispOrder
        {
            get { return dispOrder; }
            set { SetProperty(ref dispOrder, value); ValidateProperty(value); }
        }

        /// <summary>
        /// 大会名表示欄日入力チェック
        /// </summary>
        /// <param name="value">表示欄</param>
        /// <returns>入力チェック結果</returns>
        public static ValidationResult HomeNameValidation(string value)
            => !value.IsNullOrEmpty() ? ValidationResult.Success : new (Resources.E004);

        /// <summary>
        /// 表示順表示欄日入力チェック
        /// </summary>
        /// <param name="value">表示欄</param>
        /// <returns>入力チェック結果</returns>
        public static ValidationResult DispOrderValidation(int? value)
            => (value.HasValue && value >= 0) ? ValidationResult.Success : new ValidationResult(Resources.E001);
    }
}
