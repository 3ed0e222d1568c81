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
        // Every assignment raises a notification, even of the same value, and the value stays
        // for the unset command to read.
        status = value;
        RaisePropertyChanged();
      }
    }

    /// <summary>
    /// Delegate for block update 
    /// </summary>
    public System.Action<int> BlockInfoUpdate { get; set; } = null!;
  }
}
