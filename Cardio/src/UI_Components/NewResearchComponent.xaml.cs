using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cardio.UI_Components
{
    /// <summary>
    /// Сообщение на экране исследования: отсчёт, заголовок, текст и кнопка действия
    /// </summary>
    public partial class NewResearchComponent : UserControl
    {
        public event EventHandler ButtonClicked;

        public NewResearchComponent()
        {
            InitializeComponent();
        }

        /// <summary>
        /// buttonText и counter, равные null, скрывают кнопку и отсчёт; alert выделяет заголовок
        /// </summary>
        public void SetFields(string header, string body, string buttonText, string counter, bool alert)
        {
            Header.Text = header;
            Header.Foreground = alert ? Brushes.Red : Brushes.Black;
            Body.Text = body;

            ActionButton.Content = buttonText;
            ActionButton.Visibility = buttonText == null ? Visibility.Collapsed : Visibility.Visible;

            Counter.Content = counter;
            Counter.Visibility = counter == null ? Visibility.Collapsed : Visibility.Visible;
        }

        private void ActionButton_Click(object sender, RoutedEventArgs e)
        {
            ButtonClicked?.Invoke(this, EventArgs.Empty);
        }
    }
}
