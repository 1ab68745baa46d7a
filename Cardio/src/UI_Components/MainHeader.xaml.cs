/*
 * Acts as a custom title bar for the application's main window. It drags, maximizes, restores and
 * minimizes that window itself, and reports close and settings clicks through events for the host
 * to handle. The maximize/restore icon follows the window's state through StateChanged.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace Cardio.UI_Components
{
    /// <summary>
    ///     Interaction logic for MainHeader.xaml
    /// </summary>
    public partial class MainHeader : UserControl
    {
        public MainHeader()
        {
            InitializeComponent();

            // Subscribes only if a main window already exists, then calls the handler once so the
            // icon matches the current state before any change happens.
            if (MainWindow != null)
            {
                MainWindow.StateChanged += MainWindowOnStateChanged;
                MainWindowOnStateChanged(this, null);
            }

            HeartLabel.Content = "Скрин-Варио";
        }

        public event EventHandler ButtonSettingsClicked;
        public event EventHandler ButtonCloseClicked;

        private void MainWindowOnStateChanged(object sender, EventArgs e)
        {
            // A maximized window shows the 16-wide minimize.png and a normal one shows the 24-wide
            // maximize.png; a minimized window keeps whichever icon was set last.
            if (MainWindow.WindowState == WindowState.Maximized)
            {
                SetImage("minimize.png");
                MinimizeIcon.Width = 16;
            }
            else if (MainWindow.WindowState == WindowState.Normal)
            {
                SetImage("maximize.png");
                MinimizeIcon.Width = 24;
            }
        }

        private void SetImage(string name)
        {
            var uriSource = new Uri("/Cardio;component/Resources/" + name, UriKind.Relative);
            MinimizeIcon.Source = new BitmapImage(uriSource);
        }

        private void Close_OnClick(object sender, RoutedEventArgs e)
        {
            // The header closes nothing itself; if no handler is subscribed, the click does
            // nothing.
            ButtonCloseClicked?.Invoke(this, EventArgs.Empty);
        }

        private void Minimize_OnClick(object sender, RoutedEventArgs e)
        {
            AdjustWindowSize();
        }

        private static Window MainWindow => Application.Current.MainWindow;

        private void AdjustWindowSize()
        {
            MainWindow.WindowState = MainWindow.WindowState == WindowState.Maximized
                ? WindowState.Normal
                : WindowState.Maximized;
        }

        private void Hide_OnClick(object sender, RoutedEventArgs e)
        {
            MainWindow.WindowState = WindowState.Minimized;
        }

        private void Header_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                // A left double-click toggles between maximized and normal and returns so DragMove
                // does not start. A single left press drags the window, and the left-button check
                // is needed because DragMove works only while that button is down.
                if (e.ClickCount == 2)
                {
                    AdjustWindowSize();
                    return;
                }

                MainWindow.DragMove();
            }
        }

        private void Settings_Click(object sender, RoutedEventArgs e)
        {
            ButtonSettingsClicked?.Invoke(this, EventArgs.Empty);
        }
    }
}
