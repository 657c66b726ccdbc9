/*
 * Starts the calculator. Main sets up log4net, hooks process-wide exception reporting, shows the
 * splash, sets report defaults and loads reference data, all before the WPF application object
 * exists. OnStartup then sets the culture and the service locator and keeps the first command-line
 * argument. Both unhandled-exception events lead to HandleException.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Tornevel.Domain.References;
using Tornevel.MassCalculator.Windows;
using Tornevel.UI.Shared;
using log4net.Config;

namespace Tornevel.MassCalculator
{
    public partial class App : Application
    {
        [STAThread]
        public static void Main()
        {
            XmlConfigurator.Configure();
            // Hooked first so that failures during splash, report setup or reference loading are
            // still reported.
            AppDomain.CurrentDomain.UnhandledException += OnCurrentDomainUnhandledException;

            Tornevel.UI.Splash.Splasher.Splash = new Tornevel.MassCalculator.Windows.SplashScreen();
            Tornevel.UI.Splash.Splasher.ShowSplash();

            ReportUtils.LoadRussianLocalization();
            ReportUtils.DisableExports();
            ReportUtils.SetDefaultDpi(500);

            ReferenceEnvironment.Instance.Load();

            var application = new App();
            application.DispatcherUnhandledException += OnDispatcherUnhandledException;
            application.InitializeComponent();
            application.Run();
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            ApplicationStartup.SetupApplicationCulture();
            ApplicationStartup.InitializeServiceLocator();

            // Only the first argument is stored; with no arguments the "StartupFilePath" key is
            // never set.
            if (e.Args != null && e.Args.Count() > 0)
            {
                Properties["StartupFilePath"] = e.Args[0];
            }
        }


        private static void HandleException(Exception ex)
        {
            var dustman = new Dustman("MassCalculator", VersionUtils.GetProductVersion());
            dustman.Handle(ex);
        }

        private static void OnCurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            HandleException((Exception) e.ExceptionObject);
        }

        private static void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            HandleException(e.Exception);
            // Marking it handled keeps the UI running after the report instead of letting WPF end
            // the process.
            e.Handled = true;
        }
    }
}
