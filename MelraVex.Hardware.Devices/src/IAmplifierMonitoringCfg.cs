using System.Text;

using MelraVex.Hardware.Devices.Controls;

namespace MelraVex.Hardware.Devices
{
    /// <summary>
    /// Monitoring configuration that builds its settings control, a monitoring description and a
    /// text header for saved files.
    /// </summary>
    public interface IAmplifierMonitoringCfg : IAmplifierCfg
    {
        ///<summary>
        ///Создать GUI для задания конфигурации регистрации ЭЭГ, ЭКГ/ЭМГ, ЭОГ.
        ///</summary>
        AmplifierCfgBaseControl Dbg_FactoryCfgControl();



        /// <summary>
        /// Builds the monitoring description object from this configuration.
        /// </summary>
        DbgMonitoringCfg Dbg_CreateMonitoringInfo();

        /// <summary>
        ///Создание строкового представления конфигурации регистрации, используется как заголовок в файле при сохранении.
        ///</summary>
        void Dbg_CreateText(StringBuilder sb);
    }

}
