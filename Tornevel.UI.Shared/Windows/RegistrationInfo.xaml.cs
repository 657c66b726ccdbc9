/*
 * Window code-behind for registering the program. One button opens a registration dialog bound to
 * a view model that wraps a UserInformation object. If the user confirms, the object's file data
 * is written to a .gkey file chosen through a save dialog. A second path takes a typed key, checks
 * its format, then calls RegistrationClass.Register. On success, the key input and buttons are
 * disabled. The user field is created once in the constructor and shared between the view model
 * and the save step.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Tornevel.Domain.Registration;
using Microsoft.Win32;
using System.IO;
using Tornevel.UI.Shared.ViewModel;
using Tornevel.UI.Shared.Dialogs;

namespace Tornevel.UI.Shared.Windows
{
    /// <summary>
    /// Interaction logic for RegistrationInfo.xaml
    /// </summary>
    public partial class RegistrationInfo : Window
    {
        /// <summary>
        /// Created once per window and handed to registrationViewModel; btnRegister_Click later
        /// reads file data from this same instance.
        /// </summary>
        protected UserInformation user;
        protected RegistrationViewModel registrationViewModel;

        public RegistrationInfo()
        {
            this.InitializeComponent();
            this.user = new UserInformation();

            this.registrationViewModel = new RegistrationViewModel(this.user);
            // The window binds to its own RegistrationInfoModel, while registrationViewModel is
            // only given to the registration dialog as its DataContext.
            this.DataContext = new RegistrationInfoModel();

            this.Background = new SolidColorBrush(SystemColors.ControlColor);
        }

        private void btnRegister_Click(object sender, RoutedEventArgs e)
        {
            bool? dialogResult = new DialogBuilder(RegistrationPanel.Instance)
            .Caption("Регистрация пользователя программы Гамма-Поток")
            .Description("Заполните данными форму и отправьте регистрационный файл на почту \r\n" +
            "registration@vendor.example. Далее вам на почту будет выслан ваш регистрационный ключ.")
            .Title("Форма регистрации пользователя программы")
            .Owner(Window.GetWindow(this))
            .DataContext(this.registrationViewModel)
            .Width(500)
            .Height(435)
            .Show();

            // The dialog result is a nullable bool, so only an explicit true continues; false or
            // null writes nothing.
            if (dialogResult == true)
            {
                string regData = this.user.GetUserInformationFileData();

                SaveFileDialog save_dialog = new SaveFileDialog();
                save_dialog.Filter = "*.gkey|*.gkey";
                save_dialog.Title = "Сохранить регистрационный файл";

                // If the save dialog is cancelled, regData is discarded and no file is created.
                bool? isSaved = save_dialog.ShowDialog(Window.GetWindow(this));
                if (isSaved == true)
                {
                    // Записываем регистрационный файл
                    using (StreamWriter sr = File.CreateText(save_dialog.FileName))
                    {
                        // File.CreateText overwrites any existing file of that name, and the using
                        // block flushes and closes it.
                        sr.Write(regData);
                    }
                }
            }
        }

        private void close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void useKeyCode_Click(object sender, RoutedEventArgs e)
        {
            if (String.IsNullOrEmpty(this.txtRegKey.Text) || String.IsNullOrWhiteSpace(this.txtRegKey.Text))
            {
                MessageBox.Show(this, "Необходимо ввести регистрационный ключ", "Информация", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            // The format check runs before Register, so a malformed key is rejected without
            // attempting registration.
            if (!RegistrationClass.CheckRegistrationKeyFormat(this.txtRegKey.Text))
            {
                MessageBox.Show(this, "Введенный регистрационный ключ не соответствует требуемому формату.", "Информация", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            if (RegistrationClass.Register(this.txtRegKey.Text))
            {
                MessageBox.Show(this, "Программа успешно зарегистрирована!", "Информация", MessageBoxButton.OK, MessageBoxImage.Information);
                // After success, the key box and buttons are disabled so the window cannot start
                // another registration.
                this.txtRegKey.IsEnabled = false;
                this.useKeyCode.IsEnabled = false;
                this.btnRegister.IsEnabled = false;
                this.btnRegister.IsEnabled = false;
                return;
            }
            else
            {
                MessageBox.Show(this, "Введенный регистрационный ключ не верный!", "Информация", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
        }
    }
}
