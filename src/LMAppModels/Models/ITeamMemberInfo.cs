namespace LMAppModels.Models
{
    /// <summary>「tb_teammemberinfo」テーブルのレコード</summary>
    public interface ITeamMemberInfo
    {
        /// <summary>チームID</summary>
        int TeamID { get; set; }
        /// <summary>チーム内の選手の順番</summary>
        int OrderNum { get; set; }
        /// <summary>選手ID</summary>
        int PlayerID { get; set; }

        /// <summary>プレイヤー情報プロパティ</summary>
        IPlayerInfo PlayerInfo { get; set; }
    }
}
