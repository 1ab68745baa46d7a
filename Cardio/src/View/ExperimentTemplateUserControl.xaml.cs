/*
 * Drives the screen for a single recording session as a small state machine: NoData, Prepare,
 * InProgress, Completed, Server and Aborted. Each call to UpdateData picks a state from the
 * research status, countdown and remaining time, then updates the message panel, timer, heart-rate
 * counter and plot. ApplyState sets which panels are visible and what the main button looks like,
 * and records the current state. Process_Click reads that recorded state, so the main button sends
 * the data to the server when the session is completed and requests a restart when it has been
 * aborted. The message panel's button goes through the same path.
 */
using System;
using System.Collections.Generic;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using static System.Windows.Visibility;
using System.Windows.Media.Imaging;
using CommonPlugin;
using Cardio.Model;
using Cardio.UI_Components;
using Cardio.ViewModel;
using Cardio.Properties;

namespace Cardio.View
{
    public partial class ExperimentTemplateUserControl : AUserControl
    {
        private PatientData _patientData;
        private ResearchCard _researchCard;

        /// <summary>
        /// Set only at the end of ApplyState. Both UpdateData and Process_Click branch on it.
        /// </summary>
        private State _currentState;

        private enum State
        {
            Prepare,
            NoData,
            InProgress,
            Completed,
            Server,
            Aborted
        }

        public event UserControlHandler ReturnEvent;

        public event UserControlHandler AbortEvent;

        public event UserControlHandler SendToServerEvent;

        public event UserControlHandler RestartEvent;

        public event UserControlHandler CompleteEvent;

        public ExperimentTemplateUserControl(PatientData patientData, ResearchCard researchCard)
        {
            InitializeComponent();
            Load(patientData, researchCard);
            ApplyState(State.NoData);
        }

        protected override void Dispose(bool disposing)
        {
            // Removes the handler that Load attaches, so the message control no longer calls into
            // this instance.
            Message.ButtonClicked -= MessageOnButtonClicked;

            base.Dispose(disposing);
        }

        private void Load(PatientData patientData, ResearchCard researchCard)
        {
            _patientData = patientData;
            _researchCard = researchCard;

            Message.ButtonClicked += MessageOnButtonClicked;

            Header.InitializeFields(_patientData, true);
            // The header's minimize button is hidden on this screen.
            Header.MinimizeButton.Visibility = Hidden;
        }

        /// <summary>
        /// Expected to be called with each research update. NoData and Aborted take precedence;
        /// after that, a positive countdown means preparation, remaining time means recording, and
        /// anything else means finished.
        /// </summary>
        public void UpdateData(IResearch research)
        {
            if (research.Status == ResearchStatus.NoData)
            {
                ApplyState(State.NoData);
                return;
            }
            if (research.Status == ResearchStatus.Aborted)
            {
                ApplyState(State.Aborted);
                return;
            }

            if (research.CountDown > 0)
            {
                // A positive countdown after an abort means a new run is starting, so the plot
                // from the previous run is cleared before preparing.
                if (_currentState == State.Aborted)
                    Plot.Reset();

                ApplyState(State.Prepare);
                // ApplyState(Prepare) shows a default countdown of 8. This call then overwrites it
                // with the real countdown value.
                PrepareMessage((int) research.CountDown);
            }
            else if (research.RemainingTime > 0)
            {
                ApplyState(State.InProgress);
                ProgressTime(research.RemainingTime, research.Duration);

                // _firstPoint is true after Prepare. So the first sample passes a delay of 0 and
                // is placed at the unchanged _lastTime; each later sample advances _lastTime by
                // its own value divided by 1000.
                foreach (var item in research.Filtered)
                {
                    AddPoints(_firstPoint ? 0 : item / 1000d, item);
                    _firstPoint = false;
                }

                // While recording, the counter shows the current heart rate; once completed, it
                // shows the average instead.
                Counter.SetHeartBeats((int)research.MaxHeartBeat, (int)research.MinHeartBeat, (int)research.CurHeartBeat);
            }
            else
            {
                ApplyState(State.Completed);

                var args = new object[] { _researchCard, research };
                // Listeners receive a two-element array: the research card first, then the
                // research object.
                CompleteEvent?.Invoke(this, new UserControlHandlerArgs(args));

                Counter.SetHeartBeats((int)research.MaxHeartBeat, (int)research.MinHeartBeat, (int)research.AvgHeartBeat);

                var sound = new SoundPlayer(Properties.Resources.research_finish);
                sound.Play();
            }
        }

