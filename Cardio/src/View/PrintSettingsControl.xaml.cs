/*
 * Lists every section from ReportCreator.Parts as a checked box. Print gathers the checked names
 * in display order into PrintParams and signals WaitResult; Cancel signals it with PrintParams
 * left null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Cardio.Model;

namespace Cardio.View
{
    /// <summary>
    /// Выбор разделов отчёта для печати. PrintParams - выбранные разделы, null - печать отменена.
    /// </summary>
    public partial class PrintSettingsControl : AUserControl
    {
        /// <summary>
        /// Never reset, so one instance answers one wait.
        /// </summary>
        private readonly ManualResetEvent _waitResult = new ManualResetEvent(false);

        public WaitHandle WaitResult => _waitResult;

        public List<string> PrintParams { get; private set; }

        public PrintSettingsControl(ResearchCard[] researchCards)
        {
            InitializeComponent();
            // The card array is used only for the count in the header.
            Header.Content = $"Печать отчётов ({researchCards.Length} шт)";
            foreach (var part in ReportCreator.Parts)
                Options.Children.Add(new CheckBox { Content = part, IsChecked = true, Margin = new Thickness(0, 4, 0, 4) });
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            _waitResult.Set();
        }

        private void Print_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is nullable, so == true drops unchecked boxes; with none checked the list
            // is empty, not null, and BuildReport would print only the patient block.
            PrintParams = Options.Children.OfType<CheckBox>()
                .Where(c => c.IsChecked == true)
                .Select(c => (string)c.Content)
                .ToList();
            _waitResult.Set();
        }
    }
}
