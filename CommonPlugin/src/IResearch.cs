using System;
using System.Collections.Generic;

namespace CommonPlugin
{
    // Description about this research.
    public interface IResearch
    {
        // Basic Information
        ResearchStatus Status { get; }        // Status of this research.
        DateTime StartTime { get; }           // DateTime object of the instance when this research starts.
        /// <summary>
        /// A Duration of 0 means the research runs with no countdown to a fixed stop.
        /// </summary>
        long Duration { get; }                // Duration of this research in milliseconds. If 0, it is a countdown free durating.
        long CountDown { get; }               // Count down seconds before this research starts.
        long RemainingTime { get; }           // Remaining milliseconds till research stop. 0 if not in progress.

        // Calculated data, available if status = Completed
        double MaxHeartBeat { get; }          // Max heart beat ever found in filtered values.
        double MinHeartBeat { get; }          // Min heart beat ever found in filtered values.
        double AvgHeartBeat { get; }          // Avg heart beat ever found in filtered values.
        double CurHeartBeat { get; }          // Current heart beat, the last entry in filtered values.
        /// <summary>
        /// Filtered holds the R-R intervals (ms) found in the last data packet; plugins clear it for
        /// every packet, so its count follows the beats of that packet.
        /// </summary>
        List<double> Filtered { get; }       // R-R intervals (ms) of the last packet.
        /// <summary>
        /// RRD keeps the raw beat intervals unfiltered, so it can differ in length from Filtered.
        /// </summary>
        List<int> RRD { get; }                // Raw data. Heart Rate variability List.

        bool HasData { get; set; }
    }

    // Event handlers
    public delegate void ResearchCompletedEventHandler(object sender, IResearch research);
    /// <summary>
    /// Progress and completion handlers receive the research itself, so they can read its status
    /// and data directly.
    /// </summary>
    public delegate void ResearchProgressChangedHandler(object sender, IResearch research);

    // Enums
    public enum ResearchStatus { NotReady, NoData, InProgress, Aborted, Completed };
}
