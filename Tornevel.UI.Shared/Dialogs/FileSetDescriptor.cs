using System;

namespace Tornevel.UI.Shared.Dialogs
{
    /// <summary>
    /// Describes a kind of file: its extension and the text the open and save dialogs show.
    /// </summary>
    public class FileSetDescriptor
    {
        private readonly string extension;
        private readonly string description;

        public FileSetDescriptor(string extension, string description)
        {
            this.extension = extension;
            this.description = description;
        }

        public string GetExtension()
        {
            return extension;
        }

        public string GetFileFilter()
        {
            return string.Format("{0} (*{1})|*{1}", description, extension);
        }

        public string EnsureCorrectExtension(string path)
        {
            return path.EndsWith(extension, StringComparison.OrdinalIgnoreCase) ? path : path + extension;
        }
    }
}
