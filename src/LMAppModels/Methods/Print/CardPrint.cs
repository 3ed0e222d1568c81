/*
 * Starts vs-card printing for no given match, one match or a list of matches. Each path resolves a
 * print helper and sets it to landscape Japanese postcard pages. The no-argument form clears the
 * shared match-sync object before printing, and the single-match form sets it to that match. The
 * list form passes the list on, and the helper fills the sync object per entry. Errors are logged
 * and rethrown.
 */
using LMAppModels.Models;
using LMAppModels.Syncs;
using System;
using System.Collections.Generic;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Unity;

namespace LMAppModels.Methods.Print
{
    public class CardPrint : ICardPrint
    {
        [Dependency()] public log4net.ILog Log { get; set; }
        [Dependency()] public IBaseInfo BaseInfo {  get; set; }
        [Dependency()] public IUnityContainer Container { get; set; }
        [Dependency()] public IVsListSync VsListSync { get; set; }
        public CardPrint()
        {

        }
        /// <summary>
        /// カード印刷起動
        /// </summary>
        public void CardPrintStart()
        {
            try
            {
                Log.Info(Properties.Resources.CardPrintStartText);
                // This is set before PrintVsCard because the page views are created inside that
                // call, after this assignment.
                VsListSync.VsList = null;

                GetSettings().PrintVsCard();
                Log.Info(Properties.Resources.CardPrintEndText);
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                Log.Error(Properties.Resources.CardPrintErrorText);
                throw;
            }
        }
        /// <summary>
        /// 対戦情報単体印刷
        /// </summary>
        /// <param name="vsList"></param>
        public void CardPrintStart(IVsList vsList)
        {
            try
            {
                Log.Info(Properties.Resources.CardPrintStartText);
                VsListSync.VsList = vsList;

                GetSettings().PrintVsCard();
                Log.Info(Properties.Resources.CardPrintEndText);
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                Log.Error(Properties.Resources.CardPrintErrorText);
                throw;
            }
        }

        /// <summary>
        /// The sync object is not touched here; ViewToPrint sets it to each list entry in turn as
        /// it builds pages.
        /// </summary>
        public void CardPrintStart(List<IVsList> vsLists)
        {
            try
            {
                Log.Info(Properties.Resources.CardPrintStartText);

                GetSettings().PrintVsCard(vsLists);
                Log.Info(Properties.Resources.CardPrintEndText);
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                Log.Error(Properties.Resources.CardPrintErrorText);
                throw;
            }
        }

        /// <summary>
        /// The helper is resolved from the container on each print call rather than kept in a
        /// field.
        /// </summary>
        private IViewToPrint GetSettings()
        {
            var viewToPrint = Container.Resolve<IViewToPrint>();
            viewToPrint.PageMediaSizeName = PageMediaSizeName.JapanHagakiPostcard;
            viewToPrint.PageOrientation = PageOrientation.Landscape;
            // These are assembly-qualified type names that ViewToPrint passes to Type.GetType.
            // Renaming the view classes or their assembly means changing these strings.
            viewToPrint.PrintViewClassName = BaseInfo.UseClass == UseClassType.Use ?
                                             "LMAppUcVsCard.Views.UcVsCardUseClass, LMAppUcVsCard" :
                                             "LMAppUcVsCard.Views.UcVsCard, LMAppUcVsCard";
            return viewToPrint;
        }
    }

}
