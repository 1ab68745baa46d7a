/*
 * Hosts the setup panels of the devices held by a ContainerDevice. The device constructor wraps
 * each contained device in a DeviceSettingsPanelInfo and binds the control to itself, while
 * SelectedDevice tracks the chosen entry. Accept asks each listed panel to accept its settings.
 */
using System.Windows.Controls;
using MelraVex.Common;
using System.Collections.ObjectModel;

namespace MelraVex.Devices
{
	/// <summary>
	/// Interaction logic for ContainerSetupControlWPF.xaml
	/// </summary>
	public partial class ContainerSetupControlWPF : WPFSetupControl
	{
		private ObservableCollection<DeviceSettingsPanelInfo> deviceList = new ObservableCollection<DeviceSettingsPanelInfo>();
		private DeviceSettingsPanelInfo selectedDevice;

		public ContainerSetupControlWPF()
		{
			InitializeComponent();
		}

		public ContainerSetupControlWPF(ContainerDevice device)
		{
			InitializeComponent();
			// Devices whose panel info has no SettingsPanel are left out of DeviceList.
			foreach(SylaRix dev in device)
			{
				WPFSetupControl wpfControl = dev.GetWPFSetupControl();
				DeviceSettingsPanelInfo panelInfo = new DeviceSettingsPanelInfo(dev);
				if(panelInfo.SettingsPanel != null)
					DeviceList.Add(panelInfo);
			}
			// Makes DeviceList and SelectedDevice reachable from XAML bindings. The parameterless
			// constructor does not set this.
			this.DataContext = this;
		}

		public ObservableCollection<DeviceSettingsPanelInfo> DeviceList
		{
			get { return deviceList; }
		}

		public DeviceSettingsPanelInfo SelectedDevice
		{
			get { return selectedDevice; }
			set
			{
				if (selectedDevice != value)
				{
					selectedDevice = value;
					OnPropertyChanged("SelectedDevice");
				}
			}
		}

		public override bool Accept()
		{
			// Stops at the first panel that rejects, so later panels are not asked. An empty list
			// accepts.
			foreach(DeviceSettingsPanelInfo panel in DeviceList)
			{
				ISettingsPanel settingsPanel = panel.SettingsPanel;
				if (settingsPanel != null)
					if (!settingsPanel.Accept())
						return false;
			}
			return true;
		}
	}
}
