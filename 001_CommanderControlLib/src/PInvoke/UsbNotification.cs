using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace PInvoke
{
    /// <summary>
    /// Watches window messages for volumes coming and going (WM_DEVICECHANGE with a volume
    /// broadcast): an arrival reports the letters of the new drives, a removal reports null.
    /// </summary>
    public abstract class UsbNotification
    {
        private const int WM_DEVICECHANGE = 0x0219;
        private const int DBT_DEVICEARRIVAL = 0x8000;
        private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
        private const int DBT_DEVTYP_VOLUME = 0x00000002;

        [StructLayout(LayoutKind.Sequential)]
        private struct DEV_BROADCAST_VOLUME
        {
            public int dbcv_size;
            public int dbcv_devicetype;
            public int dbcv_reserved;
            public int dbcv_unitmask;
            public short dbcv_flags;
        }

        private readonly bool allowMessageLoop;

        protected UsbNotification(bool allowMessageLoop)
        {
            this.allowMessageLoop = allowMessageLoop;
        }

        /// <summary>
        /// Whether messages come from the application's message loop (a message filter) rather
        /// than from a window that passes them on.
        /// </summary>
        public bool AllowMessageLoop
        {
            get { return allowMessageLoop; }
        }

        protected abstract void OnDrivesChanged(string drivesList);

        /// <summary>
        /// Looks at one window message; a volume arrival or removal is reported through
        /// OnDrivesChanged.
        /// </summary>
        protected void WaitForMessage(Message m)
        {
            if (m.Msg != WM_DEVICECHANGE || m.LParam == IntPtr.Zero)
                return;
            int eventType = m.WParam.ToInt32();
            if (eventType != DBT_DEVICEARRIVAL && eventType != DBT_DEVICEREMOVECOMPLETE)
                return;
            DEV_BROADCAST_VOLUME volume = (DEV_BROADCAST_VOLUME)Marshal.PtrToStructure(m.LParam, typeof(DEV_BROADCAST_VOLUME));
            if (volume.dbcv_devicetype != DBT_DEVTYP_VOLUME)
                return;
            if (eventType == DBT_DEVICEREMOVECOMPLETE)
            {
                OnDrivesChanged(null);
                return;
            }
            StringBuilder drives = new StringBuilder();
            for (int i = 0; i < 26; i++)
            {
                if ((volume.dbcv_unitmask & (1 << i)) != 0)
                    drives.Append((char)('A' + i));
            }
            OnDrivesChanged(drives.ToString());
        }
    }
}
