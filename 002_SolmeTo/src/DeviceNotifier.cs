using System;
using System.IO;
using System.Windows.Forms;
using System.Management;

namespace SolmeTo
{
    /// <summary>
    /// Hosts a native window so that it can receive window messages, and exposes disc arrival and
    /// removal through two events.
    /// </summary>
    class DeviceNotifier : NativeWindow
    {
        public delegate void MediaArrivedEventHandler(object o, string f, DriveType t);
        public delegate void MediaRemovedEventHandler(object o, string f, DriveType t);

        /// <summary>
        /// Handlers receive the drive string and its DriveType.
        /// </summary>
        internal event MediaArrivedEventHandler MediaArrived;
        internal event MediaRemovedEventHandler MediaRemoved;

        internal DeviceNotifier()
        {
        }

        protected override void WndProc(ref Message m)
        {
        }

        // Helper function to extract the drive that has 
        // been inserted/removed from lParam

        private String DriveMaskToLetter(int mask)
        {
            return "";
        }

        /// <summary>
        /// Field layout mirrors a volume broadcast header. All four members are 32-bit ints, so the
        /// order must stay as declared.
        /// </summary>
        internal struct DEV_BROADCAST_VOLUME
        {
            public int dbcv_size;
            public int dbcv_devicetype;
            public int dbcv_reserved;
            public int dbcv_unitmask;
        }
    }
}
