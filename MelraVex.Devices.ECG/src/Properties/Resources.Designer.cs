namespace MelraVex.Devices.Properties
{
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  internal class Resources
  {
    private static global::System.Resources.ResourceManager resourceMan;

    private static global::System.Globalization.CultureInfo resourceCulture;

    internal Resources()
    {
    }

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager
    {
      get
      {
        if (object.ReferenceEquals(resourceMan, null))
        {
          global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MelraVex.Devices.Properties.Resources", typeof(Resources).Assembly);
          resourceMan = temp;
        }
        return resourceMan;
      }
    }

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Globalization.CultureInfo Culture
    {
      get { return resourceCulture; }
      set { resourceCulture = value; }
    }

    private static string Get(string name) { return ResourceManager.GetString(name, resourceCulture); }

    internal static string str_Accordix { get { return Get("str_Accordix"); } }
    internal static string str_BluetoothDeviceDiscoveryError { get { return Get("str_BluetoothDeviceDiscoveryError"); } }
    internal static string str_BTDeviceConnectionError { get { return Get("str_BTDeviceConnectionError"); } }
    internal static string str_BTDevicesScanning { get { return Get("str_BTDevicesScanning"); } }
    internal static string str_BTServerDevicesScanning { get { return Get("str_BTServerDevicesScanning"); } }
    internal static string str_ClearMemoryWarning { get { return Get("str_ClearMemoryWarning"); } }
    internal static string str_ClientIsConnected { get { return Get("str_ClientIsConnected"); } }
    internal static string str_ClientNotConnected { get { return Get("str_ClientNotConnected"); } }
    internal static string str_Connect { get { return Get("str_Connect"); } }
    internal static string str_ConnectionExists { get { return Get("str_ConnectionExists"); } }
    internal static string str_DeleteAllRecordsConfirm { get { return Get("str_DeleteAllRecordsConfirm"); } }
    internal static string str_DeleteRecordConfirm { get { return Get("str_DeleteRecordConfirm"); } }
    internal static string str_DeleteRecordError { get { return Get("str_DeleteRecordError"); } }
    internal static string str_DeviceInUse { get { return Get("str_DeviceInUse"); } }
    internal static string str_DeviceIsActive { get { return Get("str_DeviceIsActive"); } }
    internal static string str_DeviceIsInTransmitMode { get { return Get("str_DeviceIsInTransmitMode"); } }
    internal static string str_DeviceIsNotActive { get { return Get("str_DeviceIsNotActive"); } }
    internal static string str_DeviceIsNotInTransmitMode { get { return Get("str_DeviceIsNotInTransmitMode"); } }
    internal static string str_DeviceIsNotReady { get { return Get("str_DeviceIsNotReady"); } }
    internal static string str_DeviceNotFound { get { return Get("str_DeviceNotFound"); } }
    internal static string str_DeviceWithSerNoNotFound { get { return Get("str_DeviceWithSerNoNotFound"); } }
    internal static string str_Disconnect { get { return Get("str_Disconnect"); } }
    internal static string str_ECGDeviceMonitoringMode_DirectChannels { get { return Get("str_ECGDeviceMonitoringMode_DirectChannels"); } }
    internal static string str_ECGDeviceMonitoringMode_ECG { get { return Get("str_ECGDeviceMonitoringMode_ECG"); } }
    internal static string str_ECGDeviceMonitoringMode_ECG_Cabrera { get { return Get("str_ECGDeviceMonitoringMode_ECG_Cabrera"); } }
    internal static string str_ECGDeviceMonitoringMode_ECG_Frank { get { return Get("str_ECGDeviceMonitoringMode_ECG_Frank"); } }
    internal static string str_ECGDeviceMonitoringMode_ECG_McFeeParungao { get { return Get("str_ECGDeviceMonitoringMode_ECG_McFeeParungao"); } }
    internal static string str_ECGDeviceMonitoringMode_ECG_Nehb { get { return Get("str_ECGDeviceMonitoringMode_ECG_Nehb"); } }
    internal static string str_ECGDeviceMonitoringMode_ECG_SlopakPartilla { get { return Get("str_ECGDeviceMonitoringMode_ECG_SlopakPartilla"); } }
    internal static string str_ECGDeviceMonitoringMode_ECG_SPHG4 { get { return Get("str_ECGDeviceMonitoringMode_ECG_SPHG4"); } }
    internal static string str_ECGDeviceMonitoringMode_EMG { get { return Get("str_ECGDeviceMonitoringMode_EMG"); } }
    internal static string str_ECGDeviceMonitoringMode_Impedance { get { return Get("str_ECGDeviceMonitoringMode_Impedance"); } }
    internal static string str_ECGDeviceMonitoringMode_PS12_ECG_Breath { get { return Get("str_ECGDeviceMonitoringMode_PS12_ECG_Breath"); } }
    internal static string str_ECGDeviceMonitoringMode_PS12_PHCG_SPHG { get { return Get("str_ECGDeviceMonitoringMode_PS12_PHCG_SPHG"); } }
    internal static string str_ECGDeviceMonitoringMode_PS12_PHCG_SPHG_SEISMO { get { return Get("str_ECGDeviceMonitoringMode_PS12_PHCG_SPHG_SEISMO"); } }
    internal static string str_ECGDeviceMonitoringMode_Unknown { get { return Get("str_ECGDeviceMonitoringMode_Unknown"); } }
    internal static string str_ECGDevicePort_Bluetooth { get { return Get("str_ECGDevicePort_Bluetooth"); } }
    internal static string str_ECGDevicePort_BTClient { get { return Get("str_ECGDevicePort_BTClient"); } }
    internal static string str_ECGDevicePort_Network { get { return Get("str_ECGDevicePort_Network"); } }
    internal static string str_ECGDevicePort_None { get { return Get("str_ECGDevicePort_None"); } }
    internal static string str_ECGDevicePort_Serial { get { return Get("str_ECGDevicePort_Serial"); } }
    internal static string str_ECGDevicePort_USB { get { return Get("str_ECGDevicePort_USB"); } }
    internal static string str_ECGDevicePort_USB_HID { get { return Get("str_ECGDevicePort_USB_HID"); } }
    internal static string str_ECGDeviceRejectorFreq_Hz50 { get { return Get("str_ECGDeviceRejectorFreq_Hz50"); } }
    internal static string str_ECGDeviceRejectorFreq_Hz60 { get { return Get("str_ECGDeviceRejectorFreq_Hz60"); } }
    internal static string str_ErasingMemory { get { return Get("str_ErasingMemory"); } }
    internal static string str_Error { get { return Get("str_Error"); } }
    internal static string str_Escargot { get { return Get("str_Escargot"); } }
    internal static string str_FlashMemoryFormatError { get { return Get("str_FlashMemoryFormatError"); } }
    internal static string str_HzFormat { get { return Get("str_HzFormat"); } }
    internal static string str_ImportRecordError { get { return Get("str_ImportRecordError"); } }
    internal static string str_ImportRecordFormat { get { return Get("str_ImportRecordFormat"); } }
    internal static string str_InvalidDevicePort { get { return Get("str_InvalidDevicePort"); } }
    internal static string str_InvalidHostname { get { return Get("str_InvalidHostname"); } }
    internal static string str_InvalidMode { get { return Get("str_InvalidMode"); } }
    internal static string str_InvalidPort { get { return Get("str_InvalidPort"); } }
    internal static string str_InvalidTemplateIndex { get { return Get("str_InvalidTemplateIndex"); } }
    internal static string str_LoadingRecordList { get { return Get("str_LoadingRecordList"); } }
    internal static string str_NetworkDeviceDiscoveryError { get { return Get("str_NetworkDeviceDiscoveryError"); } }
    internal static string str_NetworkDevicesScanning { get { return Get("str_NetworkDevicesScanning"); } }
    internal static string str_NeuroSens { get { return Get("str_NeuroSens"); } }
    internal static string str_NoDeviceFound { get { return Get("str_NoDeviceFound"); } }
    internal static string str_NoDeviceSelected { get { return Get("str_NoDeviceSelected"); } }
    internal static string str_None { get { return Get("str_None"); } }
    internal static string str_NoSupportedBluetoothFound { get { return Get("str_NoSupportedBluetoothFound"); } }
    internal static string str_PolySpectrum12 { get { return Get("str_PolySpectrum12"); } }
    internal static string str_PolySpectrum12E { get { return Get("str_PolySpectrum12E"); } }
    internal static string str_PolySpectrum8 { get { return Get("str_PolySpectrum8"); } }
    internal static string str_PolySpectrum8EX { get { return Get("str_PolySpectrum8EX"); } }
    internal static string str_PolySpectrum8M { get { return Get("str_PolySpectrum8M"); } }
    internal static string str_PolySpectrum8V { get { return Get("str_PolySpectrum8V"); } }
    internal static string str_PpolySpectrumRadio { get { return Get("str_PpolySpectrumRadio"); } }
    internal static string str_PpolySpectrumRadioV { get { return Get("str_PpolySpectrumRadioV"); } }
    internal static string str_PSRadioFreqFormat { get { return Get("str_PSRadioFreqFormat"); } }
    internal static string str_PSRadioReadSettingsError { get { return Get("str_PSRadioReadSettingsError"); } }
    internal static string str_PSRadioWriteSettingsError { get { return Get("str_PSRadioWriteSettingsError"); } }
    internal static string str_PsychoTestPolygraf { get { return Get("str_PsychoTestPolygraf"); } }
    internal static string str_ReadBlockError { get { return Get("str_ReadBlockError"); } }
    internal static string str_Receiver { get { return Get("str_Receiver"); } }
    internal static string str_RecordLoadError { get { return Get("str_RecordLoadError"); } }
    internal static string str_SelectEscargotFlashDataFolder { get { return Get("str_SelectEscargotFlashDataFolder"); } }
    internal static string str_SerialDevicesScanning { get { return Get("str_SerialDevicesScanning"); } }
    internal static string str_SerialNumberChanged { get { return Get("str_SerialNumberChanged"); } }
    internal static string str_ServerConnectionError { get { return Get("str_ServerConnectionError"); } }
    internal static string str_Transmitter { get { return Get("str_Transmitter"); } }
    internal static string str_UnableToConnectBluetoothDevice { get { return Get("str_UnableToConnectBluetoothDevice"); } }
    internal static string str_UnableToConnectDevice { get { return Get("str_UnableToConnectDevice"); } }
    internal static string str_UnableToConnectNetworkDevice { get { return Get("str_UnableToConnectNetworkDevice"); } }
    internal static string str_UnableToReadSettings { get { return Get("str_UnableToReadSettings"); } }
    internal static string str_UnableToReadStatus { get { return Get("str_UnableToReadStatus"); } }
    internal static string str_UnableToWriteSerialNumber { get { return Get("str_UnableToWriteSerialNumber"); } }
    internal static string str_UnableToWriteWiFiSettings { get { return Get("str_UnableToWriteWiFiSettings"); } }
    internal static string str_VNSMicro { get { return Get("str_VNSMicro"); } }
    internal static string str_VNSMicroM { get { return Get("str_VNSMicroM"); } }
    internal static string str_VNSRhythm { get { return Get("str_VNSRhythm"); } }
    internal static string str_VNSSpectrum { get { return Get("str_VNSSpectrum"); } }
    internal static string str_Warning { get { return Get("str_Warning"); } }
    internal static string str_WrongKeyValue { get { return Get("str_WrongKeyValue"); } }
  }
}
