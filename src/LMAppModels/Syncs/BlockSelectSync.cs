/*
 * Carries a block selection between views: BlockID, OrderInTeam and AllBlockDispFlag describe it,
 * and setting Status signals listeners.
 */
using LMAppModels.Models;
using Prism.Mvvm;

namespace LMAppModels.Syncs
{
  public class BlockSelectSync : BindableBase, IBlockSelectSync
  {
    /// <summary>
    /// 表示ブロック
    /// </summary>
    public int BlockID { get; set; }

    /// <summary>
    /// ブロック内順番 
    /// </summary>
    private int orderInTeam = 0;
    public int OrderInTeam
    {
      get { return orderInTeam; }
      set
      {
        SetProperty(ref orderInTeam, value);
      }
    }
    /// <summary>
    /// 全ブロック表示フラグ:TRUE-ブロック固定/false-指定順番 
    /// </summary>
    public bool AllBlockDispFlag { get; set; }

    private SyncStatus status;
    public SyncStatus Status
    {
      get { return status; }
      set
      {
        // After notifying, the field returns to Invalid so the same status can be sent again;
        // assigning Invalid itself raises nothing.
        SetProperty(ref status, value);
        status = SyncStatus.Invalid;
      }
    }
  }
}
