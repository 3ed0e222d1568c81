/*
 * Passes a player's ID and block position; only Status notifies, so set the plain properties
 * before it.
 */
using LMAppModels.Models;
using Prism.Mvvm;

namespace LMAppModels.Syncs
{
  public class PlayerSelectSync : BindableBase, IPlayerSelectSync
  {
    /// <summary>
    /// 選手ID
    /// </summary>
    public int PlayerID { get; set; }
    /// <summary>
    /// ブロックID 
    /// </summary>
    public int BlockId { get; set; }
    /// <summary>
    /// ブロック内順序
    /// </summary>
    public int BlockOrderNum { get; set; }

    private SyncStatus status;
    public SyncStatus Status
    {
      get { return status; }
      set
      {
        // Status keeps its value, so assigning the same status twice notifies only once.
        SetProperty(ref status, value);
      }
    }
  }
}
