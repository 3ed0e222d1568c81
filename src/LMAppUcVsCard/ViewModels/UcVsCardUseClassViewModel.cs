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
/// Reads the match and block name as UcVsCardViewModel does.
/// </summary>
[RegionMemberLifetime(KeepAlive = false)]
public class UcVsCardUseClassViewModel : UcVsCardViewModel
{
    #region Close Command
    /// <summary>
    /// Closing the window disposes this view model. Dispose only logs.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            Log.Info("UcVsCardUseClassViewModel Dispose Called!");
        }
    }
    #endregion
}
