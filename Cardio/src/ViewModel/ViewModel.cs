/*
 * Acts as the application's main view model: it owns the active page and the modal overlay, and it
 * moves the user between the patient list, patient card, card editor, new-research form, live
 * experiment, analysis view and conclusion pages. Navigation goes through LoadControl, which first
 * calls UnloadControl to detach the previous page's event handlers and then subscribes this class
 * to the new page's events. Confirmation dialogs are set as ModalControl and then passed to
 * ProcessNotificationScreen, which waits on a background task for the user's answer and runs a
 * callback on the dispatcher. Device counts come from the plugin manager's events, and server
 * availability comes from the token manager. Research cards are sent to the server and printed on
 * background tasks, which reach the UI through Dispatcher.Invoke.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using Microsoft.Win32;

using Cardio.Logger;
using Cardio.Model;
using Cardio.Model.Server;
using Cardio.Settings;
using Cardio.UI_Components;
using Cardio.View;

using CommonPlugin;
using System.Xml.Serialization;
using System.Windows.Threading;
using DeviceType = CommonPlugin.DeviceType;


namespace Cardio.ViewModel
{
    /// <summary>
    /// Root view model for the main window; the base class supplies the Dispatcher and the
    /// property-change notification used by the bindable properties below.
    /// </summary>
    public class ViewModel : AUserControl, IDisposable
    {
        /// <summary>
        /// Holds the analysis page while a conclusion is shown, so that BackToResearch can load the
        /// same page instance again.
        /// </summary>
        private ContentControl _controlBackup;
        /// <summary>
        /// Patient of the running experiment, set by RunNewResearch; RestartExperiment and
        /// CompleteExperiment read it without loading it again.
        /// </summary>
        private PatientData _currentResearchPatientData;
        /// <summary>
        /// Research card of the running experiment; RestartExperiment reuses it to rebuild the
        /// experiment page.
        /// </summary>
        private ResearchCard _currentResearchCard;
        /// <summary>
        /// Reports server availability through StatusChanged and supplies the token used in server
        /// matrix requests.
        /// </summary>
        private readonly ServerTokenManager _serverTokenManager;

        #region View

        /// <summary>
        /// Page shown in the main content area; it changes only through LoadControl and
        /// UnloadControl so that event subscriptions stay paired.
        /// </summary>
        private ContentControl _currentControl;

        public ContentControl CurrentControl
        {
            get { return _currentControl; }
            set
            {
                _currentControl = value;
                // Raises the change notification so the bound content presenter switches to the
                // new page.
                OnPropertyChanged(nameof(CurrentControl));
            }
        }

        /// <summary>
        /// Overlay dialog shown above the current page; null means no overlay, and
        /// ProcessNotificationScreen clears it once the dialog reports a result.
        /// </summary>
        private ContentControl _modalControl;

        public ContentControl ModalControl
        {
            get { return _modalControl; }
            set
            {
                _modalControl = value;
                OnPropertyChanged(nameof(ModalControl));
            }
        }

        /// <summary>
        /// True while the plugin manager lists at least one USB device; the value is recounted on
        /// every connect and disconnect event.
        /// </summary>
        private bool _deviceUsbConnected;
        public bool IsUsbDeviceConnected
        {
            get { return _deviceUsbConnected; }
            set
            {
                _deviceUsbConnected = value;
                OnPropertyChanged(nameof(IsUsbDeviceConnected));
            }
        }

        /// <summary>
        /// Follows the token manager's StatusChanged event; nothing else in this class sets it.
        /// </summary>
        private bool _isServerAvailable;
        public bool IsServerAvailable
        {
            get { return _isServerAvailable; }
            set
            {
                _isServerAvailable = value;
                OnPropertyChanged(nameof(IsServerAvailable));
            }
        }

        /// <summary>
        /// True while the plugin manager lists at least one Bluetooth device.
        /// </summary>
        private bool _deviceBtConnected;
        public bool IsBtDeviceConnected
        {
            get { return _deviceBtConnected; }
            set
            {
                _deviceBtConnected = value;
                OnPropertyChanged(nameof(IsBtDeviceConnected));
            }
        }

        #endregion

        #region Init

        /// <summary>
        /// Sets process-wide ServicePointManager options: TLS 1.2 as the only protocol, a high
        /// connection limit, and a certificate callback that accepts a server only when the SSL
        /// policy check reports no errors. Each call appends another callback with +=.
        /// </summary>
        public void SecurityProtocolSettings()
        {
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.DefaultConnectionLimit = 9999;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            ServicePointManager.ServerCertificateValidationCallback += (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
        }

        /// <summary>
        /// Replaced by the settings dialog's copy when the user saves settings; it is saved back to
        /// SettingPath in Dispose.
        /// </summary>
        private AppSettings _appSettings = new AppSettings();
        /// <summary>
        /// Settings folder under the user's Personal (Documents) folder; Load and Save both use it.
        /// </summary>
        private static readonly string SettingPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Скрин-Варио\\Settings");
        /// <summary>
        /// Source of device plugins; its Devices list and connect events drive the USB and
        /// Bluetooth flags.
        /// </summary>
        private readonly PluginManager _pluginManager = new PluginManager();

        /// <summary>
        /// Sets up network options, settings, server status tracking, the database and the first
        /// page (the patient list), then reads the initial device counts. Settings must be loaded
        /// before the token manager is built from them. Any exception is only shown in a message
        /// box, so the object can be left with later steps not done, for example no device event
        /// subscription.
        /// </summary>
        public ViewModel(MainHeader headerControl)
        {
            try
            {
                SecurityProtocolSettings();
                _appSettings.Load(SettingPath);
                _serverTokenManager = new ServerTokenManager(_appSettings);
                _serverTokenManager.StatusChanged += ServerTokenManagerOnStatusChanged;
                headerControl.ButtonSettingsClicked += ShowSettings;
                DataManager.CreateDataBase();
                LoadControl(new PatientListUserControl(DataManager.GetPatientList()));

                // Initial counts are read here because the DeviceConnected and DeviceDisconnected
                // handlers only run for later changes.
                UsbDeviceCount = _pluginManager.Devices.Count(x => x.Type == DeviceType.Usb);
                IsUsbDeviceConnected = UsbDeviceCount > 0;

                BtDeviceCount = _pluginManager.Devices.Count(x => x.Type == DeviceType.Bluetooth);
                IsBtDeviceConnected = BtDeviceCount > 0;

                _pluginManager.DeviceConnected += DeviceConnected;
                _pluginManager.DeviceDisconnected += DeviceDisconnected;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Mirrors the token manager's availability flag into the bindable property.
        /// </summary>
        private void ServerTokenManagerOnStatusChanged(object sender, bool available)
        {
            IsServerAvailable = available;
        }

        /// <summary>
        /// Saves the current settings and detaches the handlers this class added to the plugin and
        /// token managers; the current page's handlers are not detached here.
        /// </summary>
        public override void Dispose()
        {
            _appSettings.Save(SettingPath);
            _pluginManager.DeviceConnected -= DeviceConnected;
            _pluginManager.DeviceDisconnected -= DeviceDisconnected;
            _serverTokenManager.StatusChanged -= ServerTokenManagerOnStatusChanged;
        }

        #endregion

        #region References Events

        /// <summary>
        /// Pushes live research progress to the experiment page. The update runs through that
        /// page's Dispatcher because the device can raise this event off the UI thread. Progress
        /// that arrives while another page is shown is dropped.
        /// </summary>
        private void ResearchProgressChanged(object sender, IResearch research)
        {
            if (CurrentControl is ExperimentTemplateUserControl control)
                control?.Dispatcher.Invoke(() => { control?.UpdateData(research); });
        }

        /// <summary>
        /// Last count of USB devices, recomputed from the full device list rather than incremented
        /// or decremented.
        /// </summary>
        private int UsbDeviceCount
        {
            get;
            set;
        }

        private int BtDeviceCount
        {
            get;
            set;
        }

        /// <summary>
        /// Recounts devices of the connected type, so the flag stays correct even if events repeat
        /// or arrive out of order. Types other than Usb and Bluetooth are ignored.
        /// </summary>
        private void DeviceConnected(object sender, DeviceType type, string serialNumber)
        {
            switch (type)
            {
                case DeviceType.Usb:
                    UsbDeviceCount = _pluginManager.Devices.Count(x => x.Type == DeviceType.Usb);
                    IsUsbDeviceConnected = UsbDeviceCount > 0;
                    break;

                case DeviceType.Bluetooth:
                    BtDeviceCount = _pluginManager.Devices.Count(x => x.Type == DeviceType.Bluetooth);
                    IsBtDeviceConnected = BtDeviceCount > 0;
                    break;
            }
        }

        /// <summary>
        /// Same recount as DeviceConnected; a count that drops to zero clears the matching flag.
        /// </summary>
        private void DeviceDisconnected(object sender, DeviceType type, string serialNumber)
        {
            switch (type)
            {
                case DeviceType.Usb:
                    UsbDeviceCount = _pluginManager.Devices.Count(x => x.Type == DeviceType.Usb);
                    IsUsbDeviceConnected = UsbDeviceCount > 0;
                    break;

                case DeviceType.Bluetooth:
                    BtDeviceCount = _pluginManager.Devices.Count(x => x.Type == DeviceType.Bluetooth);
                    IsBtDeviceConnected = BtDeviceCount > 0;
                    break;
            }
        }

        /// <summary>
        /// Opens the settings overlay. The server serial is requested for host:port and the ID of
        /// the first device, or null when no device is present. ProcessNotificationScreen then
        /// waits for the dialog and applies the new settings or starts an import.
        /// </summary>
        private void ShowSettings(object sender, EventArgs args)
        {
            var device = _pluginManager.Devices.Any() ? _pluginManager.Devices.First() : null;
            var serverSerial = Cardio.Model.Server.ServerStatus.SerialNumber(
                _appSettings.ServerHost + ":" + _appSettings.ServerPort,
                device?.DeviceID);
            ModalControl = new SettingsControl(_appSettings, serverSerial, _pluginManager);
            ProcessNotificationScreen();
        }

        #endregion

        #region Navigation

        /// <summary>
        /// Makes control the current page and subscribes to its events. Each subscription here has
        /// a matching removal in UnloadControl; a handler added in one place and not the other
        /// would keep an old page calling into this class. Loading a page again, as BackToResearch
        /// does, subscribes it again after UnloadControl removed its handlers.
        /// </summary>
        private void LoadControl(ContentControl control)
        {
            // Must come before the assignment, because UnloadControl detaches handlers from
            // whatever CurrentControl holds at that moment.
            UnloadControl();
            CurrentControl = control;
            switch (CurrentControl)
            {
                case PatientListUserControl page:
                    page.CreatePatientEvent += ListToCreatePatient;
                    page.BeginExaminationEvent += ListToPatientCard;
                    break;
                case PatientCardUserControl page:
                    page.BackToListEvent += PatientCardToList;
                    page.EditCardEvent += EditPatientCard;
                    page.NewResearchEvent += CreateNewResearch;
                    page.PrintReportsEvent += PrintReports;
                    page.ExportReportsEvent += ExportReports;
                    page.DeleteResearchEvent += DeleteResearch;
                    page.ShowReportEvent += ShowReport;
                    break;
                case EditCardUserControl page:
                    page.CancelEvent += AcceptCancelCreateEdit;
                    page.SaveEditEvent += SavePatientCardChanges;
                    page.EditErrorEvent += EditCardInputError;
                    page.DeleteCardEvent += DeletePatient;
                    break;
                case NewResearchUserControl page:
                    page.CancelEvent += CancelNewResearch;
                    page.RunResearchEvent += RunNewResearch;
                    page.InputErrorEvent += NewResearchInputError;
                    break;
                case ExperimentTemplateUserControl page:
                    page.ReturnEvent += ReturnFromExperiment;
                    page.SendToServerEvent += SendToServerExperiment;
                    page.AbortEvent += AbortExperiment;
                    page.RestartEvent += RestartExperiment;
                    page.CompleteEvent += CompleteExperiment;
                    break;
                case ResearchViewControl page:
                    page.ReturnEvent += ReturnFromAnalysis;
                    page.ShowConclusionEvent += ShowConclusion;
                    page.ServerRequest += SendToServerExperiment;
                    page.PrintTab += PrintCurrentTab;
                    break;
                case ConclusionUserControl page:
                    page.ToResearchEvent += BackToResearch;
                    page.FinishEvent += FinishConclusion;
                    page.PrintReportEvent += PrintRequest;
                    break;
            }
        }

        /// <summary>
        /// Detaches this class from the current page's events and clears CurrentControl. It does
        /// nothing when no page is shown, and page types not listed here are only cleared.
        /// </summary>
        private void UnloadControl()
        {
            if (CurrentControl != null)
            {
                switch (CurrentControl)
                {
                    case PatientListUserControl page:
                        page.CreatePatientEvent -= ListToCreatePatient;
                        page.BeginExaminationEvent -= ListToPatientCard;
                        break;
                    case PatientCardUserControl page:
                        page.BackToListEvent -= PatientCardToList;
                        page.EditCardEvent -= EditPatientCard;
                        page.NewResearchEvent -= CreateNewResearch;
                        page.PrintReportsEvent -= PrintReports;
                        page.ExportReportsEvent -= ExportReports;
                        page.DeleteResearchEvent -= DeleteResearch;
                        page.ShowReportEvent -= ShowReport;
                        break;
                    case EditCardUserControl page:
                        page.CancelEvent -= AcceptCancelCreateEdit;
                        page.DeleteCardEvent -= DeletePatient;
                        page.SaveEditEvent -= SavePatientCardChanges;
                        page.EditErrorEvent -= EditCardInputError;
                        break;
                    case NewResearchUserControl page:
                        page.CancelEvent -= CancelNewResearch;
                        page.RunResearchEvent -= RunNewResearch;
                        page.InputErrorEvent -= NewResearchInputError;
                        break;
                    case ExperimentTemplateUserControl page:
                        page.ReturnEvent -= ReturnFromExperiment;
                        page.SendToServerEvent -= SendToServerExperiment;
                        page.AbortEvent -= AbortExperiment;
                        page.RestartEvent -= RestartExperiment;
                        page.CompleteEvent -= CompleteExperiment;
                        break;
                    case ResearchViewControl page:
                        page.ReturnEvent -= ReturnFromAnalysis;
                        page.ShowConclusionEvent -= ShowConclusion;
                        page.ServerRequest -= SendToServerExperiment;
                        page.PrintTab -= PrintCurrentTab;
                        break;
                    case ConclusionUserControl page:
                        page.ToResearchEvent -= BackToResearch;
                        page.FinishEvent -= FinishConclusion;
                        page.PrintReportEvent -= PrintRequest;
                        break;
                }

                CurrentControl = null;
            }
        }

        /// <summary>
        /// Waits on a background task for the current overlay to finish, acts on its result, then
        /// clears ModalControl. For a notification, the callback runs on the UI thread only when
        /// the user confirms. For settings, a saved change replaces _appSettings and updates the
        /// token manager; otherwise a non-empty import path starts ImportReports on a new thread.
        /// For print settings, the callback runs when PrintParams is set. ModalControl must already
        /// be assigned before this call, because the overlay type is checked when the task runs.
        /// </summary>
        private void ProcessNotificationScreen(Action whenResultReceived = null)
        {
            Task.Factory.StartNew(() =>
            {
                if (ModalControl is NotificationScreen notification)
                {
                    // Blocks this pool thread, not the UI thread, until the dialog signals its
                    // result.
                    notification.WaitResult.WaitOne();
                    if (notification.Result && whenResultReceived != null)
                    {
                        ModalControl.Dispatcher.Invoke(whenResultReceived);
                    }
                }
                else if (ModalControl is SettingsControl sc)
                {
                    sc.WaitResult.WaitOne();
                    if (sc.SettingsUpdate)
                    {
                        _appSettings = sc.AppSettings;
                        _serverTokenManager.UpdateSettings(_appSettings);
                    }
                    else if (!string.IsNullOrEmpty(sc.ImportDataBasePath))
                    {
#pragma warning disable CA2000 // Dispose objects before losing scope
                        // A dedicated thread runs the import, because ImportReports itself calls
                        // this method again and waits for the user.
                        var threadCopyBase = new Thread(new ParameterizedThreadStart(ImportReports));
#pragma warning restore CA2000 // Dispose objects before losing scope
                        threadCopyBase.Start(sc.ImportDataBasePath);
                    }
                }
                else if (ModalControl is PrintSettingsControl psc)
                {
                    psc.WaitResult.WaitOne();
                    if (psc.PrintParams != null)
                    {
                        ModalControl.Dispatcher.Invoke(whenResultReceived);
                    }
                }


                // Clears the overlay in every branch, including cancel and overlay types not
                // matched above.
                ModalControl = null;
            });
        }

        /// <summary>
        /// Opens the card editor with null data, which the editor and AcceptCancelCreateEdit treat
        /// as creating a new patient.
        /// </summary>
        private void ListToCreatePatient(object sender, UserControlHandlerArgs args)
        {
            LoadControl(new EditCardUserControl(null));
        }

        /// <summary>
        /// args.Data is the patient id chosen in the list; the card is built from that patient's
        /// data and research list.
        /// </summary>
        private void ListToPatientCard(object sender, UserControlHandlerArgs args)
        {
            LoadControl(new PatientCardUserControl(DataManager.GetPatientData((int)args.Data),
                DataManager.GetPatientResearchDataList((int)args.Data)));
        }

        private void PatientCardToList(object sender, UserControlHandlerArgs args)
        {
            LoadControl(new PatientListUserControl(DataManager.GetPatientList()));
        }

        /// <summary>
        /// args.Data is the patient id; the editor receives the stored data for that patient.
        /// </summary>
        private void EditPatientCard(object sender, UserControlHandlerArgs args)
        {
            LoadControl(new EditCardUserControl(DataManager.GetPatientData((int)args.Data)));
        }

        /// <summary>
        /// Passes the patient's most recent research card so the new-research form can start from
        /// it.
        /// </summary>
        private void CreateNewResearch(object sender, UserControlHandlerArgs args)
        {
            var patientId = (int)args.Data;
            LoadControl(new NewResearchUserControl(patientId, DataManager.GetLastPatientResearchData(patientId)));
        }

        /// <summary>
        /// args.Data is an array of research ids. Nothing is printed until the user confirms; the
        /// cards are then loaded and printed with default options.
        /// </summary>
        private void PrintReports(object sender, UserControlHandlerArgs args)
        {
            var items = (int[])args.Data;
            Action whenResultReceived = () =>
            {
                var rCards = items.Select(x => DataManager.GetResearchData(x)).ToArray();
                PrintReport(this, new UserControlHandlerArgs(rCards));
            };

            ModalControl = new NotificationScreen("Подтвердите печать", $"Распечатать результаты ({items.Length} шт)?", "Отменить", "Печать");
            ProcessNotificationScreen(whenResultReceived);
        }

        /// <summary>
        /// Joins each history's unique name with a semicolon and tab, for example "A;\tB" for two
        /// histories.
        /// </summary>
        string GetNamesMessage(IEnumerable<PatientHistory> histories)
        {
            return string.Join(";\t", histories.Select(x => x.GetUniqName()));
        }

        /// <summary>
        /// Writes the chosen research cards to a user-chosen file as XML. The patient history
        /// export is serialized with XmlSerializer on the UI thread. A wait notice is set first and
        /// is then replaced by a summary listing the exported patients. Cancelling the file dialog
        /// does nothing.
        /// </summary>
        private void ExportReports(object sender, UserControlHandlerArgs args)
        {
            var saveFileDialog = new SaveFileDialog
                                 {
                                         Filter = "Export file (*.aeix)|*.aeix"
                                 };

            if (saveFileDialog.ShowDialog().GetValueOrDefault())
            {
                string path = saveFileDialog.FileName;
                ModalControl = new NotificationScreen("Экспорт исследований", $"Сохранение данных в файл: {path}\n\nПожалуйста подождите", "", "");

                var rCards = ((int[])args.Data).Select(x => DataManager.GetResearchData(x)).ToArray();

                // Export and import both use the PatientHistory array form, which ImportReports
                // deserializes with typeof(PatientHistory[]).
                var overview = DataManager.ExportPatientHistory(rCards);
                var serializer = new XmlSerializer(overview.GetType());
                var fs = File.Create(path);
                serializer.Serialize(fs, overview);
                fs.Close();

                var message = GetNamesMessage(overview);

                ModalControl = new NotificationScreen("Экспорт исследований", $"Исследования экспортированы в {path}\nДля следующих пациентов:\n{message}.", "", "Готово");
                ProcessNotificationScreen();
            }
        }

        /// <summary>
        /// Runs on its own thread, started from the settings dialog. It reads a PatientHistory
        /// array from the XML file, adds it to the database, refreshes the visible list or card,
        /// and reports the outcome. UI changes go through Dispatcher.Invoke. A non-string or empty
        /// path returns at once.
        /// </summary>
        private void ImportReports(object importDataBasePath)
        {
            if (!(importDataBasePath is string) || string.IsNullOrEmpty((string) importDataBasePath))
                return;

            Dispatcher.Invoke(()
                =>
            {
                ModalControl = new NotificationScreen("Импорт исследований", $"Добавление исследований из файла: {(string)importDataBasePath}\n\nПожалуйста подождите", "", "");
            });

            // Extract metadata from file
            PatientHistory[] overview = null;
            // Import result: a positive value is the number of added items, 0 means everything
            // already existed, and -1 means reading or importing failed.
            int count = 0;

            try
            {
            using (var fo = new StreamReader((string) importDataBasePath))
            {
                var reader = new XmlSerializer(typeof (PatientHistory[]));
                var file = new StreamReader((string) importDataBasePath);
                // The reader rejects DTDs and has no resolver, so the XML cannot pull in external
                // entities or resources.
                using (var xmlReader = XmlReader.Create(file, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                {
                    overview = (PatientHistory[]) reader.Deserialize(xmlReader);
                }
                file.Close();

                count = DataManager.ImportPatientHistory(overview);
            }
            }
            catch (Exception e)
            {
                // Any failure is logged, and the state is set to an empty history list with count
                // -1 so that the error message is shown below.
                Logger.Logger.LogWarning("error of import: " + e.Message);
                overview = new PatientHistory[0];
                count = -1;
            }


            // Refreshes only when the patient list or a patient card is on screen, since only
            // those pages show imported data; other pages are left as they are.
            Dispatcher.Invoke(()
                =>
            {
                // обновить UI
                if (CurrentControl is PatientListUserControl)
                {
                    LoadControl(new PatientListUserControl(DataManager.GetPatientList()));
                }
                if (CurrentControl is PatientCardUserControl page)
                {
                    var patientData = DataManager.GetPatientData(page.PatientId);
                    var researchList = DataManager.GetPatientResearchDataList(page.PatientId);
                    LoadControl(new PatientCardUserControl(patientData, researchList));
                }
                // Built from the histories read from the file, which can include patients that
                // were already in the database.
                var message = GetNamesMessage(overview);
                if (count == 0) // ничего не добавлено - всё уже существует
                {
                    ModalControl = new NotificationScreen("Импорт исследований", $"Исследования из файла: {(string)importDataBasePath}\nДля следующих пациентов:\n{message}.\nУже существуют в базе данных", "", "Готово");
                }
                else if (count < 0) // ошибка при добавлении
                {
                    ModalControl = new NotificationScreen("Импорт исследований", $"Исследования не смогли быть добавленны из файла: {(string)importDataBasePath}", "", "Готово");
                }
                else
                {
                    ModalControl = new NotificationScreen("Импорт исследований", $"Исследования ({count}) добавленны из файла: {(string)importDataBasePath}\nДля следующих пациентов:\n{message}.", "", "Готово");
                }
            });
            // закрыть окно ожидания загрузки
            Action whenResultReceived = () => { ModalControl = null; };
            // Result notices have a single button; this waits for it on a background task so the
            // import thread ends without blocking.
            ProcessNotificationScreen(whenResultReceived);
        }

        /// <summary>
        /// args.Data is a research id. The research and its patient are loaded before asking, so
        /// the dialog can show the patient name and research date. On confirmation the research is
        /// deleted and the patient card is reloaded.
        /// </summary>
        private void DeleteResearch(object sender, UserControlHandlerArgs args)
        {
            var dResearch = DataManager.GetResearchData((int)args.Data);
            var dPatient = DataManager.GetPatientData(dResearch.PatientId);

            Action whenResultReceived = () =>
            {
                DataManager.DeleteResearchData(dResearch.Id);
                ReturnToPatientCard(ModalControl, new UserControlHandlerArgs(dPatient.Id));
            };

            ModalControl = new NotificationScreen("Подтвердите удаление",
                $"Вы действительно хотите удалить исследование пациента «{dPatient.Name}» от {dResearch.DateOfResearch.ToShortDateString()} {dResearch.DateOfResearch.ToShortTimeString()}? Восстановление удаленного объекта из системы будет невозможно.",
            "Не удалять", "Удалить исследование");
            ProcessNotificationScreen(whenResultReceived);
        }

        /// <summary>
        /// Deletes a patient only when args.Data is a PatientData. After confirmation it returns to
        /// a fresh patient list; any other payload is ignored.
        /// </summary>
        private void DeletePatient(object sender, UserControlHandlerArgs args)
        {
            var data = args.Data;

            if (data is PatientData dPatient)
            {
                Action whenResultReceived = () =>
                {
                    DataManager.DeletePatientData(dPatient.Id);
                    LoadControl(new PatientListUserControl(DataManager.GetPatientList()));
                };

                ModalControl = new NotificationScreen("Подтвердите удаление",
                    $"Вы действительно хотите удалить карту пациента «{dPatient.Name}»? Восстановление удаленного объекта из системы будет невозможно.",
                    "Не удалять", "Удалить карту пациента");
                ProcessNotificationScreen(whenResultReceived);
            }
        }

        /// <summary>
        /// Accepts one research id or an array of them and opens the analysis view. It sends
        /// {view=true, cards, force=false}, so only cards without a stored matrix are sent to the
        /// server.
        /// </summary>
        private void ShowReport(object sender, UserControlHandlerArgs args)
        {
            ResearchCard[] research;
            if (args.Data is int[] ids)
            {
                research = new ResearchCard[ids.Length];
                for (int i = 0; i < ids.Length; i++)
                {
                    research[i] = DataManager.GetResearchData(ids[i]);
                }
            }
            else
            {
                research = new[]
                {
                    DataManager.GetResearchData((int) args.Data)
                };
            }

            SendToServerExperiment(this, new UserControlHandlerArgs(new object[] { true, research, false }));
        }

        /// <summary>
        /// args.Data is {confirmFlag, PatientData or null}. With the flag set, the user is asked
        /// first, and the wording depends on whether a new patient or an existing one is being
        /// edited. Without it, the editor closes at once.
        /// </summary>
        private void AcceptCancelCreateEdit(object sender, UserControlHandlerArgs args)
        {
            if (args.Data is object[] objects)
            {
                var confirmFlag = (bool)objects[0];
                var pData = objects[1] as PatientData;
                if (confirmFlag)
                {
                    if (pData == null)
                        ModalControl = new NotificationScreen("Подтверждение отмены изменений",
                            "Вы действительно хотите отменить создание нового пациента?\n",
                            "Не отменять", "Отменить");
                    else
                        ModalControl = new NotificationScreen("Подтверждение отмены изменений",
                            $"Вы действительно хотите отменить измения данных о пациенте\n" +
                            $"{pData.Name} {pData.Birthdate:d} года рождения?\n",
                            "Не отменять", "Отменить");
                    ProcessNotificationScreen(() => CancelCreateEdit(pData));
                }
                else
                    CancelCreateEdit(pData);
            }
        }

        /// <summary>
        /// A null patient means creation was cancelled, so the list is shown; otherwise that
        /// patient's card is reloaded from the database.
        /// </summary>
        private void CancelCreateEdit(PatientData pData)
        {
            if (pData == null)
                LoadControl(new PatientListUserControl(DataManager.GetPatientList()));
            else
                LoadControl(new PatientCardUserControl(DataManager.GetPatientData(pData.Id),
                    DataManager.GetPatientResearchDataList(pData.Id)));
        }

        /// <summary>
        /// Saves new or edited patient data. A non-null, non-negative id from UpdatePatientData is
        /// written back into pData and opens its card; null or a negative id is logged and returns
        /// to the list.
        /// </summary>
        private void SavePatientCardChanges(object sender, UserControlHandlerArgs args)
        {
            var pData = (PatientData)args.Data;
            var pId = DataManager.UpdatePatientData(pData);
            if (pId != null && pId >= 0)
            {
                pData.Id = (int)pId;
                var researchList = DataManager.GetPatientResearchDataList(pData.Id);
                LoadControl(new PatientCardUserControl(pData, researchList));
            }
            else
            {
                Logger.Logger.LogWarning("error of Add or Update patient");
                LoadControl(new PatientListUserControl(DataManager.GetPatientList()));
            }
        }

        /// <summary>
        /// args.Data is the patient id. Patient data and research list are loaded before the
        /// confirmation, so the card shows the state at the time of the click.
        /// </summary>
        private void CancelNewResearch(object sender, UserControlHandlerArgs args)
        {
            var pId = (int)args.Data;
            var patientData = DataManager.GetPatientData(pId);
            var researchList = DataManager.GetPatientResearchDataList(pId);
#pragma warning disable IDE0039
            // !-!-! не заменять на локельную функцию !-!-!
            Action whenResultReceived = () =>
            {
                LoadControl(new PatientCardUserControl(patientData, researchList));
            };
#pragma warning restore IDE0039
            ModalControl = new NotificationScreen("Подтвердите отмену",
                $"Вы действительно хотите удалить новое исследование пациента «{patientData.Name}»?\nВосстановление удаленного объекта из системы будет невозможно.", "Не удалять", "Удалить исследование");
            ProcessNotificationScreen(whenResultReceived);
        }

        /// <summary>
        /// Starts a recording. SetCurrentDevice returns an error text, or null or empty on success.
        /// args.Data is {duration as int?, ResearchCard}, and a missing card stops with a notice.
        /// The progress handler is subscribed before StartResearchAsync so that no early update is
        /// missed.
        /// </summary>
        private void RunNewResearch(object sender, UserControlHandlerArgs args)
        {
            var result = _pluginManager.SetCurrentDevice();
            if (!string.IsNullOrEmpty(result))
            {
                Dispatcher.Invoke(() => ModalControl = new NotificationScreen("Уведомление о проблеме", result, "Ок"));
                ProcessNotificationScreen();
                return;
            }

            _currentResearchCard = (ResearchCard)(args.Data as object[])?[1];
            if (_currentResearchCard == null)
            {
                Dispatcher.Invoke(() => ModalControl = new NotificationScreen("Уведомление о проблеме", "Отсутствует карта исследований", "Ок"));
                ProcessNotificationScreen();
                return;
            }

            _currentResearchPatientData = DataManager.GetPatientData(_currentResearchCard.PatientId);

            _pluginManager.CurrentDevice.ResearchProgressChanged += ResearchProgressChanged;

            // The duration is stored in the shared static; a null in slot 0 keeps the previous
            // value, which RestartExperiment reuses.
            PluginManager.ResearchDuration = (int?)(args.Data as object[])?[0] ?? PluginManager.ResearchDuration;
            _pluginManager.CurrentDevice.StartResearchAsync(PluginManager.ResearchDuration);
            LoadControl(new ExperimentTemplateUserControl(_currentResearchPatientData, _currentResearchCard));
        }

        /// <summary>
        /// Shows the form's validation text from args.Data; the single button only dismisses the
        /// overlay.
        /// </summary>
        private void NewResearchInputError(object sender, UserControlHandlerArgs args)
        {
            ModalControl = new NotificationScreen("Ошибка вводимых данных", args.Data.ToString(),
                "Вернуться к исследованию");
            ProcessNotificationScreen();
        }

        private void EditCardInputError(object sender, UserControlHandlerArgs args)
        {
            ModalControl = new NotificationScreen("Ошибка вводимых данных", args.Data.ToString(),
                "Вернуться к заполнению");
            ProcessNotificationScreen();
        }

        /// <summary>
        /// Reloads patient data and research list for the id in args.Data and shows that patient's
        /// card.
        /// </summary>
        private void ReturnToPatientCard(object sender, UserControlHandlerArgs args)
        {
            var pId = (int)args.Data;
            var patientData = DataManager.GetPatientData(pId);
            var researchList = DataManager.GetPatientResearchDataList(pId);
            LoadControl(new PatientCardUserControl(patientData, researchList));
        }

        /// <summary>
        /// Returns to the new-research form prefilled with the given research card and its patient
        /// id.
        /// </summary>
        private void CancelExperiment(object sender, UserControlHandlerArgs args)
        {
            var currentResearch = (ResearchCard)args.Data;
            LoadControl(new NewResearchUserControl(currentResearch.PatientId, currentResearch));
        }

        /// <summary>
        /// args.Data is {patient id, confirmFlag}. A true flag returns to the card at once; false
        /// first warns that the current research will be lost.
        /// </summary>
        private void ReturnFromAnalysis(object sender, UserControlHandlerArgs args)
        {
            if (args.Data is object[] datas)
            {
                var pid = (int)datas[0];
                var confirmFlag = (bool)datas[1];

                if (confirmFlag)
                    ReturnToPatientCard(sender, new UserControlHandlerArgs(pid));
                else
                {
                    Action whenResultReceived = () => ReturnToPatientCard(sender, new UserControlHandlerArgs(pid));
                    ModalControl = new NotificationScreen("Подтвердите отмену исследования",
                        "Вы действительно хотите вернуться к карте пациента? После перехода к карте пациента возврат к текущему исследованию будет невозможен, а данные будут утеряны.",
                        "Вернуться к исследованию", "Перейти к карте пациента");
                    ProcessNotificationScreen(whenResultReceived);
                }
            }
        }

        /// <summary>
        /// After confirmation, stops the recording and reloads the patient card; args.Data must
        /// therefore be the patient id that ReturnToPatientCard expects.
        /// </summary>
        private void ReturnFromExperiment(object sender, UserControlHandlerArgs args)
        {
            Action whenResultReceived = () =>
            {
                AbortExperiment(sender, args);
                ReturnToPatientCard(sender, args);
            };
            ModalControl = new NotificationScreen("Подтвердите отмену исследования",
                "Вы действительно хотите вернуться к карте пациента? После перехода к карте пациента возврат к текущему исследованию будет невозможен, а данные будут утеряны.",
                "Вернуться к исследованию", "Перейти к карте пациента");
            ProcessNotificationScreen(whenResultReceived);
        }

        /// <summary>
        /// Unsubscribes before cancelling so that late progress events no longer reach the page.
        /// </summary>
        private void AbortExperiment(object sender, UserControlHandlerArgs args)
        {
            _pluginManager.CurrentDevice.ResearchProgressChanged -= ResearchProgressChanged;
            _pluginManager.CurrentDevice.CancelResearchAsync();
        }

        /// <summary>
        /// Starts another recording on the current device with the last duration and the same
        /// patient and card, then builds a fresh experiment page.
        /// </summary>
        private void RestartExperiment(object sender, UserControlHandlerArgs args)
        {
            _pluginManager.CurrentDevice.ResearchProgressChanged += ResearchProgressChanged;
            _pluginManager.CurrentDevice.StartResearchAsync(PluginManager.ResearchDuration);
            LoadControl(new ExperimentTemplateUserControl(_currentResearchPatientData, _currentResearchCard));
        }

        /// <summary>
        /// Stops progress updates and fills the card from the finished research, then stores it.
        /// args.Data is {ResearchCard, IResearch}; other shapes only unsubscribe.
        /// </summary>
        private void CompleteExperiment(object sender, UserControlHandlerArgs args)
        {
            _pluginManager.CurrentDevice.ResearchProgressChanged -= ResearchProgressChanged;

            if (args.Data is object[] data)
            {
                if (data[0] is ResearchCard rCard)
                {
                    if (data[1] is IResearch research)
                    {
                        rCard.DateOfResearch = research.StartTime;
                        var points = new List<UI_Components.Point>();
                        // RRD is a flat sequence read as (x, y) pairs. For 5 values, i runs 0..1
                        // and builds points from [0],[1] and [2],[3]; the unpaired last value is
                        // not used.
                        for (var i = 0; i < research.RRD.Count / 2; i++)
                        {
                            points.Add(new UI_Components.Point(research.RRD[2 * i], research.RRD[2 * i + 1]));
                        }

                        rCard.RRD = new RrData(points).ToString();
                        rCard.PulseMin = research.MinHeartBeat;
                        rCard.PulseMax = research.MaxHeartBeat;
                        rCard.PulseAvg = research.AvgHeartBeat;
                        rCard.Weight = _currentResearchPatientData.Weight;
                        rCard.Height = _currentResearchPatientData.Height;
                        // Weight and height come from the patient loaded when the research
                        // started, so the card keeps the values from that time.
                        rCard.ResearchDuration = (int)research.Duration;
                        // The database id is stored on the card, or -1 when UpdateResearchData
                        // returns null.
                        rCard.Id = DataManager.UpdateResearchData(rCard) ?? -1;
                    }
                }
            }
        }


        /// <summary>
        /// args.Data is {PatientData, ResearchCard}. The functional state is taken from the card's
        /// stored matrix text, and the conclusion page is opened.
        /// </summary>
        private void ShowConclusion(object sender, UserControlHandlerArgs args)
        {
            if (args.Data is object[] objects)
            {
                if (objects[0] is PatientData pData)
                {
                    if (objects[1] is ResearchCard rData)
                    {
                        var matrixAnswer = new ServerMatrixAnswer();
                        matrixAnswer.Fill(rData.Matrix);
                        var funcState = matrixAnswer.FuncState;
                        var extraInformation = rData.ExtraInformation;

                        // Must run before LoadControl, which unloads and clears CurrentControl;
                        // BackToResearch loads this page again.
                        _controlBackup = CurrentControl;
                        LoadControl(new ConclusionUserControl(funcState, extraInformation, pData, rData));
                    }
                }
            }
        }

        /// <summary>
        /// Runs on a background task from SendToServerExperiment. It shows a wait page, requests a
        /// matrix for each card that lacks one (or for every card when force is set), and then
        /// opens the analysis view for the first card's patient. A null or empty array does
        /// nothing.
        /// </summary>
        private void SendResearches(ResearchCard[] res, bool show, bool force)
        {
            if (res == null || !res.Any())
                return;

            Dispatcher.Invoke(() =>
            {
                LoadControl(new ServerWaitControl());
            });

            bool continueResearch = true;
            foreach (var r in res)
            {
                // Age is computed at the research date, not today, and sent with the RR data.
                if (force || string.IsNullOrWhiteSpace(r.Matrix))
                {
                    string age = DataManager.GetPatientData(r.PatientId)
                        .GetAge(r.DateOfResearch)
                        .ToString();
                    string data = r.RRD;
                    // After one failed response, the remaining cards are not sent.
                    if (!continueResearch) break;

                    try
                    {
                        // Task.Result blocks until the request finishes; an exception from it is
                        // caught below and turned into a NotOk answer with a connection message.
                        var task = ServerManager.GetMatrix(_pluginManager, _appSettings, _serverTokenManager.ServerTokenAnswer, age, data, true);
                        task.Wait(2000);
                        continueResearch = ServerResponseReceived(task.Result, r);
                    }
                    catch (Exception)
                    {
                        continueResearch =
                            ServerResponseReceived(new ServerAnswer()
                            {
                                Status = AnswerStatus.NotOk,
                                Comment =
                                    "Отсутствует соединение с сервером, проверьте сетевое подключение или повторите попытку позже."
                            }, r);
                    }
                }
            }

            // The analysis view opens even when a request failed, using the cards as updated so
            // far.
            Dispatcher.Invoke(() =>
            {
                LoadControl(new ResearchViewControl(DataManager.GetPatientData(res.First().PatientId), res, show));
            });
        }

        /// <summary>
        /// Prints one tab of the analysis view. args.Data must be exactly {PatientData,
        /// ResearchCard, int tab index}; any other shape is ignored.
        /// </summary>
        private void PrintCurrentTab(object sender, UserControlHandlerArgs args)
        {
            if (args.Data is object[] pages && pages.Length == 3)
            {
                if (pages[0] is PatientData pData)
                {
                    if (pages[1] is ResearchCard rData)
                    {
                        var tabIndex = pages[2];
                        if (tabIndex is int)
                        {
                            var plotName = GetPlotName((int)tabIndex);
                            ReportCreator.PrintSinglePage(pData, rData, plotName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps a tab index from 0 to 4 to the plot name used for printing; any other index gives
        /// an empty string.
        /// </summary>
        private string GetPlotName(int index)
        {
            switch (index)
            {
                case 0:
                    return "Кардиограмма";
                case 1:
                    return "Скаттерграмма";
                case 2:
                    return "Хаосграмма";
                case 3:
                    return "Рейтинги";
                case 4:
                    return "Матрица";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Entry point for server requests from the analysis page, the experiment page and
        /// ShowReport. args.Data is {view flag, ResearchCard[], force flag}. The work runs on a
        /// pool task so the UI stays responsive while SendResearches waits on the network.
        /// </summary>
        private void SendToServerExperiment(object sender, UserControlHandlerArgs args)
        {
            if (args.Data is object[] datas)
            {
                var cards = datas[1] as ResearchCard[];
                var force = (bool)datas[2];
                var view = (bool)datas[0];
                Task.Factory.StartNew(() =>
                {
                    SendResearches(cards, view, force);
                });
            }
        }

        /// <summary>
        /// Returns false and shows the server comment when the answer is not Ok. On success it
        /// stores the answer text as the card's matrix and saves the card, so later ShowReport
        /// calls skip this card.
        /// </summary>
        private bool ServerResponseReceived(IServerAnswer ans, ResearchCard research)
        {
            if (ans == null || ans.Status != AnswerStatus.Ok)
            {
                Dispatcher.Invoke(() =>
                    ModalControl = new NotificationScreen("Уведомление о проблеме", ans.Comment, "OK"));
                ProcessNotificationScreen();

                return false;
            }
            research.Matrix = ans.ToString();
            DataManager.UpdateResearchData(research);

            return true;
        }

        /// <summary>
        /// Saves edits made on the conclusion page and returns to the saved analysis page.
        /// </summary>
        private void BackToResearch(object sender, UserControlHandlerArgs args)
        {
            DataManager.UpdateResearchData(args.Data as ResearchCard);
            LoadControl(_controlBackup);
        }

        /// <summary>
        /// Saves the conclusion and returns to that patient's card, reloaded from the database.
        /// </summary>
        private void FinishConclusion(object sender, UserControlHandlerArgs args)
        {
            DataManager.UpdateResearchData(args.Data as ResearchCard);
            var pId = ((ResearchCard)args.Data).PatientId;
            LoadControl(new PatientCardUserControl(DataManager.GetPatientData(pId),
                DataManager.GetPatientResearchDataList(pId)));
        }

        /// <summary>
        /// Opens print settings for the given cards. Printing runs only if the dialog sets
        /// PrintParams, and it uses those options.
        /// </summary>
        private void PrintRequest(object sender, UserControlHandlerArgs args)
        {
            var rCards = args.Data as ResearchCard[];
            if (rCards != null)
            {
                var control = new PrintSettingsControl(rCards);
                Action whenResultReceived = () =>
                    PrintReport(this, new UserControlHandlerArgs(rCards), control.PrintParams);
                ModalControl = control;
                ProcessNotificationScreen(whenResultReceived);
            }
        }

        /// <summary>
        /// Prints each card on a background task while the current page is disabled, then enables
        /// it again through the dispatcher. Every card is printed with the patient of the first
        /// card; a null options list is passed through unchanged.
        /// </summary>
        private void PrintReport(object sender, UserControlHandlerArgs args, List<string> options = null)
        {
            var rCards = args.Data as ResearchCard[];
            if (rCards != null)
            {
                var pData = DataManager.GetPatientData(rCards[0].PatientId);

                Func<bool> disableUI = () => { return CurrentControl.IsEnabled = false; };
                Func<bool> enableUI = () => { return CurrentControl.IsEnabled = true; };
                Dispatcher.Invoke(disableUI);
                Task.Factory.StartNew(() =>
                {
                    foreach (var r in rCards)
                    {
                        ReportCreator.BuildReport(pData, r, options);
                    }

                    Dispatcher.Invoke(enableUI);
                });
            }
        }

        #endregion
    }
}
