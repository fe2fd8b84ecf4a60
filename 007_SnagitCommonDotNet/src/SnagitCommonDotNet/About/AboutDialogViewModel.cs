using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SnagitCommonDotNet.Utilities;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using SnagitCommonDotNetRes;

namespace SnagitCommonDotNet.About
{
    public class AboutDialogViewModel : ViewModelBase, IAboutDialog
    {
        /// <summary>
        /// The controller is dereferenced at once, so a null argument throws here. After that, the
        /// readonly field keeps the same controller for the object's whole life.
        /// </summary>
        public AboutDialogViewModel(IAboutDialogController controller)
        {
            _controller = controller;

            VersionDisplay = controller.GetVersionString();
            CopyrightDisplay = controller.GetCopyrightString();
        }

        #region IAboutDialog methods

        /// <summary>
        /// Unlike the Window overload, this one re-reads the version string before showing. A
        /// version that changed since construction therefore appears only when the dialog is opened
        /// by handle.
        /// </summary>
        public void ShowAboutDialog(IntPtr parentHandle)
        {
            VersionDisplay = _controller.GetVersionString();

            UpdateLicenseInformation();

            Window dialog = new AboutDialog();
            // DataContext is set before showing, so the dialog's bindings resolve against this
            // instance from the start.
            dialog.DataContext = this;
            dialog.ShowDialog(parentHandle);
        }

        public void ShowAboutDialog(Window parent)
        {
            UpdateLicenseInformation();

            Window dialog = new AboutDialog();
            dialog.DataContext = this;
            dialog.ShowDialog(parent);
        }
        #endregion

        #region private help functions
        /// <summary>
        /// Chooses the license text and logo. An academic license shows the organization and the
        /// academic logo and leaves LicenseInfo as it was. Any other license sets LicenseInfo and
        /// uses the standard logo. IsDranetroMode then overrides the logo for every license type.
        /// All three images are rebuilt on each call.
        /// </summary>
        private void UpdateLicenseInformation()
        {
            LicenseType licenseType = _controller.GetLicenseType();
            Uri logoUri;
            if (licenseType == LicenseType.LicenseAcademic)
            {
                OrganizationDisplay = _controller.GetOrganizationString();
                logoUri = new Uri("pack://application:,,,/SnagitCommonDotNetRes;component/Images/SnagItAboutLogo_academic.png");
            }
            else
            {
                // A license type missing from these keys makes the indexer throw
                // KeyNotFoundException. In beta mode the conditional never evaluates the lookup,
                // so nothing throws and every non-academic license shows the beta text.
                var licenseMessage = new Dictionary<LicenseType, string>
                                         {
                                             {LicenseType.LicenseSingleUser, Resources.AboutDlgLicensedCopyMessage}, 
                                             {LicenseType.LicenseMultiUser, Resources.AboutMultiUserLicense}, 
                                             {LicenseType.LicenseEval, Resources.AboutUnregisterdVersion}, 
                                             {LicenseType.LicenseAcademic, null}
                                       };
                LicenseInfo = _controller.IsBetaMode() ? Resources.AboutBetaVersion : licenseMessage[licenseType];
                logoUri = new Uri("pack://application:,,,/SnagitCommonDotNetRes;component/Images/SnagItAboutLogo.png");
            }

            if (_controller.IsDranetroMode())
            {
                logoUri = new Uri("pack://application:,,,/SnagitCommonDotNetRes;component/Images/SnagItAboutLogo_Dranetro.png");
            }
            
            // UriSource must be set between BeginInit and EndInit, and loading begins at EndInit.
            // The pack URIs name files in the SnagitCommonDotNetRes assembly.
            var logoImage = new BitmapImage();
            logoImage.BeginInit();
            logoImage.UriSource = logoUri;
            logoImage.EndInit();
            LogoSource = logoImage;

            var largeIconImage = new BitmapImage();
            largeIconImage.BeginInit();
            largeIconImage.UriSource = new Uri("pack://application:,,,/SnagitCommonDotNetRes;component/Images/Snagit_About.png");
            largeIconImage.EndInit();
            LargeIconSource = largeIconImage;

            var creditImage = new BitmapImage();
            creditImage.BeginInit();
            creditImage.UriSource = new Uri("pack://application:,,,/SnagitCommonDotNetRes;component/Images/AbbyyCreditImage.png");
            creditImage.EndInit();
            AbbyyCreditSource = creditImage;
        }
        #endregion

