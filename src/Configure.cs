/*
 * Runs as a system-tray application that owns one Blynclight controller, uses the first detected
 * device, and turns the public string settings for color, flash speed, brightness, tone, repeat
 * and volume into controller calls through the Update methods. The constructor hands this form to
 * the named-pipe service class through a static field, and the pipe host is opened on Load after
 * the devices are scanned. The static hot-plug form calls back on USB arrival and removal to
 * rescan. Device types 1 and 2 flash through a software thread that alternates color and reset,
 * while types 3 and 4 are told to flash by the device itself. A user close only hides the form
 * unless Exit was chosen; otherwise the light is reset, resources are released and the process
 * exits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;
using System.Timers;
using System.ServiceModel;
using System.ServiceModel.Description;
using Blynclight;

namespace BlyncCommandServer
{
    public class Configure : Form
    {
        /// <summary>
        /// Created once, when the type is first used; its constructor already registers for USB
        /// notifications, and the Configure constructor links it back to this instance.
        /// </summary>
        public static BlyncCommandServer.BlyncHotPlug formBlyncHotPlug = new BlyncCommandServer.BlyncHotPlug();
        //Blynclight Controller
        Blynclight.BlynclightController oBlynclightController = new Blynclight.BlynclightController();
        /// <summary>
        /// Shared with the blinking thread: StartBlinking() clears it before the thread starts, the
        /// loop runs while it is false, and every way out of the loop sets it back to true.
        /// </summary>
        bool bStopBlinking = true;
        /// <summary>
        /// Compared against byDeviceType from the controller's device list; types 1 and 2 use the
        /// software blink loop, types 3 and 4 use device-side flashing, and only type 4 also gets
        /// music reset calls.
        /// </summary>
        private const byte DEVICETYPE_BLYNC_CHIPSET_TENX_10 = 1;
        private const byte DEVICETYPE_BLYNC_CHIPSET_TENX_20 = 2;
        private const byte DEVICETYPE_BLYNC_CHIPSET_V30 = 3;
        private const byte DEVICETYPE_BLYNC_CHIPSET_V30S = 4;

         // Blync Blink Settings
        public string lightColor = "off";
        /// <summary>
        /// Recognised values are "off", "low", "medium" and "high"; in the software loop any value
        /// other than "low" or "medium" uses the 300 ms half-period.
        /// </summary>
        public string flashSpeed = "medium";
        public string lightBrightness = "full";
        public string toneToSelect = "off";
        /// <summary>
        /// Only the exact string "true" turns repeat on; any other value clears it.
        /// </summary>
        public string toneRepeat = "false";
        /// <summary>
        /// Expected as a percentage string; GetVolumeLevel maps "0", "25", "50", "75" and "100" and
        /// treats anything else as "25".
        /// </summary>
        public string volumeLevel = "100";
        ContextMenuStrip menu;
        bool isAboutLoaded;
        private System.ServiceModel.ServiceHost serviceHost;
        About aboutForm;
        /// <summary>
        /// Set only by the Exit menu item; it decides whether a user close exits the process or
        /// just hides the form.
        /// </summary>
        bool bExitApp;
        int nSelectedDeviceIndex;
        /// <summary>
        /// Acts as a gate for OnUsbDeviceHotPlug, which adopts a newly found device only while this
        /// is true.
        /// </summary>
        bool bDeviceRemoved = false;
        bool DeviceDetected = false;
        int nNumberOfDevices;
        System.Threading.Thread thBlinking;
        /// <summary>
        /// Zero means no device type is known; the reset and flash paths then make no type-specific
        /// calls.
        /// </summary>
        public byte byDetectedDeviceType = 0;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.NotifyIcon notifyIconSysTray;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;

        public Configure()
        {
            InitializeComponent();
            formBlyncHotPlug.oConfigureForm = this;
            aboutForm = new About();
            // The named-pipe service class reaches the settings and Update methods of this form
            // through this static reference.
            BlyncCommandServer.BlyncCommandPipeInterface.oConfigureForm = this;
        }

        // Load Configure Form
        private void Configure_Load(object sender, EventArgs e)
        {
            // hide main Configure form once the show that raised Load has finished
            this.BeginInvoke(new MethodInvoker(this.Hide));
            // A time-out of 0 is passed through as is to ShowBalloonTip.
            UpdateNotification(0, "Blync Command Server", "Blync Command Server is running on the system tray", System.Windows.Forms.ToolTipIcon.None, "Blync Command Server");
            // Devices are scanned before the pipe host opens, so the device fields are already set
            // before the service can accept a connection.
            InitBlyncDevices();
            InitServiceHost();
        }

        private void Configure_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // A user close hides the form, and unless Exit set bExitApp the close is
                // cancelled, so the window's close button leaves the application running in the
                // tray.
                if (e.CloseReason.Equals(CloseReason.UserClosing))
                {
                    this.Hide();
                    if (!bExitApp)
                    {
                        e.Cancel = true;
                    }
                    else
                    {
                        // The blink thread is stopped first so that it cannot light the device
                        // again after the reset below.
                        StopBlinking();
                        try
                        {
                            if (byDetectedDeviceType == DEVICETYPE_BLYNC_CHIPSET_TENX_10 || byDetectedDeviceType == DEVICETYPE_BLYNC_CHIPSET_TENX_20)
                            {
                                oBlynclightController.ResetLight(nSelectedDeviceIndex);
                            }
                            else if (byDetectedDeviceType == DEVICETYPE_BLYNC_CHIPSET_V30S || byDetectedDeviceType == DEVICETYPE_BLYNC_CHIPSET_V30)
                            {
                                ResetBlyncUSB30Device();
                            }
                        }
                        catch (Exception exp)
                        {
                        }
                        notifyIconSysTray.Dispose();
                        aboutForm.Close();
                        formBlyncHotPlug.Close();
                        CloseServiceHost();
                        // Environment.Exit ends the process with exit code 1 straight away, so the
                        // FormClosing event never returns normally on this path.
                        System.Environment.Exit(1);
                    }
                }
                else if (e.CloseReason.Equals(CloseReason.WindowsShutDown) || e.CloseReason.Equals(CloseReason.ApplicationExitCall) || e.CloseReason.Equals(CloseReason.TaskManagerClosing))
                {
                    StopBlinking();
                    try
                    {
                        if (byDetectedDeviceType == DEVICETYPE_BLYNC_CHIPSET_TENX_10 || byDetectedDeviceType == DEVICETYPE_BLYNC_CHIPSET_TENX_20)
                        {
                            oBlynclightController.ResetLight(nSelectedDeviceIndex);
                        }
                        else if (byDetectedDeviceType == DEVICETYPE_BLYNC_CHIPSET_V30S || byDetectedDeviceType == DEVICETYPE_BLYNC_CHIPSET_V30)
                        {
                            ResetBlyncUSB30Device();
                        }
                    }
                    catch (Exception exp)
                    {
                    }
                    notifyIconSysTray.Dispose();
                    aboutForm.Close();
                    formBlyncHotPlug.Close();
                    CloseServiceHost();
                    System.Environment.Exit(1);
                }
            }
            catch (Exception exp)
            {
            }
        }

        /// <summary>
        /// Scans the devices and selects index 0, then resets its light. ShowMessage only controls
        /// the message on the zero-device path; the exception path always shows a message.
        /// </summary>
        private void InitBlyncDevices(bool ShowMessage = false)
        {
            try
            {
                nNumberOfDevices = oBlynclightController.InitBlyncDevices();
                if (nNumberOfDevices > 0)
                {
                    DeviceDetected = true;
                    nSelectedDeviceIndex = 0;
                    byDetectedDeviceType = oBlynclightController.aoDevInfo[nSelectedDeviceIndex].byDeviceType;
                    if (byDetectedDeviceType == DEVICETYPE_BLYNC_CHIPSET_TENX_10 || byDetectedDeviceType == DEVICETYPE_BLYNC_CHIPSET_TENX_20)
                    {
                        oBlynclightController.ResetLight(nSelectedDeviceIndex);
                    }
                    else
                    {
                        // Any type other than 1 or 2 comes here, and ResetBlyncUSB30Device makes
                        // no calls for types other than 3 and 4.
                        ResetBlyncUSB30Device();
                    }
                }
                else
                {
                    DeviceDetected = false;
                    nSelectedDeviceIndex = -1;
                    byDetectedDeviceType = 0;
                    // Marking the device as removed lets a later USB arrival adopt the first
                    // device that is found.
                    bDeviceRemoved = true;
                    if(ShowMessage)
                     System.Windows.Forms.MessageBox.Show("No Blync devices detected", "Information", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
            }
            catch (Exception exp)
            {
                // This path leaves byDetectedDeviceType and bDeviceRemoved as they were.
                System.Windows.Forms.MessageBox.Show("No Blync devices detected", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                DeviceDetected = false;
                nSelectedDeviceIndex = -1;
            }
        }

        private void InitServiceHost()
        {
            serviceHost = new ServiceHost(typeof(BlyncCommandPipeInterface), new Uri("net.pipe://localhost"));
            serviceHost.AddServiceEndpoint(typeof(IBlyncCommandPipeInterface), new NetNamedPipeBinding(), "BlyncCommandPipeInterface");
            // Nothing here catches an exception from Open, so a failure propagates out of the Load
            // handler.
            serviceHost.Open();
        }

        private void CloseServiceHost()
        {
            // Clearing the field after Close means a second call does nothing.
            if (serviceHost != null)
            {
                serviceHost.Close();
                serviceHost = null;
            }
        }

        private void ResetBlyncUSB30Device()
        {
            // Type 4 first stops music, clears repeat and mutes; types 3 and 4 then both stop
            // flashing, clear dimming and turn the light off, in that order.
            if (byDetectedDeviceType == DEVICETYPE_BLYNC_CHIPSET_V30S)
            {
                oBlynclightController.StopMusicPlay(nSelectedDeviceIndex);
                oBlynclightController.ClearMusicRepeat(nSelectedDeviceIndex);
                oBlynclightController.SetVolumeMute(nSelectedDeviceIndex);
            }

            if (byDetectedDeviceType == DEVICETYPE_BLYNC_CHIPSET_V30 || byDetectedDeviceType == DEVICETYPE_BLYNC_CHIPSET_V30S)
            {
                oBlynclightController.StopLightFlash(nSelectedDeviceIndex);
                oBlynclightController.ClearLightDim(nSelectedDeviceIndex);
                oBlynclightController.ResetLight(nSelectedDeviceIndex);
            }
        }

        // Function to update notification in tray
        private void UpdateNotification(Int32 timeOut, string tipTitle, string tipText, ToolTipIcon tipIcon, string notificationText)
        {
            if (notifyIconSysTray != null)
            {
                notifyIconSysTray.ShowBalloonTip(timeOut, tipTitle, tipText, tipIcon);
                notifyIconSysTray.Text = notificationText;
            }
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Closing the About window disposes it, so a fresh instance is created before it is
            // shown again.
            if (aboutForm.IsDisposed)
            {
                // The target form has been deallocated
                aboutForm = new About();
                aboutForm.Show();
            }
            else
            {
                if (aboutForm == null)
                    aboutForm = new About();

                // The target form has not been deallocated, dialog is open
                aboutForm.Show();
                aboutForm.BringToFront();
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bExitApp = true;
            this.Close();
        }

        private void notifyIconSysTray_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        private void notifyIconSysTray_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Reflection reaches NotifyIcon's non-public ShowContextMenu so that a left click
                // opens the same About/Exit menu as a right click.
                MethodInfo mi = typeof(NotifyIcon).GetMethod("ShowContextMenu", BindingFlags.Instance | BindingFlags.NonPublic);
                mi.Invoke(notifyIconSysTray, null);
            }
        }

        // On USB Device Hot Plug
        internal void OnUsbDeviceHotPlug()
        {
            // Runs on the UI thread from the hot-plug window for any USB interface arrival. It
            // rescans, and only if the device had been marked removed does it select index 0 and
            // read its type; unlike InitBlyncDevices it does not reset the light. For example,
            // with one device in use and a second plugged in, the count becomes 2 but the
            // selection stays unchanged.
            nNumberOfDevices = oBlynclightController.InitBlyncDevices();
            if (nNumberOfDevices > 0 && bDeviceRemoved == true)
            {
                nSelectedDeviceIndex = 0;
                //Get Blync device type
                byDetectedDeviceType = oBlynclightController.aoDevInfo[nSelectedDeviceIndex].byDeviceType;

                bDeviceRemoved = false;
                DeviceDetected = true;
            }
        }

        // On USB Device Hot Unplug
        internal void OnUsbDeviceHotUnplug()
        {
            // Only when no device is left does the state get cleared; removing one of two devices
            // leaves the current index and type unchanged.
            nNumberOfDevices = oBlynclightController.InitBlyncDevices();
            if (nNumberOfDevices == 0)
            {
                StopBlinking();
                nSelectedDeviceIndex = 0;
                byDetectedDeviceType = 0;
                bDeviceRemoved = true;
                DeviceDetected = false;
            }
        }

        void WaitForBlinkingInProgress()
        {
            // Polls every 100 ms and gives up after 50 checks, so a caller waits at most about 5 s
            // even if the thread is still alive.
            int nCyclesCompleted;
            nCyclesCompleted = 0;
            if (thBlinking != null)
            {
                while ((thBlinking.IsAlive == true))
                {
                    Thread.Sleep(100);
                    nCyclesCompleted++;
                    if (nCyclesCompleted >= 50)
                        break;
                }
            }
        }

        private void StartBlinkingThread(bool bLimited)
        {
            try
            {
                // This 100 ms pause runs on the calling thread before the new blink thread is
                // created and started with the bLimited flag as its argument.
                System.Threading.Thread.Sleep(100);
                thBlinking = new System.Threading.Thread(new ParameterizedThreadStart(StartBlinking));
                thBlinking.Start(bLimited);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Blink the Blync Light
        /// </summary>
        public void StartBlinking(object obj)
        {
            // The thread argument must be a boxed bool; StartBlinking() supplies false.
            bool bLimited = (bool)obj;

            bool bSuccess = true;

            // Blinking
            try
            {
                // Each cycle lights lightColor, waits one half-period, turns the light off and
                // waits again. For "medium" that is 550 + 550 = 1100 ms per cycle, and a limited
                // run of six cycles lasts about 6.6 s.
                if (DeviceDetected == true)
                {
                    int nCyclesCompleted = 0;

                    // Execute perma if blinking mode 
                    while (!bStopBlinking)
                    {
                        Application.DoEvents();
                        // Rechecked every cycle so that an unplug handled by OnUsbDeviceHotUnplug
                        // ends the loop.
                        if (DeviceDetected == false)
                            break;

                        bSuccess = UpdateBlyncLightColor();
                        // A failed call only sets the stop flag; the rest of the cycle still runs,
                        // and the loop ends at the next while check.
                        if (bSuccess == false)
                        {
                            bStopBlinking = true;
                        }

                        if (flashSpeed == "low")
                            Thread.Sleep(800);
                        else if (flashSpeed == "medium")
                            Thread.Sleep(550);
                        else
                            Thread.Sleep(300);		//flashSpeed == "high"

                        bSuccess = oBlynclightController.ResetLight(nSelectedDeviceIndex);
                        if (bSuccess == false)
                        {
                            bStopBlinking = true;
                        }
                        if (flashSpeed == "low")
                            Thread.Sleep(800);
                        else if (flashSpeed == "medium")
                            Thread.Sleep(550);
                        else
                            Thread.Sleep(300);		//flashSpeed == "high"

                        // When limited, the loop stops after six full cycles and applies
                        // lightColor once more, so the light ends lit rather than off.
                        if (bLimited == true)
                        {
                            nCyclesCompleted++;
                            if (nCyclesCompleted == 6)
                            {
                                // restore original color
                                UpdateBlyncLightColor();
                                bStopBlinking = true;
                            }
                        }
                    }
                }
                // Also reached when no device was detected, so the flag is true whenever the
                // thread ends without an exception.
                bStopBlinking = true;
            }
            catch (Exception exp)
            {
                bStopBlinking = true;
            }
        }

        /// <summary>
        /// Called on the UI thread from closing, unplug and flash-speed changes, which can block
        /// that thread for up to about 5 s while the loop finishes its current cycle.
        /// </summary>
        public void StopBlinking()
        {
            bStopBlinking = true;
            WaitForBlinkingInProgress();
        }

        /// <summary>
        /// No check is made for a running thread; UpdateBlyncLightFlashSpeed calls StopBlinking
        /// first so that two loops do not run at once.
        /// </summary>
        public void StartBlinking()
        {
            bStopBlinking = false;
            StartBlinkingThread(false);
        }

        private byte GetMusicIndexToPlay(string Music)
        {
            // Unknown tone names fall back to 1, the same index as "standard".
            byte byMusicIndex = 1;

            switch (Music)
            {
                case "standard":
                    byMusicIndex = 1;
                    break;
                case "ringading":
                    byMusicIndex = 2;
                    break;
                case "invader":
                    byMusicIndex = 3;
                    break;
                case "crystal":
                    byMusicIndex = 4;
                    break;
                case "millepede":
                    byMusicIndex = 5;
                    break;
                case "azure":
                    byMusicIndex = 6;
                    break;
                case "cogi":
                    byMusicIndex = 7;
                    break;
                case "techzor":
                    byMusicIndex = 8;
                    break;
                case "freedom":
                    byMusicIndex = 9;
                    break;
                case "circuit":
                    byMusicIndex = 10;
                    break;
            }
            return byMusicIndex;
        }


        private byte GetVolumeLevel(string volumeLevel)
        {
            // Maps percentages to device levels: "0"→1, "25"→2, "50"→5, "75"→7, "100"→10; any
            // other string gives 2. "0" is not mute; muting is done by the tone "off" path.
            byte byVolumelevel = 2;
            switch (volumeLevel)
            {
                case "0":
                    byVolumelevel = 1;
                    break;
                case "25":
                    byVolumelevel = 2;
                    break;
                case "50":
                    byVolumelevel = 5;
                    break;
                case "75":
                    byVolumelevel = 7;
                    break;
                case "100":
                    byVolumelevel = 10;
                    break;
            }

            return byVolumelevel;
        }

        // Update Blync Light colour
        public bool UpdateBlyncLightColor()
        {
            // Returns true when no device is detected or the color name is not recognised, because
            // no call is made then; false comes only from a controller call returning false or
            // throwing.
            bool bSuccess = true;
            try
            {
                if (DeviceDetected)
                {
                    switch (lightColor)
                    {
                        case "red":
                            bSuccess = oBlynclightController.TurnOnRedLight(nSelectedDeviceIndex);
                            break;
                        case "green":
                            bSuccess = oBlynclightController.TurnOnGreenLight(nSelectedDeviceIndex);
                            break;
                        case "yellow":
                            bSuccess = oBlynclightController.TurnOnYellowLight(nSelectedDeviceIndex);
                            break;
                        case "purple":
                            // The setting name "purple" drives the controller's magenta light.
                            bSuccess = oBlynclightController.TurnOnMagentaLight(nSelectedDeviceIndex);
                            break;
                        case "cyan":
                            bSuccess = oBlynclightController.TurnOnCyanLight(nSelectedDeviceIndex);
                            break;
                        case "blue":
                            bSuccess = oBlynclightController.TurnOnBlueLight(nSelectedDeviceIndex);
                            break;
                        case "white":
                            bSuccess = oBlynclightController.TurnOnWhiteLight(nSelectedDeviceIndex);
                            break;
                        case "orange":
                            bSuccess = oBlynclightController.TurnOnOrangeLight(nSelectedDeviceIndex);
                            break;
                        case "none":
                        case "off":
                            bSuccess = oBlynclightController.ResetLight(nSelectedDeviceIndex);
                            break;
                    }
                }
            }
            catch (Exception exp)
            {
                bSuccess = false;
            }
            return bSuccess;
        }

        // Update Blync Light flash speed
        public bool UpdateBlyncLightFlashSpeed()
        {
            // Returns false only when no device is detected. On types 3 and 4 each call overwrites
            // bSuccess, so the result reflects the last call made.
            bool bSuccess = true;
            if (!DeviceDetected)
            {
                bSuccess = false;
            }
            else if (byDetectedDeviceType == DEVICETYPE_BLYNC_CHIPSET_V30 || byDetectedDeviceType == DEVICETYPE_BLYNC_CHIPSET_V30S)
            {
                if (flashSpeed.Equals("off"))
                {
                    bSuccess = oBlynclightController.StopLightFlash(nSelectedDeviceIndex);
                    bSuccess = UpdateBlyncLightColor();
                }
                else
                {
                    //Set Colour First
                    bSuccess = UpdateBlyncLightColor();
                    //Start flashing
                    bSuccess = oBlynclightController.StartLightFlash(nSelectedDeviceIndex);
                    if (flashSpeed.Equals("low"))
                    {
                        bSuccess = oBlynclightController.SelectLightFlashSpeed(nSelectedDeviceIndex, 1);
                    }
                    else if (flashSpeed.Equals("medium"))
                    {
                        bSuccess = oBlynclightController.SelectLightFlashSpeed(nSelectedDeviceIndex, 2);
                    }
                    else if (flashSpeed.Equals("high"))
                    {
                        bSuccess = oBlynclightController.SelectLightFlashSpeed(nSelectedDeviceIndex, 3);
                    }
                }
            }
            else if (byDetectedDeviceType == DEVICETYPE_BLYNC_CHIPSET_TENX_10 || byDetectedDeviceType == DEVICETYPE_BLYNC_CHIPSET_TENX_20)
            {
                // Types 1 and 2 restart the software loop for any speed other than "off"; this
                // branch leaves bSuccess true whatever the device does.
                if (flashSpeed.Equals("off"))
                {
                    StopBlinking();
                    UpdateBlyncLightColor();
                }
                else
                {
                    StopBlinking();
                    StartBlinking();
                }
            }
            return bSuccess;
        }



        // Update Blync Light Brightness
        public bool UpdateBlyncLightBrightness()
        {
            bool bSuccess = true;
            // Makes its call without checking DeviceDetected; a value other than "full" or "dim"
            // makes no call and returns true.
            if (lightBrightness.Equals("full"))
            {
                bSuccess = oBlynclightController.ClearLightDim(nSelectedDeviceIndex);
            }
            else if (lightBrightness.Equals("dim"))
            {
                bSuccess = oBlynclightController.SetLightDim(nSelectedDeviceIndex);
            }
            return bSuccess;
        }

        // Update Blync Light Tone (USBxx only)
        public bool UpdateBlyncLightTone()
        {
            bool bSuccess = true;
            // "off" stops playback and mutes, returning the mute call's result.
            if (toneToSelect.Equals("off"))
            {
                // Mute all tones
                bSuccess = oBlynclightController.StopMusicPlay(nSelectedDeviceIndex);
                bSuccess = oBlynclightController.SetVolumeMute(nSelectedDeviceIndex);
            }
            else
            {
                // Playback steps run in order: select the track, clear mute, set the volume, then
                // start; only StartMusicPlay's result is returned.
                byte byMusicIndexToUse = 1;
                byte byMusicVolume = 2;

                byMusicIndexToUse = GetMusicIndexToPlay(toneToSelect);

                bSuccess = oBlynclightController.SelectMusicToPlay(nSelectedDeviceIndex, byMusicIndexToUse);

                byMusicVolume = GetVolumeLevel(volumeLevel);

                 bSuccess = oBlynclightController.ClearVolumeMute(nSelectedDeviceIndex);
                 bSuccess = oBlynclightController.SetMusicVolume(nSelectedDeviceIndex, byMusicVolume);

                // Start play
                bSuccess = oBlynclightController.StartMusicPlay(nSelectedDeviceIndex);
            }
            return bSuccess;
        }

        // Update Blync Light Tone Repeat (USBxx only)
        public bool UpdateBlyncLightToneRepeat()
        {
            bool bSuccess = true;
            if (toneRepeat.Equals("true"))
            {
                bSuccess = oBlynclightController.SetMusicRepeat(nSelectedDeviceIndex);
            }
            else
            {
                bSuccess = oBlynclightController.ClearMusicRepeat(nSelectedDeviceIndex);
            }
            return bSuccess;
        }

        // Update Blync Light Volume (USBxx only)
        public bool UpdateBlyncLightVolume()
        {
            // Sends the mapped level only; unlike UpdateBlyncLightTone it does not clear mute
            // first.
            bool bSuccess = true;
            byte byMusicVolume = 2;

            byMusicVolume = GetVolumeLevel(volumeLevel);
            bSuccess = oBlynclightController.SetMusicVolume(nSelectedDeviceIndex, byMusicVolume);

            return bSuccess;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The tray icon is made visible here, with its About/Exit menu; the Load and FormClosing
        /// handlers that drive startup and shutdown are attached at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Configure));
            this.notifyIconSysTray = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // notifyIconSysTray
            // 
            this.notifyIconSysTray.ContextMenuStrip = this.contextMenuStrip1;
            this.notifyIconSysTray.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIconSysTray.Icon")));
            this.notifyIconSysTray.Text = "Blync Command Server";
            this.notifyIconSysTray.Visible = true;
            this.notifyIconSysTray.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIconSysTray_MouseDoubleClick);
            this.notifyIconSysTray.MouseUp += new System.Windows.Forms.MouseEventHandler(this.notifyIconSysTray_MouseUp);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem,
            this.toolStripSeparator1,
            this.exitToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(108, 54);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(104, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // Configure
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Configure";
            this.Text = "Configure";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Configure_FormClosing);
            this.Load += new System.EventHandler(this.Configure_Load);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
