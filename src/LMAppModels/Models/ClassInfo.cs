/*
 * Holds a class entry, which is an ID, a name and a point value, and validates the name and point
 * whenever either is assigned. Duplicate detection is not done here: the owner assigns
 * LankCheckFunc and PointCheckFunc, and the static validators call them through the
 * ValidationContext's object instance. If a delegate is left unset, that duplicate check is
 * skipped and only the required and range rules apply.
 */
using LMApp.Models;
using System;
using System.ComponentModel.DataAnnotations;
using System.Windows;

namespace LMAppModels.Models
{
    /// <summary>
    /// クラス情報クラス
    /// </summary>
    public class ClassInfo : ValidateableBase, IClassInfo
    {
        private int classID;

        /// <summary>
        /// クラスID
        /// </summary>
        public int ClassID
        {
            get { return classID; }
            set { SetProperty(ref classID, value); }
        }

        private string className;

        /// <summary>
        /// クラス名
        /// </summary>
        [Required(ErrorMessage = "クラス名を入力してください。")]
        [CustomValidation(typeof(ClassInfo), "LankValidation")]
        public string ClassName
        {
            get { return className; }
            set { SetProperty(ref className, value); ValidateProperty(value); }
        }

        /// <summary>
        /// Point's rules run whenever it is assigned, as ClassName's do.
        /// </summary>
        private int point = 1;

        /// <summary>
        /// ポイント
        /// </summary>
        [Required(ErrorMessage = "ポイントを入力してください。")]
        [CustomValidation(typeof(ClassInfo), "PointValidation")]
        public int Point
        {
            get { return point; }
            set { SetProperty(ref point, value); ValidateProperty(value); }
        }

        /// <summary>
        /// Called with the entered name and this entry's ClassID; returning false marks the name as
        /// a duplicate. Starts null, which LankValidation treats as "no check".
        /// </summary>
        public Func<string, int, bool> LankCheckFunc { get; set; } = null!;
        /// <summary>
        /// Called with the entered point and this entry's ClassID; returning false marks the point
        /// as a duplicate. Starts null, which PointValidation treats as "no check".
        /// </summary>
        public Func<int, int, bool> PointCheckFunc { get; set; } = null!;

        /// <summary>
        /// クラス重複チェック
        /// </summary>
        /// <param name="value">入力されたクラス名</param>
        /// <param name="context">ValidationContext</param>
        public static ValidationResult LankValidation(string value, ValidationContext context)
        {
            // A missing context, or one whose object is not an IClassInfo, gives Success, since
            // there is no delegate to ask.
            if (context?.ObjectInstance is IClassInfo target)
            {
                // The null test comes first, so an unassigned delegate never gets called.
                return target.LankCheckFunc != null && !target.LankCheckFunc(value, target.ClassID)
                    ? new ValidationResult("クラスが重複しています。")
                    : ValidationResult.Success;
            }
            return ValidationResult.Success;
        }

        /// <summary>
        /// ポイント重複チェック
        /// </summary>
        /// <param name="value">入力されたポイント</param>
        /// <param name="context">ValidationContext</param>
        public static ValidationResult PointValidation(int? value, ValidationContext context)
        {
            // A point of 0 or below fails here before any duplicate check; for example -1 is
            // rejected even if PointCheckFunc would accept it.
            if (!value.HasValue || value <= 0) return new ValidationResult("1以上の値を入力してください。");
            if (context?.ObjectInstance is IClassInfo target)
            {
                // The duplicate check runs only for positive values, with value.Value passed in
                // together with the entry's ClassID.
                return target.PointCheckFunc != null && !target.PointCheckFunc(value.Value, target.ClassID)
                    ? new ValidationResult("ポイントが重複しています。")
                    : ValidationResult.Success;
            }
            return ValidationResult.Success;
        }
    }
}
