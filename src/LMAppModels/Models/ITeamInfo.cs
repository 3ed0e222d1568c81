/*
 * Team record with playoff eligibility, a selection flag for pick lists, and validation.
 * TeamMemberInfos has only a getter, so the list cannot be replaced through this interface, but
 * its members can still be added or removed. ValidateProperties runs validation on demand, for
 * example before saving.
 */
using System.ComponentModel;

namespace LMAppModels.Models
{
    /// <summary>「tb_teaminfo」テーブルのレコード</summary>
    public interface ITeamInfo: INotifyDataErrorInfo
    {
        /// <summary>決勝戦への出場状況
        /// <para>NotTarget : 対象外</para>
        /// <para>Target : 対象</para>
        /// </summary>
        PlayoffTarget Playoff { get; set; }
        /// <summary>チームID</summary>
        int TeamID { get; set; }
        ///<summary>チーム名称</summary>
        string TeamName { get; set; }
        /// <summary>チーム名称 読み方</summary>
        string TeamNameKana { get; set; }

        ///<summary>チーム名称</summary>
        string TeamNameDisp { get; }
        /// <summary>チーム選択ステータス
        /// <para>true : 選択</para></summary>
        bool TeamSelect { get; set; }

        /// <summary>チームメンバー情報プロパティ</summary>
        List<ITeamMemberInfo> TeamMemberInfos { get; }

        /// <summary>プロパティの検証</summary>
        void ValidateProperties();

        /// <summary>
        /// Declared directly so views can follow edits through ITeamInfo alone.
        /// </summary>
        event PropertyChangedEventHandler? PropertyChanged;
    }
}
