/*
 * Passes a home ID with a Status signal that drops back to Invalid after each change notification.
 */
using LMAppModels.Models;
using Prism.Mvvm;

namespace LMAppModels.Syncs
{
  public class HomeInfoSync : BindableBase, IHomeInfoSync
  {
    /// <summary>
    /// Home ID ( -1 ... Default )
    /// </summary>
    public int HomeID { get; set; } = -1;

    private SyncStatus status;
    public SyncStatus Status
    {
      get { return status; }
      set
      {
        SetProperty(ref status, value);
        status = SyncStatus.Invalid;
      }
    }

  }
}
