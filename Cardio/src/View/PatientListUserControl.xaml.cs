/*
 * Shows the patient list. Each PatientData is wrapped in a PatientInfoControl and displayed
 * through the default collection view of _source, which filters by the search box. Selecting a
 * patient raises BeginExaminationEvent. After each search refresh, the title count and the
 * empty-list placeholder are updated. The sort combo box reorders _source in place by name or by
 * last research date and refreshes the same view. Dispose removes the selection handler from every
 * listed item.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Cardio.Model;
using Cardio.UI_Components;
using Cardio.UI_Components.ListItems;
using Cardio.ViewModel;

namespace Cardio.View
{
    public partial class PatientListUserControl
    {
        public event UserControlHandler CreatePatientEvent;
        public event UserControlHandler BeginExaminationEvent;

        /// <summary>
        /// Stored before InitializeComponent and enumerated once by LoadData; a null list throws
        /// NullReferenceException in its foreach.
        /// </summary>
        private readonly IEnumerable<PatientData> _patientList;
        private List<PatientInfoControl> _source;

        /// <summary>
        /// Both placeholders are built once in LoadData and swapped by SearchTextBox_TextChanged
        /// depending on whether the search box is empty.
        /// </summary>
        private EmptyListInfo _emptyList;
        private EmptyListInfo _emptySearch;

        public PatientListUserControl(IEnumerable<PatientData> patientList)
        {
            _patientList = patientList;
            
            InitializeComponent();
            LoadData();
        }

        protected override void Dispose(bool disposing)
        {
            // The null check on PatientsList means nothing is unsubscribed if the list control was
            // never created.
            if (!Disposed && PatientsList != null)
            {
                foreach (var t in PatientsList.Items)
                {
                    if (t is PatientInfoControl item)
                        item.PatientSelectedEvent -= ItemOnPatientSelectedEvent;
                }
            }
        }

        private void LoadData()
        {
            _source = new List<PatientInfoControl>();
            foreach (var patientData in _patientList)
            {
                var item = new PatientInfoControl(patientData);
                item.PatientSelectedEvent += ItemOnPatientSelectedEvent;
                _source.Add(item);
            }

            _emptyList = new EmptyListInfo("Список пациентов пуст", 
                "Добавьте нового пациента для использования всех функций программного обеспечения");
            
            _emptySearch = new EmptyListInfo("В списке пациентов совпадений не найдено", 
                "Проверьте правильность введенного значения в строке поиска");
            
            EmptyListCtrl.Content = _emptyList;
            
            PatientsList.ItemsSource = _source;
            // The filter is attached to the default view of _source. The search and sort handlers
            // refresh that same view, so the filter keeps applying after sorting as long as
            // ItemsSource stays this list.
            CollectionViewSource.GetDefaultView(PatientsList.ItemsSource).Filter =
                PatientListFilter;
            // Items.Count counts only items that pass the filter.
            ListTitle.Content = $"Список пациентов ({PatientsList.Items.Count})";
            PatientsList.SelectedIndex = 1;
        }

        private bool PatientListFilter(object item)
        {
            // Substring match ignoring case: "iva" matches "Ivanov". Empty search text gives
            // IndexOf 0, so every patient passes.
            return ((PatientInfoControl)item).PatientName.Content.ToString()
                .IndexOf(SearchTextBox.Text, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private void ItemOnPatientSelectedEvent(object sender, UserControlHandlerArgs args)
        {
            // Args pass through unchanged; only the sender becomes this control.
            BeginExaminationEvent?.Invoke(this, args);
        }

        private void CreatePatientCard_Click(object sender, RoutedEventArgs e)
        {
            CreatePatientEvent?.Invoke(this, null);
        }

        private void SearchTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            CollectionViewSource.GetDefaultView(PatientsList.ItemsSource).Refresh();
            ListTitle.Content = $"Список пациентов ({PatientsList.Items.Count})";
            // The placeholder is chosen only when nothing is shown; an empty search box with no
            // rows means there are no patients at all.
            if (PatientsList.Items.IsEmpty)
                EmptyListCtrl.Content = SearchTextBox.Text.Length == 0 ? _emptyList : _emptySearch;
        }

        private void ComboBoxSort_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_source == null) return;
            if (ComboBoxSort.SelectedIndex == 0) // По убыванию
            {
                //сравнение фио по убыванию
                _source.Sort(delegate (PatientInfoControl pic1, PatientInfoControl pic2) {
                    // Negating the comparison gives descending order; InvariantCulture compares in
                    // a culture-aware way, not ordinally.
                    return -string.Compare((string)pic1.PatientName.Content, (string)pic2.PatientName.Content, StringComparison.InvariantCulture); });
            }                                      
            else if (ComboBoxSort.SelectedIndex == 1) // По возрастанию
            {
                //сравнение фио по возрастанию
                _source.Sort(delegate (PatientInfoControl pic1, PatientInfoControl pic2) {
                    return string.Compare((string)pic1.PatientName.Content, (string)pic2.PatientName.Content, StringComparison.InvariantCulture); });
            }
            else if (ComboBoxSort.SelectedIndex == 2) // По убыванию
            {
                //сравнение даты по убыванию, пациенты без даты (DateTime.MinValue) - в конце списка
                _source.Sort(delegate (PatientInfoControl pic1, PatientInfoControl pic2) {
                    // A patient with DateTime.MinValue counts as having no date and always
                    // compares greater, so undated patients sink to the end in both directions.
                    // When both are undated they compare equal; List.Sort is
                    // unstable, so their relative order is not preserved.
                    return pic1.LastResearchDate.CompareTo(DateTime.MinValue) != 0 ?
                            (DateTime.MinValue.CompareTo(pic2.LastResearchDate) != 0 ? -pic1.LastResearchDate.CompareTo(pic2.LastResearchDate) :
                                -1) : (DateTime.MinValue.CompareTo(pic2.LastResearchDate) != 0 ? 1 : 0); });
            }
            else if (ComboBoxSort.SelectedIndex == 3) // По возрастанию
            {
                //сравнение даты по возрастанию, пациенты без даты (DateTime.MinValue) - в конце списка
                _source.Sort(delegate (PatientInfoControl pic1, PatientInfoControl pic2) {
                    // Ascending variant of the rule above: a dated patient against an undated one
                    // returns -1, so dated patients come first. Two dated patients compare
                    // normally, so an earlier date comes before a later one.
                    return pic1.LastResearchDate.CompareTo(DateTime.MinValue) != 0 ?
                            (DateTime.MinValue.CompareTo(pic2.LastResearchDate) != 0 ? pic1.LastResearchDate.CompareTo(pic2.LastResearchDate) :
                                -1) : (DateTime.MinValue.CompareTo(pic2.LastResearchDate) != 0 ? 1 : 0); });
            }
            
            // As in the name branches, Refresh re-reads the reordered list and reapplies the
            // search filter.
            PatientsList.ItemsSource = _source;
            CollectionViewSource.GetDefaultView(PatientsList.ItemsSource).Refresh();
        }
    }
}