        /// <summary>
        /// Running time axis for the plot. It keeps growing across calls and is reset by nothing
        /// shown here.
        /// </summary>
        private double _lastTime;
        private bool _firstPoint;

        /// <summary>
        /// The delay is spread evenly over the values. For example, a delay of 3 with values a, b,
        /// c places them at +1, +2 and +3 after _lastTime.
        /// </summary>
        public void AddPoints(double delay, params double[] numb)
        {
            var points = new List<Plot.Point>();
            var pointDelay = delay / numb.Length;
            foreach (var value in numb)
            {
                _lastTime = _lastTime + pointDelay;
                var p = new Plot.Point {Time = _lastTime, Value = value};
                points.Add(p);
            }
            Plot.AddPoints(points);
        }

        /// <summary>
        /// The progress bar shows the elapsed percentage, and the timer shows what remains. For
        /// example, full 120000 and remaining 90500 give 24.58 percent, 90 seconds after integer
        /// division, and a display of 1 min 30 s.
        /// </summary>
        private void ProgressTime(long remaining, long full)
        {
            Header.SetProgressBar(100.0 * (full - remaining) / full);

            remaining = remaining / 1000L;

            var mins = remaining / 60L;
            var secs = remaining % 60L;
            Timer.SetTime(mins, secs);
        }

        /// <summary>
        /// Chooses the Russian plural form of "second". Values ending in 11 to 14 always take the
        /// genitive plural, so 12 and 113 both do. Otherwise the last digit decides: 1 takes the
        /// singular, as in 21; 2 to 4 take the paucal, as in 3 and 44; everything else takes the
        /// genitive plural, as in 5 and 100.
        /// </summary>
        private string Second(int value)
        {
            var remain = value % 100;

            if (remain >= 11 && remain <= 14) return "секунд";

            remain = value % 10;

            if (remain == 1) return "секунда";
            if (remain >= 2 && remain <= 4) return "секунды";
            return "секунд";
        }

        private void PrepareMessage(int time)
        {
            var header = string.Format("До начала исследования осталось {0} {1}", time, Second(time));
            var body = $"Проверьте правильность установки измерительного оборудования и приготовьтесь к исследованию";

            Message.Visibility = Visible;
            // The countdown number is passed as its own field, and the message has no button in
            // this state.
            Message.SetFields(header, body, null, time.ToString(), false);
        }

        private void NoDataMessage()
        {
            var header = $"Нет данных от подключенного оборудования";
            var body = $"Проверьте правильность установки измерительного оборудования";

            Message.Visibility = Visible;
            Message.SetFields(header, body, null, null, true);
        }

        private void AbortMessage()
        {
            var header = $"Исследование прервано";
            var body = $"Исследование прервано пользователем\nПожалуйста, перезапустите исследование";
            var button = $"Перезапустить исследование";

            Message.Visibility = Visible;
            // Only the abort message carries a button. Clicking it is routed through
            // MessageOnButtonClicked to Process_Click, which then raises RestartEvent.
            Message.SetFields(header, body, button, null, true);
        }

        private void ServerMessage()
        {
            var header = $"Ожидание результатов анализа";
            var body = $"Сервер обрабатывает полученные данные\nПожалуйста подождите, скоро вы получите результаты анализа";

            Message.Visibility = Visible;
            Message.SetFields(header, body, null, null, false);
        }

        private void MainButtonLogo(string source)
        {
            // Images are loaded from the application's packed Resources folder through a relative
            // pack URI.
            var uriSource = new Uri("/Cardio;component/Resources/" + source, UriKind.Relative);
            ButtonImage.Source = new BitmapImage(uriSource);
        }

