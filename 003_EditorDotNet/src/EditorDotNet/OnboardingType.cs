/*
 * Defines the onboarding kinds as named integer values.
 */
using System.Text.RegularExpressions;

namespace EditorDotNet
{
    public enum OnboardingType
    {
        /// <summary>
        /// Only this value is set explicitly; each later member is one more, so inserting a member
        /// renumbers those after it.
        /// </summary>
        InstallSnagit = 0,
        Capture,
        Markup,
        Share,
        Record,
        Buy,
        PictureInPicture,
        ScreenDraw,
        ShareLink,
        Cloud,
        Snagx
    };
}
