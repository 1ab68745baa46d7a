/*
 * Keeps a set of device channel descriptors in step with one shared "common" descriptor that a
 * settings view can bind to. The constructor subscribes to every channel's PropertyChanged, and
 * all changes go through channelInfo_PropertyChanged. A SampleFreq change is copied to every
 * channel and to the common descriptor. A change raised by a descriptor flagged IsCommonSettings
 * is pushed to the ordinary channels by ApplyCommonSettings, and any other change recomputes the
 * common values through UpdateCommonSettings. CurrentUpdatingProperty is the shared state that
 * stops these copies from echoing back into the handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace MelraVex.Devices
{
    public class DeviceControlWPFViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Stays null when the constructor gets hasCommonSettings false; ApplyCommonSettings and
        /// UpdateCommonSettings then return at once, while SampleFreq is still synced between the
        /// channels.
        /// </summary>
        private DeviceChannelInfo commonChannelInfo;
        private ReadOnlyCollection<DeviceChannelInfo> channelInfoList = null;

        public DeviceControlWPFViewModel(List<DeviceChannelInfo> channelInfoList, int greenLimitImpedance, int yellowLimitImpedance, bool hasCommonSettings = true)
        {
            this.GreenLimitImpedance = greenLimitImpedance;
            this.YellowLimitImpedance = yellowLimitImpedance;
            // ReadOnlyCollection wraps the caller's list rather than copying it, so later edits to
            // that list show through here, but channels added later are never subscribed.
            this.channelInfoList = new ReadOnlyCollection<DeviceChannelInfo>(channelInfoList);
            foreach (DeviceChannelInfo channelInfo in ChannelInfoList)
            {
                channelInfo.PropertyChanged += new PropertyChangedEventHandler(channelInfo_PropertyChanged);
            }

            if (hasCommonSettings)
            {
                // The common values are filled before this class subscribes to the common
                // descriptor, so that initial fill is not routed back through
                // channelInfo_PropertyChanged.
                commonChannelInfo = CreateCommonChannelInfo();
                UpdateCommonSettings();
                CommonChannelInfo.PropertyChanged += new PropertyChangedEventHandler(channelInfo_PropertyChanged);
            }
        }

        public DeviceChannelInfo CommonChannelInfo
        {
            get { return commonChannelInfo; }
        }

        public ReadOnlyCollection<DeviceChannelInfo> ChannelInfoList
        {
            get { return channelInfoList; }
        }
        /// <summary>
        /// Raises PropertyChanged only when the value actually changes; nothing in this class reads
        /// it.
        /// </summary>
        private int greenLimitImpedance;
        public int GreenLimitImpedance
        {
            get { return greenLimitImpedance; }
            set
            {
                if (greenLimitImpedance != value)
                {
                    greenLimitImpedance = value;
                    OnPropertyChanged("GreenLimitImpedance");
                }
            }
        }
        private int yellowLimitImpedance;
        public int YellowLimitImpedance
        {
            get { return yellowLimitImpedance; }
            set
            {
                if (yellowLimitImpedance != value)
                {
                    yellowLimitImpedance = value;
                    OnPropertyChanged("YellowLimitImpedance");
                }
            }
        }

        /// <summary>
        /// Overridable so that a subclass can supply its own descriptor type for the common
        /// settings.
        /// </summary>
        protected virtual DeviceChannelInfo CreateCommonChannelInfo()
        {
            return new DeviceChannelInfo();
        }

        /// <summary>
        /// Holds the name of the property being propagated right now. A PropertyChanged with the
        /// same name, raised by the copies this handler makes, is ignored.
        /// </summary>
        string CurrentUpdatingProperty;
        /// <summary>
        /// For example, when the common HFF is edited, ApplyCommonSettings sets HFF on each
        /// channel, and each channel raises "HFF". That event returns at the first check, so
        /// UpdateCommonSettings does not run mid-copy. The earlier name is restored in finally, so
        /// nested updates of a different property unwind correctly even after an exception.
        /// </summary>
        private void channelInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (CurrentUpdatingProperty == e.PropertyName)
                return;

            var saveCurrentUpdatingProperty = CurrentUpdatingProperty;
            try
            {
                CurrentUpdatingProperty = e.PropertyName;

                DeviceChannelInfo changingChannelInfo = sender as DeviceChannelInfo;
                // SampleFreq is handled before the IsCommonSettings check: a change from any
                // descriptor, common or not, is forced onto the common descriptor and every other
                // channel.
                if (e.PropertyName == "SampleFreq")
                {
                    if (CommonChannelInfo != null)
                        CommonChannelInfo.SampleFreq = changingChannelInfo.SampleFreq;
                    foreach (DeviceChannelInfo channelInfo in ChannelInfoList)
                    {
                        if (channelInfo == changingChannelInfo)
                            continue;
                        channelInfo.SampleFreq = changingChannelInfo.SampleFreq;
                    }
                }
                else if (changingChannelInfo.IsCommonSettings)
                {
                    ApplyCommonSettings(e.PropertyName);
                }
                else
                {
                    UpdateCommonSettings(e.PropertyName);
                }
            }
            finally
            {
                CurrentUpdatingProperty = saveCurrentUpdatingProperty;
            }
        }

        /// <summary>
        /// Copies only the single named property from the common descriptor to every channel not
        /// flagged IsCommonSettings; an unlisted property name changes nothing. HiRejector is not
        /// assigned by reference: the common descriptor applies itself onto each channel's own
        /// object.
        /// </summary>
        private void ApplyCommonSettings(string propertyName)
        {
            if (CommonChannelInfo == null)
                return;
            // set all property to selected channels
            foreach (DeviceChannelInfo channelInfo in ChannelInfoList)
            {
                if (channelInfo.IsCommonSettings)
                    continue;
                switch (propertyName)
                {
                    case "InputRange":
                        channelInfo.InputRange = CommonChannelInfo.InputRange;
                        break;
                    case "HFF":
                        channelInfo.HFF = CommonChannelInfo.HFF;
                        break;
                    case "LFF":
                        channelInfo.LFF = CommonChannelInfo.LFF;
                        break;
                    case "Rejector":
                        channelInfo.Rejector = CommonChannelInfo.Rejector;
                        break;
                    case "RejectorType":
                        channelInfo.RejectorType = CommonChannelInfo.RejectorType;
                        break;
                    case "HiRejectorEnabled":
                        channelInfo.HiRejectorEnabled = CommonChannelInfo.HiRejectorEnabled;
                        break;
                    case "HiRejector":
                        CommonChannelInfo.HiRejector.ApplyToHiRejector(channelInfo.HiRejector);
                        break;
                    case "SampleFreq":
                        channelInfo.SampleFreq = CommonChannelInfo.SampleFreq;
                        break;
                }
            }
        }

        /// <summary>
        /// Recomputes the common descriptor from the ordinary channels. A null propertyName
        /// refreshes every listed property except HiRejectorEnabled, which is refreshed only when
        /// named.
        /// </summary>
        protected void UpdateCommonSettings(string propertyName = null)
        {
            if (CommonChannelInfo == null)
                return;
            // The first channel not flagged IsCommonSettings seeds each candidate value; if there
            // is no such channel, the common descriptor is left as it is.
            DeviceChannelInfo firstNotDeleted = ChannelInfoList.FirstOrDefault(ch => !ch.IsCommonSettings);
            if (firstNotDeleted == null)
                return;
            float? inputRange = default(float?);
            if (propertyName == "InputRange" || propertyName == null)
            {
                inputRange = firstNotDeleted.InputRange;
            }
            float? hff = default(float?);
            if (propertyName == "HFF" || propertyName == null)
            {
                hff = firstNotDeleted.HFF;
            }
            float? lff = default(float?);
            if (propertyName == "LFF" || propertyName == null)
            {
                lff = firstNotDeleted.LFF;
            }
            bool? rejector = default(bool?);
            if (propertyName == "Rejector" || propertyName == null)
            {
                rejector = firstNotDeleted.Rejector; ;
            }

            RejectorFilterType? rejectorType = default(RejectorFilterType?);
            if (propertyName == "RejectorType" || propertyName == null)
            {
                rejectorType = firstNotDeleted.RejectorType;
            }

            // Starts from a descriptor built with null; it is filled from the seed channel and
            // then narrowed by IntersectBy against each channel in the loop below.
            var hiRejector = new NullableHightHarmonicsRejectorDescriptor(null);
            if (propertyName == "HiRejector" || propertyName == null)
            {
                firstNotDeleted.HiRejector.ApplyToHiRejector(hiRejector);
            }

            bool? hiRejectorEnabled = default(bool?);
            if (propertyName == "HiRejectorEnabled")
            {
                hiRejectorEnabled = firstNotDeleted.HiRejectorEnabled;
            }

            // Clears each candidate as soon as any channel disagrees with it, so a candidate
            // survives only if all ordinary channels share it. Example: with channel HFF values
            // 10, 10 and 30, the seed is 10, the third channel clears it, and the common HFF
            // becomes null. The seed channel also passes through here, where it compares equal to
            // itself.
            foreach (DeviceChannelInfo channelInfo in ChannelInfoList)
            {
                if (channelInfo.IsCommonSettings)
                    continue;

                // reset 
                if (inputRange.HasValue && inputRange.Value != channelInfo.InputRange)
                    inputRange = default(float?);
                if (hff.HasValue && hff.Value != channelInfo.HFF)
                    hff = default(float?);
                if (lff.HasValue && lff.Value != channelInfo.LFF)
                    lff = default(float?);
                if (rejector.HasValue && rejector.Value != channelInfo.Rejector)
                    rejector = default(bool?);
                if (rejectorType.HasValue && rejectorType.Value != channelInfo.RejectorType)
                    rejectorType = default(RejectorFilterType?);
                if (hiRejectorEnabled.HasValue && hiRejectorEnabled.Value != channelInfo.HiRejectorEnabled)
                    hiRejectorEnabled = default(bool?);
                if ((propertyName == "HiRejector" || propertyName == null))
                {
                    hiRejector.IntersectBy(channelInfo.HiRejector);
                }
            }

            // SampleFreq is copied from the seed channel without comparison, since
            // channelInfo_PropertyChanged already keeps it equal on all channels.
            if (propertyName == "SampleFreq" || propertyName == null) CommonChannelInfo.SampleFreq = firstNotDeleted.SampleFreq;
            // A null candidate is written as null on purpose, so the common view shows "mixed"
            // rather than a stale value.
            if (propertyName == "InputRange" || propertyName == null)
            {
                if (inputRange.HasValue)
                    CommonChannelInfo.InputRange = inputRange.Value;
                else
                    CommonChannelInfo.InputRange = default(float?);
            }
            if (propertyName == "HFF" || propertyName == null)
            {
                if (hff.HasValue)
                    CommonChannelInfo.HFF = hff.Value;
                else
                    CommonChannelInfo.HFF = default(float?);
            }
            if (propertyName == "LFF" || propertyName == null)
            {
                if (lff.HasValue)
                    CommonChannelInfo.LFF = lff.Value;
                else
                    CommonChannelInfo.LFF = default(float?);
            }
            if (propertyName == "Rejector" || propertyName == null)
            {
                if (rejector.HasValue)
                    CommonChannelInfo.Rejector = rejector.Value;
                else
                    CommonChannelInfo.Rejector = default(bool?);
            }
            if (propertyName == "RejectorType" || propertyName == null)
            {
                if (rejectorType.HasValue)
                    CommonChannelInfo.RejectorType = rejectorType.Value;
                else
                    CommonChannelInfo.RejectorType = default(RejectorFilterType?);
            }
            if (propertyName == "HiRejector" || propertyName == null)
            {
                CommonChannelInfo.HiRejector = hiRejector;
            }

            if (propertyName == "HiRejectorEnabled")
            {
                if (hiRejectorEnabled.HasValue)
                    CommonChannelInfo.HiRejectorEnabled = hiRejectorEnabled.Value;
                else
                    CommonChannelInfo.HiRejectorEnabled = default(bool?);
            }
        }



        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">Name of the property that has changed.</param>
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Does nothing when there are no subscribers.
            if (null != PropertyChanged)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion INotifyPropertyChanged

    }
}
