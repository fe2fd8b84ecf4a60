using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Microsoft.WindowsAPICodePack.Taskbar;
using SnagitCommonDotNet.Outputs.Utilities;
using SnagitCommonDotNet.ShareHistory;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.Wrappers;
using TechSmith.ExtensibilityFramework.Plugins;
using TechSmith.ExtensibilityFramework.Plugins.Output;
using TechSmith.Win32;
using MessageBox = System.Windows.MessageBox;

namespace SnagitCommonDotNet.Outputs
{
	/// <summary>
	///  Class to handle outputting the snagit current document to any of the plugins.
	/// </summary>
	public sealed partial class Outputter : IOutputter, IOutputListener, System.IDisposable
	{
		private readonly IOutputController _controller;
		private readonly SharingStateViewModel _sharingState;
		private readonly IShareHistory _shareHistory;
		private readonly IToaster _toaster;
		private readonly IErrorDialog _errorDialog;
		private readonly IFileAccessor _fileAccessor;
		private CancellationTokenSource _cancelTokenForOutput;
		private bool _forceFileCleanup;
		private readonly object _forceFileCleanupLock = new object();

		public Outputter(
			IOutputController controller, 
			SharingStateViewModel sharingState,
			IShareHistory shareHistory,
			IToaster toaster,
			IErrorDialog errorDialog,
			IFileAccessor fileAccessor)
		{
			_controller = controller;
			_sharingState = sharingState;
			_shareHistory = shareHistory;
			_toaster = toaster;
			_errorDialog = errorDialog;
			_fileAccessor = fileAccessor;
		}

		public void Dispose()
		{
			if (_cancelTokenForOutput != null)
			{
				_cancelTokenForOutput.Dispose();
			}
		}

		public async Task OutputAsync(TechSmithOutput output, DocumentInfo docInfo)
		{
			string outputName;
			bool canReportProgress;
			bool canCancel;
			OutputThreadingMode threadingMode;
			try
			{
				outputName = output.Name;
				canReportProgress = output.CanReportProgress;
				canCancel = output.CanCancel;
				threadingMode = output.ThreadingMode;
			}
			catch
			{
				return;
			}

			if (output.PluginId == "{672CDBDB-0270-4eb9-83EC-216377522D21}" && !_controller.PrepareScreencast())
			{
				// User cancelled
				return;
			}

			if (output.PluginId == "{094AE5CB-62E5-4845-8ED6-617D9FE893DD}" && !_controller.PrepareRelay())
			{
				// User cancelled
				return;
			}

			if (docInfo == null)
			{
				return;
			}
			
			var fileInfo = GetFileMetadata(docInfo);
			var icon = TechSmithOutputUtils.GetIconForOutput(output);
			_sharingState.ActiveOutputIcon = icon;
			StartOutputProgress(canReportProgress, canCancel);
			_controller.TrackOutput(output.PluginId);
			var result = new OutputResultInfo();
			switch (threadingMode)
			{
				case OutputThreadingMode.CurrentThread:
					result =
						output.TryOutput(new List<FileMetadata> {fileInfo}, this, _cancelTokenForOutput.Token).FirstOrDefault();
					break;
				case OutputThreadingMode.STAThread:
					// An STA avoids explode in some plugins that display UI
					var thread = new Thread(() =>
					{
						result = output.TryOutput(new List<FileMetadata> {fileInfo}, this, _cancelTokenForOutput.Token).FirstOrDefault();
					});
					thread.SetApartmentState(ApartmentState.STA);
					thread.Start();
					await Task.Factory.StartNew(() => thread.Join());
					break;
				case OutputThreadingMode.Async:
					var enumerableResult = await output.TryOutputAsync(new List<FileMetadata> {fileInfo}, this, _cancelTokenForOutput.Token);
					result = enumerableResult.FirstOrDefault();
					break;
			}

			//Plugins can disown when they are done with this file, which can cause TCCX to crash due to a race condition.
			lock (_forceFileCleanupLock)
			{
				if (docInfo.ShouldCleanupFile || _forceFileCleanup)
				{
					if (File.Exists(docInfo.FilePath))
					{
						_fileAccessor.Delete(docInfo.FilePath);
						_forceFileCleanup = false;
					}
				}
			}

			if (result.Result == OutputResult.Success)
			{
				if (result.ClipboardData != null)
				{
					System.Windows.Forms.Clipboard.SetDataObject(result.ClipboardData, true, 2, 200);
				}

				if (!string.IsNullOrEmpty(result.OutputLocation))
				{
					_shareHistory.AddShareEvent(docInfo.DocumentName, outputName, result.OutputLocation, docInfo.ThumbnailHandle);
				}
				if (!string.IsNullOrEmpty(result.Message))
				{
					_toaster.ShowToaster(outputName, result.Message, icon, result.OutputLocation,
						result.OpenOutputDestinationAction);
				}
			}
			else if (result.Result == OutputResult.Failure && !string.IsNullOrEmpty(result.Message))
			{
				_errorDialog.Show(ContextSensitiveError.PluginOutputError, result.Message);
			}

			if (docInfo.ThumbnailHandle != System.IntPtr.Zero)
			{
				GDI32.DeleteObject(docInfo.ThumbnailHandle);
			}
			FinishOutputProgress();
		}

