// Stand-in for Microsoft.WindowsAPICodePack.Dialogs: CommonOpenFileDialog and CommonSaveFileDialog over WPF's
// Microsoft.Win32 OpenFileDialog and SaveFileDialog, with the members the program calls.
using System.Collections.ObjectModel;
using Microsoft.Win32;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult
    {
        None = 0,
        Ok = 1,
        Cancel = 2
    }

    /// <summary>
    /// A filter entry: a display name and a list of extensions separated by ',' or ';'
    /// ("*.csv", ".csv" and "csv" all mean files ending in .csv).
    /// </summary>
    public class CommonFileDialogFilter
    {
        public CommonFileDialogFilter(string displayName, string extensionList)
        {
            DisplayName = displayName;
            foreach (var ext in extensionList.Split(',', ';'))
            {
                var e = ext.Trim();
                if (e.Length == 0) continue;
                Extensions.Add(e.StartsWith('*') ? e : "*." + e.TrimStart('.'));
            }
        }

        public string DisplayName { get; }

        public Collection<string> Extensions { get; } = new Collection<string>();

        // WPF filter form: "name|*.a;*.b"
        internal string ToFilterString() => DisplayName + "|" + string.Join(";", Extensions);
    }

    public abstract class CommonFileDialog : IDisposable
    {
        public string Title { get; set; } = "";

        public bool RestoreDirectory { get; set; }

        public string DefaultExtension { get; set; } = "";

        public Collection<CommonFileDialogFilter> Filters { get; } = new Collection<CommonFileDialogFilter>();

        public string FileName { get; private set; } = "";

        protected abstract FileDialog CreateDialog();

        public CommonFileDialogResult ShowDialog()
        {
            var dialog = CreateDialog();
            dialog.Title = Title;
            dialog.RestoreDirectory = RestoreDirectory;
            dialog.DefaultExt = DefaultExtension.TrimStart('.');
            dialog.Filter = string.Join("|", Filters.Select(f => f.ToFilterString()));

            if (dialog.ShowDialog() != true)
                return CommonFileDialogResult.Cancel;

            FileName = dialog.FileName;
            return CommonFileDialogResult.Ok;
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>Chooses an existing file.</summary>
    public class CommonOpenFileDialog : CommonFileDialog
    {
        protected override FileDialog CreateDialog() => new OpenFileDialog { CheckFileExists = true };
    }

    /// <summary>Chooses a file to write; the file need not exist, an existing one is confirmed before it is overwritten.</summary>
    public class CommonSaveFileDialog : CommonFileDialog
    {
        protected override FileDialog CreateDialog() => new SaveFileDialog { OverwritePrompt = true };
    }
}
