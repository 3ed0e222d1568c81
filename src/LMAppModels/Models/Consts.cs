/*
 * Gathers the application's fixed values (status flags, team-count limits, default colours,
 * display strings) with a few static helpers. LocalAppDirPath picks a per-user data folder for
 * each operating system, and ReadSettings and SaveAppSettings use it to load and store
 * LM-APP-Settings.xml through XmlSerializer. On I/O or serialization failures, reading falls back
 * to a default AppSettings and saving returns false, logging in both cases. CursorsWait and Delay
 * are small UI helpers: one switches the mouse cursor on the WPF dispatcher, the other waits and
 * then resumes on the caller's context.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Xml;
using System.Xml.Serialization;
using log4net;

namespace LMAppModels.Models
{
    /// <summary>
    /// 定数クラス
    /// </summary>
    public static class Consts
    {
        /// <summary>
        /// DB最終バージョン
        /// </summary>
        public static readonly string DbVersion = "2.1";
        /// <summary>
        /// 進行中フラグ
        /// </summary>
        public static readonly int GameStart = 1;
        /// <summary>
        /// 試合未設定ＮＯ
        /// </summary>
        public static readonly int NotGameStart = 0;
        /// <summary>
        /// 対戦設定完了フラグ
        /// </summary>
        public static readonly int SettingOK = 1;
        /// <summary>
        /// 対戦設定ＮＯ
        /// </summary>
        public static readonly int SettingNO = 0;
        /// <summary>
        /// プレー設定一時記録ファイル保持数
        /// </summary>
        public static readonly int UsedFilesMax = 10;

        /// <summary>
        /// チーム数最小値
        /// </summary>
        public static readonly int TeamNumMin = 3;

        /// <summary>
        /// チーム数最大値
        /// </summary>
        public static readonly int TeamNumMax = 15;

        /// <summary>
        /// クラス未設定時のクラスID
        /// </summary>
        public static readonly int PlayerNotSet = 0;

        /// <summary>
        /// 「NextBox」が存在しない場合Paramterに設定されるダミーデータ
        /// </summary>
        public static readonly int NextBoxNothing = 0;

        /// <summary>
        /// Zero-valued "not set" markers, in the same style as PlayerNotSet and NextBoxNothing
        /// above.
        /// </summary>
        public static readonly int PlayerLankNotSet = 0;

        public static readonly int HomeNothing = 0;

        public static readonly int TeamNotSet = 0;

        /// <summary>
        /// 勝者表示用ボックスの背景色
        /// </summary>
        public static readonly string DefaultResultWinerBackGroundColor = "Pink";

        /// <summary>
        /// 敗者表示用ボックスの背景色
        /// </summary>
        public static readonly string DefaultResultLoserBackGroundColor = "SkyBlue";

        /// <summary>
        /// リーグ表表示用の背景色（１位）
        /// </summary>
        public static readonly string DefaultLeagueTableNo1BackGroundColor = "Pink";

        /// <summary>
        /// リーグ表表示用の背景色（２位）
        /// </summary>
        public static readonly string DefaultLeagueTableNo2BackGroundColor = "Khaki";

        /// <summary>
        /// リーグ表表示用の背景色（３位）
        /// </summary>
        public static readonly string DefaultLeagueTableNo3BackGroundColor = "LightGreen";

        public static readonly string DefaultLeaguTableWinString = "〇";
        public static readonly string DefaultLeaguTableLoseString = "×";

        /// <summary>
        /// 背景色未使用文字列
        /// </summary>
        public static readonly string NotSetColorString = "（なし）";
        /// <summary>
        /// 背景色未使用時設定値
        /// </summary>
        public static readonly string NotSetColorValue = "#00000000";

        /// <summary>
        /// リーグ表未使用セツ数文字
        /// </summary>
        public static readonly string LeagueTableNotUseSetuString = "－";

        /// <summary>
        /// ローカルアプリディレクトリ取得
        /// </summary>
        /// <returns></returns>
        public static string LocalAppDirPath()
        {
            string dirpath;
            // Each branch adds the same folder name to the platform's usual per-user data
            // location.
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                // On Windows the base is the LOCALAPPDATA environment variable.
                dirpath = Path.Combine(Environment.GetEnvironmentVariable("LOCALAPPDATA"), "M.Dallanex.Soft");
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            {
                // XDG_DATA_HOME, or ~/.local/share when it is unset, gets the app folder added.
                dirpath = Environment.GetEnvironmentVariable("XDG_DATA_HOME") is string xdg ? Path.Combine(xdg, "M.Dallanex.Soft") : null;
                if (dirpath == null)
                {
                    dirpath = Path.Combine(Environment.GetEnvironmentVariable("HOME"), ".local", "share", "M.Dallanex.Soft");
                }
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                // On macOS the base is ~/Library/Application Support.
                dirpath = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "Library", "Application Support", "M.Dallanex.Soft");
            }
            else
            {
                // Any other platform throws; ReadSettings and SaveAppSettings do not catch this
                // exception type, so it reaches their callers.
                throw new NotImplementedException("Unknown OS Platform");
            }
            return dirpath;
        }

        /// <summary>
        /// Returns the settings stored in the app folder, or a new default AppSettings when the
        /// file does not exist or cannot be read or parsed.
        /// </summary>
        public static AppSettings ReadSettings(ILog log)
        {
            try
            {
                AppSettings settings = new AppSettings();
                string filepath = Path.Combine(LocalAppDirPath(), "LM-APP-Settings.xml");
                // A missing file is not an error: the defaults created above are returned
                // unchanged.
                if (File.Exists(filepath))
                {
                    using var sr = new StreamReader(filepath);
                    // CheckCharacters = false stops the reader from rejecting characters that are
                    // not valid XML, so such a file can still be loaded.
                    XmlReaderSettings xmlReaderSettings = new()
                    {
                        CheckCharacters = false,
                    };
                    using XmlReader xmlReader = XmlReader.Create(sr, xmlReaderSettings);
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(AppSettings));
                    // XmlSerializer reports malformed content as InvalidOperationException, which
                    // the filter below catches.
                    settings = (AppSettings)xmlSerializer.Deserialize(xmlReader)!;
                }
                return settings;
            }
            catch (Exception e) when (e is IOException or InvalidOperationException)
            {
                // Logs the failure and returns fresh defaults, so the caller cannot tell a broken
                // file apart from a missing one.
                log.Error(e);
                return new AppSettings();
            }
        }

        /// <summary>
        /// アプリケーション設定の保存
        /// </summary>
        /// <param name="log"></param>
        /// <param name="appSettings"></param>
        /// <returns></returns>
        public static bool SaveAppSettings(ILog log, AppSettings appSettings)
        {
            // The same file name and folder as ReadSettings, so a saved file is what the next read
            // will load.
            try
            {
                // The folder is not created here; if it is missing the writer throws an
                // IOException, and the save returns false.
                using (StreamWriter sw = new StreamWriter(Path.Combine(LocalAppDirPath(), "LM-APP-Settings.xml")))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(AppSettings));
                    serializer.Serialize(sw, appSettings);
                }
                // The log is accessed with ?. throughout, so a null logger is allowed here.
                log?.Info("LM-APP-Settings.xml Save OK.");
                return true;
            }
            catch (Exception e) when (e is IOException or InvalidOperationException)
            {
                log?.Error("LM-APP-Settings.xml Save Abend.");
                log?.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Runs on the UI dispatcher, because Mouse.OverrideCursor has to be set on the UI thread;
        /// true shows the wait cursor and false clears the override back to the normal cursor.
        /// </summary>
        public static void CursorsWait(bool flg) => Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                Mouse.OverrideCursor = flg ? Cursors.Wait : null;
            }
            ));

        /// <summary>
        /// ConfigureAwait(true) makes the code after an awaited Delay continue on the captured
        /// context, such as the UI thread.
        /// </summary>
        public static async Task Delay(int sleepTime)
        {
            await Task.Delay(sleepTime).ConfigureAwait(true);
        }
    }
}
