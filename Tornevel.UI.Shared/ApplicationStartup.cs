using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Markup;
using Tornevel.Domain;
using Tornevel.Domain.Infrastructure;
using Tornevel.MassCalculator.Kernel;

namespace Tornevel.UI.Shared
{
    public static class ApplicationStartup
    {
        /// <summary>
        /// The texts are written for the Russian culture: threads and WPF bindings use it.
        /// </summary>
        public static void SetupApplicationCulture()
        {
            var culture = new CultureInfo("ru-RU");
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
            CultureInfo.DefaultThreadCurrentCulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;
            FrameworkElement.LanguageProperty.OverrideMetadata(
                typeof(FrameworkElement), new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(culture.IetfLanguageTag)));
        }

        public static void InitializeServiceLocator()
        {
            ServiceLocator.Instance.Register<IMassValidator>(new DefaultMassValidator());
        }
    }
}
