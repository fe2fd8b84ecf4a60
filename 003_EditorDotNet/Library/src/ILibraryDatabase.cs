/*
 * Turns Windows Search SQL text into readers over a SearchIndex. Query only stores the index and
 * the SQL in a Command, and nothing touches the index until ExecuteReader opens a connection. The
 * CloseConnection flag ties that connection to the returned reader.
 */
using System.Data;
using System.Data.Common;
using WindowsSearch;

namespace Library
{
    /// <summary>The index the library queries with Windows Search SQL.</summary>
    public interface ILibraryDatabase
    {
        ILibraryQuery Query(string sql);
    }

    public interface ILibraryQuery
    {
        DbDataReader ExecuteReader();
    }

    /// <summary>The library's database over the Windows Search index.</summary>
    public sealed class WindowsSearchDatabase : ILibraryDatabase
    {
        private readonly SearchIndex _index;

        public WindowsSearchDatabase(SearchIndex index)
        {
            _index = index;
        }

        public ILibraryQuery Query(string sql)
        {
            return new Command(_index, sql);
        }

        private sealed class Command : ILibraryQuery
        {
            private readonly SearchIndex _index;
            private readonly string _sql;

            public Command(SearchIndex index, string sql)
            {
                _index = index;
                _sql = sql;
            }

            public DbDataReader ExecuteReader()
            {
                var connection = _index.Open();
                // The caller owns the returned reader and must dispose it. With CloseConnection,
                // disposing it also closes the connection opened above, which nothing else here
                // holds.
                return connection.Query(_sql).ExecuteReader(CommandBehavior.CloseConnection);
            }
        }
    }
}
