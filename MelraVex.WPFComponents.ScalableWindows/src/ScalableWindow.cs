using System.Linq;
using System.Windows;

namespace MelraVex.WPFComponents.ScalableWindows
{
    /// <summary>
    /// Base window of the MelraVex dialogs.
    /// </summary>
    public class ScalableWindow : Window
    {
        public ScalableWindow()
            : base()
        {
        }

        /// <summary>
        /// Sets the owner; with null the application's active window (if any) owns this one.
        /// </summary>
        protected void InitializeOwner(Window owner)
        {
            if ((owner == null) && (Application.Current != null))
                owner = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive && w != this);
            Owner = owner;
        }
    }
}
