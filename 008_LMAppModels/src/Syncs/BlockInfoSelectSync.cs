using LMAppModels.Models;
using Prism.Mvvm;

namespace LMAppModels.Syncs
{
  public class BlockInfoSelectSync : BindableBase, IBlockInfoSelectSync
  {
    /// <summary>
    /// 表示ブロック 
    /// </summary>
    public int BlockID { get; set; }

    /// <summary>
    /// ブロック内順序 
    /// </summary>
    public int OrderNum { get; set; }

    /// <summary>
    /// チームID 
    /// </summary>
    public int TeamID { get; set; }

    /// <summary>
    /// Selection of a block row, passed between views through Status change notifications.
    /// </summary>
    private SyncStatus status;
    public SyncStatus Status
    {
      get { return status; }
      set
      {
        SetProperty(ref status, value);
        // After the change is raised the field goes back to Invalid, so assigning the same value
        // again raises another notification.
        status = SyncStatus.Invalid;
      }
    }

    /// <summary>
    /// Delegate for block update 
    /// </summary>
    public System.Action<int> BlockInfoUpdate { get; set; } = null!;
  }
}
