using LMAppModels.Models;
using Prism.Mvvm;

namespace LMAppModels.Syncs
{
  /// <summary>
  /// Holds the list shared between views; it stays null until assigned.
  /// </summary>
  public class VsListSync : BindableBase, IVsListSync
  {
    /// <summary>
    /// Vs List( IVsList e） 
    /// </summary>
    public IVsList VsList { get; set; } = null!;
  }
}
