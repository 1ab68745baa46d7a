/*
 * Bundles an exam with its storage file, that file's password and last write time, and a local and
 * a global Guid; the public constructor fills all of these, leaving Id at zero.
 */
using System;
using System.ComponentModel;

namespace MelraVex.Prototype.MinoLor
{
    public class NSExamFDBInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// Leaves every field at its default except FileLastEditDate, which its initializer sets to
        /// the current UTC time.
        /// </summary>
        internal NSExamFDBInfo() { }
        public NSExamFDBInfo(NSExam exam, string fileName, string password)
        {
            Exam = exam;
            // Both Guids start as the exam's own Guid, so a null exam throws here.
            LocalGuid = exam.Guid;
            GlobalGuid = exam.Guid;
            FileName = fileName;
            Password = password;
            // If reading the write time throws, for example on a null or malformed path, the
            // exception is swallowed and FileLastEditDate keeps its construction-time UTC value.
            try
            {
                FileLastEditDate = System.IO.File.GetLastWriteTimeUtc(fileName);
            }
            catch
            {

            }
        }

        int id;
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        NSExam exam;
        public NSExam Exam
        {
            get { return exam; }
            set { exam = value; }
        }

        DateTime fileLastEditDate = DateTime.UtcNow;
        public DateTime FileLastEditDate
        {
            get { return fileLastEditDate; }
            set { fileLastEditDate = value; }
        }

        Guid globalGuid;
        public Guid GlobalGuid
        {
            get { return globalGuid; }
            set { globalGuid = value; }
        }

        Guid localGuid;
        public Guid LocalGuid
        {
            get { return localGuid; }
            set { localGuid = value; }
        }

        string fileName;
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        string password;
        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        public virtual event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The event is raised only when at least one handler is attached.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
