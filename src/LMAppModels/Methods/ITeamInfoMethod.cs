/*
 * Declares reading, writing and deleting team records. One GetTeamInfo overload takes a flag that
 * controls whether member details are loaded. GetTeamInfos<T> lets the caller choose the element
 * type of the list. Because it inherits IMethodBase, the same object also exposes DbOpen/DbClose,
 * raw SQL execution, table truncation and sequence clearing.
 */
using LMAppModels.Models;

namespace LMAppModels.Methods
{
    /// <summary>「tb_teaminfo」テーブルを操作するクラスのインターフェース</summary>
    public interface ITeamInfoMethod : IMethodBase
    {
        /// <summary>チーム情報　チームメンバー情報を含めて取得する</summary>
        /// <param name="teamID">チームID</param>
        ITeamInfo GetTeamInfo(int teamID, bool teamMemberFlg);

        /// <summary>チーム情報　チーム情報を取得する</summary>
        /// <param name="teamID">チームID</param>
        ITeamInfo GetTeamInfo(int teamID);

        /// <summary>チーム情報一覧を取得する</summary>
        List<ITeamInfo> GetTeamInfos();

        /// <summary>チーム情報一覧を取得する</summary>
        List<T> GetTeamInfos<T>();
        /// <summary>
        /// Initializes team data and takes no arguments, unlike the block Init methods, which need
        /// the block settings.
        /// </summary>
        void Init();

        /// <summary>チーム情報を登録する</summary>
        /// <param name="teamInfo">チーム情報</param>
        void SaveValue(ITeamInfo teamInfo);

        /// <summary>チーム情報を削除する</summary>
        /// <param name="teamInfo">チーム情報</param>
        void DeleteValue(ITeamInfo teamInfo);
    }
}
