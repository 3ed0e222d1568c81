/*
 * Modes of the player and team info dialogs (UcPlayerInfo, UcTeamInfo): how the caller opens
 * them (ModeType) and what the user chose on OK (InputModeType).
 */
namespace LMAppDialog.ViewModels
{
    /// <summary>表示モード</summary>
    public enum DisplayModeType
    {
        /// <summary>新規登録（削除不可）</summary>
        NewMode,
        /// <summary>変更（削除可）</summary>
        Editable,
    }

    /// <summary>入力結果</summary>
    public enum InputModeType
    {
        /// <summary>登録・変更</summary>
        Save,
        /// <summary>削除</summary>
        Delete,
    }
}