		public void ForceCleanupAfterOutput()
		{
			lock (_forceFileCleanupLock)
			{
				_forceFileCleanup = true;
			}
		}

		private static FileMetadata GetFileMetadata(DocumentInfo docInfo)
		{
			FileMetadata fileInfo = null;
			if (docInfo.IsImage)
			{
				fileInfo = new ImageMetadata(docInfo.FilePath, docInfo.FileSize, docInfo.Dimensions, FileFormatUtils.GetFileFormatFromExtension(Path.GetExtension(docInfo.FilePath)));
			}

			if (docInfo.IsAnimatedGif)
			{
				fileInfo = new AnimatedGifMetadata(docInfo.FilePath, docInfo.FileSize, docInfo.Dimensions);
			}

			if (docInfo.IsVideo)
			{
				fileInfo = new VideoMetadata(
					docInfo.FilePath,
					System.TimeSpan.FromSeconds(docInfo.DurationInSeconds),
					docInfo.FileSize,
					docInfo.Dimensions,
					FileFormat.Mp4
				);
			}
			return fileInfo;
		}

		public void CancelOutput()
		{
			if (_sharingState.CanCancelOutput && _sharingState.OutputInProgress)
			{
				if (_cancelTokenForOutput != null)
				{
					_cancelTokenForOutput.Cancel();
				}
			}
		}

		#region Output Progress
		/// <summary>
		/// Starts output progress feedback
		/// </summary>
		/// <param name="bIsContinuous">Will the output progress update continuously?</param>
		/// <param name="bCanCancel">Will the output progress be cancellable?</param>
		private void StartOutputProgress(bool bIsContinuous, bool bCanCancel)
		{
			_cancelTokenForOutput = new CancellationTokenSource();

			_sharingState.ProgressIsIndeterminate = ! bIsContinuous;
			_sharingState.CanCancelOutput = bCanCancel;
			_sharingState.OutputProgress = 0.0;

			// Set the progress indeterminate prior to showing the progress bar
			// ensures a smooth fade-in.
			_sharingState.OutputInProgress = true;

			// If we're on a Win7 or greater operating system, also set the progress bar in the Windows Task Bar
			if (TaskbarManager.IsPlatformSupported)
			{
				TaskbarManager.Instance.SetProgressState(bIsContinuous ? TaskbarProgressBarState.Normal : TaskbarProgressBarState.Indeterminate);
			}

			CommandManager.InvalidateRequerySuggested();
		}

		/// <summary>
		/// Reports progress for any continuous output operations
		/// </summary>
		/// <param name="progress">The progress made reported.</param>
		/// <param name="fileIdx">Index of the file for which progress is being reported</param> 
		public void ReportOutputProgress(int progress, int fileIdx)
		{
			// Sometimes the output returns progress after the sharing state UI has closed, so just ignore progress if that happens.
			if(!_sharingState.OutputInProgress)
			{
				return;
			}

			_sharingState.OutputProgress = progress;

			// Also reflect our progress on the Windows Taskbar.
			if (TaskbarManager.IsPlatformSupported)
			{
				TaskbarManager.Instance.SetProgressValue(progress, 100);
			}
		}
		
		/// <summary>
		/// Completes output progress feedback
		/// </summary>
		private void FinishOutputProgress()
		{
			// Set the progress flag prior to hiding the progress bar
			// ensures a smooth fade-out.
			_sharingState.OutputInProgress = false;

			// If we're on a Win7 or greater operating system, also reset the normal progress bar in the Windows Task Bar
			if (TaskbarManager.IsPlatformSupported)
			{
				TaskbarManager.Instance.SetProgressState(TaskbarProgressBarState.NoProgress);
			}

			CommandManager.InvalidateRequerySuggested();
		}
		#endregion
	}
}
