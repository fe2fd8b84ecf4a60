// Stand-in for Windows Search (the system index the library queries over OLE DB, provider Search.CollatorDSO):
// a plain in-process index of the keywords (System.Keywords) of files, answering the library's tag query locally.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace WindowsSearch
{
    /// <summary>The index: the keywords of each file, by full path.</summary>
    public sealed class SearchIndex
    {
        private readonly Dictionary<string, List<string>> _keywords = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The machine's one index.</summary>
        public static SearchIndex Default { get; } = new SearchIndex();

        /// <summary>False when the index cannot be reached (Windows Search off).</summary>
        public bool IsRunning { get; set; } = true;

        public void SetKeywords(string filePath, IEnumerable<string> keywords)
        {
            lock (_keywords)
            {
                _keywords[Path.GetFullPath(filePath)] = keywords?.ToList() ?? new List<string>();
            }
        }

        public IReadOnlyList<string> GetKeywords(string filePath)
        {
            lock (_keywords)
            {
                return _keywords.TryGetValue(Path.GetFullPath(filePath), out var keywords) ? keywords.ToList() : new List<string>();
            }
        }

        public void Remove(string filePath)
        {
            lock (_keywords)
            {
                _keywords.Remove(Path.GetFullPath(filePath));
            }
        }

        /// <summary>Opens a connection to the index (the OLE DB connection of Windows).</summary>
        public SearchConnection Open()
        {
            if (!IsRunning)
            {
                throw new InvalidOperationException("Windows Search is not running.");
            }

            return new SearchConnection(this);
        }

        internal List<KeyValuePair<string, List<string>>> Snapshot(string scope)
        {
            lock (_keywords)
            {
                return _keywords.Where(k => scope == null || k.Key.StartsWith(scope.TrimEnd('\\', '/'), StringComparison.OrdinalIgnoreCase))
                                .Select(k => new KeyValuePair<string, List<string>>(k.Key, k.Value.ToList()))
                                .ToList();
            }
        }
    }

    /// <summary>A connection to the index: runs Windows Search SQL.</summary>
    public sealed class SearchConnection : IDisposable
    {
        private readonly SearchIndex _index;

        internal SearchConnection(SearchIndex index)
        {
            _index = index;
        }

        public SearchCommand Query(string sql)
        {
            return new SearchCommand(_index, sql);
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// One query. Understood: <c>SCOPE='file:…'</c> (files under a folder) and <c>GROUP ON System.Keywords</c>
    /// (one row per keyword, columns SYSTEM.KEYWORDS and Chapter); otherwise one row per file
    /// (SYSTEM.ITEMPATHDISPLAY, SYSTEM.KEYWORDS joined with ';').
    /// </summary>
    public sealed class SearchCommand
    {
        private static readonly Regex ScopePattern = new Regex(@"SCOPE\s*=\s*'file:(?<path>(?:[^']|'')*)'", RegexOptions.IgnoreCase);
        private readonly SearchIndex _index;

        internal SearchCommand(SearchIndex index, string sql)
        {
            _index = index;
            Sql = sql ?? string.Empty;
        }

        public string Sql { get; }

        public DbDataReader ExecuteReader(CommandBehavior behavior = CommandBehavior.Default)
        {
            // Only SCOPE and GROUP ON are read here; Windows Search also applies the WHERE clause
            // and the chosen columns.
            var scope = ScopePattern.Match(Sql);
            var files = _index.Snapshot(scope.Success ? scope.Groups["path"].Value.Replace("''", "'") : null);
            var table = new DataTable("SystemIndex");
            if (Sql.IndexOf("GROUP ON System.Keywords", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                table.Columns.Add("SYSTEM.KEYWORDS", typeof(string));
                table.Columns.Add("Chapter", typeof(object));
                foreach (var keyword in files.SelectMany(f => f.Value).Distinct(StringComparer.OrdinalIgnoreCase))
                {
                    // Chapter is always DBNull here; Windows Search puts the grouped rows of each
                    // keyword there.
                    table.Rows.Add(keyword, DBNull.Value);
                }
            }
            else
            {
                table.Columns.Add("SYSTEM.ITEMPATHDISPLAY", typeof(string));
                table.Columns.Add("SYSTEM.KEYWORDS", typeof(string));
                foreach (var file in files)
                {
                    table.Rows.Add(file.Key, file.Value.Count == 0 ? (object)DBNull.Value : string.Join(";", file.Value));
                }
            }

            return table.CreateDataReader();
        }
    }
}
