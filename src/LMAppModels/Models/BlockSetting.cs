/*
 * Holds the user's block setup (pattern, number of blocks, number of teams and games) and
 * validates the two counts as they are typed. Both counts pass through a range check and then a
 * limit that depends on the application's authentication status. The status object is handed in
 * through the constructor and kept in a static field, because the validation methods are static
 * and reached through CustomValidation attributes. Every BlockSetting instance therefore validates
 * against the status given to the most recently constructed one.
 */
using LMApp.Models;
using LMAppModels.Extentions;
using LMAppModels.Properties;
using Microsoft.Win32;
using Prism.Mvvm;
using System.ComponentModel.DataAnnotations;
using System.Windows;

namespace LMAppModels.Models
{
    /// <summary>
    /// ブロック設定クラス
    /// </summary>
    public class BlockSetting : ValidateableBase, IBlockSetting
    {
        /// <summary>
        /// Static so the static validators can read it; each constructor call overwrites it for all
        /// instances.
        /// </summary>
        private static IAppStatus AppStatus = null;
        public BlockSetting(IAppStatus appStatus)
        {
            AppStatus = appStatus;
        }

        private int ptn;
        /// <summary>
        /// トーナメントパターン
        /// </summary>
        public int Ptn
        {
            get { return ptn; }
            set { SetProperty(ref ptn, value); }
        }

        /// <summary>
        /// Nullable so an empty input box can be stored and reported as an error instead of failing
        /// to bind; starts at 1, a value that passes BlockNumValidation.
        /// </summary>
        private int? blockNum = 1;
        /// <summary>
        /// ブロック数
        /// </summary>
        [CustomValidation(typeof(BlockSetting), "BlockNumValidation")]
        public int? BlockNum
        {
            get { return blockNum; }
            // The value is stored before it is validated, so an invalid entry stays in the
            // property and the error is reported alongside it.
            set { SetProperty(ref blockNum, value); ValidateProperty(value); }
        }

        /// <summary>
        /// Starts at the minimum team count, 3, which passes TeamNumValidation whatever the
        /// authentication status.
        /// </summary>
        private int? teamNum = Consts.TeamNumMin;

        /// <summary>
        /// チーム数
        /// </summary>
        [CustomValidation(typeof(BlockSetting), "TeamNumValidation")]
        public int? TeamNum
        {
            get { return teamNum; }
            set { SetProperty(ref teamNum, value); ValidateProperty(value); }
        }

        private int gameCount;

        /// <summary>
        /// 対戦回数
        /// </summary>
        public int GameCount
        {
            get { return gameCount; }
            set { SetProperty(ref gameCount, value); }
        }

        /// <summary>
        /// ブロック数入力チェック
        /// </summary>
        /// <param name="value">ブロック数</param>
        /// <returns>入力チェック結果</returns>
        public static ValidationResult BlockNumValidation(int? value)
        {
            // Empty or non-positive input gets the generic E001 message before the range message
            // is considered.
            if (!value.HasValue || value <= 0)
            {
                return new ValidationResult(Resources.E001);
            }
            // Values from 1 to 26 pass the range check; without authentication only 1 or 2
            // succeed, so for example 3 returns BlockNum_Restriction while 27 returns the E002
            // range message regardless of status.
            return (value is < 1 or > 26)
                ? new ValidationResult(StringExtentions.StrFormat(Resources.E002, 1, 26))
                : AppStatus.AuthenticationStatus || value <= 2
                    ? ValidationResult.Success
                    : new ValidationResult(Resources.BlockNum_Restriction);
        }

        /// <summary>
        /// チーム数入力チェック
        /// </summary>
        /// <param name="value">チーム数</param>
        /// <returns>入力チェック結果</returns>
        public static ValidationResult TeamNumValidation(int? value)
        {
            // Unlike the block count, empty or non-positive input reports the range message,
            // formatted with TeamNumMin and TeamNumMax.
            if (!value.HasValue || value <= 0)
            {
                return new ValidationResult(StringExtentions.StrFormat(Resources.E002, Consts.TeamNumMin, Consts.TeamNumMax));
            }
            // The range is 3 to 15 from Consts; without authentication only 3 to 5 succeed, so for
            // example 6 returns TeamNum_Restriction and 16 returns the range message.
            return (value < Consts.TeamNumMin || value > Consts.TeamNumMax)
                ? new ValidationResult(StringExtentions.StrFormat(Resources.E002, Consts.TeamNumMin, Consts.TeamNumMax))
                : AppStatus.AuthenticationStatus || value <= 5
                    ? ValidationResult.Success
                    : new ValidationResult(Resources.TeamNum_Restriction);
        }
    }
}
