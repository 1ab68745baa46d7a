/*
 * Shows a header and a message with up to three answer buttons, and reports the pressed button as
 * a Status value. The mode decides which of the No and Cancel buttons are hidden; the Yes button
 * is always left visible. The caller supplies the handler through the constructor, and each click
 * raises it with Yes, No or Cancel.
 */
using System.Windows.Controls;
using static System.Windows.Visibility;
using Cardio.ViewModel;

namespace Cardio.View
{
    public partial class WarningUserControl : AUserControl
    {
        public event UserControlHandler StatusEvent;

        public enum Mode
        {
            OneButton,
            TwoButtons,
            ThreeButtons
        }

        public enum Status
        {
            Yes,
            No,
            Cancel
        }

        public WarningUserControl(Mode mode, string header, string message, UserControlHandler status)
        {
            InitializeComponent();
            Header.Content = header;
            Message.Text = message;

            // One button hides No and Cancel, two buttons hide only Cancel, and three buttons keep
            // all of them. Any other value falls back to the one-button layout.
            switch (mode)
            {
                case Mode.OneButton:
                    CancelButton.Visibility = Hidden;
                    NoButton.Visibility = Hidden;
                    break;

                case Mode.TwoButtons:
                    CancelButton.Visibility = Hidden;
                    break;

                case Mode.ThreeButtons:
                    break;

                default:
                    CancelButton.Visibility = Hidden;
                    NoButton.Visibility = Hidden;
                    break;
            }

            // The given handler is assigned directly rather than added, so it becomes the event's
            // only subscriber at construction.
            StatusEvent = status;
        }

        private void CancelButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            StatusEvent?.Invoke(this, new UserControlHandlerArgs(Status.Cancel));
        }

        private void NoButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            StatusEvent?.Invoke(this, new UserControlHandlerArgs(Status.No));
        }

        private void YesButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            StatusEvent?.Invoke(this, new UserControlHandlerArgs(Status.Yes));
        }
    }
}
