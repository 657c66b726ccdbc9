// Stand-in for the Stimulsoft report engine (not served here, and a renderer is not rebuilt): it
// reads the template's title and shows the registered objects' values, read from the objects by
// reflection, as plain text in a window.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Linq;

namespace Stimulsoft.Report
{
    public class StiReport
    {
        private readonly Dictionary<string, object> businessObjects = new Dictionary<string, object>();

        public string ReportName { get; private set; }

        /// <summary>
        /// Reads the template: an XML document whose ReportName element gives the title.
        /// </summary>
        public void Load(Stream stream)
        {
            ReportName = (string)XDocument.Load(stream).Root.Element("ReportName");
        }

        public void RegBusinessObject(string name, object value)
        {
            businessObjects[name] = value;
        }

        public string RenderText()
        {
            var text = new StringBuilder();
            var seen = new List<object>();
            foreach (KeyValuePair<string, object> businessObject in businessObjects)
            {
                Write(text, businessObject.Key, businessObject.Value, 0, seen);
            }

            return text.ToString();
        }

        public void ShowWithWpf(Window owner, bool modal)
        {
            var window = new Window
            {
                Title = ReportName,
                Owner = owner,
                Width = 700,
                Height = 600,
                Content = new TextBox
                {
                    Text = RenderText(),
                    IsReadOnly = true,
                    FontFamily = new FontFamily("Consolas"),
                    VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
                    HorizontalScrollBarVisibility = ScrollBarVisibility.Auto
                }
            };

            if (modal)
            {
                window.ShowDialog();
            }
            else
            {
                window.Show();
            }
        }

        /// <summary>
        /// Writes simple values as "name: value", objects and collections as indented blocks; an
        /// object already written is not written again.
        /// </summary>
        private static void Write(StringBuilder text, string name, object value, int depth, List<object> seen)
        {
            if (value == null)
            {
                return;
            }

            string indent = new string(' ', depth * 2);
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || value is decimal || value is Guid)
            {
                text.AppendLine(string.Format("{0}{1}: {2}", indent, name, Convert.ToString(value, CultureInfo.CurrentCulture)));
                return;
            }

            if (seen.Any(s => ReferenceEquals(s, value)))
            {
                return;
            }

            seen.Add(value);
            text.AppendLine(indent + name);
            var items = value as IEnumerable;
            if (items != null)
            {
                int index = 1;
                foreach (object item in items)
                {
                    Write(text, "[" + index++ + "]", item, depth + 1, seen);
                }

                return;
            }

            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetIndexParameters().Length == 0))
            {
                Write(text, property.Name, property.GetValue(value, null), depth + 1, seen);
            }
        }
    }

    public static class StiConfig
    {
        public static Stimulsoft.Base.Services.StiServiceContainer Services { get; } = new Stimulsoft.Base.Services.StiServiceContainer
        {
            new Export.StiPdfExportService(),
            new Export.StiWord2007ExportService()
        };

        public static XDocument Localization { get; private set; }

        public static void LoadLocalization(Stream stream)
        {
            Localization = XDocument.Load(stream);
        }

        /// <summary>
        /// The configuration is kept in memory only.
        /// </summary>
        public static void Load()
        {
        }

        public static void Save()
        {
        }
    }

    public static class StiOptions
    {
        public static class Viewer
        {
            public static class Windows
            {
                public static bool ShowSaveDocumentFileButton { get; set; }

                public static bool ShowOpenButton { get; set; }

                public static bool ShowSendEMailButton { get; set; }
            }
        }
    }
}

namespace Stimulsoft.Base
{
    public static class StiSettings
    {
        private static readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        /// <summary>
        /// The settings are kept in memory only.
        /// </summary>
        public static void Load()
        {
        }

        public static void Set(string section, string key, object value)
        {
            Values[section + "." + key] = value;
        }

        public static void Save()
        {
        }
    }
}

namespace Stimulsoft.Base.Services
{
    using System.Linq;

    public abstract class StiService
    {
        public bool ServiceEnabled { get; set; } = true;
    }

    public class StiServiceContainer : List<StiService>
    {
        public StiServiceContainer GetServices(System.Type serviceType)
        {
            var result = new StiServiceContainer();
            result.AddRange(this.Where(serviceType.IsInstanceOfType));
            return result;
        }
    }
}

namespace Stimulsoft.Report.Export
{
    public abstract class StiExportService : Stimulsoft.Base.Services.StiService
    {
    }

    public class StiPdfExportService : StiExportService
    {
    }

    public class StiWord2007ExportService : StiExportService
    {
    }
}
