/*
 * Static helpers that configure the report engine at run time. They load a Russian UI localization
 * from an embedded resource, limit report export to PDF and Word 2007, and set a single image
 * resolution for those exports. Each helper works through the library's global configuration or
 * settings store and saves its changes back to it.
 */
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using System.Reflection;
using Stimulsoft.Base.Services;
using System.Resources;
using System.IO;

namespace Tornevel.MassCalculator
{
    public static class ReportUtils
    {
        public static void LoadRussianLocalization()
        {
            // The XML is an embedded resource of this assembly, named by LocalizationResourcePath.
            // The stream is disposed once the library has read it.
            using (Stream resourceStream
                    = Assembly.GetExecutingAssembly().GetManifestResourceStream(LocalizationResourcePath))
            {
                StiConfig.LoadLocalization(resourceStream);
            }
        }

        public static void DisableExports()
        {
            StiConfig.Load();
            StiServiceContainer services = StiConfig.Services.GetServices(typeof(StiExportService));

            // All export services are turned off first and only PDF and Word 2007 are turned back
            // on, so every other export service found stays disabled.
            DisableAllExports(services);

            // Включаем необходимые
            foreach (StiService service in services)
            {
                if (service is StiPdfExportService)
                    service.ServiceEnabled = true;

                if (service is StiWord2007ExportService)
                    service.ServiceEnabled = true;
            }

            // Saving writes the changed enabled flags back to the library's configuration.
            StiConfig.Save();
        }

        private static void DisableAllExports(StiServiceContainer services)
        {
            foreach (StiService service in services)
            {
                service.ServiceEnabled = false;
            }
        }

        public static void SetDefaultDpi(int dpi)
        {
            StiSettings.Load();

            // The same dpi is written under each export-settings key and each PDF and Word setup
            // form or control key, so every place the resolution is read from gets one value. For
            // example, SetDefaultDpi(300) stores 300 under all seven keys.
            StiSettings.Set("Export", "PdfSettings.ImageResolution", dpi);
            StiSettings.Set("Export", "WordSettings.ImageResolution", dpi);
            StiSettings.Set("StiPdfExportSetupForm", "Resolution", dpi);
            StiSettings.Set("StiWord2007ExportSetupForm", "Resolution", dpi);
            StiSettings.Set("StiPdfExportSetupControl", "Resolution", dpi);
            StiSettings.Set("StiWord2007ExportSetupControl", "Resolution", dpi);
            StiSettings.Set("StiWord2007ExportSettings", "ImageResolution", dpi);

            StiSettings.Save();
        }

        private const string LocalizationResourcePath = "Tornevel.MassCalculator.Resources.ru.xml";
    }
}
