using System.Windows.Controls;

namespace Tornevel.UI.Shared.Windows
{
    /// <summary>
    /// The registration request form, bound to a RegistrationViewModel.
    /// </summary>
    public partial class RegistrationPanel : UserControl
    {
        private static RegistrationPanel instance;

        public RegistrationPanel()
        {
            InitializeComponent();
        }

        public static RegistrationPanel Instance
        {
            get { return instance ?? (instance = new RegistrationPanel()); }
        }
    }
}
