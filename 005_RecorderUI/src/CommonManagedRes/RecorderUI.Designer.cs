// Accessor of the recorder's strings in the Snagit resource assembly CommonManagedRes (not in this repository),
// in the form the resource generator writes; the strings are in RecorderUI.resx beside it.
namespace CommonManagedRes
{
    using System.Globalization;
    using System.Resources;

    public class RecorderUI
    {
        private static ResourceManager resourceMan;

        internal RecorderUI()
        {
        }

        public static ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new ResourceManager("CommonManagedRes.RecorderUI", typeof(RecorderUI).Assembly));

        public static CultureInfo Culture { get; set; }

        /// <summary>Looks up "Microphone off".</summary>
        public static string MicrophoneOff => ResourceManager.GetString("MicrophoneOff", Culture);

        /// <summary>Looks up "Microphone on".</summary>
        public static string MicrophoneOn => ResourceManager.GetString("MicrophoneOn", Culture);

        /// <summary>Looks up "Webcam off".</summary>
        public static string WebcamOff => ResourceManager.GetString("WebcamOff", Culture);

        /// <summary>Looks up "Webcam on".</summary>
        public static string WebcamOn => ResourceManager.GetString("WebcamOn", Culture);
    }
}
