// Stand-in for SQL Server: System.Data.SqlClient's SqlConnection, SqlCommand and SqlDataReader with
// only the members MelleTra calls, compiled in place of System.Data's (CS0436) and run on SQLite
// through Mono.Data.Sqlite. Database=NAME is the file NAME.db in $MELLETRA_DATA, else in the
// program's folder; a missing file is made from the schema NAME.sql shipped beside the program.
// SQL goes through as given, but for T-SQL's TOP n and DATEPART(HOUR, x), rewritten for SQLite.
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlClient;

public class SqlConnection : IDisposable
{
    readonly string name, file;
    internal readonly SqliteConnection C;

    public SqlConnection(string connectionString)
    {
        name = Regex.Match(connectionString, @"Database=([^;]+)").Groups[1].Value;
        file = Path.Combine(Environment.GetEnvironmentVariable("MELLETRA_DATA") ?? AppContext.BaseDirectory, name + ".db");
        C = new SqliteConnection("Data Source=" + file);
    }

    public void Open()
    {
        bool make = !File.Exists(file);
        C.Open();
        if (!make) return;
        try
        {
            using var schema = new SqliteCommand(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, name + ".sql")), C);
            schema.ExecuteNonQuery();
        }
        catch
        {
            C.Dispose();
            File.Delete(file);
            throw;
        }
    }

    public void Dispose() => C.Dispose();
}

public class SqlCommand : IDisposable
{
    readonly SqliteCommand c;

    public SqlCommand(string sql, SqlConnection connection)
    {
        var top = Regex.Match(sql, @"\bTOP\s+(\d+)\s", RegexOptions.IgnoreCase);
        if (top.Success) sql = sql.Remove(top.Index, top.Length) + "\nLIMIT " + top.Groups[1].Value;
        sql = Regex.Replace(sql, @"DATEPART\s*\(\s*HOUR\s*,\s*([^)]+?)\s*\)", "CAST(strftime('%H', $1) AS INTEGER)", RegexOptions.IgnoreCase);
        c = new SqliteCommand(sql, connection.C);
    }

    public SqliteParameterCollection Parameters => c.Parameters;
    public SqlDataReader ExecuteReader() => new(c.ExecuteReader());
    public object ExecuteScalar() => c.ExecuteScalar();
    public void Dispose() => c.Dispose();
}

public class SqlDataReader : IDisposable
{
    readonly SqliteDataReader r;
    internal SqlDataReader(SqliteDataReader reader) => r = reader;
    public bool Read() => r.Read();
    public object this[string name] => r[name];
    public void Dispose() => r.Dispose();
}
