using System;
using System.Windows;

namespace Tornevel.UI.Shared
{
    /// <summary>
    /// A message box built in steps: Error or Question, then Show(owner), then Result.
    /// </summary>
    public class Signaller
    {
        private readonly string text;
        private readonly MessageBoxButton buttons;
        private readonly MessageBoxImage image;

        private Signaller(string text, MessageBoxButton buttons, MessageBoxImage image)
        {
            this.text = text;
            this.buttons = buttons;
            this.image = image;
        }

        public MessageBoxResult Result { get; private set; }

        public static Signaller Error(string message)
        {
            return new Signaller(message, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        public static Signaller Error(Exception exception)
        {
            return Error(exception.Message);
        }

        /// <summary>
        /// Offers Yes, No and Cancel.
        /// </summary>
        public static Signaller Question(string question)
        {
            return new Signaller(question, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
        }

        public Signaller Show(Window owner)
        {
            string caption = image == MessageBoxImage.Error ? "Ошибка" : "Вопрос";
            Result = owner == null
                ? MessageBox.Show(text, caption, buttons, image)
                : MessageBox.Show(owner, text, caption, buttons, image);
            return this;
        }
    }
}
