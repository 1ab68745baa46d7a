/*
 * Impedance configuration contract that extends IAmplifierCfg with a list of electrode names.
 */
using System.Collections.ObjectModel;

namespace MelraVex.Hardware.Devices
{
    public interface IAmplifierImpedanceCfg: IAmplifierCfg
    {
        ReadOnlyCollection<string> Dbg_GetImpedanceElectrodesName();
    }
}
