namespace Tornevel.MassCalculator.Properties

{
    using System.Collections;
    using System;
    using System.Configuration;
    using System.Runtime.CompilerServices;
    using System.Diagnostics;

    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Resources\\References")]
        public string ReferenceFolder {
            get {
                return Expand(((string)(this["ReferenceFolder"])));
            }
            set {
                this["ReferenceFolder"] = value;
            }
        }

        public static string Expand(string path)
        {
            IDictionary variables = Environment.GetEnvironmentVariables();
            foreach (DictionaryEntry variable in variables) {
                string pattern = '%' + variable.Key.ToString() + '%';
                path = path.Replace(pattern, variable.Value.ToString());
            }
            return path;
        }
    }
}
