/*
 * Holds a game's base settings as bindable, validatable properties: names, dates, game kind,
 * member count, block name display, class and ranking options, win point, playoff, memo, table
 * prefix and place. Setters notify through SetProperty. Only WinPoint also validates on each set,
 * through its CustomValidation method, and the inherited ValidateAllObjects checks it again on the
 * whole object.
 */
using LMApp.Models;
using Prism.Mvvm;
using System.ComponentModel.DataAnnotations;

namespace LMAppModels.Models
{
  public class BaseInfo : ValidateableBase, IBaseInfo
  {
    private string gameName = "";
    public string GameName
    {
      get { return gameName; }
      set
      {
        SetProperty(ref gameName, value);
      }
    }
    private string holeName = "";
    public string HoleName
    {
      get { return holeName; }
      set
      {
        SetProperty(ref holeName, value);
      }
    }
    /// <summary>
    /// Both dates start at the moment of construction, including the time of day, until they are
    /// set.
    /// </summary>
    private DateTime fromDay = DateTime.Now;
    public DateTime FromDay
    {
      get { return fromDay; }
      set
      {
        SetProperty(ref fromDay, value);
      }
    }
    private DateTime toDay = DateTime.Now;
    public DateTime ToDay
    {
      get { return toDay; }
      set
      {
        SetProperty(ref toDay, value);
      }
    }
    /// <summary>
    /// 競技区分 
    /// </summary>
    private GameType gameType;
    /// <summary>
    /// Enum-typed settings hold their zero member until they are set.
    /// </summary>
    public GameType GameType
    {
      get { return gameType; }
      set
      {
        SetProperty(ref gameType, value);
      }
    }
    /// <summary>
    /// 所属人数 
    /// </summary>
    private int memberNum = 1;
    public int MemberNum
    {
      get { return memberNum; }
      set
      {
        SetProperty(ref memberNum, value);
      }
    }
    /// <summary>
    /// ブロック名表示区分 
    /// </summary>
    private BlockNameType blockNameType;
    public BlockNameType BlockNameType
    {
      get { return blockNameType; }
      set
      {
        SetProperty(ref blockNameType, value);
      }
    }

    /// <summary>
    /// 勝敗方便１使用区分 
    /// </summary>
    private Ptn2UseType ptn2UseFlag;
    public Ptn2UseType Ptn2UseFlag
    {
      get { return ptn2UseFlag; }
      set
      {
        SetProperty(ref ptn2UseFlag, value);
      }
    }

    /// <summary>
    /// クラス使用区分（０；使用しない、１；使用する 
    /// </summary>
    private UseClassType useClass;
    public UseClassType UseClass
    {
      get { return useClass; }
      set
      {
        SetProperty(ref useClass, value);
      }
    }

    /// <summary>
    /// クラス点未設定有無 
    /// falseは未設定（エラー）あり 
    /// </summary>
    private bool classHasError = false;
    /// <summary>
    /// This flag notifies like the others, but no validation attribute in this class checks it.
    /// </summary>
    public bool ClassHasError
    {
      get { return classHasError; }
      set
      {
        SetProperty(ref classHasError, value);
      }
    }

    /// <summary>
    /// 勝利点 
    /// </summary>
    private int? winPoint = 0;
    /// <summary>
    /// 勝利点可否チェック：ValidationCustom部品
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static ValidationResult WinPointValidation(int? value)
    {
      // Null and negative values fail with the E003 message, while zero and any positive number
      // pass; for example, -1 gives an error and 0 gives Success.
      if (value == null || 0 > value)
        return new ValidationResult(Properties.Resources.E003);
      return ValidationResult.Success!;
    }

    /// <summary>
    /// The attribute names the static method by string, so renaming WinPointValidation breaks
    /// validation; the validator passes the property value to it.
    /// </summary>
    [CustomValidation(typeof(BaseInfo), "WinPointValidation")]
    public int? WinPoint
    {
      get { return winPoint; }
      set
      {
        // The value is stored even when invalid, and the error is reported through GetErrors
        // rather than by refusing the value.
        SetProperty(ref winPoint, value);
        // Runs on every assignment, even of an unchanged value, so setting the same bad value
        // again keeps the error recorded.
        ValidateProperty(value, "WinPoint");
      }
    }

    /// <summary>
    /// ランキング方法を優先する区分 
    /// </summary>
    private RankingType rankingPtn;
    public RankingType RankingPtn
    {
      get { return rankingPtn; }
      set
      {
        SetProperty(ref rankingPtn, value);
      }
    }

    /// <summary>
    /// プレーオフ可否 
    /// </summary>
    private PlayoffType playoff;
    public PlayoffType Playoff
    {
      get { return playoff; }
      set
      {
        SetProperty(ref playoff, value);
      }
    }

    private string? gameMemo;
    public string? GameMemo
    {
      get { return gameMemo; }
      set
      {
        SetProperty(ref gameMemo, value);
      }
    }

    /// <summary>
    /// テーブルプレフィックス 
    /// </summary>
    private string? tablePrefix = "TNo";
    public string? TablePrefix
    {
      get { return tablePrefix; }
      set
      {
        SetProperty(ref tablePrefix, value);
      }
    }

    private string? placeName;
    public string? PlaceName
    {
      get { return placeName; }
      set
      {
        SetProperty(ref placeName, value);
      }
    }

    /// <summary>
    /// 選手情報リーヴ表示状態 
    /// </summary>
    public bool PlayerInfoLeave { get; set; }

    /// <summary>
    /// BlockSetting Error 
    /// </summary>
    public bool IsBlockSettingError { get; set; }

  }
}
