/*
 * Hidden, minimized helper window that receives Windows device-change messages for USB device
 * interfaces and passes arrivals and removals to the Configure form stored in oConfigureForm. The
 * constructor registers for notifications against this window's handle, and the Disposed handler
 * unregisters them once. oConfigureForm must be set before the first device message arrives,
 * because WndProc calls it without a null check.
 */
using System;
using System.Windows.Forms;

namespace BlyncCommandServer
{
    public class BlyncHotPlug : System.Windows.Forms.Form
    {
        public Configure oConfigureForm = null;
         // Device interface class GUID declared in Ioctl.h -
      // GUID_DEVINTERFACE_USB_DEVICE
      Guid guidUsbDeviceInterface = new Guid("A5DCBF10-6530-11D2-901F-00C04FB951ED");

      // Handle to a notification
      IntPtr pNotificationHandleForUSBDevice = IntPtr.Zero;

      public BlyncHotPlug()
      {
          InitializeComponent();
         // Reading this.Handle creates the window handle, so the hidden form can receive
         // WM_DEVICECHANGE without ever being shown.
         pNotificationHandleForUSBDevice = UsbNotification.RegisterUsbDeviceNotification(this.Handle, guidUsbDeviceInterface);
         this.Disposed += new EventHandler(BlyncHotPlug_Disposed);
      }

      void BlyncHotPlug_Disposed(object sender, EventArgs e)
      {
         // Unregister notification
         if (pNotificationHandleForUSBDevice != IntPtr.Zero)
         {
            UsbNotification.UnregisterUsbDeviceNotification(pNotificationHandleForUSBDevice);
            pNotificationHandleForUSBDevice = IntPtr.Zero;
         }
      }

      protected override void WndProc(ref Message m)
      {
         // Listen for device messages
         base.WndProc(ref m);

         if (m.Msg == UsbNotification.WmDevicechange)
         {
            switch ((int)m.WParam)
            {
               case UsbNotification.DbtDeviceArrival:
                        // This sleep runs on the form's UI thread and blocks its message loop for
                        // 4000 ms before the Configure form rescans devices.
                        System.Threading.Thread.Sleep(4000);
                        oConfigureForm.OnUsbDeviceHotPlug();
                     break;
               case UsbNotification.DbtDeviceRemoveComplete:
               {
                          oConfigureForm.OnUsbDeviceHotUnplug();
                  break;
               }
            }
         }
            
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      private System.ComponentModel.IContainer components;
      private void InitializeComponent()
      {
         this.SuspendLayout();
         // 
         // BlyncHotPlug
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(290, 261);
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "BlyncHotPlug";
         this.ShowInTaskbar = false;
         this.Text = "USBHotPlug";
         this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
         this.ResumeLayout(false);
      }
   }
}
