using LMAppModels.Models;

namespace LMAppModels.Methods
{
    /// <summary>「tb_teammemberinfo」テーブルを操作するクラスのインターフェース</summary>
    public interface ITeamMemberInfoMethod : IMethodBase
    {
        /// <summary>チームメンバー情報を削除する</summary>
        /// <param name="teamMemberInfo">チームメンバー情報</param>
        void DeleteValue(ITeamMemberInfo teamMemberInfo);

        /// <summary>チームメンバー情報を取得する</summary>
        List<ITeamMemberInfo> GetTeamMemberInfos();

        /// <summary>チームメンバー情報を取得する</summary>
        /// <param name="teamID">チームID</param>
        /// <returns>チームメンバー情報</returns>
        List<ITeamMemberInfo> GetTeamMemberInfos(int teamID);

        /// <summary>チームメンバー情報を取得する</summary>
        /// <param name="teamID">チームID</param>
        /// <param name="playerInfoFlg">選手情報を含める場合はtrue</param>
        /// <returns>チームメンバー情報</returns>
        List<ITeamMemberInfo> GetTeamMemberInfos(int teamID, bool playerInfoFlg);

        /// <summary>チームメンバー情報を初期化する</summary>
        void Init();

        /// <summary>チームメンバー情報を登録する</summary>
        /// <param name="teamMemberInfo">チームメンバー情報</param>
        void SaveValue(ITeamMemberInfo teamMemberInfo);
        /// <summary>予選に登録している人数を返却する</summary>
        /// <returns>人数</returns>
        int RegistPlayerCount();
    }
}
