using System.Windows;

namespace Cardio
{
    public partial class App : Application
    {
    }
}
