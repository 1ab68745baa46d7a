using System;

namespace MelraVex.Devices
{
    /// <summary>
    /// Receive NINDEX EEG device NINDEX code information
    /// </summary>
    public class NINDEXEventArgs : EventArgs
    {
        /// <summary>
        /// Values are stored as given, with no range checks.
        /// </summary>
        public int BS=0;
        public int SQ=0;
        public int NINDEX=0;
        public NINDEXEventArgs(int bs, int sq, int nindex)
        {
            BS = bs;
            SQ = sq;
            NINDEX = nindex;
        }
    }

}
