/*
 * Shows one patient's name with birthdate and the date of their last research. Clicking the start
 * button raises PatientSelectedEvent with the patient id taken from the PatientData passed in.
 */
using System;
using System.Windows;
using Cardio.Model;
using Cardio.View;
using Cardio.ViewModel;

namespace Cardio.UI_Components
{
    public partial class PatientInfoControl : AUserControl
    {
        public DateTime LastResearchDate;
        private readonly int _id;
        private DateTime defaultDateTime = DateTime.MinValue;

        public PatientInfoControl()
        {
            InitializeComponent();
        }

        public PatientInfoControl(PatientData data)
        {
            InitializeComponent();
            _id = data.Id;
            PatientName.Content = string.Format("{0} ({1:d})", data.Name, data.Birthdate);
            LastResearchDate = data.DateOfResearch;
            // DateTime.MinValue stands for "no research yet" and is shown as a dash instead of a
            // date.
            LastResearchValue.Content = data.DateOfResearch == defaultDateTime ? "-" : data.DateOfResearch.ToString("d");
        }

        public event UserControlHandler PatientSelectedEvent;

        private void ButtonStart_OnClick(object sender, RoutedEventArgs e)
        {
            // With the parameterless constructor _id stays 0, so the event then carries 0.
            PatientSelectedEvent?.Invoke(this, new UserControlHandlerArgs(_id));
        }
    }
}
