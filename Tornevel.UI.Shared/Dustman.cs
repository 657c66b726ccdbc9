using System;
using System.Windows;
using log4net;

namespace Tornevel.UI.Shared
{
    /// <summary>
    /// Takes unhandled errors: logs them and tells the user.
    /// </summary>
    public class Dustman
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(Dustman));

        private readonly string product;
        private readonly string version;

        public Dustman(string product, string version)
        {
            this.product = product;
            this.version = version;
        }

        public void Handle(Exception exception)
        {
            Log.Error(string.Format("{0} {1}: unhandled error", product, version), exception);
            MessageBox.Show(
                "Произошла ошибка: " + exception.Message + Environment.NewLine + "Подробности записаны в журнал.",
                product + " " + version, MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
