namespace Cardio.View
{
    /// <summary>
    /// Экран ожидания ответа сервера анализа
    /// </summary>
    public partial class ServerWaitControl : AUserControl
    {
        public ServerWaitControl()
        {
            InitializeComponent();
        }
    }
}
