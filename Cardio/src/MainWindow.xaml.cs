/*
 * Creates the view model around the header control, binds the header's device, Bluetooth and
 * server indicators to its connection flags, and routes the header's close button to closing the
 * window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Cardio
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            var vm = new ViewModel.ViewModel(Header);
            DataContext = vm;

            var visibility = new BooleanToVisibilityConverter();
            Header.DeviceInfo.SetBinding(VisibilityProperty, new Binding(nameof(vm.IsUsbDeviceConnected)) { Converter = visibility });
            Header.BluetoothInfo.SetBinding(VisibilityProperty, new Binding(nameof(vm.IsBtDeviceConnected)) { Converter = visibility });
            Header.ServerInfo.SetBinding(VisibilityProperty, new Binding(nameof(vm.IsServerAvailable)) { Converter = visibility });

            Header.ButtonCloseClicked += (s, e) => Close();
            // Disposal hangs on Closed rather than on the button, so the view model is disposed
            // however the window gets closed.
            Closed += (s, e) => vm.Dispose();
        }
    }
}
