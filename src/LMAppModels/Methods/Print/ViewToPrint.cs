/*
 * Builds a fixed document whose pages each hold a fresh instance of a named WPF user control. It
 * then either shows the document in a preview window or sends it to the default printer, depending
 * on the app status. Each entry point first applies paper size and orientation to the print
 * ticket. It then adds one page per item after setting a shared sync object (match, block ID or
 * page number) to that item. The ticket and document are instance fields that are never reset, so
 * calls on the same instance add pages to one document.
 */
using LMAppModels.Models;
using LMAppModels.Syncs;
using System;
using System.Collections.Generic;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Documents.Serialization;
using System.Windows.Markup;
using System.Windows.Xps;
using Unity;

namespace LMAppModels.Methods.Print
{
    public class ViewToPrint : IViewToPrint
    {
        [Dependency()] public IAppStatus AppStatus { get; set; }
        [Dependency()] public IBlockSelectSync BlockSelectSync { get; set; }
        [Dependency()] public IVsListSync VsListSync { get; set; }
        /// <summary>
        /// A4 portrait applies unless a caller such as CardPrint changes these before printing.
        /// </summary>
        public PageMediaSizeName PageMediaSizeName { get; set; } = PageMediaSizeName.ISOA4;
        public PageOrientation PageOrientation { get; set; } = PageOrientation.Portrait;
        /// <summary>
        /// プリントチケット
        /// </summary>
        private readonly PrintTicket ticket = new();
        /// <summary>
        /// 印刷ドキュメント
        /// </summary>
        private readonly FixedDocument fixedDoc = new();

        public ViewToPrint()
        {
        }

        /// <summary>
        /// <b>印刷する</b>
        /// </summary>
        public void PrintVsCard()
        {
            try
            {
                //プリントチケット設定
                PrintCommon();
                //印刷ドキュメント作成
                MakePrintDocument();
                // The same document goes either to a modal preview window or straight to the
                // default printer.
                if (AppStatus.PrintPreview)
                {
                    //プレビュー
                    RunPreview(fixedDoc);
                }
                else
                {
                    //ユーザの指定するプリンタに出力
                    RunPrint(fixedDoc);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public void PrintVsCard(List<IVsList> vsLists)
        {
            try
            {
                //プリントチケット設定
                PrintCommon();
                //印刷ドキュメント作成
                foreach (var vsList in vsLists)
                {
                    // The shared sync object is set to one match before each page is made, so
                    // three matches give three pages in list order.
                    VsListSync.VsList = vsList;
                    MakePrintDocument();
                }
                if (AppStatus.PrintPreview)
                {
                    //プレビュー
                    RunPreview(fixedDoc);
                }
                else
                {
                    //ユーザの指定するプリンタに出力
                    RunPrint(fixedDoc);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Uses the single-page path, so one page is made from whatever block and view are
        /// currently set.
        /// </summary>
        public void PrintLeagueTable()
        {
            try
            {
                PrintVsCard();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public void PrintLeagueTable(List<int> kumiLists)
        {
            // A null list prints nothing and opens no preview.
            if (kumiLists is null)
            {
                return;
            }
            try
            {
                //プリントチケット設定
                PrintCommon();
                //印刷ドキュメント作成
                foreach (var kumi in kumiLists)
                {
                    // The block ID is set before each page and afterwards stays at the last ID in
                    // the list.
                    BlockSelectSync.BlockID = kumi;
                    MakePrintDocument();
                }
                if (AppStatus.PrintPreview)
                {
                    //プレビュー
                    RunPreview(fixedDoc);
                }
                else
                {
                    //ユーザの指定するプリンタに出力
                    RunPrint(fixedDoc);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public void PrintTotalRankList(ITotalRankListSync totalRankListSync)
        {
            try
            {
                //プリントチケット設定
                PrintCommon();
                // Pages are numbered 1 to TotalPageCnt inclusive. A total of 0 adds no pages, but
                // the preview or print step still runs.
                for (int i = 1; i <= totalRankListSync.TotalPageCnt; i++)
                {
                    totalRankListSync.PageCnt = i;
                    MakePrintDocument();
                }
                if (AppStatus.PrintPreview)
                {
                    //プレビュー
                    RunPreview(fixedDoc);
                }
                else
                {
                    //ユーザの指定するプリンタに出力
                    RunPrint(fixedDoc);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// This must run before pages are added. It rebuilds the media size from PageMediaSizeName
        /// and attaches the ticket to the document.
        /// </summary>
        private void PrintCommon()
        {
            //プリントチケット 用紙サイズフォーマット
            ticket.PageMediaSize = new PageMediaSize(PageMediaSizeName);
            ticket.PageOrientation = PageOrientation;
            fixedDoc.PrintTicket = ticket;
        }
        /// <summary>
        /// 印刷ドキュメント作成
        /// </summary>
        private void MakePrintDocument()
        {
            // The view type must have a parameterless constructor and derive from UserControl, and
            // its own Height and Width set the page size.
            var printView = Activator.CreateInstance(Type.GetType(PrintViewClassName)) as UserControl;

            var pageContent = new PageContent();
            var fixedPage = new FixedPage
            {
                Height = printView.Height,
                Width = printView.Width
            };
            Size size = new(printView.Width, printView.Height);
            fixedPage.Children.Add(printView);
            // The control is measured, arranged and laid out at its own size before the page is
            // placed into the document.
            fixedPage.Measure(size);
            fixedPage.Arrange(new Rect(new Point(), size));
            fixedPage.UpdateLayout();
            ((IAddChild)pageContent).AddChild(fixedPage);
            fixedDoc.Pages.Add(pageContent);
        }
        public string PrintViewClassName { get; set; }

        private void RunPreview(FixedDocument fixedDoc)
        {
            var docViewer = new DocumentViewer
            {
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                Margin = new Thickness(0, 0, 0, 0),
                Document = fixedDoc
            };

            var win = new Window
            {
                Title = AppStatus.AppName,
                Content = docViewer
            };
            // ShowDialog blocks until the preview window is closed, so the print call returns only
            // after that.
            win.ShowDialog();
        }

        /// <summary>
        /// 印刷
        /// </summary>
        /// <param name="fixedDoc"></param>
        private void RunPrint(FixedDocument fixedDoc)
        {
            //ローカル印刷設定
            using (LocalPrintServer defaultLocalPrintServer = new LocalPrintServer())
            {
                //既定のプリンターを取得
                using (PrintQueue printQueue = defaultLocalPrintServer.DefaultPrintQueue)
                {
                    // Output goes to the local default print queue; no printer dialog is shown.
                    XpsDocumentWriter xpsdw = PrintQueue.CreateXpsDocumentWriter(printQueue);
                    // The handler hands back the same ticket whenever the writer asks for one, so
                    // every level it asks about uses this paper size and orientation.
                    xpsdw.WritingPrintTicketRequired += new WritingPrintTicketRequiredEventHandler(WritingPrintTicketRequired);
                    xpsdw.Write(fixedDoc, ticket);
                }
            }
        }
        private void WritingPrintTicketRequired(object sender, WritingPrintTicketRequiredEventArgs e)
        {
            e.CurrentPrintTicket = ticket;
        }

    }

}
