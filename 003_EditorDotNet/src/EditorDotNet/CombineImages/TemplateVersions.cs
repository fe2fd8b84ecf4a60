/*
 * Shared template version constants: compatible from 0.0 through 7.0, first incompatible at 7.1,
 * layouts introduced at 2.0, layout sections supported up to 7.0.
 */
using System;

namespace EditorDotNet.CombineImages
{
    public static class TemplateVersions
    {
        public static readonly Version LeastCompatible = new Version(0, 0);

        public static readonly Version HighestCompatible = new Version(7, 0);
        public static readonly Version FirstIncompatible = new Version(7, 1);

        public static readonly Version LayoutsIntroduced = new Version(2, 0);

        public static readonly Version MaxSupportedLayoutSectionVersion = new Version(7, 0);
    }
}
