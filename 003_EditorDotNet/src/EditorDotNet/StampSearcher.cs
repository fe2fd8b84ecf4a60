/*
 * Searches stamp packages for the stamps that match every word of a query. SearchAsync runs the
 * static Search on a thread-pool task so the caller is not blocked. Search walks packages and
 * their stamps in listed order, skipping packages without stamps or a directory and stamps without
 * a file name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using EditorDotNet.Stamps;

namespace EditorDotNet
{
    /// <summary>
    /// Finds the stamps whose keywords (in the UI language, from packageinfo.json) or file names contain every word searched for.
    /// Returns their full paths, in package order.
    /// </summary>
    public sealed class StampSearcher : IStampSearcher
    {
        public Task<List<string>> SearchAsync(string searchString, List<StampPackageInfo> stampPackageInfos)
        {
            return Task.Run(() => Search(searchString, stampPackageInfos));
        }

        internal static List<string> Search(string searchString, List<StampPackageInfo> stampPackageInfos)
        {
            // Spaces, commas and semicolons separate words, so a null query or one made only of
            // separators gives no words and an empty list.
            var words = (searchString ?? string.Empty).Split(new[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
            var result = new List<string>();
            if (words.Length == 0 || stampPackageInfos == null)
            {
                return result;
            }

            foreach (var package in stampPackageInfos.Where(p => p?.Stamps != null && p.Directory != null))
            {
                foreach (var stamp in package.Stamps.Where(s => !string.IsNullOrEmpty(s?.Filename)))
                {
                    // The keyword translation and the file name are joined with a space, so one
                    // word can match either part.
                    var text = (stamp.Keywords?.Translation ?? string.Empty) + " " + Path.GetFileNameWithoutExtension(stamp.Filename);
                    // A word matches as a case-insensitive substring, so the query "arr red"
                    // matches a stamp file named "Arrow_Red.png" even without keywords.
                    if (words.All(word => text.IndexOf(word, StringComparison.CurrentCultureIgnoreCase) >= 0))
                    {
                        result.Add(Path.Combine(package.Directory, stamp.Filename));
                    }
                }
            }

            return result;
        }
    }
}
