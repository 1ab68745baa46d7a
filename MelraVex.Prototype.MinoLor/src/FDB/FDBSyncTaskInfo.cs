/*
 * Holds the state of one sync task in four auto-properties that callers set freely: a total count,
 * a task number, a description and a progress value.
 */
using System;
using System.Timers;
using System.Windows;
using System.Windows.Threading;

using System.Drawing.Printing;

using System.Data.SQLite;

using Drawing = System.Windows.Media.Drawing;
using DrawingImage = System.Windows.Media.DrawingImage;
using System.ComponentModel;

namespace MelraVex.Prototype.MinoLor.FDB
{
    public class FDBSyncTaskInfo
    {
        /// <summary>
        /// No setter checks its value, so counts, numbers and progress accept any value, including
        /// negatives.
        /// </summary>
        public int TotalTaskCount { get; set; }
        public int TaskNum { get; set; }
        public string Description { get; set; }
        public double Progress { get; set; }
    }
}
