/*
 * Picks four sample quick styles out of the default theme's quick styles, with one set for colors
 * and one for fonts. A static dictionary maps each sample set to a selector that holds four
 * ordered predicates. GetSampleQuickStyles loads the default theme through the theme manager and
 * hands its quick styles to the matching selector. Each selector fills and keeps its own four-slot
 * result, built from the first style that satisfies each predicate, and every later call for that
 * set shares those slots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ToolsManager;

namespace EditorDotNet.ToolThemes
{
    public class GeneratorStylesLoader
    {
        // used to select the default selected style in the style collection for display

        // note: everything is loaded into a collection and foreach is used because quicktools come in a jumbled order
        //       and also there is no guarantee that every tool mode is present in quickTools collection since users
        //       can delete them at will, styles aren't created for non-existent tools
        private static readonly Dictionary<ToolThemeDataVm.SampleSet, StyleSelector> SampleSetSelector =
            new Dictionary<ToolThemeDataVm.SampleSet, StyleSelector>
            {
                {
                    ToolThemeDataVm.SampleSet.Color, new StyleSelector(new List<Func<PaintPropertiesVm, bool>>
                    {
                        // 0- arrow
                        obj => obj != null && obj.ToolMode == ToolMode.Arrow,
                        // 1- rectangle
                        obj => obj != null && obj.ToolMode == ToolMode.Shape && obj.ToolShape == ShapeShape.Rectangle,
                        // 2- ellipse
                        obj => obj != null && obj.ToolMode == ToolMode.Shape && obj.ToolShape == ShapeShape.Ellipse,
                        // 3- freehand
                        obj => obj != null && obj.ToolMode == ToolMode.Pen
                    })
                },
                {
                    ToolThemeDataVm.SampleSet.Font, new StyleSelector(new List<Func<PaintPropertiesVm, bool>>
                    {
                        // 0- Default font tool
                        obj => obj != null && obj.ToolMode == ToolMode.Text && obj.FontSize == 48,
                        // 1- Default callout with tail
                        obj => obj != null && obj.ToolMode == ToolMode.Callouts &&
                               obj.CalloutShape == CalloutShape.CTRoundedRectWithArrow,
                        // 2- Default arrow and tail
                        obj => obj != null && obj.ToolMode == ToolMode.Callouts &&
                               obj.CalloutShape            == CalloutShape.CTArrow6,
                        // 3- Default dialogue and tail
                        obj => obj != null && obj.ToolMode == ToolMode.Callouts && obj.CalloutShape == CalloutShape.CTBalloon6
                    })
                }
            };

        /// <summary>
        /// Returns null when the manager, its default theme or that theme's quick styles are null.
        /// Only Color and Font have selectors, so any other set value makes the dictionary indexer
        /// throw KeyNotFoundException.
        /// </summary>
        public static List<PaintPropertiesVm>? GetSampleQuickStyles(IToolThemeManager themeManager,
                                                                    ToolThemeDataVm.SampleSet set)
        {
            var theme = themeManager?.LoadDefaultTheme()
                                    ?.QuickStyles;
            return theme == null ? null : SampleSetSelector[set]?.GetStyles(theme);
        }

        /// <summary>
        /// Returns the default theme's whole quick style list, unfiltered, or null if the manager
        /// or the theme is null.
        /// </summary>
        public static List<PaintPropertiesVm>? GetBaseQuickStyles(IToolThemeManager themeManager)
        {
            return themeManager?.LoadDefaultTheme()
                               ?.QuickStyles;
        }

        private class StyleSelector
        {
            /// <summary>
            /// The predicate at index i fills slot i of _defaultProperties, so this list must not
            /// hold more than four entries.
            /// </summary>
            private readonly List<Func<PaintPropertiesVm, bool>>? _desiredStyles;

            /// <summary>
            /// Four result slots that stay null until a match is found; once a slot is filled it is
            /// never overwritten or cleared.
            /// </summary>
            private readonly List<PaintPropertiesVm?> _defaultProperties = new List<PaintPropertiesVm?>
                                                                           {
                                                                               null,
                                                                               null,
                                                                               null,
                                                                               null
                                                                           };

            public StyleSelector(List<Func<PaintPropertiesVm, bool>>? desiredStyles)
            {
                _desiredStyles = desiredStyles;
            }

            public List<PaintPropertiesVm> GetStyles(List<PaintPropertiesVm> fullQuickStyleCollection)
            {
                // The scan is skipped once all four slots are filled, so later calls return the
                // stored objects even when a different collection is passed.
                bool containsNull = _defaultProperties.Contains(null);
                if (containsNull)
                {
                    // The outer loop walks styles in collection order, so the earliest matching
                    // style wins each slot; for example, with two pen styles the first one fills
                    // slot 3.
                    foreach (var quickStyle in fullQuickStyleCollection)
                    {
                        for (int i = 0; i < _desiredStyles?.Count; i++)
                        {
                            if (_defaultProperties[i] == null)
                            {
                                // A null predicate counts as no match.
                                bool isMatch = _desiredStyles[i]?.Invoke(quickStyle) ?? false;
                                if (isMatch)
                                {
                                    // Stores a new PaintPropertiesVm constructed from the matching
                                    // style, which also marks the slot as filled so later matches
                                    // are ignored.
                                    _defaultProperties[i] = new PaintPropertiesVm(quickStyle);
                                }
                            }
                        }
                    }
                }

                // Slots with no matching style stay null despite the non-null return type, and the
                // list returned is this selector's own instance.
                return _defaultProperties!;
            }
        }
    }
}
