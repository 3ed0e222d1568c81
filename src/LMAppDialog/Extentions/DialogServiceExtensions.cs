/*
 * Adds shortcut methods to Prism's IDialogService that build DialogParameters under fixed keys and
 * open registered dialogs by name: message boxes, a dialog that runs an action, app info, and
 * speech settings and status. The modal helpers use ShowDialog, capture the result in the close
 * callback and return it after the dialog closes. Only ShowSpeakStatus opens its dialog
 * non-modally, with Show. A null service skips the call, so the helpers that return a result then
 * hand back their preset default.
 */
using System;
using LMAppDialog.Properties;
using LMAppModels.Models;
using Prism.Dialogs;
using SpeakCtrl.Models;

namespace LMAppDialog.Extentions;

/// <summary>
/// Values sent to the UcMessage dialog under the IconType and ButtonType keys.
/// </summary>
public enum MsgIconType { Error, Information, Question, Exclamation, None }
public enum MsgButtonType { OK, OKCancel, YesNoCancel, YesNo }

public static class DialogServiceExtensions
{
    public static IDialogResult ShowMessage(this IDialogService dlgService, string message, string title, MsgIconType msgIconTypes, MsgButtonType msgButtonTypes)
    {
        var parameters = new DialogParameters() {
            {"Text", message },
            {"Title", title },
            {"IconType",msgIconTypes },
            {"ButtonType",msgButtonTypes },
        };

        // Cancel is what callers get when the service is null or the callback never runs.
        IDialogResult ret = new DialogResult(ButtonResult.Cancel);
        dlgService?.ShowDialog("UcMessage", parameters, dret => {
            ret = dret;
        });
        return ret;
    }
    public static void ShowMessageInfo(this IDialogService dlgService, string message, string title = null)
    {
        // Unlike ShowMessage, a null title falls back to the application name from resources, and
        // the dialog result is discarded.
        var parameters = new DialogParameters() {
            {"Text", message },
            {"Title", title ?? Resources.AppName },
            {"IconType", MsgIconType.Information},
            {"ButtonType", MsgButtonType.OK},
        };

        dlgService?.ShowDialog("UcMessage", parameters, _ => { });
    }
    /// <summary>
    /// 問い合わせメッセージ
    /// </summary>
    public static IDialogResult ShowMessageQuestion(this IDialogService dlgService, string message, string title = null)
    {
        var parameters = new DialogParameters() {
            {"Text", message },
            {"Title", title ?? Resources.AppName },
            {"IconType",MsgIconType.Question },
            {"ButtonType",MsgButtonType.OKCancel },
        };

        // Callers compare the result with ButtonResult.OK; Cancel is also returned when no service
        // is available.
        IDialogResult ret = new DialogResult(ButtonResult.Cancel);
        dlgService?.ShowDialog("UcMessage", parameters, dret => {
            ret = dret;
        });
        return ret;
    }
    public static void ShowMessageErr(this IDialogService dlgService, string message, string title = null)
    {
        var parameters = new DialogParameters() {
            {"Text", message },
            {"Title", title ?? Resources.AppName },
            {"IconType",MsgIconType.Error },
            {"ButtonType", MsgButtonType.OK},
        };

        dlgService?.ShowDialog("UcMessage", parameters, _ => { });
    }
    public static void ShowMessageExclamation(this IDialogService dlgService, string message, string title = null)
    {
        var parameters = new DialogParameters() {
            {"Text", message },
            {"Title", title ?? Resources.AppName },
            {"IconType",MsgIconType.Exclamation },
            {"ButtonType", MsgButtonType.OK},
        };

        dlgService?.ShowDialog("UcMessage", parameters, _ => { });
    }

    public static bool ShowDialogRunning(this IDialogService dlgService, Action action)
    {
        var parameters = new DialogParameters() {
            {"Title", "" },
            {"Action", action },
        };

        // The result starts at None, so this returns true only when UcRunning closes with OK;
        // Cancel, Abort or a null service all give false.
        IDialogResult ret = new DialogResult(ButtonResult.None);
        dlgService?.ShowDialog("UcRunning", parameters, dret => {
            ret = dret;
        });
        return ret.Result == ButtonResult.OK;
    }

    public static void ShowAppInfo(this IDialogService dlgService)
    {
        var parameters = new DialogParameters() {
            {"Title", "" },
        };
        dlgService?.ShowDialog("UcInfo", parameters, _ => { });
    }

    public static IDialogResult ShowSpeakInfo(this IDialogService dlgService, ISpeakCtrlInfo speakInfo)
    {
        var parameters = new DialogParameters() {
            {"Title", "呼び出し設定" },
            {"Info", speakInfo},
        };

        IDialogResult ret = new DialogResult(ButtonResult.Cancel);
        dlgService?.ShowDialog("UcSpeakSetting", parameters, dret => {
            ret = dret;
        });
        return ret;
    }
    public static void ShowSpeakStatus(this IDialogService dlgService)
    {
        var parameters = new DialogParameters() {
            {"Title", "呼び出し一覧" },
        };
        // Show is non-modal, so this returns at once without waiting for the status dialog to
        // close.
        dlgService?.Show("UcSpeakStatus", parameters, _ => { });
    }
}
