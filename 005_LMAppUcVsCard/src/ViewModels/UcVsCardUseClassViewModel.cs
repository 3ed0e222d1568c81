using log4net;
using LMAppModels.Models;
using LMAppModels.Syncs;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation.Regions;
using System;
using System.Globalization;
using Unity;

namespace LMAppUcVsCard.ViewModels;

/// <summary>
/// KeepAlive false drops the view when navigated away, so each visit gets a new view model.
/// </summary>
[RegionMemberLifetime(KeepAlive = false)]
public class UcVsCardUseClassViewModel : BindableBase, IDisposable
{
    private IVsList _vsListSync;
    private string _blockName;
    private DelegateCommand windowClose;

    #region Dependency Injection
    [Dependency]
    public ILog Log { get; set; }
    [Dependency]
    public IBaseInfo BaseInfo { get; set; }
    [Dependency]
    public IVsListSync DepVsListSync { get; set; }

    /// <summary>
    /// Reads the match handed to the shared sync, as UcVsCardViewModel does.
    /// </summary>
    [InjectionMethod]
    public void Initialize()
    {
        VsListSync = DepVsListSync.VsList;
        if (BaseInfo.BlockNameType == BlockNameType.Alphabet)
        {
            BlockName = VsListSync?.BlockNameInfo?.BlockNameText;
        }
        else
        {
            BlockName = VsListSync?.BlockNameInfo?.BlockNameNumeric.ToString(CultureInfo.CurrentCulture);
        }
    }
    #endregion

    #region プロパティ
    public IVsList VsListSync
    {
        get => _vsListSync;
        set => SetProperty(ref _vsListSync, value);
    }

    public string BlockName
    {
        get => _blockName;
        set => SetProperty(ref _blockName, value);
    }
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
