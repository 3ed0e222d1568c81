/*
 * Tells the detail dialog's caller whether to save an edit or cancel a result.
 */
namespace LMAppUcResult.ViewModels;

public enum GameResultMethodType
{
    Update,     // 試合情報行更新
    Torikeshi,  // 結果取消（棄権）
}
