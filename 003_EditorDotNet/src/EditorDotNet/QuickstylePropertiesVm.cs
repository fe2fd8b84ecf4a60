/*
 * Paint properties that can add themselves to a gallery, either as a tool quickstyle through the
 * resolved quickstyle provider or as a stamp in a stamp gallery looked up by folder. Joining a
 * stamp gallery also stores the category translation of that gallery's first stamp package. The
 * tooltip then shows the stamp file name and that category, and falls back to the base tooltip
 * when no category was stored.
 */
using System.IO;
using ToolsManager;

namespace EditorDotNet
{
    public class QuickstylePropertiesVm : PaintPropertiesVm, IQuickstylesPaintProperties, IPaintPropertiesInterop
    {
        private string _stampCategory;

        /// <summary>
        /// ToolMode is set first because the provider picks the target gallery from ToolMode and
        /// skips the add when a consistent style is already there.
        /// </summary>
        public void AddToQuickstyles(ToolMode toolMode)
        {
            ToolMode = toolMode;
            TechSmith.DependencyInjection.Dependency.DependencyContainer.Resolve<IQuickstyleProvider>().CreateNewQuickstyle(this);
        }

        public override string ToolTip
        {
            get
            {
                if (string.IsNullOrEmpty(_stampCategory))
                {
                    return base.ToolTip;
                }

                return string.Format(SnagitCommonDotNetRes.Resources.ToolTipFile, Path.GetFileName(StampFile))
                       + "\n"
                       + string.Format(SnagitCommonDotNetRes.Resources.ToolTipCategory, _stampCategory);
            }
        }

        public void AddToStampGroup(string group)
        {
            // Trailing separators are trimmed to match how StampListVm stores its directory, so
            // "C:\Stamps\Arrows\" becomes "C:\Stamps\Arrows" before the lookup and before it is
            // kept as StampFolder.
            group = group.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            StampListVm core = TechSmith.DependencyInjection.Dependency.DependencyContainer.Resolve<IStampGallery>().GetStampGallery(group);
            StampFolder = group;

            if ((core != null) && core.StampPackages?.Count > 0 && !string.IsNullOrEmpty(core.StampPackages[0]?.Category?.Translation))
            {
                _stampCategory = core.StampPackages[0]?.Category?.Translation;
            }

            core?.Quickstyles.Add(this);
        }

        public void AddToFilteredStampGroup(string group)
        {
            // The style goes into the search-result copy of the named gallery, while its folder
            // and category come from the gallery of the stamp file's own directory.
            StampListVm filteredCore = TechSmith.DependencyInjection.Dependency.DependencyContainer.Resolve<IStampGallery>().GetStampGallery(group)?.Filtered;

            string stampFileDir = Path.GetDirectoryName(StampFile);
            StampFolder = stampFileDir;


            StampListVm core = TechSmith.DependencyInjection.Dependency.DependencyContainer.Resolve<IStampGallery>().GetStampGallery(stampFileDir);

            if ((core != null) && core.StampPackages?.Count > 0 && !string.IsNullOrEmpty(core.StampPackages[0]?.Category?.Translation))
            {
                _stampCategory = core.StampPackages[0]?.Category?.Translation;
            }

            filteredCore?.Quickstyles.Add(this);
        }

        public void ObjectSelectionChanged(int count)
        {
        }
    }
}
