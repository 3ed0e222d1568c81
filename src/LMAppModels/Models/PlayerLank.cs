/*
 * Holds a player class entry, which is an ID, a name and a point value, and runs the name and
 * point rules whenever either is assigned. As in ClassInfo, duplicate detection comes from
 * LankCheckFunc and PointCheckFunc supplied by the owner and called through the ValidationContext;
 * an unset delegate skips that check. PointDisp turns the point into bracketed text for display.
 */
using LMApp.Models;
using Prism.Mvvm;
using System;
using System.ComponentModel.DataAnnotations;

namespace LMAppModels.Models
{
    /// <summary>
    /// 選手クラス名情報クラス
    /// </summary>
    public class PlayerLank : ValidateableBase, IPlayerLank
    {
        private int id;

        /// <summary>
        /// 選手クラスID
        /// </summary>
        public int ID
        {
            get { return id; }
            set { SetProperty(ref id, value); }
        }

        private string _className;

        /// <summary>
        /// 選手クラス名
        /// </summary>
        [Required(ErrorMessage = "クラス名を入力してください。")]
        [CustomValidation(typeof(PlayerLank), "LankValidation")]
        public string ClassName
        {
            get { return _className; }
            set { SetProperty(ref _className, value); ValidateProperty(value); }
        }

        /// <summary>
        /// Nullable so an empty input can be held and reported; starts at 1, which passes the zero
        /// check.
        /// </summary>
        private int? point = 1;
        /// <summary>
        /// ポイント
        /// </summary>
        [Required(ErrorMessage = "ポイントを入力してください。")]
        [RegularExpression("[0-9]+", ErrorMessage = "半角数字を入力してください。")]
        [CustomValidation(typeof(PlayerLank), "PointValidation")]
        public int? Point
        {
            get { return point; }
            set { SetProperty(ref point, value); ValidateProperty(value); }
        }

        public string PointDisp
        {
            // 0 gives an empty string and 5 gives "( 5 )"; null is not 0, so it gives "(  )".
            get { return Point == 0 ? "" : $"( {Point} )"; }
        }

        /// <summary>
        /// Called with the entered name and this entry's ID; returning false marks the name as a
        /// duplicate. Null skips the check.
        /// </summary>
        public Func<string, int, bool> LankCheckFunc { get; set; } = null!;
        /// <summary>
        /// Called with the entered point and this entry's ID; returning false marks the point as a
        /// duplicate. Null skips the check.
        /// </summary>
        public Func<int, int, bool> PointCheckFunc { get; set; } = null!;

        public static ValidationResult LankValidation(string value, ValidationContext context)
        {
            // When there is no context or no IPlayerLank instance, there is nothing to compare
            // against, so the result is Success.
            if (context?.ObjectInstance is IPlayerLank target)
            {
                return target.LankCheckFunc != null && !target.LankCheckFunc(value, target.ID)
                    ? new ValidationResult("クラスが重複しています。")
                    : ValidationResult.Success;
            }

            return ValidationResult.Success;
        }

        public static ValidationResult PointValidation(int? value, ValidationContext context)
        {
            // Null and 0 are rejected here, before any duplicate check.
            if (!value.HasValue || value == 0) return new ValidationResult("1以上の値を入力してください。");

            if (context?.ObjectInstance is IPlayerLank target)
            {
                // The null test comes before the call, and the cast is safe because HasValue was
                // checked above.
                return target.PointCheckFunc != null && !target.PointCheckFunc((int)value, target.ID)
                    ? new ValidationResult("ポイントが重複しています。")
                    : ValidationResult.Success;
            }

            return ValidationResult.Success;
        }
    }
}
