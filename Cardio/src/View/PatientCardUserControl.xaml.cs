/*
 * Shows one patient's card: a header with the patient data, a list of research entries wrapped in
 * ResearchInfoControl, and buttons that act on the checked entries. Load builds the entry controls
 * and subscribes to their four events, and Dispose unsubscribes the same handlers from the items
 * currently in the list. Checking and unchecking entries maintains _selectedItems, a list of ids
 * that drives the print and export captions and visibility and the compare button. Show and remove
 * requests from entries are forwarded outward unchanged. Header changes move the layout through
 * MoveBody, and the sort combo box reorders _source in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Cardio.Model;
using Cardio.UI_Components;
using Cardio.UI_Components.ListItems;
using Cardio.ViewModel;

namespace Cardio.View
{
    public partial class PatientCardUserControl
    {
        #region Event

        public event UserControlHandler BackToListEvent;
        public event UserControlHandler EditCardEvent;
        
        public event UserControlHandler NewResearchEvent;
        
        public event UserControlHandler PrintReportsEvent;
        public event UserControlHandler ExportReportsEvent;

        public event UserControlHandler DeleteResearchEvent;
        public event UserControlHandler ShowReportEvent;

        #endregion

        public int PatientId { get; private set; }

        /// <summary>
        /// Top margins used by MoveBody; the Down pair applies when the header offset is positive,
        /// the Up pair otherwise.
        /// </summary>
        private static class Offsets
        {
            public const int UpNavigateButton = 48;
            public const int DownNavigateButton = 24;
            public const int UpBody = 80;
            public const int DownBody = 256;
        }

        private PatientData _patientData;
        /// <summary>
        /// Stays null when no research cards were given, and the sort handler returns early in that
        /// case.
        /// </summary>
        private List<ResearchInfoControl> _source;
        /// <summary>
        /// Ids of checked entries in the order they were checked; printing, exporting and comparing
        /// send this order as an int[].
        /// </summary>
        private readonly List<int> _selectedItems = new List<int>();

        /// <summary>
        /// Both bounds are inclusive in CanCompare.
        /// </summary>
        private const int MinToCompare = 2;
        private const int MaxToCompare = 15;

        public PatientCardUserControl(PatientData patientData, IEnumerable<ResearchCard> researchList)
        {
            InitializeComponent();
            
            Load(patientData, researchList);
        }

        protected override void Dispose(bool disposing)
        {
            // Returns at once when Disposed is already true, so handlers are not removed twice.
            if (Disposed) return;
            
            Header.HeaderChanged -= BodyOnHeaderChanged;
            // ResearchList.Items reflects _source through ItemsSource; entries that are not
            // ResearchInfoControl are skipped.
            foreach (var t in ResearchList.Items)
            {
                if (!(t is ResearchInfoControl item)) continue;
                item.ShowResearchEvent -= ItemOnShowResearchEvent;
                item.RemoveResearchEvent -= ItemOnRemoveResearchEvent;
                item.CheckedEvent -= ItemOnCheckedEvent;
                item.UncheckedEvent -= ItemOnUncheckedEvent;
            }
        }

        private void Load(PatientData patientData, IEnumerable<ResearchCard> researchList)
        {
            _patientData = patientData;
            PatientId = _patientData.Id;
            
            Header.InitializeFields(_patientData, true);
            // This subscription is undone in Dispose.
            Header.HeaderChanged += BodyOnHeaderChanged;
            Header.MinimizeButton.Visibility = Visibility.Visible;
            
            // ToList enumerates the sequence once, so Any and foreach do not enumerate it twice; a
            // null or empty sequence leaves _source null and ItemsSource unset.
            var researchCards = researchList?.ToList();
            if (researchCards != null && researchCards.Any())
            {
                _source = new List<ResearchInfoControl>();
                foreach (var researchCard in researchCards)
                {
                    var researchInfoCtrl = new ResearchInfoControl(researchCard)
                        {HorizontalAlignment = HorizontalAlignment.Stretch};
                    researchInfoCtrl.ShowResearchEvent += ItemOnShowResearchEvent;
                    researchInfoCtrl.RemoveResearchEvent += ItemOnRemoveResearchEvent;
                    researchInfoCtrl.CheckedEvent += ItemOnCheckedEvent;
                    researchInfoCtrl.UncheckedEvent += ItemOnUncheckedEvent;
                    
                    _source.Add(researchInfoCtrl);
                }
                ResearchList.ItemsSource = _source;
            }
            
            EmptyListCtrl.Content = new EmptyListInfo("Список исследований пуст", 
                "Проведите новое исследование и после его завершения результат исследования появится в данном списке");
            ResearchList.SelectedIndex = 0;
        }

        /// <summary>
        /// One selected entry gives false, 2 to 15 give true, and 16 gives false again.
        /// </summary>
        private bool CanCompare => _selectedItems.Count >= MinToCompare && _selectedItems.Count <= MaxToCompare;

        private void ItemOnUncheckedEvent(object sender, UserControlHandlerArgs args)
        {
            // args.Data carries the entry's int id; List.Remove drops only its first occurrence.
            _selectedItems.Remove((int) args.Data);
            PrintButton.Content = $"Распечатать отчеты ({_selectedItems.Count})";
            ExportButton.Content = $"Экспортировать ({_selectedItems.Count})";
            
            // Print and export are hidden only when the selection becomes empty; with one or more
            // entries they stay visible with the count.
            if (!_selectedItems.Any())
            {
                PrintButton.Visibility = Visibility.Hidden;
                ExportButton.Visibility = Visibility.Hidden;
            }

            ComparerButton.Visibility = CanCompare ? Visibility.Visible : Visibility.Hidden;
        }

        private void ItemOnCheckedEvent(object sender, UserControlHandlerArgs args)
        {
            // Checking shows print and export even for a single entry, while the compare button
            // still needs at least two.
            _selectedItems.Add((int) args.Data);
            PrintButton.Content = $"Распечатать отчеты ({_selectedItems.Count})";
            ExportButton.Content = $"Экспортировать ({_selectedItems.Count})";
            PrintButton.Visibility = Visibility.Visible;
            ExportButton.Visibility = Visibility.Visible;
            
            ComparerButton.Visibility = CanCompare ? Visibility.Visible : Visibility.Hidden;
        }

        private void ItemOnRemoveResearchEvent(object sender, UserControlHandlerArgs args)
        {
            // The entry control, not this control, is passed on as sender.
            DeleteResearchEvent?.Invoke(sender, args);
        }

        private void ItemOnShowResearchEvent(object sender, UserControlHandlerArgs args)
        {
            ShowReportEvent?.Invoke(sender, args);
        }

        private void BodyOnHeaderChanged(object sender, UserControlHandlerArgs args)
        {
            // args.Data must be an int; MoveBody treats any value above zero as the expanded
            // state.
            MoveBody((int) args.Data);
        }

        /// <summary>
        /// An offset of 1 sets the body top margin to 256, the back button and label to 24 and
        /// shows the edit button; 0 or a negative value gives 80, 48 and hides it. Only the top
        /// margins change, and the other sides are copied.
        /// </summary>
        private void MoveBody(int offset)
        {
            var isItLifted = offset > 0;
            var bodyOffset = isItLifted ? Offsets.DownBody : Offsets.UpBody;
            Body.Margin = new Thickness(Body.Margin.Left, bodyOffset, Body.Margin.Right, Body.Margin.Bottom);
            
            var buttonOffset = isItLifted ? Offsets.DownNavigateButton : Offsets.UpNavigateButton;
            NavigateBack.Margin = new Thickness(NavigateBack.Margin.Left, buttonOffset, NavigateBack.Margin.Right, NavigateBack.Margin.Bottom);
            NavigateBackLabel.Margin = new Thickness(NavigateBackLabel.Margin.Left, buttonOffset, NavigateBackLabel.Margin.Right, NavigateBackLabel.Margin.Bottom);
            
            EditCard.Visibility = isItLifted ? Visibility.Visible : Visibility.Hidden;
        }

        #region Buttons_Click
        
        private void BackToList_Click(object sender, RoutedEventArgs e)
        {
            // Args are null here, so handlers must not read args.Data.
            BackToListEvent?.Invoke(this, null);
        }

        private void EditCard_Click(object sender, RoutedEventArgs e)
        {
            EditCardEvent?.Invoke(this, new UserControlHandlerArgs(_patientData.Id));
        }

        private void NewResearch_Click(object sender, RoutedEventArgs e)
        {
            NewResearchEvent?.Invoke(this, new UserControlHandlerArgs(_patientData.Id));
        }

        #endregion

        private void PrintButton_OnClick(object sender, RoutedEventArgs e)
        {
            // ToArray passes a snapshot, so later checks or unchecks do not change the array
            // handlers received.
            PrintReportsEvent?.Invoke(this, new UserControlHandlerArgs(_selectedItems.ToArray()));
        }

        private void ExportButton_OnClick(object sender, RoutedEventArgs e)
        {
            ExportReportsEvent?.Invoke(this, new UserControlHandlerArgs(_selectedItems.ToArray()));
        }

        private void ComparerButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Compare reuses ShowReportEvent but passes the compare button as sender and an int[]
            // of the selected ids as Data.
            ShowReportEvent?.Invoke(sender, new UserControlHandlerArgs(_selectedItems.ToArray()));
        }
        
        private void ComboBoxSort_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_source == null) return;
            // Ordering is by the date shown in ResearchData, read back from its text, so it is
            // chronological.
            if (ComboBoxSort.SelectedIndex == 0) // По убыванию
            {
                // Index 0 sorts newest first by negating the comparison; index 1 sorts oldest
                // first; any other index leaves the order as it is. Convert.ToDateTime parses with
                // the current culture and throws FormatException on text it cannot parse.
                _source.Sort(delegate (ResearchInfoControl c1, ResearchInfoControl c2) {
                    return -Convert.ToDateTime((string)c1.ResearchData.Content).CompareTo(Convert.ToDateTime((string)c2.ResearchData.Content)); });
            }
            else if (ComboBoxSort.SelectedIndex == 1) // По возрастанию
            {
                _source.Sort(delegate (ResearchInfoControl c1, ResearchInfoControl c2) {
                    return Convert.ToDateTime((string)c1.ResearchData.Content).CompareTo(Convert.ToDateTime((string)c2.ResearchData.Content)); });
            }
            
            // List<T> raises no change notification, so assigning the same list again is not
            // enough; Refresh on the default view makes the ListBox read the new order.
            ResearchList.ItemsSource = _source;
            CollectionViewSource.GetDefaultView(ResearchList.ItemsSource).Refresh();
        }
    }
}
