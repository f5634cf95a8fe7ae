// Stand-in for the light's SDK (namespace Blynclight), which its maker ships as a DLL that no
// registry serves. It drives no USB device: the lights are the device types listed in the
// environment variable BLYNCLIGHT_DEVICES (for example "4" or "1,4"), and each command that a
// light takes prints that light's whole state as one line to standard output.
using System;
using System.Collections.Generic;

namespace Blynclight
{
    public class DeviceInfo
    {
        public byte byDeviceType;
        internal string color = "off";
        internal bool flash;
        internal byte flashSpeed;
        internal bool dim;
        internal byte tune;
        internal bool playing;
        internal byte volume;
        internal bool mute;
        internal bool repeat;
    }

    public class BlynclightController
    {
        public DeviceInfo[] aoDevInfo = new DeviceInfo[0];

        /// <summary>
        /// Reads the list afresh on each call; a light still listed at the same index with the
        /// same type keeps its state.
        /// </summary>
        public int InitBlyncDevices()
        {
            string list = Environment.GetEnvironmentVariable("BLYNCLIGHT_DEVICES") ?? "";
            List<DeviceInfo> found = new List<DeviceInfo>();
            foreach (string item in list.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                byte byType = byte.Parse(item.Trim());
                int i = found.Count;
                found.Add(i < aoDevInfo.Length && aoDevInfo[i].byDeviceType == byType ? aoDevInfo[i] : new DeviceInfo { byDeviceType = byType });
            }
            aoDevInfo = found.ToArray();
            return aoDevInfo.Length;
        }

        // Types 1 and 2 have no flash or dim; tune, volume, mute and repeat exist only on type 4.
        private static bool HasFlash(DeviceInfo light) { return light.byDeviceType != 1 && light.byDeviceType != 2; }
        private static bool HasMusic(DeviceInfo light) { return light.byDeviceType == 4; }

        private bool Apply(int index, Func<DeviceInfo, bool> supports, Action<DeviceInfo> change)
        {
            lock (this)
            {
                if (index < 0 || index >= aoDevInfo.Length || !supports(aoDevInfo[index]))
                    return false;
                DeviceInfo l = aoDevInfo[index];
                change(l);
                Console.WriteLine("light {0} type {1}: color={2} flash={3} speed={4} dim={5} tune={6} playing={7} volume={8} mute={9} repeat={10}",
                    index, l.byDeviceType, l.color, l.flash, l.flashSpeed, l.dim, l.tune, l.playing, l.volume, l.mute, l.repeat);
                return true;
            }
        }

        private bool SetColor(int index, string color) { return Apply(index, l => true, l => l.color = color); }

        public bool ResetLight(int index) { return SetColor(index, "off"); }
        public bool TurnOnRedLight(int index) { return SetColor(index, "red"); }
        public bool TurnOnGreenLight(int index) { return SetColor(index, "green"); }
        public bool TurnOnYellowLight(int index) { return SetColor(index, "yellow"); }
        public bool TurnOnMagentaLight(int index) { return SetColor(index, "magenta"); }
        public bool TurnOnCyanLight(int index) { return SetColor(index, "cyan"); }
        public bool TurnOnBlueLight(int index) { return SetColor(index, "blue"); }
        public bool TurnOnWhiteLight(int index) { return SetColor(index, "white"); }
        public bool TurnOnOrangeLight(int index) { return SetColor(index, "orange"); }

        public bool StartLightFlash(int index) { return Apply(index, HasFlash, l => l.flash = true); }
        public bool StopLightFlash(int index) { return Apply(index, HasFlash, l => l.flash = false); }
        public bool SelectLightFlashSpeed(int index, byte speed) { return Apply(index, HasFlash, l => l.flashSpeed = speed); }
        public bool SetLightDim(int index) { return Apply(index, HasFlash, l => l.dim = true); }
        public bool ClearLightDim(int index) { return Apply(index, HasFlash, l => l.dim = false); }

        public bool SelectMusicToPlay(int index, byte music) { return Apply(index, HasMusic, l => l.tune = music); }
        public bool StartMusicPlay(int index) { return Apply(index, HasMusic, l => l.playing = true); }
        public bool StopMusicPlay(int index) { return Apply(index, HasMusic, l => l.playing = false); }
        public bool SetMusicRepeat(int index) { return Apply(index, HasMusic, l => l.repeat = true); }
        public bool ClearMusicRepeat(int index) { return Apply(index, HasMusic, l => l.repeat = false); }
        public bool SetMusicVolume(int index, byte volume) { return Apply(index, HasMusic, l => l.volume = volume); }
        public bool SetVolumeMute(int index) { return Apply(index, HasMusic, l => l.mute = true); }
        public bool ClearVolumeMute(int index) { return Apply(index, HasMusic, l => l.mute = false); }
    }
}
