using System.Windows;
using System.Windows.Controls;
using Cardio.ViewModel;
using Cardio.View;
using Cardio.Model;

namespace Cardio.UI_Components.ListItems
{
    /// <summary>
    /// Интерфейс вывода информации об одной записи исследования.
    /// </summary>
    /// <remarks>
    /// Events:
    /// RemoveResearchEvent (DataBaseID)
    /// ShowResearchEvent (DataBaseID)
    /// CheckedEvent (DataBaseID)
    /// UncheckedEvent (DataBaseID)
    /// </remarks>
    public partial class ResearchInfoControl : AUserControl
    {
        /// <summary>
        /// Выводимая запись исследования.
        /// </summary>
        private ResearchCard _researchCard;

        #region События контрола

        public event UserControlHandler RemoveResearchEvent;

        public event UserControlHandler ShowResearchEvent;

        public event UserControlHandler CheckedEvent;

        public event UserControlHandler UncheckedEvent;

        #endregion

        public ResearchInfoControl(ResearchCard card)
        {
            InitializeComponent();

            // Load must run after InitializeComponent, because it writes into the ResearchData
            // label. It dereferences card at once, so a null card throws here.
            Load(card);
        }

        /// <summary>
        /// Устанавливает информацию согласно полученной записи исследования.
        /// </summary>
        /// <param name="card">Запись для вывода.</param>
        private void Load(ResearchCard card)
        {
            this._researchCard = card;
            // "G" gives the general date and long time for the current culture.
            ResearchData.Content = card.DateOfResearch.ToString("G");
        }

        /// <summary>
        /// Событие нажатия кнопки "Просмотр".
        /// </summary>
        /// <param name="sender">Сам объект кнопки.</param>
        /// <param name="e">Его аргументы.</param>
        private void ButtonShow_OnClick(object sender, RoutedEventArgs e)
        {
            // The event carries only the record Id, not the card, so handlers must look the record
            // up by that Id.
            this.ShowResearchEvent?.Invoke(this, new UserControlHandlerArgs(this._researchCard.Id));
        }

        /// <summary>
        /// Событие нажатия кнопки "Удалить".
        /// </summary>
        /// <param name="sender">Сам объект кнопки.</param>
        /// <param name="e">Его аргументы.</param>
        private void ButtonRemove_OnClick(object sender, RoutedEventArgs e)
        {
            // This control does not delete anything itself; removing the record and this list item
            // is up to the subscriber.
            this.RemoveResearchEvent?.Invoke(this, new UserControlHandlerArgs(this._researchCard.Id));
        }


        /// <summary>
        /// Событие включения флажка (или в выделения исследования).
        /// </summary>
        /// <param name="sender">Сам объект флажка.</param>
        /// <param name="e">Его аргументы.</param>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // Checked and Unchecked fire on every change of the checkbox, including changes made
            // from code, so a subscriber that sets the box will receive its own event.
            this.CheckedEvent?.Invoke(this, new UserControlHandlerArgs(this._researchCard.Id));
        }

        /// <summary>
        /// Событие выключения флажка (или выделения исследования).
        /// </summary>
        /// <param name="sender">Сам объект флажка.</param>
        /// <param name="e">Его аргументы.</param>
        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            this.UncheckedEvent?.Invoke(this, new UserControlHandlerArgs(this._researchCard.Id));
        }
    }
}
