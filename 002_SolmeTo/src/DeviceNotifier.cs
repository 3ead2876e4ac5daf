using System;
using System.IO;
using System.Runtime.InteropServices;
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
        public delegate void MediaArrivedEventHandler(object sender, string drive, DriveType type);
        public delegate void MediaRemovedEventHandler(object sender, string drive, DriveType type);

        /// <summary>
        /// Handlers receive the drive string and its DriveType.
        /// </summary>
        internal event MediaArrivedEventHandler MediaArrived;
        internal event MediaRemovedEventHandler MediaRemoved;

        private const int WM_DEVICECHANGE = 0x0219;
        private const int DBT_DEVICEARRIVAL = 0x8000;
        private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
        private const int DBT_DEVTYP_VOLUME = 0x0002;

        /// <summary>
        /// Creates the window that the volume broadcasts reach.
        /// </summary>
        internal DeviceNotifier()
        {
            CreateHandle(new CreateParams { Caption = "DeviceNotifier" });
        }

        /// <summary>
        /// A volume arrival or removal raises MediaArrived or MediaRemoved with its drive.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            int reason = m.WParam.ToInt32();
            if (m.Msg == WM_DEVICECHANGE && (reason == DBT_DEVICEARRIVAL || reason == DBT_DEVICEREMOVECOMPLETE)
                && Marshal.ReadInt32(m.LParam, 4) == DBT_DEVTYP_VOLUME)
            {
                DEV_BROADCAST_VOLUME volume = (DEV_BROADCAST_VOLUME)Marshal.PtrToStructure(m.LParam, typeof(DEV_BROADCAST_VOLUME));
                String drive = DriveMaskToLetter(volume.dbcv_unitmask);
                DriveType type = new DriveInfo(drive).DriveType;
                if (reason == DBT_DEVICEARRIVAL)
                    MediaArrived?.Invoke(this, drive, type);
                else
                    MediaRemoved?.Invoke(this, drive, type);
            }
            base.WndProc(ref m);
        }

        // Helper function to extract the drive that has 
        // been inserted/removed from lParam

        /// <summary>
        /// The first unit of the mask: bit 0 is A:\, bit 1 B:\ and so on. Where drives have no
        /// letters (Unix) the unit numbers the mounted volumes, in DriveInfo.GetDrives order.
        /// </summary>
        private String DriveMaskToLetter(int mask)
        {
            int unit = 0;
            while (unit < 31 && (mask & (1 << unit)) == 0)
                unit++;
            if (Path.DirectorySeparatorChar == '/')
                return DriveInfo.GetDrives()[unit].Name;
            return String.Format("{0}:\\", (char)('A' + unit));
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
