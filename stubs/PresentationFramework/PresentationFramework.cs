// Stand-in for WPF's PresentationFramework 4.0.0.0 (load-only, unsigned). Mono ships no WPF, and it
// cannot load a class whose method signatures name a WPF type, nor JIT a method whose body names one.
// This assembly holds just those types so the non-UI paths of the libraries run under Mono (tests and
// examples only; it is never copied next to Cardio.exe). Nothing draws: the classes are empty and
// MessageBox.Show shows nothing and answers None. Types are partial: a part that needs another type or
// member adds its own file here.
namespace System.Windows
{
    public enum MessageBoxButton { OK = 0, OKCancel = 1, YesNoCancel = 3, YesNo = 4 }

    public enum MessageBoxImage
    {
        None = 0, Hand = 16, Stop = 16, Error = 16, Question = 32,
        Exclamation = 48, Warning = 48, Asterisk = 64, Information = 64
    }

    public enum MessageBoxResult { None = 0, OK = 1, Cancel = 2, Yes = 6, No = 7 }

    public static partial class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText)
        {
            return MessageBoxResult.None;
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return MessageBoxResult.None;
        }
    }

    public partial class FrameworkElement { }

    public partial class Window : System.Windows.Controls.ContentControl { }
}

namespace System.Windows.Controls
{
    public partial class Control : FrameworkElement { }

    public partial class ContentControl : Control { }

    public partial class UserControl : ContentControl { }
}