        #region Bindable members

        public bool IsRegistered
        {
            get { return _isRegistered; }
            set { SetProperty(ref _isRegistered, value); }
        }

        public string LicenseInfo
        {
            get { return _licenseInfo; }
            set { SetProperty(ref _licenseInfo, value); }
        }

        public string VersionDisplay
        {
            get { return _versionDisplay; }
            set { SetProperty(ref _versionDisplay, value);  }
        }

        public string CopyrightDisplay
        {
            get { return _copyrightDisplay; }
            set { SetProperty(ref _copyrightDisplay, value); }
        }

        public string OrganizationDisplay
        {
            get { return _organizationDisplay; }
            set { SetProperty(ref _organizationDisplay, value); }
        }

        public ImageSource LargeIconSource
        {
            get { return _largeIconSource; }
            set { SetProperty(ref _largeIconSource, value); }
        }

        public ImageSource LogoSource
        {
            get { return _logoSource; }
            set { SetProperty(ref _logoSource, value); }
        }

        public ImageSource AbbyyCreditSource
        {
            get { return _abbyyCreditSource; }
            set { SetProperty(ref _abbyyCreditSource, value); }
        }

        /// <summary>
        /// Created once, on first read. The command parameter must be the dialog window. Its native
        /// handle comes from WindowInteropHelper and is zero if the window has no HWND yet.
        /// </summary>
        public RelayCommand<Window> OnCreditsCommand
        {
            get
            {
                return _onCreditsCommand ?? (_onCreditsCommand = new RelayCommand<Window>(window =>
                {
                    _controller?.OnCredits(new WindowInteropHelper(window).Handle);
                }));
            }
        }

        public RelayCommand<Window> OnSupportCommand
        {
            get
            {
                return _onSupportCommand ?? (_onSupportCommand = new RelayCommand<Window>(window =>
                {
                    _controller?.OnSupport(new WindowInteropHelper(window).Handle);
                }));
            }
        }

        public RelayCommand OnPrivacyPolicyCommand
        {
            get
            {
                return _onPrivacyPolicyCommand ?? (_onPrivacyPolicyCommand = new RelayCommand(() =>
                {
                    _controller?.OnPrivacyPolicy();
                }));
            }
        }

        /// <summary>
        /// Wraps the handle overload so a binding can open the dialog, passing the parent handle as
        /// the parameter.
        /// </summary>
        public RelayCommand<IntPtr> ShowAboutDialogCommand
        {
            get { return _showAboutDialogCommand ?? (_showAboutDialogCommand = new RelayCommand<IntPtr>(ShowAboutDialog)); }
        }

        /// <summary>
        /// Acts only if, at execution time, a Ctrl key and a Shift key are both held down. A plain
        /// invocation does nothing, so the detailed build info needs Ctrl+Shift.
        /// </summary>
        public RelayCommand<Window> OnDetailedBuildInfoCommand
        {
            get
            {
                return _onDetailedBuildInfoCommand ?? (_onDetailedBuildInfoCommand = new RelayCommand<Window>(window =>
                {
                    if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                    {
                        if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                        {
                            _controller?.OnDetailedBuildInfo(new WindowInteropHelper(window).Handle);
                        }
                    }
                }));
            }
        }
        #endregion

        private readonly IAboutDialogController _controller;

        private bool _isRegistered;
        private string _licenseInfo;
        private string _versionDisplay;
        private string _copyrightDisplay;
        private string _organizationDisplay;
        private ImageSource _largeIconSource;
        private ImageSource _logoSource;
        private ImageSource _abbyyCreditSource;
        private RelayCommand<Window> _onCreditsCommand;
        private RelayCommand<Window> _onSupportCommand;
        private RelayCommand _onPrivacyPolicyCommand;
        private RelayCommand<IntPtr> _showAboutDialogCommand;
        private RelayCommand<Window> _onDetailedBuildInfoCommand;
    }
}
