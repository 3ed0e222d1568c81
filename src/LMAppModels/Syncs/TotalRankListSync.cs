using LMAppModels.Models;
using Prism.Mvvm;

namespace LMAppModels.Syncs
{
  /// <summary>
  /// 有効リーグルート連携用クラス 
  /// </summary>
  public class TotalRankListSync : BindableBase, ITotalRankListSync
  {
    /// <summary>
    /// 総合順位表示区分 
    /// </summary>
    private TotalRankDispType totalRankDispType;
    /// <summary>
    /// Changing the display type notifies listeners only when the value differs.
    /// </summary>
    public TotalRankDispType TotalRankDispType
    {
      get { return totalRankDispType; }
      set
      {
        SetProperty(ref totalRankDispType, value);
      }
    }

    /// <summary>
    /// 印刷フラグ 
    /// </summary>
    private bool printFlag = false;
    /// <summary>
    /// One-shot print trigger: assigning true notifies listeners and the stored value returns to
    /// false.
    /// </summary>
    public bool PrintFlag
    {
      get { return printFlag; }
      set
      {
        SetProperty(ref printFlag, value);
        // The getter therefore always returns false after a set.
        printFlag = false;
      }
    }

    /// <summary>
    /// １ブロックあたりの表示可能行数
    /// ※固定値 
    /// </summary>
    public int MaxLine { get; } = 25;

    /// <summary>
    /// 現在のページ数 
    /// </summary>
    public int PageCnt { get; set; } = 0;

    /// <summary>
    /// 総ページ数 
    /// </summary>
    public int TotalPageCnt { get; set; } = 0;
  }
}
