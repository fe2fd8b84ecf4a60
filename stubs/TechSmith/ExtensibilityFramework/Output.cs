// Stand-in for the maker's TechSmith.ExtensibilityFramework.Plugins.Output (≡ ObsaDex.…Output; ObsaDexOutput ≡
// TechSmithOutput): the base class of output modules and its result, progress and menu types. It holds both API
// versions the callers use (007's Success/Failure, TryOutput, ReportOutputProgress(int,int); 001's Completed/Failed/
// Cancelled, protected Output(...), FailedResult, ReportOutputProgress(int)).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace TechSmith.ExtensibilityFramework.Plugins.Output
{
    public enum OutputThreadingMode
    {
        CurrentThread,
        STAThread,
        Async,
        /// <summary>Run on the app's main (calling) thread: the same as CurrentThread.</summary>
        ForceMainThread = CurrentThread
    }

    public enum OutputResult
    {
        None,
        Success,
        Failure,
        Cancelled,
        Completed = Success,
        Failed = Failure
    }

    public class OutputResultInfo
    {
        public OutputResult Result { get; set; }
        public object ClipboardData { get; set; }
        public string OutputLocation { get; set; }
        public string Message { get; set; }
        public Action OpenOutputDestinationAction { get; set; }
    }

    /// <summary>Receives an output's progress (0–100) for the file at fileIdx.</summary>
    public interface IOutputListener
    {
        void ReportOutputProgress(int progress, int fileIdx);
    }

    public static class OutputListenerExtensions
    {
        /// <summary>Progress of the first (only) file.</summary>
        public static void ReportOutputProgress(this IOutputListener listener, int progress) =>
            listener?.ReportOutputProgress(progress, 0);
    }

    public interface IOutputMenuItem { }

    public enum MenuItemOutputTiming
    {
        BeforeOutput,
        AfterOutput,
        BeforeAndAfterOutput
    }

    public class ButtonOutputMenuItem : IOutputMenuItem
    {
        public ButtonOutputMenuItem(string text, Action callback, MenuItemOutputTiming outputTiming = MenuItemOutputTiming.BeforeOutput)
        {
            Text = text;
            Callback = callback;
            OutputTiming = outputTiming;
        }

        public string Text { get; }
        public Action Callback { get; }
        public MenuItemOutputTiming OutputTiming { get; }
    }

    public class SeparatorOutputMenuItem : IOutputMenuItem { }

    /// <summary>Base of output modules: sends files somewhere and reports one result per file.</summary>
    public abstract class TechSmithOutput : IFeatureModule
    {
        protected TechSmithOutput(TechSmithPlugin plugin, IAppContextProvider appContextProvider, string moduleId)
        {
            Plugin = plugin ?? throw new ArgumentNullException(nameof(plugin));
            AppContextProvider = appContextProvider;
            Id = moduleId;
        }

        protected TechSmithPlugin Plugin { get; }
        protected IAppContextProvider AppContextProvider { get; }
        protected IPluginContext PluginContext => AppContextProvider?.Get<IPluginContext>();

        /// <summary>This module's settings folder (created by the app's plug-in context).</summary>
        protected string SettingsDirectory => PluginContext?.GetPreferencesDirectory(PluginId, Id);

        public string Id { get; }
        public string PluginId => Plugin.PluginId;
        public virtual string Name => Plugin.Name;
        public virtual string Description => Plugin.Description;
        public virtual Version Version => Plugin.Version;

        public virtual bool CanShowOptions => false;
        public virtual bool HasMenu => false;
        public virtual bool CanReportProgress => false;
        public virtual bool CanCancel => false;
        public virtual bool CanOutputMultiple => false;
        public virtual OutputThreadingMode ThreadingMode => OutputThreadingMode.CurrentThread;
        public virtual IEnumerable<FileFormat> SupportedFileFormats => Enumerable.Empty<FileFormat>();

        public bool SupportsImages => SupportedFileFormats?.Any(x => x.IsOfType(FileFormatType.Image)) == true;
        public bool SupportsVideos => SupportedFileFormats?.Any(x => x.IsOfType(FileFormatType.Video)) == true;
        public bool SupportsAnimatedGifs => SupportedFileFormats?.Contains(FileFormat.Gif) == true;

        public virtual void ShowOptions() { }

        public virtual List<IOutputMenuItem> GetMenu() => new List<IOutputMenuItem>();

        protected abstract IEnumerable<OutputResultInfo> Output(IEnumerable<FileMetadata> files, IOutputListener listener, CancellationToken cancelToken);

        protected IEnumerable<OutputResultInfo> FailedResult(string message) =>
            new List<OutputResultInfo> { new OutputResultInfo { Result = OutputResult.Failure, Message = message } };

        protected IEnumerable<OutputResultInfo> CancelledResult =>
            new List<OutputResultInfo> { new OutputResultInfo { Result = OutputResult.Cancelled } };

        /// <summary>Runs Output; a cancellation or an exception becomes a result instead of escaping.</summary>
        public IEnumerable<OutputResultInfo> TryOutput(List<FileMetadata> files, IOutputListener listener, CancellationToken cancelToken)
        {
            try
            {
                if (cancelToken.IsCancellationRequested)
                    return CancelledResult;
                var results = Output(files, listener, cancelToken)?.ToList();
                return results != null && results.Count > 0 ? results : FailedResult(null);
            }
            catch (OperationCanceledException)
            {
                return CancelledResult;
            }
            catch (Exception e)
            {
                return FailedResult(e.Message);
            }
        }

        public Task<IEnumerable<OutputResultInfo>> TryOutputAsync(List<FileMetadata> files, IOutputListener listener, CancellationToken cancelToken) =>
            Task.Run(() => TryOutput(files, listener, cancelToken));
    }
}
