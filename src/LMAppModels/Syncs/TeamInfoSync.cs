/*
 * Passes a team and its block position. TeamID and Status notify but BlockId and BlockOrderNum do
 * not, so set those two before Status.
 */
using LMAppModels.Models;
using Prism.Mvvm;

namespace LMAppModels.Syncs
{
  public class TeamInfoSync : BindableBase, ITeamInfoSync
  {
    /// <summary>
    /// チームID
    /// </summary>
    private int teamID;
    public int TeamID
    {
      get { return teamID; }
      set
      {
        SetProperty(ref teamID, value);
      }
    }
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
        // Status drops back to Invalid after notifying, so the same status can be sent again.
        SetProperty(ref status, value);
        status = SyncStatus.Invalid;
      }
    }
  }
}
