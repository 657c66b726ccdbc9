using System.Windows;
using Microsoft.Win32;

namespace Tornevel.UI.Shared.Dialogs
{
    /// <summary>
    /// The Microsoft.Win32 open and save dialogs, set up in steps.
    /// </summary>
    public class FileDialog
    {
        private readonly Microsoft.Win32.FileDialog dialog;

        private FileDialog(Microsoft.Win32.FileDialog dialog)
        {
            this.dialog = dialog;
        }

        public string FileName
        {
            get { return dialog.FileName; }
        }

        public static FileDialog Open()
        {
            return new FileDialog(new OpenFileDialog());
        }

        public static FileDialog Save(string defaultName)
        {
            return new FileDialog(new SaveFileDialog { FileName = defaultName });
        }

        public FileDialog Title(string title)
        {
            dialog.Title = title;
            return this;
        }

        public FileDialog Filter(string filter)
        {
            dialog.Filter = filter;
            return this;
        }

        public FileDialog Extension(string extension)
        {
            dialog.DefaultExt = extension;
            dialog.AddExtension = true;
            return this;
        }

        public bool? Show(Window owner)
        {
            return dialog.ShowDialog(owner);
        }
    }
}
