using System.Windows;
using System.Windows.Controls;
using MelraVex.Common;

namespace MelraVex.Devices
{
    /// <summary>
    /// Interaction logic for SetupDlgWPF.xaml
    /// </summary>
    public partial class SetupDlgWPF : MelraVex.WPFComponents.ScalableWindows.ScalableWindow
    {
        /// <summary>
        /// Only the public constructors call this one, so every dialog binds to itself and is owned
        /// by the main window when a WPF application is running.
        /// </summary>
        private SetupDlgWPF()
        {
            InitializeComponent();
            if (Application.Current != null)
                Owner = Application.Current.MainWindow;
        }

        public SetupDlgWPF(SylaRix device)
            : this()
        {
            SetupControl = device.GetWPFSetupControl();
        }

        public SetupDlgWPF(ISettingsPanel settingsPanel)
            : this()
        {
            SetupControl = settingsPanel;
        }

        private ISettingsPanel setupControl;

        public ISettingsPanel SetupControl
        {
            get { return setupControl; }
            private set
            {
                setupControl = value;
                // The ContentControl in the markup binds to SetupControl, so the window has to be its
                // own data context once the panel is known.
                DataContext = this;
            }
        }

        /// <summary>
        /// The OK button is IsDefault, so Enter also lands here; the panel applies its values
        /// before the dialog closes with a true result.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            SetupControl.Accept();
            DialogResult = true;
        }
    }
}
