/*
 * Stacks a large centred header label over centred body text.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cardio.UI_Components
{
    /// <summary>
    /// Сообщение на месте пустого списка
    /// </summary>
    public class EmptyListInfo : StackPanel
    {
        public EmptyListInfo(string header, string body)
        {
            Children.Add(new Label { Content = header, FontSize = 18, HorizontalAlignment = HorizontalAlignment.Center });
            // MaxWidth makes long body text wrap at 400 units instead of widening the panel.
            Children.Add(new TextBlock { Text = body, TextWrapping = TextWrapping.Wrap, TextAlignment = TextAlignment.Center, MaxWidth = 400 });
        }
    }
}
