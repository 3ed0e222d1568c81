/*
 * The tournament's basic settings record: event dates, game type, ranking rule, block-name style,
 * doubles and ranking-class use, scoring, memo, place and table prefix. Two error flags let other
 * screens report bad ranking or block setup. It extends INotifyDataErrorInfo, so bound views can
 * show per-property validation errors. WinPoint is nullable, so "not entered" is kept apart from a
 * zero score. PlayerInfoLeave records whether player data is carried over.
 */
using System.ComponentModel;

namespace LMAppModels.Models
{
    /// <summary>「tb_baseinfo」レコード
    /// <para>基本情報</para></summary>
    public interface IBaseInfo: INotifyDataErrorInfo
    {
        /// <summary>開催開始日</summary>
        DateTime FromDay { get; set; }
        /// <summary>対戦名</summary>
        string GameName { get; set; }
        /// <summary>試合設定</summary>
        GameType GameType { get; set; }
        /// <summary>ホール名</summary>
        string HoleName { get; set; }
        /// <summary>参加者数
        /// <para>（団体戦においては1チームの選手の最大登録数)</para></summary>
        int MemberNum { get; set; }
        /// <summary>決勝戦の有無</summary>
        PlayoffType Playoff { get; set; }
        /// <summary>順位表の順位判定</summary>
        RankingType RankingPtn { get; set; }
        /// <summary>ブロック名称の表示タイプ</summary>
        BlockNameType BlockNameType { get; set; }
        /// <summary>ダブルスの試合の有無</summary>
        Ptn2UseType Ptn2UseFlag { get; set; }
        /// <summary>開催終了日</summary>
        DateTime ToDay { get; set; }
        /// <summary>個人ランキング情報を使うか否か</summary>
        UseClassType UseClass { get; set; }
        /// <summary>ランキング情報に通常時又はダブルスの登録があるかないかのフラグ</summary>
        bool ClassHasError { get; set; }
        /// <summary>ブロック設定に不備があった場合のフラグ</summary>
        bool IsBlockSettingError { get; set; }
        /// <summary>試合メモ</summary>
        string GameMemo { get; set; }
        /// <summary>勝ち点 勝利の得点</summary>
        int? WinPoint { get; set; }
        /// <summary>テーブルプレフィックス</summary>
        string TablePrefix { get; set; }
        /// <summary>場所</summary>
        string PlaceName { get; set; }
        /// <summary>選手情報引継ぎフラグ</summary>
        bool PlayerInfoLeave { get; set; }

        /// <summary>
        /// Declared directly, because this interface does not extend INotifyPropertyChanged, so
        /// that holders of IBaseInfo can observe setting changes.
        /// </summary>
        event PropertyChangedEventHandler? PropertyChanged;
    }
}
