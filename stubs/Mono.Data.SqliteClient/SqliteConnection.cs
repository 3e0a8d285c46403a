// Replacement for Mono's SQLite client, which no package registry serves: it takes Mono's
// "URI=file:<path>" connection string and hands on to Microsoft.Data.Sqlite, which does the work.
namespace Mono.Data.SqliteClient
{
    public class SqliteConnection : Microsoft.Data.Sqlite.SqliteConnection
    {
        public SqliteConnection(string connectionString) : base("Data Source=" + ToPath(connectionString)) { }

        static string ToPath(string connectionString)
        {
            string path = connectionString.Split(',')[0].Trim();
            return path.StartsWith("URI=file:") ? path.Substring("URI=file:".Length) : path;
        }
    }
}
