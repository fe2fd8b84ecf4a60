// Stand-in for the maker's TechSmith.ExtensibilityFramework.Plugins (≡ ObsaDex.…Plugins): the plug-in base class
// that MEF exports, its metadata, the context the app gives plug-ins, and the metadata of the files they receive.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace TechSmith.ExtensibilityFramework.Plugins
{
    /// <summary>What the app offers plug-ins: the window to parent dialogs to and settings folders.</summary>
    public interface IPluginContext
    {
        IntPtr GetParentWindowHwnd();
        string GetPreferencesDirectory(string id);
        string GetPreferencesDirectory(string pluginId, string moduleId);
    }

    /// <summary>Names a plug-in: its id (a GUID string), and optionally its display name and description.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PluginMetadataAttribute : Attribute
    {
        public PluginMetadataAttribute(string pluginId, string name = null, string description = null)
        {
            PluginId = pluginId;
            Name = name;
            Description = description;
        }

        public string PluginId { get; }
        public string Name { get; }
        public string Description { get; }
    }

    /// <summary>Base of every plug-in: MEF exports each subclass as an IFeature.</summary>
    [InheritedExport(typeof(IFeature))]
    public abstract class TechSmithPlugin : IFeature
    {
        private PluginMetadataAttribute Metadata => GetType().GetCustomAttribute<PluginMetadataAttribute>();

        public string PluginId => Metadata?.PluginId ?? GetType().FullName;

        public virtual string Name => Metadata?.Name ?? GetType().Name;

        public virtual string Description => Metadata?.Description ?? string.Empty;

        public virtual Version Version => GetType().Assembly.GetName().Version;

        public virtual bool IsEnabled => true;

        protected IAppContextProvider AppContextProvider { get; private set; }

        public virtual void Initialize(IAppContextProvider appContextProvider) => AppContextProvider = appContextProvider;

        public abstract IEnumerable<IFeatureModule> GetModules();
    }

    public enum FileFormatType
    {
        Image,
        Video,
        Audio,
        Project,
        Document
    }

    public enum FileFormat
    {
        Unknown,
        Avi,
        Bmp,
        Gif,
        Jpg,
        Mkv,
        Mov,
        Mp4,
        Png,
        Rec,
        Tscproj,
        Camrec,
        Smproj,
        Snagx,
        Wmv,
        Mp3,
        M4a,
        M4v,
        Tif,
        Pdf,
        Trec
    }

    public static class FileFormatUtils
    {
        private static readonly Dictionary<FileFormat, (FileFormatType Type, string[] Extensions)> Formats =
            new Dictionary<FileFormat, (FileFormatType, string[])>
            {
                [FileFormat.Avi] = (FileFormatType.Video, new[] { "avi" }),
                [FileFormat.Bmp] = (FileFormatType.Image, new[] { "bmp" }),
                [FileFormat.Gif] = (FileFormatType.Image, new[] { "gif" }),
                [FileFormat.Jpg] = (FileFormatType.Image, new[] { "jpg", "jpeg" }),
                [FileFormat.Mkv] = (FileFormatType.Video, new[] { "mkv" }),
                [FileFormat.Mov] = (FileFormatType.Video, new[] { "mov" }),
                [FileFormat.Mp4] = (FileFormatType.Video, new[] { "mp4" }),
                [FileFormat.Png] = (FileFormatType.Image, new[] { "png" }),
                [FileFormat.Rec] = (FileFormatType.Project, new[] { "rec" }),
                [FileFormat.Tscproj] = (FileFormatType.Project, new[] { "tscproj" }),
                [FileFormat.Camrec] = (FileFormatType.Project, new[] { "camrec" }),
                [FileFormat.Smproj] = (FileFormatType.Project, new[] { "smproj" }),
                [FileFormat.Snagx] = (FileFormatType.Project, new[] { "snagx" }),
                [FileFormat.Wmv] = (FileFormatType.Video, new[] { "wmv" }),
                [FileFormat.Mp3] = (FileFormatType.Audio, new[] { "mp3" }),
                [FileFormat.M4a] = (FileFormatType.Audio, new[] { "m4a" }),
                [FileFormat.M4v] = (FileFormatType.Video, new[] { "m4v" }),
                [FileFormat.Tif] = (FileFormatType.Image, new[] { "tif", "tiff" }),
                [FileFormat.Pdf] = (FileFormatType.Document, new[] { "pdf" }),
                [FileFormat.Trec] = (FileFormatType.Project, new[] { "trec" }),
            };

        /// <summary>The format of an extension, with or without its dot; Unknown when none matches.</summary>
        public static FileFormat GetFileFormatFromExtension(string extension)
        {
            var ext = (extension ?? string.Empty).TrimStart('.').ToLowerInvariant();
            return Formats.FirstOrDefault(x => x.Value.Extensions.Contains(ext)).Key;
        }

        public static bool IsOfType(this FileFormat format, FileFormatType type) =>
            Formats.TryGetValue(format, out var info) && info.Type == type;

        /// <summary>The extensions of a format, without dots, the usual one first.</summary>
        public static IEnumerable<string> GetExtensions(this FileFormat format) =>
            Formats.TryGetValue(format, out var info) ? info.Extensions : Enumerable.Empty<string>();
    }

    /// <summary>A file handed to a plug-in.</summary>
    public class FileMetadata
    {
        public FileMetadata(string filePath, double fileSize, FileFormat format)
        {
            FilePath = filePath;
            FileSize = fileSize;
            Format = format;
        }

        public string FilePath { get; }
        public double FileSize { get; }
        public FileFormat Format { get; }
        public string FileName => Path.GetFileName(FilePath);
    }

    public class ImageMetadata : FileMetadata
    {
        public ImageMetadata(string filePath, double fileSize, Size dimensions, FileFormat format) : base(filePath, fileSize, format) =>
            Dimensions = dimensions;

        public Size Dimensions { get; }
    }

    public class AnimatedGifMetadata : ImageMetadata
    {
        public AnimatedGifMetadata(string filePath, double fileSize, Size dimensions) : base(filePath, fileSize, dimensions, FileFormat.Gif) { }
    }

    public class VideoMetadata : FileMetadata
    {
        public VideoMetadata(string filePath, TimeSpan duration, double fileSize, Size dimensions, FileFormat format) : base(filePath, fileSize, format)
        {
            Duration = duration;
            Dimensions = dimensions;
        }

        public TimeSpan Duration { get; }
        public Size Dimensions { get; }
    }
}
