/*
 * Holds one player's tournament, name and class data for binding and validation, with derived
 * full-name strings. The ID starts at the "not set" value from Consts, and the linked ClassInfo
 * object is assigned separately from the numeric ClassID. PlayerSelect marks the player as chosen
 * in a list.
 */
using LMApp.Models;
using LMAppModels.Extentions;
using System.ComponentModel.DataAnnotations;

namespace LMAppModels.Models
{
    /// <summary>
    /// 選手モデル
    /// </summary>
    public class PlayerInfo : ValidateableBase, IPlayerInfo
    {
        /// <summary>
        /// Starts as an empty string, but the getter returns empty and null alike as null.
        /// </summary>
        private string homeName = "";
        /// <summary>
        /// 大会名
        /// </summary>
        public string HomeName
        {
            // For example, after HomeName = "" the getter returns null, so callers only need to
            // check for null.
            get { return homeName == null || homeName == "" ? null : homeName; }
            set { SetProperty(ref homeName, value); }
        }

        private string homeNameKana = "";
        /// <summary>
        /// 大会名ふりがな
        /// </summary>
        public string HomeNameKana
        {
            get { return homeNameKana; }
            set { SetProperty(ref homeNameKana, value); }
        }

        /// <summary>
        /// 0, from Consts.PlayerNotSet, until a stored player's ID is assigned.
        /// </summary>
        private int playerID = Consts.PlayerNotSet;
        /// <summary>
        /// 選手ID
        /// </summary>
        public int PlayerID
        {
            get { return playerID; }
            set { SetProperty(ref playerID, value); }
        }

        private string firstNameJ;
        /// <summary>
        /// 選手名（漢字）（名)
        /// </summary>
        public string FirstNameJ
        {
            get { return firstNameJ; }
            // ValidateProperty runs here, so any validation attributes on FirstNameJ are checked
            // as it is assigned.
            set { SetProperty(ref firstNameJ, value); ValidateProperty(value); }
        }

        private string lastNameJ;
        /// <summary>
        /// 選手名（漢字）（姓）
        /// </summary>
        [Required(ErrorMessage = "漢字（姓）は必須入力です。")]
        public string LastNameJ
        {
            get { return lastNameJ; }
            set { SetProperty(ref lastNameJ, value); }
        }

        private string firstNameK;
        /// <summary>
        /// 選手名（ふりがな）（名)
        /// </summary>
        public string FirstNameK
        {
            get { return firstNameK; }
            set { SetProperty(ref firstNameK, value); }
        }

        private string lastNameK;
        /// <summary>
        /// 選手名（ふりがな）（姓）
        /// </summary>
        public string LastNameK
        {
            get { return lastNameK; }
            set { SetProperty(ref lastNameK, value); }
        }

        /// <summary>
        /// Only the numeric class key; the ClassInfo object below is not updated to match it.
        /// </summary>
        private int classID;
        /// <summary>
        /// クラスID
        /// </summary>
        public int ClassID
        {
            get { return classID; }
            set { SetProperty(ref classID, value); }
        }

        private string memo;
        /// <summary>
        /// メモ
        /// </summary>
        public string Memo
        {
            get { return memo; }
            set { SetProperty(ref memo, value); }
        }

        private bool playerSelect;
        /// <summary>
        /// 選択フラグ
        /// </summary>
        public bool PlayerSelect
        {
            get { return playerSelect; }
            // Selection state for list views; it is not part of the player's stored fields.
            set { SetProperty(ref playerSelect, value); }
        }

        /// <summary>
        /// 選手名（漢字）
        /// </summary>
        public string NameJ { get { return LastNameJ + " " + FirstNameJ; } }

        /// <summary>
        /// 選手名（ふりがな）
        /// </summary>
        public string NameK { get { return LastNameK + " " + FirstNameK; } }

        /// <summary>
        /// Starts null despite the non-null annotation; it must be assigned before use.
        /// </summary>
        public IClassInfo ClassInfo { get; set; } = null!;
    }
}
