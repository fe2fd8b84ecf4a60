/*
 * Finds template files, reads them as TemplateGalleryItemVm or TemplateDetailVm objects and
 * reports on their compatibility. LoadTemplates scans the built-in and user template directories
 * and keeps one template per title at its highest version. It then sorts them, optionally prepends
 * a classic entry and reports the count of older templates to a usage tracker.
 * AnyTemplatesCompatible reads files from the user template directory and shows at most one
 * message box naming the titles that cannot be used. The file, directory, path, message box and
 * tracker services come in through the constructor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using EditorDotNet.CombineImages.ViewModels;
using EditorDotNet.Utils;
// using SnagitCommonDotNet.Debug; (no such namespace; one would hide System.Drawing.Image/System.Diagnostics.Debug in 007)
using SnagitCommonDotNet.FeatureSwitch;
using SnagitCommonDotNet.Trackerbird;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.MessageBoxes;
using SnagitCommonDotNet.Utilities.Wrappers;
using SnagitCommonDotNetRes;

namespace EditorDotNet.CombineImages
{
    /// <summary>
    /// Manages the process of loading template info from default and user-defined locations.
    /// </summary>
    internal class TemplateGalleryManager
    {
        /// <summary>
        /// Only files with this extension lying directly inside each template directory are read by
        /// LoadTemplates.
        /// </summary>
        private const string FileExtension = ".snagt";

        private readonly ITrackerbirdController _trackerbird;
        private readonly ISnagitPaths _snagitPaths;
        private readonly IDirectory _directory;
        private readonly IFileAccessor _fileAccessor;
        private readonly IMessageBoxFactory _messageBoxFactory;
        private readonly IFeatureSwitch _featureSwitch;

        public TemplateGalleryManager(
            ITrackerbirdController trackerbird,
            ISnagitPaths snagitPaths, 
            IDirectory directory,
            IFileAccessor fileAccessor,
            IMessageBoxFactory messageBoxFactory,
            IFeatureSwitch featureSwitch)
        {
            _trackerbird = trackerbird;
            _snagitPaths = snagitPaths;
            _directory = directory;
            _fileAccessor = fileAccessor;
            _messageBoxFactory = messageBoxFactory;
            _featureSwitch = featureSwitch;
        }

        /// <summary>
        /// Returns a list of TemplateGalleryItemVm objects representing the installed templates.
        /// </summary>
        public IEnumerable<TemplateGalleryItemVm> LoadTemplates(bool includeClassicTemplate)
        {
            var templates = new List<TemplateGalleryItemVm>();

            // The built-in directory is listed first, so its templates precede user templates in
            // the list the grouping below reads.
            var directoriesToInspect = new[] { _snagitPaths.DefaultTemplatesDirectory, _snagitPaths.UserTemplatesDirectory };

            foreach (var directory in directoriesToInspect)
            {
                foreach (string templateFilePath in _directory.GetFiles(directory, "*" + FileExtension, SearchOption.TopDirectoryOnly))
                {
                    // Files that deserialize to null are skipped, and each template that does load
                    // gets the path it was read from.
                    var template = JsonUtils<TemplateGalleryItemVm>.DeserializeFromFile(templateFilePath, _fileAccessor);

                    if (template != null)
                    {
                        template.TemplateFilePath = templateFilePath;

                        // Built-in templates are ALWAYS considered compatible.
                        if (directory == _snagitPaths.DefaultTemplatesDirectory || template.IsCompatible)
                        {
                            templates.Add(template);
                        }
                    }
                }
            }

            // Keeps one template per Title, the one with the highest TemplateVersion; when two
            // versions are equal, the stable ordering keeps the one read first, which is the
            // built-in copy. For example, a built-in and a user template both titled X at versions
            // 1.0 and 1.2 leave only the user copy.
            templates = templates
                .GroupBy(vm => vm.Title)
                .Select(group => group
                     .OrderByDescending(vm => vm.TemplateVersion)
                     .First()
                ).ToList();

            // Titles sort case-insensitively in the current culture, except that templates whose
            // Category equals the CombineImageTemplateDialogCategoryFun resource go after all
            // others.
            templates.Sort(new TemplateGalleryItemVmComparer(SnagitCommonDotNetRes.Resources.CombineImageTemplateDialogCategoryFun));

            if (includeClassicTemplate)
            {
                // Inserted after sorting so the classic entry stays at the front whatever its
                // title or category.
                templates.Insert(0, CreateClassicCombineTemplate());
            }

            // Counts templates with no TemplateVersion or one below
            // TemplateVersions.HighestCompatible, after the classic entry has been added; the
            // tracker event is sent only when that count is positive.
            int builtInTemplateCount = templates.Count(o => o.TemplateVersion == null || o.TemplateVersion < TemplateVersions.HighestCompatible);
            if (builtInTemplateCount > 0)
            {
                _trackerbird.TrackEventUnderGroupNum(TrackerGroup.SnagitEditor, TrackerEvent.BuiltInCombineTemplateUsed, builtInTemplateCount);
            }

            return templates;
        }

        /// <summary>
        /// Unlike LoadTemplates, this returns the deserialized object as is: there is no
        /// compatibility check and TemplateFilePath is not set.
        /// </summary>
        public TemplateGalleryItemVm LoadTemplate(string templateFilePath)
        {
            var vm = JsonUtils<TemplateGalleryItemVm>.DeserializeFromFile(templateFilePath, _fileAccessor);
            return vm;
        }

        /// <summary>
        /// Parses JSON text into a TemplateDetailVm the same way
        /// TemplateDetailManager.LoadFromJsonText does.
        /// </summary>
        public TemplateDetailVm LoadTemplateFromJsonText(string jsonText)
        {
            var vm = JsonUtils<TemplateDetailVm>.Deserialize(jsonText);
            return vm;
        }

        public bool AnyTemplatesCompatible(List<string> templatePaths)
        {
            var compatibleTemplateTitles = new List<string>();
            var incompatibleTemplateWithNewerMajorVersionTitles = new List<string>();
            var incompatibleTemplateWithNewerMinorVersionTitles = new List<string>();
            bool areAnyTemplatesCompatible = false;

            foreach (var templateFilePath in templatePaths)
            {
                // Each entry is combined with the user template directory, so per Path.Combine a
                // rooted entry replaces that directory.
                var templateGalleryItemVm = JsonUtils<TemplateGalleryItemVm>.DeserializeFromFile(Path.Combine(_snagitPaths.UserTemplatesDirectory, templateFilePath), _fileAccessor);
                if (templateGalleryItemVm != null)
                {
                    // A template that is not compatible goes to the major list when its major
                    // number exceeds that of TemplateVersions.FirstIncompatible, or else to the
                    // minor list when its minor number is at least FirstIncompatible's; each list
                    // holds a title once.
                    if (templateGalleryItemVm.IsCompatible)
                    {
                        areAnyTemplatesCompatible = true;
                    }
                    else if (templateGalleryItemVm.TemplateVersion.Major > TemplateVersions.FirstIncompatible.Major)
                    {
                        if (!incompatibleTemplateWithNewerMajorVersionTitles.Contains(templateGalleryItemVm.Title))
                        {
                            incompatibleTemplateWithNewerMajorVersionTitles.Add(templateGalleryItemVm.Title);
                        }
                    }
                    else if ((templateGalleryItemVm.TemplateVersion.Minor >= TemplateVersions.FirstIncompatible.Minor) && !incompatibleTemplateWithNewerMinorVersionTitles.Contains(templateGalleryItemVm.Title))
                    {
                        incompatibleTemplateWithNewerMinorVersionTitles.Add(templateGalleryItemVm.Title);
                    }
                }
            }

            // Minor-version titles take precedence and are reported even when some templates are
            // compatible, with the message chosen by areAnyTemplatesCompatible. Major-version
            // titles are reported only when none is compatible and the minor list is empty.
            if (incompatibleTemplateWithNewerMinorVersionTitles.Count > 1)
            {
                if (areAnyTemplatesCompatible)
                {
                    // The verbatim string is quote, comma, space, quote, so titles A and B are
                    // joined as A", "B.
                    _messageBoxFactory.ShowContextualMessageBox(ContextualMessageBoxType.CombineImagesTemplateGalleryMultipleTemplatesUnavailableDueToMinorVersionButSomeAreAvailable,
                        String.Join(@""", """, incompatibleTemplateWithNewerMinorVersionTitles));
                }
                else
                {
                    _messageBoxFactory.ShowContextualMessageBox(ContextualMessageBoxType.CombineImagesTemplateGalleryMultipleTemplatesUnavailableDueToMinorVersion,
                        String.Join(@""", """, incompatibleTemplateWithNewerMinorVersionTitles));
                }
            }
            else if (incompatibleTemplateWithNewerMinorVersionTitles.Count > 0)
            {
                // With a single title, FirstOrDefault passes that title alone.
                if (areAnyTemplatesCompatible)
                {
                    _messageBoxFactory.ShowContextualMessageBox(ContextualMessageBoxType.CombineImagesTemplateGallerySomeTemplatesUnavailableDueToMinorVersionButSomeAreAvailable,
                        incompatibleTemplateWithNewerMinorVersionTitles.FirstOrDefault());
                }
                else
                {
                    _messageBoxFactory.ShowContextualMessageBox(ContextualMessageBoxType.CombineImagesTemplateGallerySomeTemplatesUnavailableDueToMinorVersion,
                        incompatibleTemplateWithNewerMinorVersionTitles.FirstOrDefault());
                }
            }
            else if (!areAnyTemplatesCompatible && (incompatibleTemplateWithNewerMajorVersionTitles.Count > 1))
            {
                _messageBoxFactory.ShowContextualMessageBox(ContextualMessageBoxType.CombineImagesTemplateGalleryMultipleTemplatesUnavailableDueToMajorVersion,
                    String.Join(@""", """, incompatibleTemplateWithNewerMajorVersionTitles));
            }
            else if (!areAnyTemplatesCompatible && (incompatibleTemplateWithNewerMajorVersionTitles.Count > 0))
            {

                _messageBoxFactory.ShowContextualMessageBox(ContextualMessageBoxType.CombineImagesTemplateGallerySomeTemplatesUnavailableDueToMajorVersion,
                    incompatibleTemplateWithNewerMajorVersionTitles.FirstOrDefault());
            }

            // True when at least one readable template reported IsCompatible; files that
            // deserialize to null count toward no message and no result.
            return areAnyTemplatesCompatible;

        }

        private TemplateGalleryItemVm CreateClassicCombineTemplate()
        {
            // When GetResourceStream returns null, the Thumbnail is left null.
            var imageStream = Application.GetResourceStream(new Uri("pack://application:,,,/SnagitCommonDotNetRes;component/Images/CustomStepsTemplateThumbnail.png"));
            var thumbnailImage = imageStream == null ? null : (System.Drawing.Bitmap)System.Drawing.Image.FromStream(imageStream.Stream);

            // The entry is flagged as a legacy template, filed in the steps category, and given
            // int.MaxValue as its number of supported images.
            var template = new TemplateGalleryItemVm
            {
                IsLegacyTemplate = true,
                Title = Resources.CustomLayoutTemplateName,
                NumberOfSupportedImages = int.MaxValue,
                Thumbnail = thumbnailImage,
                Category = Resources.CombineImageTemplateDialogCategorySteps
            };

            return template;
        }
    }
}
