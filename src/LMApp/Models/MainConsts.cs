/*
 * Cursor and refresh helpers for the main window. CursorsWait marshals onto the application
 * dispatcher, so any thread can set or clear the wait cursor.
 */
using System.Windows.Input;
using System.Windows.Threading;

namespace LMApp.Models
{
    /// <summary>
    /// メインウィンドウ用共通メソッドクラス
    /// </summary>
    public static class MainConsts
    {
        /// <summary>
        /// カーソルの制御
        /// </summary>
        /// <param name="flg">true:待機カーソル表示／false:解除</param>
        public static void CursorsWait(bool flg)
        {
            // uiスレッド以外から呼び出すために使用
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                Mouse.OverrideCursor = flg ? Cursors.Wait : null;
            });
        }

        /// <summary>
        /// 表示更新するために使用 応答在中カーソル表示解除とか
        /// </summary>
        public static void DoEvents()
        {
            // DoEvents queues a Background-priority callback that ends a nested frame.
            // Higher-priority work such as rendering runs first, and then PushFrame returns.
            DispatcherFrame f = new DispatcherFrame();
            DispatcherOperationCallback b = new DispatcherOperationCallback((object obj) =>
            {
                ((DispatcherFrame)obj).Continue = false;
                return null;
            });
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, b, f);
            Dispatcher.PushFrame(f);
        }
    }
}
