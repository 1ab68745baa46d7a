/*
 * A ComboBox that keeps a parsed double alongside its text and raises NumericValueChanged each
 * time that value is refreshed. The value is refreshed when Text is assigned, when a list item is
 * chosen, when Enter is pressed, and during validation of typed text. Text that does not parse
 * shows an error box and leaves the stored value unchanged. NumericValueGet returns the last
 * successful parse, not whatever text is currently typed.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace MelraVex.Hardware.Tools.Visual
{
    /// <summary>
    /// Класс, для представления комбинированного поля ввода цифр
    /// </summary>
    [DefaultEvent("NumericValueChanged")]
    public class NumericComboBox : ComboBox
    {
        /// <summary>
        /// Holds the last successfully parsed value; it does not follow keystrokes until Enter,
        /// selection or validation.
        /// </summary>
        private double numericValue = 0;

        public NumericComboBox()
        {
            // Goes through the overridden setter, so "0" is parsed and stored the same way as any
            // later assignment.
            Text = "0";
        }

        [DefaultValue("0")]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                double parsed;
                if(double.TryParse(value, out parsed))
                {
                    numericValue = parsed;
                    base.Text = value;
                    OnNumericValueChanged();
                }
                else
                    MessageBox.Show("Ошибка ввода!");
            }
        }
        /// <summary>
        /// Метод возвращает введенное числовое значение
        /// </summary>
        /// <returns>Введенное числовое значение</returns>
        public double NumericValueGet()
        {
            return numericValue;
        }

        protected virtual void OnNumericValueChanged()
        {
            if (NumericValueChanged != null)
                NumericValueChanged(this, EventArgs.Empty);
        }
        public event EventHandler NumericValueChanged;

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            // double.Parse throws if the selected item's text is not numeric, unlike the TryParse
            // paths.
            numericValue = double.Parse(Text);
            OnNumericValueChanged();
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.KeyChar == 13) // [Enter]
            {
                double parsed;
                if (double.TryParse(Text, out parsed))
                {
                    numericValue = parsed;
                    SelectedItem = Text;
                    OnNumericValueChanged();
                }
                else
                    MessageBox.Show("Ошибка ввода!");
            }
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            // An item is already selected, so its value was stored on selection; a cancel from an
            // earlier handler is also respected.
            if (SelectedItem != null || e.Cancel)
                return;
            double parsed;
            if (double.TryParse(Text, out parsed))
            {
                numericValue = parsed;
                SelectedItem = Text;
                OnNumericValueChanged();
            }
            else
            {
                MessageBox.Show("Ошибка ввода!");
                // Cancelling validation keeps focus in the box until the text parses.
                e.Cancel = true;
            }
        }
    }
}
