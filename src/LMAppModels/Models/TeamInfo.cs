/*
 * Holds a team's ID, names, playoff flag and selection state, together with its member list, and
 * validates that the team name is not empty whenever it is assigned. Display text wraps the name
 * in brackets. The member list is created empty with the object and cannot be replaced, only
 * filled or cleared.
 */
using LMApp.Models;
using LMAppModels.Extentions;
using LMAppModels.Properties;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Windows;

namespace LMAppModels.Models
{
    /// <summary>
    /// チーム情報クラス
    /// </summary>
    public class TeamInfo : ValidateableBase, ITeamInfo
    {
        private int teamID;
        /// <summary>
        /// チームID
        /// </summary>
        public int TeamID
        {
            get { return teamID; }
            set { SetProperty(ref teamID, value); }
        }

        /// <summary>
        /// Getter-only and created empty, so it is never null; members are added to this same list.
        /// </summary>
        public List<ITeamMemberInfo> TeamMemberInfos { get; } = [];

        private string teamName;
        /// <summary>
        /// チーム名
        /// </summary>
        [CustomValidation(typeof(TeamInfo), "TeamNameValidation")]
        public string TeamName
        {
            get { return teamName; }
            // The new name is stored first and then validated, so an empty name stays in the
            // property and shows the E006 error.
            set { SetProperty(ref teamName, value); ValidateProperty(value); }
        }

        private string teamNameKana;
        /// <summary>
        /// チーム名（ふりがな）
        /// </summary>
        public string TeamNameKana
        {
            get { return teamNameKana; }
            set { SetProperty(ref teamNameKana, value); }
        }

        /// <summary>
        /// チーム名表示用文字列
        /// </summary>
        public string TeamNameDisp
        {
            // For example, "Red" becomes "[Red]"; a null name gives "[]".
            get { return "[" + TeamName + "]"; }
        }

        /// <summary>
        /// Its values come from PlayoffTarget and it defaults to that enum's zero value.
        /// </summary>
        private PlayoffTarget playoff;
        /// <summary>
        /// 代表決定戦対象フラグ
        /// </summary>
        public PlayoffTarget Playoff
        {
            get { return playoff; }
            set { SetProperty(ref playoff, value); }
        }

        private bool teamSelect;
        /// <summary>
        /// チーム選択フラグ
        /// </summary>
        public bool TeamSelect
        {
            get { return teamSelect; }
            set { SetProperty(ref teamSelect, value); }
        }

        /// <summary>
        /// チーム名表示欄日入力チェック
        /// </summary>
        /// <param name="value">表示欄</param>
        /// <returns>入力チェック結果</returns>
        public static ValidationResult TeamNameValidation(string value)
            => !value.IsNullOrEmpty() ? ValidationResult.Success : new(Resources.E006);
    }
}
