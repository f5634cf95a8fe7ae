/*
 * Declares a WCF service contract of six text commands and implements it by handing each argument
 * to one shared Configure form. Each command stores its string, unparsed, in a form field and then
 * returns the bool from the matching form Update method. The static form reference must be
 * assigned before any command arrives, since every method dereferences it.
 */
using System.ServiceModel;

namespace BlyncCommandServer
{
    /// <summary>
    /// Every operation takes its value as text, so any conversion or rejection of bad values is
    /// left to the form.
    /// </summary>
    [ServiceContract]
    public interface IBlyncCommandPipeInterface
    {
        [OperationContract]
        bool SetLightColor(string color);

        [OperationContract]
        bool SetFlashSpeed(string speed);

        [OperationContract]
        bool SetLightBrightness(string brightness);

        [OperationContract]
        bool SetTone(string tone);

        [OperationContract]
        bool SetToneRepeat(string repeat);

        [OperationContract]
        bool SetVolumeLevel(string volume);
    }

    /// <summary>
    /// The pipe's commands: each stores its value in the Configure form and applies it there.
    /// </summary>
    public class BlyncCommandPipeInterface : IBlyncCommandPipeInterface
    {
        /// <summary>
        /// Static, so every service instance the host creates drives the same form and sees the
        /// values earlier commands left there.
        /// </summary>
        public static Configure oConfigureForm;

        public bool SetLightColor(string color)
        {
            // The Update method takes no argument, so the value must be in the form's field before
            // the call.
            oConfigureForm.lightColor = color;
            return oConfigureForm.UpdateBlyncLightColor();
        }

        public bool SetFlashSpeed(string speed)
        {
            oConfigureForm.flashSpeed = speed;
            return oConfigureForm.UpdateBlyncLightFlashSpeed();
        }

        public bool SetLightBrightness(string brightness)
        {
            oConfigureForm.lightBrightness = brightness;
            return oConfigureForm.UpdateBlyncLightBrightness();
        }

        public bool SetTone(string tone)
        {
            oConfigureForm.toneToSelect = tone;
            return oConfigureForm.UpdateBlyncLightTone();
        }

        public bool SetToneRepeat(string repeat)
        {
            oConfigureForm.toneRepeat = repeat;
            return oConfigureForm.UpdateBlyncLightToneRepeat();
        }

        public bool SetVolumeLevel(string volume)
        {
            oConfigureForm.volumeLevel = volume;
            return oConfigureForm.UpdateBlyncLightVolume();
        }
    }
}
