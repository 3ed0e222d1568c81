/*
 * One block slot. BlockID and OrderNum locate it, TeamID fills it, and Ptn selects the pattern.
 * The block-name and team objects sit beside the raw IDs so that displays need no extra lookup.
 */
using System.ComponentModel;

namespace LMAppModels.Models
{
    /// <summary>「tb_blockinfo」レコード
    /// <para>ブロック情報</para></summary>
    public interface IBlockInfo
    {
        /// <summary>ブロックID</summary>
        int BlockID { get; set; }
        /// <summary>順番</summary>
        int OrderNum { get; set; }
        /// <summary>チームID（0の場合は未設定）</summary>
        int TeamID { get; set; }
        /// <summary>パターンNo</summary>
        int Ptn { get; set; }

        /// <summary>ブロック名情報プロパティ</summary>
        IBlockNameInfo BlockNameInfo { get; set; }
        /// <summary>チーム情報プロパティ</summary>
        ITeamInfo TeamInfo { get; set; }

        /// <summary>
        /// Lets code that holds an IBlockInfo react when a slot's team or order changes.
        /// </summary>
        event PropertyChangedEventHandler? PropertyChanged;
    }
}
