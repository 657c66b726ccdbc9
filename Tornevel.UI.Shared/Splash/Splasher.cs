using System.Windows;

namespace Tornevel.UI.Splash
{
    /// <summary>
    /// Shows the splash window while the program starts.
    /// </summary>
    public static class Splasher
    {
        public static Window Splash { get; set; }

        public static void ShowSplash()
        {
            if (Splash != null)
            {
                Splash.Show();
            }
        }

        public static void CloseSplash()
        {
            if (Splash != null)
            {
                Splash.Close();
                Splash = null;
            }
        }
    }
}
