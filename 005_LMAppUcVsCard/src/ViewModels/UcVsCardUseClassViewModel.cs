using log4net;
using LMAppModels.Models;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation.Regions;
using System;
using Unity;

namespace LMAppUcVsCard.ViewModels;

/// <summary>
/// KeepAlive false drops the view when navigated away, so each visit gets a new view model.
/// </summary>
[RegionMemberLifetime(KeepAlive = false)]
public class UcVsCardUseClassViewModel : BindableBase, IDisposable
{
    private DelegateCommand windowClose;

    #region Dependency Injection
    [Dependency]
    public ILog Log { get; set; }
    [Dependency]
    public IBaseInfo BaseInfo { get; set; }
    [Dependency]
    public IVsList VsListSync { get; set; }
    #endregion

    #region Close Command
    /// <summary>
    /// Closing the window disposes this view model. Dispose only logs.
    /// </summary>
    public DelegateCommand WindowClose => windowClose ??= new DelegateCommand(Dispose);
    public void Dispose()
    {
        // dispose managed resources
        Dispose(true);
        // dispose unmanaged resources
        GC.SuppressFinalize(this);
    }
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            Log.Info("UcVsCardUseClassViewModel Dispose Called!");
        }
    }
    #endregion
}
