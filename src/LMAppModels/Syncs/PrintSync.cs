/*
 * Shares print state between views. InitDisp and BlockID notify listeners when they change, while
 * Print is a plain flag that raises nothing, so listeners learn of it only by reading it.
 */
using Prism.Mvvm;

namespace LMAppModels.Syncs
{

  /// <summary>
  /// 印刷連携モデル 
  /// </summary>
  public class PrintSync : BindableBase, IPrintSync
  {
    /// <summary>
    /// 初期表示フラグ 
    /// </summary>
    private bool initDisp = false;
    public bool InitDisp
    {
      get { return (initDisp); }
      set
      {
        SetProperty(ref initDisp, value);
      }
    }

    /// <summary>
    /// ブロックID 
    /// </summary>
    private int blockID = 0;

    /// <summary>
    /// 印刷実行指示 
    /// </summary>
    public bool Print { get; set; }

    public int BlockID
    {
      get { return (blockID); }
      set
      {
        SetProperty(ref blockID, value);
      }
    }
  }

}
