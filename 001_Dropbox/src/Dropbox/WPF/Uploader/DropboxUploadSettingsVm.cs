/*
 * View model for the upload settings dialog, covering the upload folder, the optional file name
 * and the prompt setting, all saved to preferences on OK. The constructor fills fields from
 * preferences and shows a loading placeholder. Meanwhile HandleFirstRun or SelectDefaultFolder
 * resolves the folder through AsyncHelper, and each of them ends by setting DoneLoadingFolders.
 * The commands act on DropboxOutput.UploadSettingsWindow, so they assume that dialog is open.
 */
using Dropbox.Api.Files;
using FileSystemUI;
using FileSystemUI.Interfaces;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TechSmith.WPF;

namespace Dropbox
{
    public class DropboxUploadSettingsVm : UploadSettingsVm
    {
        private string _uploadFolderPath;

        public DropboxUploadSettingsVm(bool promptForFileName, string defaultName = "")
        {
            // Characters treated as invalid for the name: path separators and other characters
            // reserved in file names.
            InvalidCharacters = new[] {'\\', '/', ':', '?', '*', '<', '>', '\"', '|'};

            var preferences = PreferencesManager.Preferences;
            _uploadFolderPath = preferences.UploadFolderPath;

            FileName = defaultName;
            FolderName = Properties.Resources.LoadingFoldersTempString;
            WindowTitle = promptForFileName
                ? Properties.Resources.UploadingWindowTitle
                : Properties.Resources.UploadSettingsOptionsFormTitle;
            ShowFileNamePrompt = promptForFileName;
            DoneLoadingFolders = false;
            PromptForSettings = preferences.PromptForSettings;
            OkButtonText = ShowFileNamePrompt
                ? Properties.Resources.ButtonTextUpload
                : Properties.Resources.ButtonTextOk;

            // FirstRun is cleared only by HandleFirstRun, so first-run setup repeats on each
            // opening until it has completed once.
            if (preferences.FirstRun)
                AsyncHelper.Invoke(HandleFirstRun);
            else
                AsyncHelper.Invoke(SelectDefaultFolder);
        }

        private void HandleFirstRun()
        {
            // On success the folder path is read back from preferences; otherwise uploads fall
            // back to the root.
            var didCreateTechSmithFolderForUser = DropboxApi.CreateAndSelectTechSmithFolder();
            if (didCreateTechSmithFolderForUser)
            {
                FolderName = "TechSmith";
                _uploadFolderPath = PreferencesManager.Preferences.UploadFolderPath;
            }
            else
            {
                FolderName = Properties.Resources.RootFolderName;
                _uploadFolderPath = "/";
            }

            var preferences = PreferencesManager.Preferences;
            preferences.FirstRun = false;
            // Records this account in PreviousUsers, which CurrentUserHasLoggedInBefore checks.
            preferences.PreviousUsers.Add(preferences.UserId);
            PreferencesManager.Write();

            DoneLoadingFolders = true;
        }

        private void SelectDefaultFolder()
        {
            // The root needs no API call. Any other saved path must still exist as an undeleted
            // folder, or the user is told and the dialog falls back to the root, which is saved
            // only if they press OK.
            if (_uploadFolderPath == "/")
            {
                FolderName = Properties.Resources.RootFolderName;
                DoneLoadingFolders = true;
                return;
            }

            var folderMetadata = DropboxApi.GetMetadata(_uploadFolderPath);
            if (folderMetadata != null && folderMetadata.IsFolder && !folderMetadata.IsDeleted)
            {
                FolderName = folderMetadata.Name;
                DoneLoadingFolders = true;
                return;
            }

            Application.Current.Dispatcher.Invoke(() =>
            {
                ErrorMessageBox.ShowMessageBox(Properties.Resources.ErrorFormTitleFolderNotFound,
                    Properties.Resources.ErrorFolderNotFoundHeader, Properties.Resources.ErrorFolderNotFoundBody);
            });

            _uploadFolderPath = "/";
            FolderName = Properties.Resources.RootFolderName;
            DoneLoadingFolders = true;
        }

        private RelayCommand _okCommand;

        public override RelayCommand OkCommand
        {
            get
            {
                return _okCommand ?? (_okCommand = new RelayCommand(unused => OnOkCommand()));
            }
        }

        /// <summary>
        /// FileName stays in memory, where DropboxOutput reads it after the dialog. Setting
        /// DialogResult closes the modal window and makes ShowUploadSettingsDialog return true.
        /// </summary>
        private void OnOkCommand()
        {
            var preferences = PreferencesManager.Preferences;
            preferences.UploadFolderPath = _uploadFolderPath;
            preferences.UploadFolderName = FolderName;
            preferences.PromptForSettings = PromptForSettings;
            preferences.FileName = FileName;
            PreferencesManager.Write();

            DropboxOutput.UploadSettingsWindow.DialogResult = true;
        }

        private RelayCommand _cancelCommand;

        public override RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(unused => OnCancelCommand()));
            }
        }

        /// <summary>
        /// Closing without setting DialogResult leaves it unset, so the dialog's caller treats this
        /// as a cancel.
        /// </summary>
        private void OnCancelCommand()
        {
            DropboxOutput.UploadSettingsWindow.Close();
        }

        private RelayCommand _selectFolderCommand;

        public override RelayCommand SelectFolderCommand
        {
            get
            {
                return _selectFolderCommand ?? (_selectFolderCommand = new RelayCommand(unused => OnSelectFolderCommand()));
            }

        }

        /// <summary>
        /// The folder browser opens at the current folder and is owned by the settings window. On
        /// OK the single selected item supplies the displayed name, and its Id becomes the upload
        /// path.
        /// </summary>
        private void OnSelectFolderCommand()
        {
            var fileDialog = new FileSystemFileDialog(DropboxFolderManager.Instance, PreferencesManager.Preferences.UserEmail, _uploadFolderPath, FileSystemFileDialog.FileSystemApi.Dropbox)
            {
                Owner = DropboxOutput.UploadSettingsWindow,
                FileSelectionMode = SelectionMode.Single,
                FileDialogMode = FileSystemFileDialog.DialogMode.SelectFolders
            };
            fileDialog.ShowDialog();

            if (fileDialog.Result == FileSystemFileDialog.FileDialogResult.Ok)
            {
                var folder = fileDialog.SelectedItems.First();
                FolderName = folder.Name;
                _uploadFolderPath = folder.Id;
            }
        }
    }
}
