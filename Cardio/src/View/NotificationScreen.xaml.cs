/*
 * Shows a title, a message and up to two buttons, and lets another thread block on WaitResult
 * until a button is pressed, then read Result.
 */
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace Cardio.View
{
    /// <summary>
    /// Модальное сообщение. Кнопка с пустым текстом скрыта (без кнопок - окно ожидания).
    /// WaitResult срабатывает по нажатию кнопки, Result = true для кнопки подтверждения.
    /// </summary>
    public partial class NotificationScreen : AUserControl
    {
        /// <summary>
        /// Created unsignalled and never reset, so after the first click any later wait returns at
        /// once.
        /// </summary>
        private readonly ManualResetEvent _waitResult = new ManualResetEvent(false);

        public WaitHandle WaitResult => _waitResult;

        public bool Result { get; private set; }

        /// <summary>
        /// An empty cancel text gives a single confirm button.
        /// </summary>
        public NotificationScreen(string title, string message, string okText)
            : this(title, message, string.Empty, okText)
        {
        }

        public NotificationScreen(string title, string message, string cancelText, string okText)
        {
            InitializeComponent();
            Header.Content = title;
            Message.Text = message;
            SetButton(CancelButton, cancelText);
            SetButton(OkButton, okText);
        }

        private static void SetButton(Button button, string text)
        {
            button.Content = text;
            // Null and empty text both hide the button; with both hidden, nothing in this control
            // ever sets the wait handle.
            button.Visibility = string.IsNullOrEmpty(text) ? Visibility.Collapsed : Visibility.Visible;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Result is assigned before Set so the thread woken by the handle reads the new value.
            Result = false;
            _waitResult.Set();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            Result = true;
            _waitResult.Set();
        }
    }
}
