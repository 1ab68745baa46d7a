using System;

namespace MelraVex.Common
{
    /// <summary>
    /// Arguments of the data notification event: what happened and the item concerned.
    /// </summary>
    public class DataNotificationEventArgs : EventArgs
    {
        public DataNotificationEventArgs(DataNotification notification, object item)
        {
            Notification = notification;
            Item = item;
        }

        public DataNotification Notification { get; private set; }

        public object Item { get; private set; }
    }
}
