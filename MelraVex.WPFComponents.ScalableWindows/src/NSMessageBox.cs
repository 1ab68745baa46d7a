using System.Windows;

namespace MelraVex.WPFComponents.ScalableWindows
{
    /// <summary>
    /// Message box over the application's active window.
    /// </summary>
    public static class NSMessageBox
    {
        /// <summary>
        /// WPF's MessageBox without an owner is owned by the active window.
        /// </summary>
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return MessageBox.Show(messageBoxText, caption, button, icon);
        }
    }
}
