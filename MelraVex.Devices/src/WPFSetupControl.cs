/*
 * Base WPF control for device setup panels: it implements ISettingsPanel for the setup dialog's OK
 * button and raises PropertyChanged for bindings. It also provides a helper that snaps a value to
 * a step in a list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.ComponentModel;


namespace MelraVex.Devices
{
    public class WPFSetupControl : UserControl, MelraVex.Common.ISettingsPanel, INotifyPropertyChanged
    {
        protected EventHandler StateChanged;

        public WPFSetupControl()
            : base()
        {
        }

        /// <summary>
        /// Signals acceptance to StateChanged listeners and always reports success; subclasses can
        /// override it to validate or store values.
        /// </summary>
        public virtual bool Accept()
        {
            if (StateChanged != null)
                StateChanged(this, new EventArgs());
            return true;
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">Имя изменившегося свойства.</param>
        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (null != PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion INotifyPropertyChanged

        /// <summary>
        /// Returns the entry whose next entry is the first to exceed value, so for an ascending
        /// list it rounds down to a step. Example: value 3 in {1, 2, 5} gives 2, and value 0.5
        /// gives 1. Value 7 is clamped to the last entry, 5. With a single entry below value, that
        /// value is returned unchanged, and an empty list makes Last throw.
        /// </summary>
        public static float RoundByList(float value, List<float> list)
        {
            List<float> sortedList = new List<float>(list);
            if (value >= sortedList.Last())
            {
                return sortedList.Last();
            }
            for (int i = 0; i < sortedList.Count - 1; i++)
            {
                if (value < sortedList[i + 1])
                {
                    return sortedList[i];
                }
            }

            return value;
        }
    }
}
