using System;

namespace SnagitCommonDotNet.About
{
    /// <summary>
    /// The IAboutDialogController interface is attached to the implementing
    /// controller via dependency injection.
    /// </summary>
    public interface IAboutDialogController
    {
        void OnSupport(IntPtr parentHandle);

        void OnCredits(IntPtr parentHandle);

        /// <summary>
        /// Unlike the other actions, this one takes no parent window handle.
        /// </summary>
        void OnPrivacyPolicy();

        void OnDetailedBuildInfo(IntPtr parentHandle);

        string GetVersionString();

        string GetCopyrightString();

        bool IsDranetroMode();

        bool IsBetaMode();

        string GetOrganizationString();

        LicenseType GetLicenseType();
    }

    public enum LicenseType
    {
        LicenseSingleUser,
        LicenseMultiUser,
        LicenseEval,
        LicenseAcademic
    }
}
