/*
 * Wraps the Win32 calls that ask Windows to post WM_DEVICECHANGE to a window when devices of one
 * interface class arrive or are removed. A device interface filter is built in managed code,
 * copied into unmanaged memory for the registration call and freed afterwards. The returned handle
 * is what the unregister method later takes, and the public constants let a window procedure
 * recognise the message and its arrival and removal codes.
 */
using System;
using System.Runtime.InteropServices;

namespace BlyncCommandServer
{
    /// <summary>
    /// Registers a window for WM_DEVICECHANGE notifications of one device interface class.
    /// </summary>
    internal static class UsbNotification
    {
        public const int WmDevicechange = 0x0219;
        public const int DbtDeviceArrival = 0x8000;
        public const int DbtDeviceRemoveComplete = 0x8004;
        /// <summary>
        /// Marks the filter as a device interface filter, so ClassGuid decides which notifications
        /// are sent.
        /// </summary>
        private const int DbtDevtypDeviceinterface = 5;

        [StructLayout(LayoutKind.Sequential)]
        private struct DevBroadcastDeviceinterface
        {
            internal int Size;
            internal int DeviceType;
            internal int Reserved;
            internal Guid ClassGuid;
            /// <summary>
            /// Only the first character of the name field; a filter sends just the fixed part.
            /// </summary>
            internal short Name;
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr RegisterDeviceNotification(IntPtr recipient, IntPtr notificationFilter, int flags);

        [DllImport("user32.dll")]
        private static extern bool UnregisterDeviceNotification(IntPtr handle);

        /// <summary>
        /// Returns IntPtr.Zero where user32 has no such entry point (Mono), so the program still
        /// starts without hot plug messages.
        /// </summary>
        public static IntPtr RegisterUsbDeviceNotification(IntPtr windowHandle, Guid interfaceClass)
        {
            DevBroadcastDeviceinterface dbi = new DevBroadcastDeviceinterface();
            dbi.DeviceType = DbtDevtypDeviceinterface;
            dbi.ClassGuid = interfaceClass;
            // Taken from the marshalled layout, because Windows reads Size to learn how long the
            // structure is.
            dbi.Size = Marshal.SizeOf(dbi);
            IntPtr buffer = Marshal.AllocHGlobal(dbi.Size);
            try
            {
                Marshal.StructureToPtr(dbi, buffer, false);
                // Flags 0 names the recipient as a window handle; a zero result means registration
                // failed.
                return RegisterDeviceNotification(windowHandle, buffer, 0);
            }
            catch (EntryPointNotFoundException)
            {
                return IntPtr.Zero;
            }
            finally
            {
                // Runs on success, failure or exception, so the unmanaged copy is never kept.
                Marshal.FreeHGlobal(buffer);
            }
        }

        /// <summary>
        /// Expects the handle that registration returned and reports whether Windows accepted the
        /// unregistration.
        /// </summary>
        public static bool UnregisterUsbDeviceNotification(IntPtr handle)
        {
            return UnregisterDeviceNotification(handle);
        }
    }
}
