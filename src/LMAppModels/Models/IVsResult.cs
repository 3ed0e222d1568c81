using Prism.Mvvm;

namespace LMAppModels.Models
{
    /// <summary>「tb_vsresult」テーブルのレコード＋テーブル結合した値</summary>
    public interface IVsResult
    {
        /// <summary>試合番号</summary>
        int GameNo { get; set; }
        /// <summary>選手ID</summary>
        int PlayerID { get; set; }
        /// <summary>得点</summary>
        int? Point { get; set; }
        /// <summary>勝ち点 勝利の得点</summary>
        int WinPoint { get; set; }
        /// <summary>試合結果</summary>
        ResultType Result { get; set; }
        /// <summary>チームID</summary>
        int TeamID { get; set; }

        /// <summary>チーム情報プロパティ（値結合）</summary>
        ITeamInfo? TeamInfo { get; set; }

        ///<summary>選手情報プロパティ（値結合）</summary>
        IPlayerInfo? PlayerInfo { get; set; }

        ///<summary>エラー情報格納プロパティ（値結合）</summary>
        ErrorsContainer<string> ErrContainer { get; }

        /// <summary>プロパティの検証</summary>
        void ValidateProperties();

        /// <summary>エラー情報存在判定プロパティ（値結合）</summary>
        bool HasErrors { get; }
    }
}
