/*
 * Shows server connection settings for editing and reports the user's choice through a wait
 * handle. The constructor copies host, port and cipher into text boxes, shows the server serial,
 * and lists the plugin devices as "serial (type)". Save, Cancel and a completed import each set
 * the manual-reset event. A caller blocked on WaitResult then reads SettingsUpdate, AppSettings
 * and ImportDataBasePath to tell which of them happened.
 */
using System.Linq;
using System.Threading;
using System.Windows;
using Microsoft.Win32;
using Cardio.Model;
using Cardio.Settings;

namespace Cardio.View
{
    /// <summary>
    /// Настройки сервера (на копии AppSettings), серийный номер и устройства, импорт базы (*.aeix).
    /// WaitResult срабатывает при закрытии; SettingsUpdate - сохранить AppSettings,
    /// ImportDataBasePath - выбранный файл импорта.
    /// </summary>
    public partial class SettingsControl : AUserControl
    {
        /// <summary>
        /// A manual-reset event stays signalled after Set, and nothing here resets it, so later
        /// waits also return at once.
        /// </summary>
        private readonly ManualResetEvent _waitResult = new ManualResetEvent(false);
        private readonly AppSettings _source;

        public WaitHandle WaitResult => _waitResult;

        public bool SettingsUpdate { get; private set; }

        public AppSettings AppSettings { get; private set; }

        public string ImportDataBasePath { get; private set; }

        public SettingsControl(AppSettings appSettings, string serverSerial, PluginManager pluginManager)
        {
            InitializeComponent();
            _source = appSettings;
            ServerHost.Text = appSettings.ServerHost;
            ServerPort.Text = appSettings.ServerPort;
            ClientCipher.Text = appSettings.ClientCipher;
            // A null or empty serial is shown as "-".
            SerialNumber.Content = string.IsNullOrEmpty(serverSerial) ? "-" : serverSerial;
            // The device list is built once here, so devices that connect or disconnect later are
            // not shown.
            DeviceList.ItemsSource = pluginManager.Devices.Select(d => $"{d.SerialNumber} ({d.Type})").ToList();
        }

        private void Import_Click(object sender, RoutedEventArgs e)
        {
            var openFileDialog = new OpenFileDialog { Filter = "Export file (*.aeix)|*.aeix" };
            // ShowDialog returns null or false when no file is chosen. In that case nothing is
            // recorded and the event is not set, so the control stays open.
            if (!openFileDialog.ShowDialog().GetValueOrDefault())
                return;

            ImportDataBasePath = openFileDialog.FileName;
            // An import sets only the path, so SettingsUpdate stays false.
            _waitResult.Set();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            _waitResult.Set();
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            // Builds new settings instead of changing the ones passed in. Fields not assigned
            // below keep their SetDefaults values, and ClientID and ClientSecret are copied from
            // the source because no field here edits them.
            var settings = new AppSettings();
            settings.SetDefaults();
            settings.ServerHost = ServerHost.Text;
            settings.ServerPort = ServerPort.Text;
            settings.ClientCipher = ClientCipher.Text;
            settings.ClientID = _source.ClientID;
            settings.ClientSecret = _source.ClientSecret;

            AppSettings = settings;
            SettingsUpdate = true;
            _waitResult.Set();
        }
    }
}
