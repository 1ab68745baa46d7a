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
            CreationDate = LastEditDate = DateTime.UtcNow;
            ExamDate = DateTime.UtcNow;
        }

        public virtual int Id { get; set; }

        public virtual Guid Guid { get; set; }

        public virtual DateTime CreationDate { get; set; }

        public virtual DateTime LastEditDate { get; set; }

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

        public virtual string Comment { get; set; }
    }
}
