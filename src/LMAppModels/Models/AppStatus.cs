/*
 * Holds application-wide status as bindable properties. These cover the app name, data source,
 * start and settings kinds, print preview and referee flags, the player list kind, and whether
 * players may be rearranged. Each setter goes through SetProperty, so views are told only when a
 * value really changes. Four ActionControl objects describe buttons, each pairing enabled and
 * visible flags with an action delegate that a view can bind to and invoke.
 */
using Prism.Mvvm;

namespace LMAppModels.Models
{
  /// <summary>
  /// アプリケーションステータスクラス 
  /// </summary>
  public class AppStatus : BindableBase, IAppStatus
  {
    /// <summary>
    /// AppDirPath
    /// </summary>
    public string LocalAppDirPath { get; set; } = null!;

    /// <summary>
    /// アプリケーション名 
    /// </summary>
    private string appName = null!;
    /// <summary>
    /// appName starts as null despite its type, so readers see null until the first assignment.
    /// </summary>
    public string AppName
    {
      get { return appName; }
      set
      {
        SetProperty(ref appName, value);
      }
    }

    /// <summary>
    /// データソース 
    /// </summary>
    private string dataSource = string.Empty;
    /// <summary>
    /// ゲームスタート区分
    /// </summary>
    private GameStartType gameStart;
    public GameStartType GameStart
    {
      get { return gameStart; }
      set
      {
        SetProperty(ref gameStart, value);
      }
    }
    /// <summary>
    /// 設定区分
    /// </summary>
    private SettingType settings;
    public SettingType Settings
    {
      get { return settings; }
      set
      {
        SetProperty(ref settings, value);
      }
    }
    /// <summary>
    /// DataSource
    /// </summary>
    public string DataSource
    {
      get { return dataSource; }
      set
      {
        SetProperty(ref dataSource, value);
      }
    }

    /// <summary>
    /// 印刷プレビューの使用可否 
    /// </summary>
    private bool printPreview = false;
    /// <summary>
    /// Starts false, so print preview stays off until it is turned on.
    /// </summary>
    public bool PrintPreview
    {
      get { return printPreview; }
      set
      {
        SetProperty(ref printPreview, value);
      }
    }

    /// <summary>
    /// 線審の自動決定の可否 
    /// </summary>
    private bool autoSetReferee;
    public bool AutoSetReferee
    {
      get { return autoSetReferee; }
      set
      {
        SetProperty(ref autoSetReferee, value);
      }
    }

    /// <summary>
    /// 選手一覧区分 
    /// </summary>
    private PlayerSelectType playerSelectType;
    public PlayerSelectType PlayerSelectType
    {
      get { return (playerSelectType); }
      set
      {
        SetProperty(ref playerSelectType, value);
      }
    }

    /// <summary>
    /// 選手組み換え可能状態 
    /// </summary>
    private bool authenticationStatus;
    public bool AuthenticationStatus
    {
      get { return (authenticationStatus); }
      set
      {
        SetProperty(ref authenticationStatus, value);
      }
    }

    /// <summary>
    /// 選手追加選択ボタン 
    /// </summary>
    private ActionControl playerSelectAction = new();
    /// <summary>
    /// Created up front so that bindings to PlayerSelectAction.IsEnabled find an object. Replacing
    /// the whole instance raises a change for this property, while toggling its flags raises
    /// changes on the ActionControl itself.
    /// </summary>
    public ActionControl PlayerSelectAction
    {
      get { return playerSelectAction; }
      set
      {
        SetProperty(ref playerSelectAction, value);
      }
    }
    /// <summary>
    /// 全削除ボタン 
    /// </summary>
    private ActionControl playerAllDeleteAction = new();
    public ActionControl PlayerAllDeleteAction
    {
      get { return playerAllDeleteAction; }
      set
      {
        SetProperty(ref playerAllDeleteAction, value);
      }
    }
    /// <summary>
    /// 自動配置ボタン 
    /// </summary>
    private ActionControl playerAutoPositionAction = new();
    public ActionControl PlayerAutoPositionAction
    {
      get { return playerAutoPositionAction; }
      set
      {
        SetProperty(ref playerAutoPositionAction, value);
      }
    }
    /// <summary>
    /// 全クリアボタン 
    /// </summary>
    private ActionControl playerPositionAllClearAction = new();
    public ActionControl PlayerPositionAllClearAction
    {
      get { return playerPositionAllClearAction; }
      set
      {
        SetProperty(ref playerPositionAllClearAction, value);
      }
    }
  }

  /// <summary>
  /// Button state a view can bind to: changes to IsEnabled or IsVisibility notify on this object,
  /// and ActionProc runs the button's work.
  /// </summary>
  public class ActionControl : BindableBase
  {
    /// <summary>
    /// アクションの実行可能
    /// </summary>
    private bool isEnabled;
    public bool IsEnabled
    {
      get { return isEnabled; }
      set
      {
        SetProperty(ref isEnabled, value);
      }
    }
    /// <summary>
    /// 当該コントロールの可視制御
    /// </summary>
    private bool isVisibility;
    /// <summary>
    /// Both flags default to false, so a new control starts disabled and hidden until they are set.
    /// </summary>
    public bool IsVisibility
    {
      get { return isVisibility; }
      set
      {
        SetProperty(ref isVisibility, value);
      }
    }
    /// <summary>
    /// 行動デリゲート 
    /// </summary>
    private System.Action? actionProc;
    /// <summary>
    /// Null until assigned, so callers must check it before invoking; assigning a different
    /// delegate notifies just as the flags do.
    /// </summary>
    public System.Action? ActionProc
    {
      get { return actionProc; }
      set
      {
        SetProperty(ref actionProc, value);
      }
    }
  }
}
