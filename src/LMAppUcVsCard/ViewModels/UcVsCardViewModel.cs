/*
 * Exposes the match currently held by the injected list sync, together with its block name, for a
 * single card view. After injection, Initialize copies the shared match and formats the block name
 * from the base info's block name type, as text for alphabetic names or as a current-culture
 * number otherwise.
 */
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

[RegionMemberLifetime(KeepAlive = false)]
public class UcVsCardViewModel : BindableBase, IDisposable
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
            // If the match or its block name info is null, the null-conditional chain leaves
            // BlockName null in either branch.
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
    /// Dispose only logs here, because this view model holds no subscriptions to release.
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
            Log.Info("UcVsCardViewModel Dispose Called!");
        }
    }
    #endregion
}
