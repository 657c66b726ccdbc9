using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Tornevel.UI.Shared.Dialogs
{
    /// <summary>
    /// Shows a panel in a modal window: caption, description and image at the top, OK and Cancel
    /// at the bottom. The data context goes to the panel.
    /// </summary>
    public class DialogBuilder
    {
        private readonly FrameworkElement panel;
        private readonly Window window = new Window
        {
            WindowStartupLocation = WindowStartupLocation.CenterOwner,
            ResizeMode = ResizeMode.NoResize,
            ShowInTaskbar = false,
            Width = 400,
            Height = 300
        };
        private readonly Image image = new Image { Width = 48, Height = 48, Margin = new Thickness(0, 0, 10, 0) };
        private readonly TextBlock caption = new TextBlock { FontWeight = FontWeights.Bold };
        private readonly TextBlock description = new TextBlock { TextWrapping = TextWrapping.Wrap };

        public DialogBuilder(FrameworkElement panel)
        {
            this.panel = panel;
        }

        public DialogBuilder Owner(Window owner)
        {
            window.Owner = owner;
            return this;
        }

        public DialogBuilder Title(string title)
        {
            window.Title = title;
            return this;
        }

        public DialogBuilder Caption(string text)
        {
            caption.Text = text;
            return this;
        }

        public DialogBuilder Description(string text)
        {
            description.Text = text;
            return this;
        }

        public DialogBuilder ImageUri(Uri uri)
        {
            image.Source = new BitmapImage(uri);
            return this;
        }

        public DialogBuilder DataContext(object dataContext)
        {
            panel.DataContext = dataContext;
            return this;
        }

        public DialogBuilder Width(double width)
        {
            window.Width = width;
            return this;
        }

        public DialogBuilder Height(double height)
        {
            window.Height = height;
            return this;
        }

        /// <summary>
        /// Returns true when the dialog is closed with OK.
        /// </summary>
        public bool? Show()
        {
            var header = new DockPanel { Margin = new Thickness(10) };
            var texts = new StackPanel();
            texts.Children.Add(caption);
            texts.Children.Add(description);
            header.Children.Add(image);
            header.Children.Add(texts);

            var ok = new Button { Content = "OK", IsDefault = true, Width = 80, Margin = new Thickness(5) };
            // Enter presses OK while a text box still has the focus; taking the focus first makes
            // the box write its value.
            ok.Click += (sender, e) =>
            {
                ok.Focus();
                window.DialogResult = true;
            };
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(new Button { Content = "Отмена", IsCancel = true, Width = 80, Margin = new Thickness(5) });

            var content = new DockPanel();
            DockPanel.SetDock(header, Dock.Top);
            DockPanel.SetDock(buttons, Dock.Bottom);
            content.Children.Add(header);
            content.Children.Add(buttons);
            content.Children.Add(new Border { Margin = new Thickness(10, 0, 10, 0), Child = panel });
            window.Content = content;

            try
            {
                return window.ShowDialog();
            }
            finally
            {
                // The panel may be shown again in another dialog.
                ((Border)panel.Parent).Child = null;
            }
        }
    }
}
