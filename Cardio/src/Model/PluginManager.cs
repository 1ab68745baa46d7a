using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using CommonPlugin;
using Cardio.Logger;

namespace Cardio.Model
{
    /// <summary>
    /// Менеджер плагинов к устройствам, представляет все доступные устройства независимо от их производителя
    /// </summary>
    public class PluginManager : IPlugin, IDisposable
    {
        #region Implementation IPlugin

        /// <summary>
        /// Произошло подключение нового устройства
        /// </summary>
        public event DeviceConnectedEventHandler DeviceConnected;

        /// <summary>
        /// Произошло отключение одного из устройств
        /// </summary>
        public event DeviceDisconnectedEventHandler DeviceDisconnected;

        /// <summary>
        /// Произошла ошибка в одном из плагинов
        /// </summary>
        public event ErrorOccuredEventHandler ErrorOccured;

        /// <summary>
        /// Список подключенных устройств
        /// </summary>
        public ICollection<IDevice> Devices { get; } = new List<IDevice>();

        #endregion Implementation IPlugin

        #region Constructors

        /// <summary>
        /// Конструктор класса менеджера плагинов
        /// </summary>
        public PluginManager() : this(Directory.GetCurrentDirectory() + "\\Plugins")
        {
        }

        /// <summary>
        /// Конструктор класса менеджера плагинов
        /// </summary>
        /// <param name="path">Путь к библиотекам с плагинами</param>
        public PluginManager(string path)
        {
            // Plugins and Path are set only when the folder exists; otherwise Plugins stays null
            // and the polling loop below sees an empty Devices list.
            LoadLibraries(path);

            // Background poll that reports the first device's ID once a second, so a change is
            // noticed even if a plugin raises no event. It runs until Dispose sets _disposed.
            Task.Factory.StartNew(() =>
            {
                string lastId = null;
                while (!_disposed)
                {
                    // Only the first device is watched, in line with the one-device rule enforced
                    // by SetCurrentDevice.
                    var device = Devices.Any() ? Devices.First() : null;

                    // While a research is ongoing the ID is not re-read, so listeners are not told
                    // of a device change in the middle of a measurement.
                    if (device == null || !device.IsResearchOngoing)
                    {
                        var deviceId = device?.DeviceID;
                        // The event fires only on a change, including a change to or from null
                        // when a device appears or vanishes.
                        if (lastId != deviceId)
                        {
                            lastId = deviceId;
                            DeviceIdChanged?.Invoke(this, lastId);
                        }
                    }
                    // Blocking wait inside the task keeps the one-second period; Dispose takes
                    // effect within about that delay.
                    Task.Delay(1000).Wait();
                }
            });
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Список подключенных плагинов
        /// </summary>
        public List<IPlugin> Plugins { get; private set; }

        /// <summary>
        /// Путь к плагинам
        /// </summary>
        public string Path { get; private set; }

        /// <summary>
        /// Текущее устройство (подоазумевается, что с плагином одно устройство)
        /// </summary>
        public IDevice CurrentDevice { get; private set; }

        /// <summary>
        /// Продолжительность исследования (мсек)
        /// </summary>
        public static int ResearchDuration = 60000;

        #endregion Properties

        #region Methods

        /// <summary>
        /// Выбор первого устройства (на данный момент можно либо одно устройство, либо группа устройств, подключенных 
        /// по одному алгоритму и имеющих один протокол обмена данными)
        /// </summary>
        public string SetCurrentDevice()
        {
            // Each failure returns a message for the user; an empty string means a device was
            // chosen.
            if (Plugins == null || Plugins.Count == 0)
                return "Нет плагинов";

            var devices = new List<IDevice>();

            // Reads the plugins' own lists rather than Devices, so the result does not depend on
            // the last UpdateDeviceList call.
            foreach (var deviceList in Plugins.Select(t => t.Devices).ToList())
            {
                devices.AddRange(deviceList);
            }

            // More than one device across all plugins is refused, because only one device or one
            // group with a shared protocol is supported.
            if(devices.Count > 1)
                return "Подключенно более 1 устроства";

            if (devices.Count == 0)
                return "Устройство не подключено. Пожалуйста, подключите устройство и попробуйте еще раз.";

            CurrentDevice = devices.First();
            return string.Empty;
        }

        /// <summary>
        /// Загрузка плагинов из path
        /// </summary>
        /// <param name="path">Путь к папке с плагинами</param>
        public bool LoadLibraries(string path)
        {
            if (!Directory.Exists(path))
                return false;

            Plugins = new List<IPlugin>();
            Path = path;

            // Only files whose name contains "plugin" are loaded; other DLLs in the folder are
            // ignored.
            var files = Directory.GetFiles(path, "*.dll")
                .Where(f => System.IO.Path.GetFileName(f).IndexOf("plugin", StringComparison.OrdinalIgnoreCase) >= 0);

            foreach (var file in files)
            {
                try
                {
                    // A failure to load or instantiate one file is logged and skipped, so the
                    // other plugins still load.
                    var assembly = Assembly.LoadFrom(file);
                    var instanceName = GetInstanceName(assembly);
                    // Assemblies without the AttributePluginName attribute are not plugins and are
                    // skipped.
                    if (string.IsNullOrEmpty(instanceName))
                        continue;

                    var instance = GetInstance(assembly, instanceName) as IPlugin;

                    if (instance != null)
                    {
                        // Handlers are attached before the plugin is listed, so its connection
                        // events reach this manager and refresh Devices.
                        instance.DeviceConnected += PluginManagerDeviceConnected;
                        instance.DeviceDisconnected += PluginManagerDeviceDisconnected;
                        instance.ErrorOccured += PluginManagerErrorOccured;

                        Plugins.Add(instance);
                    }
                }
                catch (Exception e)
                {
                    Logger.Logger.LogError(e.Message);
                }
            }

            // Fills Devices from the devices the plugins already see at load time.
            return UpdateDeviceList();
        }

        private bool UpdateDeviceList()
        {
            // The list is rebuilt from scratch, so a disconnected device drops out and duplicates
            // do not build up.
            Devices.Clear();

            foreach (var p in Plugins)
            {
                foreach (var d in p.Devices)
                {
                    Devices.Add(d);
                }
            }

            return true;
        }

        #endregion Methods

        #region Private methods

        /// <summary>
        /// Получение имени класса из библиотеки по ее атрибуту AttrubutePluginName
        /// </summary>
        /// <param name="assembly">Сборка с экземпляром плагина</param>
        /// <returns>Имя класса</returns>
        private string GetInstanceName(Assembly assembly)
        {
            // The attribute is matched by type name only, so any attribute with that name from any
            // assembly is accepted. Its first constructor argument must be the full class name.
            var s = assembly.CustomAttributes.ToList().FirstOrDefault(t => t.AttributeType.Name == "AttributePluginName");
            return s?.ConstructorArguments[0].Value as string;
        }

        /// <summary>
        /// Получение экемпляра класса из полученной сборки
        /// </summary>
        /// <param name="assembly">Сборка с экземпляром плагина</param>
        /// <param name="instanceName">Имя класса</param>
        /// <returns>Экземпляр класса</returns>
        private object GetInstance(Assembly assembly, string instanceName)
        {
            // Returns null when no type has that name; the caller then skips the assembly.
            return assembly.CreateInstance(instanceName);
        }

        /// <summary>
        /// Подключение нового устройства
        /// </summary>
        private void PluginManagerDeviceConnected(object sender, DeviceType type, string serialNumber)
        {
            // Devices is refreshed before the events are raised, so subscribers see the updated
            // list.
            UpdateDeviceList();
            DeviceConnected?.Invoke(this, type, serialNumber);
            DeviceIdChanged?.Invoke(this, UpdateDeviceId());
        }

        /// <summary>
        /// Отключение устройства
        /// </summary>
        private void PluginManagerDeviceDisconnected(object sender, DeviceType type, string serialNumber)
        {
            UpdateDeviceList();
            DeviceDisconnected?.Invoke(this, type, serialNumber);
            DeviceIdChanged?.Invoke(this, UpdateDeviceId());
        }

        /// <summary>
        /// Произошла ошибка
        /// </summary>
        private void PluginManagerErrorOccured(object sender, string errorReport)
        {
            // An error may mean a device was lost, so the list and ID are refreshed here too.
            UpdateDeviceList();
            ErrorOccured?.Invoke(this, errorReport);
            DeviceIdChanged?.Invoke(this, UpdateDeviceId());
        }
        #endregion Private methods

        /// <summary>
        /// Returns null when no device is connected.
        /// </summary>
        private string UpdateDeviceId()
        {
            var device = Devices.Any() ? Devices.First() : null;
            return device?.DeviceID;
        }

        public event EventHandler<string> DeviceIdChanged;

        public void Dispose()
        {
            // Only stops the polling loop; plugin handlers stay attached.
            _disposed = true;
        }

        private bool _disposed;
    }
}
