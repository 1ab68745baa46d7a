using System;
using System.ComponentModel;
using System.IO;

namespace MelraVex.Components.Depository
{
    /// <summary>
    /// One backup entry for a radio button. When another button in the group is checked, the
    /// two-way binding writes false back here.
    /// </summary>
    public class NSConfigBackupInfo : INotifyPropertyChanged
    {
        FileInfo fileInfo = null;

        public NSConfigBackupInfo(FileInfo fileInfo)
        {
            this.fileInfo = fileInfo;
        }

        bool isChecked = false;
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                // Notifies only on a real change, so binding write-backs raise no extra events.
                if (value != isChecked)
                {
                    isChecked = value;
                    OnPropertyChanged("IsChecked");
                }
            }
        }

        public FileInfo FileInfo
        {
            get { return fileInfo; }
        }

        public override string ToString()
        {
            // "G" gives the current culture's short date and long time.
            return String.Format(Properties.Resources.str_BackupVersion, fileInfo.LastWriteTime.ToString("G"));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