        private void MainButton(string text, int width, string logo, bool enabled)
        {
            ProcessButton.Width = width;
            var margin = ProcessButton.Margin;
            // The cancel button's right margin is set to the main button's right margin plus its
            // width plus 16, so the cancel button keeps a 16-unit gap from the main button as that
            // button's width changes.
            CancelButton.Margin = new Thickness(margin.Left, margin.Top, margin.Right + width + 16, margin.Bottom);

            // Without a logo, the image width and text margin are zeroed so the text is not offset
            // by empty space.
            if (!string.IsNullOrWhiteSpace(logo))
            {
                MainButtonLogo(logo);
                ButtonImage.Width = 16;
                ButtonText.Margin = new Thickness(8, 0, 0, 0);
            }
            else
            {
                ButtonImage.Source = null;
                ButtonImage.Width = 0;
                ButtonText.Margin = new Thickness(0);
            }

            ProcessButton.IsEnabled = enabled;
            ButtonText.Text = text;
        }

        private void ApplyState(State state)
        {
            switch (state)
            {
                case State.Prepare:
                    // Marks the next sample as the first one, so UpdateData plots it with zero
                    // delay.
                    _firstPoint = true;
                    CancelButton.Visibility = Visible;
                    Counter.Visibility = Hidden;
                    Body.Visibility = Hidden;
                    Message.Visibility = Visible;
                    Timer.Visibility = Hidden;
                    MainButton("Ожидайте начала исследования", 397, "ellipse_small.png", false);
                    PrepareMessage(8);
                    break;
                case State.NoData:
                    CancelButton.Visibility = Visible;
                    Counter.Visibility = Hidden;
                    Body.Visibility = Hidden;
                    Message.Visibility = Visible;
                    Timer.Visibility = Hidden;
                    NoDataMessage();
                    break;
                case State.InProgress:
                    CancelButton.Visibility = Visible;
                    Counter.Visibility = Visible;
                    Body.Visibility = Visible;
                    Message.Visibility = Hidden;
                    Counter.Header.Content = "Текущий показатель ЧСС";
                    Timer.Visibility = Visible;
                    MainButton("В процессе", 188, "ellipse_small.png", false);
                    break;
                case State.Completed:
                    CancelButton.Visibility = Visible;
                    Counter.Visibility = Visible;
                    Body.Visibility = Visible;
                    Message.Visibility = Hidden;
                    Counter.Header.Content = "Средний показатель ЧСС";
                    Timer.Visibility = Hidden;
                    MainButton("Отправить на анализ", 284, "checkmark.png", true);
                    break;
                case State.Aborted:
                    CancelButton.Visibility = Hidden;
                    Counter.Visibility = Hidden;
                    Body.Visibility = Hidden;
                    Message.Visibility = Visible;
                    Timer.Visibility = Hidden;
                    MainButton("Перезапустить исследование", 342, null, true);
                    AbortMessage();
                    break;
                case State.Server:
                    CancelButton.Visibility = Hidden;
                    Counter.Visibility = Hidden;
                    Body.Visibility = Hidden;
                    Message.Visibility = Visible;
                    Timer.Visibility = Hidden;
                    MainButton("Ожидайте результатов анализа", 387, "ellipse_small.png", false);
                    ServerMessage();
                    break;
                // No case matches here, so the method returns before _currentState is updated.
                default:
                    return;
            }

            _currentState = state;
        }

        private void MessageOnButtonClicked(object sender, EventArgs e)
        {
            // Passes null event args because Process_Click only reads _currentState.
            Process_Click(this, null);
        }

        private void Return_Click(object sender, RoutedEventArgs e)
        {
            ReturnEvent?.Invoke(this, new UserControlHandlerArgs(_patientData.Id));
        }

        /// <summary>
        /// AbortEvent is raised before the screen switches to Aborted. A handler that runs during
        /// the event still sees the previous state.
        /// </summary>
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            AbortEvent?.Invoke(this, null);
            ApplyState(State.Aborted);
        }

        private void Process_Click(object sender, RoutedEventArgs e)
        {
            // The data is sent only from Completed. Afterwards the state becomes Server, so the
            // Aborted check below cannot also fire on the same click.
            if (_currentState == State.Completed)
            {
                var researches = new[] { _researchCard };
                // Listeners receive a one-element array holding this screen's research card, along
                // with two false flags.
                SendToServerEvent?.Invoke(this, new UserControlHandlerArgs(false, researches, false));
                ApplyState(State.Server);
            }

            if (_currentState == State.Aborted)
            {
                RestartEvent?.Invoke(this, null);
            }
        }
    }
}
