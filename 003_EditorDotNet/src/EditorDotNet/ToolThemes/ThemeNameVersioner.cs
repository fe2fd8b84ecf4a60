/*
 * Produces a theme name that does not clash with existing themes. It strips any "(n)" suffix and
 * appends the next number after the highest one already in use. On each call it scans the
 * collection passed in at construction, so later additions are counted.
 */
using System;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;

namespace EditorDotNet.ToolThemes
{
    public class ThemeNameVersioner
    {
        private readonly ObservableCollection<ToolThemeDataVm> _toolThemeData;

        public ThemeNameVersioner(ObservableCollection<ToolThemeDataVm> toolThemeData)
        {
            _toolThemeData = toolThemeData;
        }

        public string Version(string originalName)
        {
            string baseName = GetBaseName(originalName);
            int    nextVersionNumber   = GetNextVersionNumber(baseName);
            // Example: with themes "Blue" and "Blue (2)", Version("Blue (5)") gives the base
            // "Blue" and the candidates 1 and 3, and returns "Blue (3)". When no name contains the
            // base, it returns the base alone.
            return nextVersionNumber > 0
                       ? $"{baseName} ({nextVersionNumber.ToString()})"
                       : baseName;
        }

        private string GetBaseName(string themeName)
        {
            string result = themeName.Trim();
            var    match  = Regex.Match(themeName, @"\(\d+\)");
            if (match.Success)
            {
                result = themeName.Remove(match.Index, match.Length);
                result = result.Trim();
            }

            return result;
        }

        private int GetNextVersionNumber(string baseName)
        {
            int potential = -1;
            foreach (ToolThemeDataVm dataVm in _toolThemeData)
            {
                var name = dataVm.Name;
                // This is a substring match, so "Dark Blue (4)" also counts toward "Blue".
                if (!name.Contains(baseName))
                {
                    continue;
                }

                var match = Regex.Match(name, @"\(\d+\)");
                if (match.Success)
                {
                    var numMatch = Regex.Match(match.Value, "\\d+");
                    if (numMatch.Success && int.TryParse(numMatch.Value, out int num))
                    {
                        num       =  num + 1;
                        potential = num > potential ? num : potential;
                    }
                }
                else if (name.Equals(baseName))
                {
                    potential = Math.Max(potential, 1);
                }
            }

            return potential;
        }
    }
}
