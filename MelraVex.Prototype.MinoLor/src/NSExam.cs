using System;

namespace MelraVex.Prototype.MinoLor
{
    /// <summary>
    /// Обследование пациента.
    /// </summary>
    public class NSExam
    {
        public NSExam()
        {
            Guid = Guid.NewGuid();
            ExamDate = DateTime.UtcNow;
        }

        public virtual Guid Guid { get; set; }

        public virtual NSPatient Patient { get; set; }

        /// <summary>
        /// Дата обследования (UTC).
        /// </summary>
        public virtual DateTime ExamDate { get; set; }

        /// <summary>
        /// Дата обследования в местном времени.
        /// </summary>
        public virtual DateTime ExamDateLocal
        {
            get { return ExamDate.ToLocalTime(); }
        }
    }
}
