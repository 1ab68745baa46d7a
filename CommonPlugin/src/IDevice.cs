/*
 * Describes a disposable research device: it reports its type, serial, ID and validity, starts or
 * cancels a research asynchronously, reports progress by event, and returns the last research.
 */
using System;

namespace CommonPlugin
{
    /// <summary>
    /// Устройство, проводящее исследование
    /// </summary>
    public interface IDevice : IDisposable
    {
        DeviceType Type { get; }
        bool IsValid { get; }
        bool IsResearchOngoing { get; }
        string SerialNumber { get; }
        string DeviceID { get; }

        event ResearchProgressChangedHandler ResearchProgressChanged;

        void StartResearchAsync(int duration);
        void CancelResearchAsync();
        IResearch GetLastResearch();
    }
}
