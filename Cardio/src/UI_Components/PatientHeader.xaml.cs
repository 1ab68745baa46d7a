/*
 * Shows a patient's name, gender and birth date with a progress bar, and can collapse to a compact
 * strip. Each click on the minimize button flips that state, rotates the button, changes the
 * height by a fixed 226 and raises HeaderChanged with the signed offset so the host can adjust its
 * layout.
 */
using System.Windows;
using System.Windows.Controls;
using Cardio.Model;
using Cardio.View;
using Cardio.ViewModel;

namespace Cardio.UI_Components
{
    /// <summary>
    ///     Interaction logic for PatientHeader.xaml
    /// </summary>
    public partial class PatientHeader : AUserControl
    {
        /// <summary>
        /// The height added on expand and removed on collapse; _fullSize records the current state
        /// and starts as expanded.
        /// </summary>
        private const int OFFSET = 226;
        private bool _fullSize = true;

        public PatientHeader()
        {
            InitializeComponent();
        }

        public event UserControlHandler HeaderChanged;

        public virtual void InitializeFields(PatientData patient, bool fullsize = true)
        {
            PatientName.Text = patient.Name;
            PatientGender.Content = patient.Gender ? "Мужской" : "Женский";
            PatientBirthDate.Content = patient.Birthdate.ToShortDateString();
            SetProgressBar(0);

            // Resize toggles rather than sets the state, so this collapses the header only while
            // it is expanded; a second call with false would expand it again.
            if (!fullsize)
            {
                MinimizeButton_OnClick(null, null);
            }
        }

        private void Resize()
        {
            _fullSize = !_fullSize;
            var offset = OFFSET * (_fullSize ? 1 : -1);
            var visibility = _fullSize ? Visibility.Visible : Visibility.Hidden;

            MainPanel.Height += offset;
            // Raised after MainPanel is resized but before the control itself; the args carry +226
            // on expand and -226 on collapse.
            HeaderChanged?.Invoke(this, new UserControlHandlerArgs(offset));
            Height += offset;

            PatientName.Visibility = visibility;
            PatientGender.Visibility = visibility;
            PatientGenderLabel.Visibility = visibility;
            PatientBirthDate.Visibility = visibility;
            PatientBirthDateLabel.Visibility = visibility;
        }

        public void SetProgressBar(double percent)
        {
            if (percent < 0)
            {
                percent = 0;
            }

            if (percent > 100)
            {
                percent = 100;
            }

            const int part = 100;

            // The clamped value and its remainder become star weights, e.g. 30 gives 30*:70* and
            // fills 30% of the grid.
            ProgressBarGrid.ColumnDefinitions[0].Width = new GridLength(percent, GridUnitType.Star);
            ProgressBarGrid.ColumnDefinitions[1].Width = new GridLength(part - percent, GridUnitType.Star);
        }

        private void RotateButton()
        {
            var trans = MinimizeButton.RenderTransform as System.Windows.Media.RotateTransform;
            // Adds 180 degrees to the current angle, starting from 0 when no RotateTransform is
            // set, so the button flips on every toggle.
            var newTrans = new System.Windows.Media.RotateTransform(180 + (trans?.Angle ?? 0));
            MinimizeButton.RenderTransform = newTrans;
        }

        private void MinimizeButton_OnClick(object sender, RoutedEventArgs e)
        {
            RotateButton();
            Resize();
        }
    }
}
