using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EditorDotNet.Thumbnail;
using Library;
using SnagitCommonDotNet.Utilities;
using TechSmith.Logging;

namespace EditorDotNet.CombineVideos
{
	/// <summary>
	/// Combines MP4 videos into one (the tray's "Combine Videos"): shows <see cref="CombineVideosDialog"/>, where the user
	/// picks and orders the clips, then renders them one after another through <see cref="CombineVideosController"/>
	/// into a new file beside the library's captures, and raises <see cref="CombineVideosCompleted"/>.
	/// </summary>
	internal sealed class CombineVideos : ICombineVideos
	{
		private const string OutputBaseName = "Combined Video";

		private readonly ICombineVideosController _controller;
		private readonly CombineVideosController _renderer;
		private readonly IThumbnailHelper _thumbnailHelper;
		private readonly IParentWindowWrapper _parentWindow;
		private readonly ILibraryStore _libraryStore;
		private CancellationTokenSource _cancellation;

		public CombineVideos(ICombineVideosController controller,
			CombineVideosController renderer,
			IThumbnailHelper thumbnailHelper,
			IParentWindowWrapper parentWindow,
			ILibraryStore libraryStore)
		{
			_controller = controller;
			_renderer = renderer;
			_thumbnailHelper = thumbnailHelper;
			_parentWindow = parentWindow;
			_libraryStore = libraryStore;
		}

		public event EventHandler<CombineVideosResultEventArgs> CombineVideosCompleted;

		/// <summary>The progress of the running combine, 0–100.</summary>
		public int Progress { get; private set; }

		public bool IsCombining => _cancellation != null;

		public Task ShowCombineVideosDialog(string videoFilePath)
		{
			return ShowCombineVideosDialog(new List<string> { videoFilePath });
		}

		public Task ShowCombineVideosDialog(List<string> videoFilePaths)
		{
			return CombineVideosDialogPresenter.Show(this, videoFilePaths, LibraryVideos(), _controller, _thumbnailHelper, _parentWindow);
		}

		public async Task<CombineVideosStatus> CombineMp4s(List<string> videoFilePaths)
		{
			if (IsCombining || videoFilePaths == null || videoFilePaths.Count < 2)
			{
				return CombineVideosStatus.Error;
			}

			var outputPath = NewOutputPath(videoFilePaths);
			CombineVideosStatus status;
			_cancellation = new CancellationTokenSource();
			try
			{
				Progress = 0;
				status = await _renderer.CombineMp4s(videoFilePaths, outputPath, new SynchronousProgress(p => Progress = p), _cancellation.Token);
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
			{
				Log.Error($"Combine Videos: {e.GetType()} - {e.Message}");
				status = CombineVideosStatus.Error;
			}
			finally
			{
				_cancellation.Dispose();
				_cancellation = null;
			}

			CombineVideosCompleted?.Invoke(this, new CombineVideosResultEventArgs(status, status == CombineVideosStatus.Completed ? outputPath : null));
			return status;
		}

		/// <summary>Stops the running combine; it ends as <see cref="CombineVideosStatus.Cancelled"/>.</summary>
		public void Cancel()
		{
			_cancellation?.Cancel();
		}

		/// <summary>The folder the combined video goes to: the library's, else the first clip's.</summary>
		public string OutputDirectory(IList<string> videoFilePaths)
		{
			var library = _libraryStore?.LibraryDirectory;
			return !string.IsNullOrEmpty(library) && Directory.Exists(library)
				? library
				: Path.GetDirectoryName(Path.GetFullPath(videoFilePaths[0]));
		}

		private string NewOutputPath(IList<string> videoFilePaths)
		{
			var directory = OutputDirectory(videoFilePaths);
			var name = OutputBaseName + ".mp4";
			for (var n = 2; File.Exists(Path.Combine(directory, name)) || File.Exists(Path.Combine(Path.GetTempPath(), name)); n++)
			{
				name = $"{OutputBaseName} ({n}).mp4";
			}

			return Path.Combine(directory, name);
		}

		private List<string> LibraryVideos()
		{
			var library = _libraryStore?.LibraryDirectory;
			return !string.IsNullOrEmpty(library) && Directory.Exists(library)
				? Directory.GetFiles(library, "*.mp4").ToList()
				: new List<string>();
		}

		/// <summary>Reports on the renderer's thread (no UI context needed to follow a combine).</summary>
		private sealed class SynchronousProgress : IProgress<int>
		{
			private readonly Action<int> _report;

			public SynchronousProgress(Action<int> report) => _report = report;

			public void Report(int value) => _report(value);
		}
	}
}
