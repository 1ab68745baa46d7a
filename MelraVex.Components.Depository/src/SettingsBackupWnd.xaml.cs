using MelraVex.WPFComponents.ScalableWindows;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Threading;

namespace MelraVex.Components.Depository
{
    /// <summary>
    /// Логика взаимодействия для SettingsBackupWnd.xaml
    /// </summary>
    public partial class SettingsBackupWnd : ScalableWindow
    {
        List<NSConfigBackupInfo> backupInfoList = new List<NSConfigBackupInfo>();

        public SettingsBackupWnd()
        {
            InitializeComponent();
        }

        public SettingsBackupWnd(List<FileInfo> backupList)
        {
            InitializeComponent();

            // A null list leaves this field null, which Ask avoids by rejecting null and empty
            // input first.
            backupInfoList = backupList?.ConvertAll((fi) => new NSConfigBackupInfo(fi));

            // Preselecting the first entry means OK always returns something.
            if (backupInfoList?.Count > 0)
                backupInfoList[0].IsChecked = true;

            itemsControl.ItemsSource = backupInfoList;
            
            Loaded += new RoutedEventHandler(SettingsBackupWnd_Loaded);
        }

        /// <summary>
        /// Returns the checked backup, a FileInfo named "default" when the default option is
        /// chosen, or null for empty input or a cancelled dialog.
        /// </summary>
        public static FileInfo Ask(List<FileInfo> backupList)
        {
            if ((backupList == null) || (backupList.Count == 0))
                return null;

            SettingsBackupWnd wnd = new SettingsBackupWnd(backupList);
            
            ShutdownMode? oldShutdownMode = null;
            // If this dialog is the main window, closing it could shut down the application.
            // Explicit shutdown keeps it running, and the old mode is restored afterwards.
            if ((Application.Current != null) && (Application.Current.MainWindow == wnd))
            {
                oldShutdownMode = Application.Current.ShutdownMode;
                Application.Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;
            }
            
            bool? res = wnd.ShowDialog();
            
            if ((Application.Current != null) && oldShutdownMode.HasValue)
                Application.Current.ShutdownMode = oldShutdownMode.Value;

            if (res == true)
            {
                // The "default" name is only a marker for callers; no such file is expected.
                if (wnd.default_rb.IsChecked == true)
                    return new FileInfo("default");
                
                return wnd.backupInfoList.FirstOrDefault((fi) => fi.IsChecked)?.FileInfo;
            }

            return null;
        }
        
        void SettingsBackupWnd_Loaded(object sender, RoutedEventArgs e)
        {
            // Background priority defers focusing until pending layout and rendering work has run.
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new System.Action(() => { Focus(); }));
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        protected override void OnSourceInitialized(System.EventArgs e)
        {
            base.OnSourceInitialized(e);
            WindowHelper.RemoveIcon(this);
        }
    }
}
