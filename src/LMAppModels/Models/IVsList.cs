/*
 * Describes one match card as shown and run on screen. It carries the block, game number, two
 * ordering schemes (OrderInTeam for the league grid and OrderInSetsu within a setsu), the status,
 * the table, the team on each side, the referee by team or by player, and each side's result.
 * Start and end times are display strings, not DateTime. MatchLeft and MatchRight give the two
 * sides as positions, while LeftTeamID and RightTeamID give them as IDs.
 */
namespace LMAppModels.Models
{
    /// <summary>
    /// The seven nullable Action properties match the seven optional command arguments of the
    /// IVsListMethod fetch methods. A card built without them has null actions, so callers must
    /// check for null before invoking. RefreeText and MatchString are read-only and give the
    /// display form.
    /// </summary>
    public interface IVsList
    {
        /// <summary>ブロックID</summary>
        int BlockID { get; set; }
        /// <summary>ゲーム終了日時（参考表示用）</summary>
        string GameEndDateTime { get; set; }
        /// <summary>試合番号</summary>
        int GameNo { get; set; }
        /// <summary>ゲーム開始日時（参考表示用）</summary>
        string GameStartDateTime { get; set; }
        /// <summary>待機呼出</summary>
        bool StandbyCall { get; set; }
        /// <summary>メモ</summary>
        string Memo { get; set; }
        /// <summary>順番（リーグ戦の組表用）</summary>
        int OrderInTeam { get; set; }
        /// <summary>審判者ID（個人の場合は0）</summary>
        int RefreePlayerID { get; set; }
        /// <summary>審判者ID</summary>
        int RefreeTeamID { get; set; }
        /// <summary>節No</summary>
        int SetsuNo { get; set; }
        /// <summary>順番（組毎表の組表用）</summary>
        int OrderInSetsu { get; set; }
        ///<summary>節名称名 + N回戦 表示値プロパティ</summary>
        string SetsuDisp { get; }
        /// <summary>状態</summary>
        StatusType Status { get; set; }
        /// <summary>テーブルNo</summary>
        string TableNo { get; set; }

        /// <summary>SetsuNo,OrderInSetsuの左側の値</summary>
        int MatchLeft { get; set; }
        /// <summary>SetsuNo,OrderInSetsuの右側の値</summary>
        int MatchRight { get; set; }
        /// <summary>左側のチームID</summary>
        int LeftTeamID { get; set; }
        /// <summary>右側のチームID</summary>
        int RightTeamID { get; set; }
        ///<summary>審判者名（チーム名）</summary>
        string RefreeTeamName { get; set; }
        ///<summary>審判者名（選手名）</summary>
        string RefreePlayerName { get; set; }

        ///<summary>審判者名</summary>
        string RefreeText { get; }

        /// <summary>ブロック名称プロパティ</summary>
        IBlockNameInfo BlockNameInfo { get; set; }
        /// <summary>試合情報(チーム情報か個人情報のどちらか)</summary>
        string MatchString { get; }
        /// <summary>左側対戦リスト</summary>
        IVsResult LeftResult { get; set; }
        /// <summary>右側対戦リスト</summary>
        IVsResult RightResult { get; set; }

        /// <summary>プリントコマンド</summary>
        Action? PrintAction { get; set; }
        /// <summary>対戦開始コマンド</summary>
        Action? GameStartAction { get; set; }
        /// <summary>対戦停止コマンド</summary>
        Action? GameStopAction { get; set; }
        /// <summary>対戦終了コマンド</summary>
        Action? GameEndAction { get; set; }
        /// <summary>対戦取消コマンド</summary>
        Action? GameTorikeshiAction { get; set; }
        /// <summary>自動呼出コマンド</summary>
        Action? AutoSpeakAction { get; set; }
        /// <summary>審判者選択コマンド</summary>
        Action? RefreeSelectAction { get; set; }
    }
}
