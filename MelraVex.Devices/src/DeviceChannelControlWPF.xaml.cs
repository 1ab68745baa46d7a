/*
 * Shows one channel's settings through the ChannelInfo dependency property, and its button opens
 * the high-harmonics rejector editor for that channel.
 */
using System.Windows;
using System.Windows.Controls;

namespace MelraVex.Devices
{
    /// <summary>
    /// Interaction logic for DeviceChannelControlWPF.xaml
    /// </summary>
    public partial class DeviceChannelControlWPF : UserControl
    {
        public DeviceChannelControlWPF()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the XAML is loaded before ChannelInfo is
        /// assigned.
        /// </summary>
        public DeviceChannelControlWPF(DeviceChannelInfo channelInfo)
            : this()
        {
            ChannelInfo = channelInfo;
        }

        public static readonly DependencyProperty ChannelInfoProperty =
            DependencyProperty.Register("ChannelInfo", typeof(DeviceChannelInfo), typeof(DeviceChannelControlWPF));

        public DeviceChannelInfo ChannelInfo
        {
            get { return (DeviceChannelInfo)GetValue(ChannelInfoProperty); }
            set { SetValue(ChannelInfoProperty, value); }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing until ChannelInfo is set, and EditHiRejector itself opens nothing
            // unless the rejector is enabled.
            if (ChannelInfo != null)
                ChannelInfo.EditHiRejector();
        }
    }
}
