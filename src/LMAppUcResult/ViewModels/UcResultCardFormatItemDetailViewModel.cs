/*
 * The result card detail dialog that UcResultListViewModel opens for one finished match (a card
 * click or the match number search). It is given the title, the table prefix and the match
 * ("GameResult"), whose points and table are edited in place; the points are checked as in the
 * lists. It closes with OK and "MethodType" Update (save the corrections) or Torikeshi (cancel the
 * result), or with Cancel.
 */
namespace LMAppUcResult.ViewModels;

public class UcResultCardFormatItemDetailViewModel : BindableBase, IDialogAware
{
    [Dependency]
    public ILog Log { get; set; } = null!;

    [Dependency]
    public IVsResultMethod VsResultMethod { get; set; } = null!;

    private string title = string.Empty;
    /// <summary>
    /// タイトル
    /// </summary>
    public string Title
    {
        get => title;
        set => SetProperty(ref title, value);
    }

    private string? tablePrefix;
    /// <summary>
    /// テーブルプレフィックス
    /// </summary>
    public string? TablePrefix
    {
        get => tablePrefix;
        set => SetProperty(ref tablePrefix, value);
    }

    private IVsList? gameResult;
    /// <summary>
    /// 試合結果
    /// </summary>
    public IVsList? GameResult
    {
        get => gameResult;
        set => SetProperty(ref gameResult, value);
    }

    public DialogCloseListener RequestClose { get; }

    private DelegateCommand<string>? pointLostFocusCommand;
    /// <summary>
    /// ポイントフォーカス喪失コマンド: the parameter names the edited side ("Left" or "Right").
    /// </summary>
    public DelegateCommand<string> PointLostFocusCommand =>
        pointLostFocusCommand ??= new DelegateCommand<string>(param =>
            VsResultMethod.PointCheck([GameResult!.LeftResult, GameResult.RightResult], param));

    private DelegateCommand? updateCommand;
    /// <summary>
    /// 更新
    /// </summary>
    public DelegateCommand UpdateCommand => updateCommand ??= new DelegateCommand(() => Close(GameResultMethodType.Update));

    private DelegateCommand? torikeshiCommand;
    /// <summary>
    /// 結果取消
    /// </summary>
    public DelegateCommand TorikeshiCommand => torikeshiCommand ??= new DelegateCommand(() => Close(GameResultMethodType.Torikeshi));

    private DelegateCommand? closeCommand;
    /// <summary>
    /// 閉じる
    /// </summary>
    public DelegateCommand CloseCommand => closeCommand ??= new DelegateCommand(() => RequestClose.Invoke(new DialogResult(ButtonResult.Cancel)));

    private void Close(GameResultMethodType methodType)
    {
        Log.Info($"UcResultCardFormatItemDetail : {methodType}");
        RequestClose.Invoke(new DialogParameters { { "MethodType", methodType } }, ButtonResult.OK);
    }

    public bool CanCloseDialog() => true;

    public void OnDialogClosed()
    {
    }

    public void OnDialogOpened(IDialogParameters parameters)
    {
        Title = parameters.GetValue<string>("Title");
        TablePrefix = parameters.GetValue<string>("TablePrefix");
        GameResult = parameters.GetValue<IVsList>("GameResult");
    }
}
