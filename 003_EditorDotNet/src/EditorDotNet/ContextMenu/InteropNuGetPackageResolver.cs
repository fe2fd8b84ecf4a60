/*
 * The constructor touches one type from each of two libraries. The second assignment replaces the
 * first, so Reference ends up holding ActionCommand.
 */
using Microsoft.Xaml.Behaviors.Core;
using WPFCommonControls.Themes;

namespace EditorDotNet
{
    public class InteropNuGetPackageResolver
    {
        public System.Type Reference { get; set; }

        public InteropNuGetPackageResolver()
        {
            Reference = typeof(ThemeDictionary);
            Reference = typeof(ActionCommand);
        }
    }
}
