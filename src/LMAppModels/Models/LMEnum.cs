using System.ComponentModel;

namespace LMAppModels.Models
{
    /// <summary>順位表の順位判定</summary>
    public enum RankingType
    {
        /// <summary>勝数</summary>
        [Description("勝数")]
        WinCount = 0,
        /// <summary>勝率</summary>
        [Description("勝率")]
        WinRate = 1
    }

    /// <summary>試合設定</summary>
    public enum GameType
    {
        /// <summary>個人戦</summary>
        Individual = 0,
        /// <summary>団体戦</summary>
        Team = 1
    }
    /// <summary>決勝戦判定</summary>
    public enum PlayoffType
    {
        /// <summary>決勝戦なし</summary>
        No = 0,
        /// <summary>決勝戦あり</summary>
        Yes = 1
    }

    /// <summary>ブロック名称表示タイプの判定</summary>
    public enum BlockNameType
    {
        /// <summary>アルファベットでブロックを表示する。</summary>
        Alphabet = 0,
        /// <summary>ブロック数
        /// <para>数値でブロックを表示する</para></summary>
        Numeric = 1
    }

    /// <summary>ブロック間数の有り無し判定</summary>
    public enum Ptn2UseType
    {
        /// <summary>ブロック間数は不使用</summary>
        NotUse = 0,
        /// <summary>ブロック間数は使用</summary>
        Use = 1
    }

    /// <summary>決勝戦への出場状況</summary>
    public enum PlayoffTarget
    {
        /// <summary>決勝対象外</summary>
        NotTarget = 0,
        /// <summary>決勝対象</summary>
        Target = 1,
    }

    /// <summary>ランキングを使用するか否か</summary>
    public enum UseClassType
    {
        /// <summary>ランキングを使わない</summary>
        NotUse = 0,
        /// <summary>ランキングを使う</summary>
        Use = 1
    }

    /// <summary>対戦結果</summary>
    public enum ResultType
    {
        /// <summary>勝敗未決定</summary>
        Invalid = 0,
        /// <summary>勝利</summary>
        Win = 1,
        /// <summary>敗北</summary>
        Lose = 2,
    }

    /// <summary>状態</summary>
    public enum StatusType
    {
        /// <summary>試合未実施</summary>
        NotStart = 0,
        /// <summary>対戦カード未印刷</summary>
        VsCardPrint = 1,
        /// <summary>対戦開始待ち</summary>
        Standby = 2,
        /// <summary>試合開始</summary>
        GameStart = 3,
        /// <summary>試合終了</summary>
        GameEnd = 4,
        /// <summary>不正値</summary>
        Invalid = 99
    }

    /// <summary>ゲーム開始タイプ</summary>
    public enum GameStartType
    {
        /// <summary>通常開始</summary>
        No = 0,
        /// <summary>強制開始</summary>
        Yes = 1,
    }

    /// <summary>同期ステータス</summary>
    public enum SyncStatus
    {
        /// <summary>不正値</summary>
        Invalid = 0,
        /// <summary>登録</summary>
        Insert = 1,
        /// <summary>更新</summary>
        Update = 2,
        /// <summary>削除</summary>
        Delete = 3,
        /// <summary>選択変更</summary>
        SelectChange = 4,
        /// <summary>リロード</summary>
        ReLoad = 5,
    }

    /// <summary>選択選手の区分</summary>
    public enum PlayerSelectType
    {
        /// <summary>試合登録なし</summary>
        NoType,
        /// <summary>団体戦で自由枠あり</summary>
        Any,
        /// <summary>団体戦で自由枠なし</summary>
        One,
        /// <summary>自動入力</summary>
        AutoSet
    }

    /// <summary>節の使用フラグ</summary>
    public enum SetsuUseFlagType
    {
        /// <summary>使用しない</summary>
        NotUse,
        /// <summary>使用する</summary>
        Use,
    }

    /// <summary>設定の状態を表す区分</summary>
    public enum SettingType
    {
        /// <summary>設定中</summary>
        Setting,
        /// <summary>設定済み</summary>
        Done,
        /// <summary>不正値</summary>
        Invalid = 99
    }
}
