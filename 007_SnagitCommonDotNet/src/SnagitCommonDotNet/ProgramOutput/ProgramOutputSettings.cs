/*
 * One external program entry: its executable, display name, command-line parameters and three
 * flags for the kinds of capture it accepts. Every setter raises change notification, and a flag
 * change also raises OutputType. OutputType is computed from the flags, and setting it writes all
 * three flags. ProgramOutputManager serializes the class to XML without OutputType.
 */
using System;
using System.Xml.Serialization;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.ProgramOutput
{
    [Serializable]
    public class ProgramOutputSettings : ViewModelBase
    {
        #region Fields

        private string _executable;
        private string _displayName;
        /// <summary>
        /// By default the capture file name is passed in quotes; the &lt;CaptureFilename&gt; token
        /// is kept here as plain text.
        /// </summary>
        private string _parameters = @"""<CaptureFilename>""";
        /// <summary>
        /// New entries default to image output only.
        /// </summary>
        private bool _isImageOutput = true;
        private bool _isVideoOutput;
        private bool _isAnimatedGIFOutput;

        #endregion

        #region Public Functions

        /// <summary>
        /// Two entries match when Executable and Parameters are equal by ordinal string comparison;
        /// display name and flags are ignored. SelectProgramOutputVm uses this to find the earlier
        /// selection in a rebuilt list, where the old object no longer appears.
        /// </summary>
        public bool IsConsistent(ProgramOutputSettings other)
        {
            if (other == null)
            {
                return false;
            }

            if (Executable != other.Executable)
            {
                return false;
            }

            if (Parameters != other.Parameters)
            {
                return false;
            }

            return true;
        }

        #endregion

        #region Properties

        public string Executable
        {
            get { return _executable; }
            set { SetProperty(ref _executable, value, nameof(Executable)); }
        }

        public string DisplayName
        {
            get { return _displayName; }
            set { SetProperty(ref _displayName, value, nameof(DisplayName)); }
        }

        public string Parameters
        {
            get { return _parameters; }
            set { SetProperty(ref _parameters, value, nameof(Parameters)); }
        }

        public bool IsImageOutput
        {
            get { return _isImageOutput; }
            set
            {
                // SetProperty's result ensures OutputType is announced only when the flag actually
                // changed.
                if (SetProperty(ref _isImageOutput, value, nameof(IsImageOutput)))
                {
                    OnPropertyChanged(nameof(OutputType));
                }
            }
        }

        public bool IsVideoOutput
        {
            get { return _isVideoOutput; }
            set
            {
                if (SetProperty(ref _isVideoOutput, value, nameof(IsVideoOutput)))
                {
                    OnPropertyChanged(nameof(OutputType));
                }
            }
        }

        public bool IsAnimatedGIFOutput
        {
            get => _isAnimatedGIFOutput;
            set
            {
                if (SetProperty(ref _isAnimatedGIFOutput, value, nameof(IsAnimatedGIFOutput)))
                {
                    OnPropertyChanged(nameof(OutputType));
                }
            }
        }

        [XmlIgnore]
        public OutputType OutputType
        {
            // The checks run in order: image with video wins, then image alone (even if GIF is
            // set), then GIF, and otherwise Video, which includes the case where every flag is
            // false. For example, the Windows Media Player default (video and GIF) reads as
            // AnimatedGIF.
            get
            {
                if (IsImageOutput && IsVideoOutput)
                {
                    return OutputType.ImageAndVideo;
                }

                if (IsImageOutput)
                {
                    return OutputType.Image;
                }

                if (IsAnimatedGIFOutput)
                {
                    return OutputType.AnimatedGIF;
                }

                return OutputType.Video;
            }
            set
            {
                // Each case sets all three flags, so OutputType may be raised up to three times.
                // AnimatedGIF also sets video. ImageAndVideo and any other value set all three
                // flags. Each case reads back as the value that was set, because the getter ranks
                // image with video first.
                switch (value)
                {
                    case OutputType.Image:
                        IsImageOutput = true;
                        IsAnimatedGIFOutput = false;
                        IsVideoOutput = false;
                        break;
                    case OutputType.AnimatedGIF:
                        IsImageOutput = false;
                        IsAnimatedGIFOutput = true;
                        IsVideoOutput = true;
                        break;
                    case OutputType.Video:
                        IsImageOutput = false;
                        IsAnimatedGIFOutput = false;
                        IsVideoOutput = true;
                        break;
                    default:
                        IsImageOutput = true;
                        IsAnimatedGIFOutput = true;
                        IsVideoOutput = true;
                        break;
                }
            }
        }

        #endregion
    }
}
