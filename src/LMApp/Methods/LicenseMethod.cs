/*
 * Validates a licence key by passing it to the native function lmlic in lmapp_lic.dll, and stores
 * the key as a user-scoped application setting. Check() validates the stored key, while Regist
 * saves a key without validating it.
 */
using LMApp.Methods.IF;
using log4net;
using System.Configuration;
using System.Runtime.InteropServices;
using Unity;

namespace LMApp.Methods
{
    public class LicenseMethod : ILicenseMethod
    {
        /// <summary>
        /// LMAppの認証Dll呼び出しメソッド
        /// </summary>
        /// <param name="licKey">ユーザー固有のKey</param>
        /// <returns>True</returns>
        [DllImport("lmapp_lic.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Boolean lmlic([MarshalAs(UnmanagedType.LPStr)] string licKey);

        [Dependency]
        public ILog Log { get; set; } = default!;

        public bool Check(string key)
        {
#pragma warning disable CA1416 // このプロパティの呼び出しは、プラットフォーム互換ではありません
            var vm = lmlic(key);
#pragma warning restore CA1416 // このプロパティの呼び出しは、プラットフォーム互換ではありません
            return vm;
        }

        /// <summary>
        /// Check　セーブデータのライセンスが正しいか確認する
        /// </summary>
        /// <returns>True</returns>
        public bool Check()
        {
            // Logs where the user configuration file lives; the key itself is logged only as
            // "(none)" or as asterisks.
            Log.Info("setting path : " + ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath);
            string key = Properties.Settings.Default.lic;
            Log.Info("check License : " + (string.IsNullOrEmpty(key) ? "(none)" : "****"));
            return Check(key);
        }

        /// <summary>
        /// Regist　ライセンスを登録する
        /// </summary>
        public void Regist(string key)
        {
            Properties.Settings.Default.lic = key;
            // Save persists the user-scoped setting, so a later Check() reads the newly registered
            // key.
            Properties.Settings.Default.Save();
        }
    }
}
