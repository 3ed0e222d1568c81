namespace LMAppModels.Models
{
    /// <summary>順位表対戦結果リストのインターフェース</summary>
    public interface ILeagueTablePoint
    {
        /// <summary>リスト活性化
        /// <para>true : 不活性</para></summary>
        bool DisableFlg { get; set; }
        /// <summary>負の数</summary>
        int Lose { get; set; }
        /// <summary>状態</summary>
        StatusType Status { get; set; }
        /// <summary>試合未実施フラグ</summary>
        bool NoGameFlg { get; set; }
        /// <summary>勝の数</summary>
        int Win { get; set; }
        /// <summary>勝者得点（併記）</summary>
        string WinString { get; set; }
        /// <summary>負者得点（併記）</summary>
        string LoseString { get; set; }

        /// <inheritdoc />
        string ToString();
    }
}
