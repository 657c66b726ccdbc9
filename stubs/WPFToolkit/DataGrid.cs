// Stand-in for the WPF Toolkit DataGrid (not served here): the toolkit's XAML namespace maps onto
// Microsoft.Windows.Controls, whose DataGrid hands on to WPF's own DataGrid.
using System;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/wpf/2008/toolkit", "Microsoft.Windows.Controls")]

namespace Microsoft.Windows.Controls
{
    public class DataGrid : System.Windows.Controls.DataGrid
    {
        /// <summary>
        /// Raised before a cell enters edit mode; setting Cancel keeps it from editing.
        /// </summary>
        public new event EventHandler<DataGridBeginningEditEventArgs> BeginningEdit;

        protected override void OnBeginningEdit(System.Windows.Controls.DataGridBeginningEditEventArgs e)
        {
            base.OnBeginningEdit(e);
            var args = new DataGridBeginningEditEventArgs(e.Row);
            BeginningEdit?.Invoke(this, args);
            e.Cancel |= args.Cancel;
        }
    }

    public class DataGridBeginningEditEventArgs : EventArgs
    {
        public DataGridBeginningEditEventArgs(System.Windows.Controls.DataGridRow row)
        {
            Row = row;
        }

        public System.Windows.Controls.DataGridRow Row { get; private set; }

        public bool Cancel { get; set; }
    }
}
