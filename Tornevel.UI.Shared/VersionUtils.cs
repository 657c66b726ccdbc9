using System.Diagnostics;
using System.Reflection;

namespace Tornevel.UI.Shared
{
    public static class VersionUtils
    {
        /// <summary>
        /// The product version of the running program.
        /// </summary>
        public static string GetProductVersion()
        {
            Assembly assembly = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            return FileVersionInfo.GetVersionInfo(assembly.Location).ProductVersion;
        }
    }
}
