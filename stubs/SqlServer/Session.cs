// Stand-in for Microsoft SQL Server for this suite: runs T-SQL batches (control flow here, statements in PostgreSQL).
using System.Collections.Concurrent;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;

namespace SqlServerStandIn;

public enum Kind { Int, Bit, Float, Real, DateTime, Decimal, Guid, NVarChar, VarBinary }

public sealed class ColInfo
{
    public string Name = "";
    public Kind Kind;
    public int Size = 4;     // Int: bytes; NVarChar: characters, -1 for max
    public byte Prec = 38, Scale;

    public static ColInfo ForValue(string name, object v) => v switch
    {
        int or short or byte => new ColInfo { Name = name, Kind = Kind.Int },
        long => new ColInfo { Name = name, Kind = Kind.Int, Size = 8 },
        bool => new ColInfo { Name = name, Kind = Kind.Bit },
        double or float => new ColInfo { Name = name, Kind = Kind.Float },
        decimal d => new ColInfo { Name = name, Kind = Kind.Decimal, Scale = d.Scale },
        DateTime => new ColInfo { Name = name, Kind = Kind.DateTime },
        Guid => new ColInfo { Name = name, Kind = Kind.Guid },
        byte[] => new ColInfo { Name = name, Kind = Kind.VarBinary },
        _ => new ColInfo { Name = name, Kind = Kind.NVarChar, Size = 4000 }
    };
}

public sealed class Var
{
    public string Pg;       // PostgreSQL type, null when unknown
    public object Value;
    public bool Output;
}

public interface IOut
{
    void Result(List<ColInfo> cols, List<object[]> rows);
    void Done(ushort curCmd, long? count);
    void Error(int number, string message, byte cls);
    void Tran(byte type, long id);
    void Database(string newDb, string oldDb);
}

enum Flow { Normal, Break, Continue, Return }

sealed class DbCatalog
{
    public Dictionary<string, string> Spell = new();     // "table.column" and "column" -> declared spelling
    public Dictionary<string, string> Ident = new();     // table -> identity column
    public ConcurrentDictionary<uint, Dictionary<short, (string rel, string att, string typ)>> Attrs = new();
    public volatile bool Loaded;
}

public sealed partial class Session : IDisposable
{
    public static string PgConn = "Host=127.0.0.1;Port=5432;Username=postgres";
    static readonly ConcurrentDictionary<string, DbCatalog> Catalogs = new();
    static readonly object InitLock = new();
    static readonly HashSet<string> Inited = new();

    NpgsqlConnection pg;
    DbCatalog cat;
    public string Db;
    public IOut Out;
    Dictionary<string, Var> vars = new(StringComparer.OrdinalIgnoreCase);
    int tranCount;
    public long TranId;
    long rowCount;

    public Session(IOut output)
    {
        Out = output;
    }

    public void Dispose()
    {
        pg?.Dispose();
    }

    NpgsqlConnectionStringBuilder Conn(string db) => new(PgConn) { Database = db, SearchPath = "public,tsql", CommandTimeout = 300 };

    public void Open(string db)
    {
        db = Translator.LowerAscii(string.IsNullOrEmpty(db) ? "master" : db);
        var c = new NpgsqlConnection(Conn(db).ToString());
        try
        {
            c.Open();
        }
        catch (PostgresException e) when (e.SqlState == "3D000")
        {
            // A database that does not exist is created on first open here, so opening or
            // switching to an unknown name succeeds. SQL Server instead fails with an error that
            // the database does not exist.
            using (var admin = new NpgsqlConnection(Conn("postgres").ToString()))
            {
                admin.Open();
                string create = $"CREATE DATABASE {Translator.Q(db)} TEMPLATE template0 ENCODING 'UTF8'";
                try
                {
                    Exec(admin, create + " LC_COLLATE 'C.UTF-8' LC_CTYPE 'C.UTF-8'");
                }
                catch (PostgresException x) when (x.SqlState != "42P04")
                {
                    try
                    {
                        Exec(admin, create);
                    }
                    catch (PostgresException y) when (y.SqlState == "42P04")
                    {
                    }
                }
                catch (PostgresException)
                {
                }
            }
            c.Open();
        }
        lock (InitLock)
        {
            if (Inited.Add(db))
            {
                using var cmd = new NpgsqlCommand("SELECT d.description FROM pg_description d JOIN pg_namespace n ON d.objoid = n.oid WHERE n.nspname = 'tsql'", c);
                if (cmd.ExecuteScalar() as string != Prelude.Version)
                {
                    Exec(c, Prelude.Sql + $"COMMENT ON SCHEMA tsql IS '{Prelude.Version}';");
                }
            }
        }
        pg?.Dispose();
        pg = c;
        Db = db;
        cat = Catalogs.GetOrAdd(db, _ => new DbCatalog());
        tranCount = 0;
    }

    static void Exec(NpgsqlConnection c, string sql)
    {
        using var cmd = new NpgsqlCommand(sql, c);
        cmd.ExecuteNonQuery();
    }

    public void Reset()
    {
        if (tranCount > 0)
        {
            Rollback();
        }
    }

    // ---- transactions ----

    public void Begin()
    {
        if (tranCount++ == 0)
        {
            Exec(pg, "BEGIN");
            Out.Tran(8, ++TranId);
        }
    }

    public void Commit()
    {
        // A COMMIT with no open transaction silently does nothing here, whereas SQL Server raises
        // error 3902 because the COMMIT has no corresponding BEGIN TRANSACTION.
        if (tranCount > 0 && --tranCount == 0)
        {
            Exec(pg, "COMMIT");
            Out.Tran(9, TranId);
        }
    }

    public void Rollback()
    {
        // A ROLLBACK with no open transaction silently does nothing here, whereas SQL Server
        // raises error 3903 because the ROLLBACK has no corresponding BEGIN TRANSACTION.
        if (tranCount > 0)
        {
            tranCount = 0;
            Exec(pg, "ROLLBACK");
            Out.Tran(10, TranId);
        }
    }

    // ---- batches ----

    public void RunBatch(string sql, Dictionary<string, Var> parms = null)
    {
        Safe(() => RunNested(sql, parms));
    }

    public Dictionary<string, Var> RunProc(string name, List<(string name, object value)> args)
    {
        Dictionary<string, Var> scope = null;
        Safe(() => scope = CallProc(name, args));
        return scope;
    }

    void Safe(Action a)
    {
        try
        {
            a();
        }
        catch (SqlError e)
        {
            Out.Error(e.Number, e.Message, e.Class);
        }
        catch (PostgresException e)
        {
            var m = Map(e);
            Out.Error(m.Number, m.Message, m.Class);
        }
        catch (Exception e) when (e is NpgsqlException or InvalidOperationException or FormatException or InvalidCastException
            or OverflowException or ArgumentException or IOException or IndexOutOfRangeException or NullReferenceException)
        {
            Out.Error(50000, e.Message, 16);
        }
    }

    static SqlError Map(PostgresException e)
    {
        int n = e.SqlState switch
        {
            "42P01" => 208, "42703" => 207, "23505" => 2627, "23502" => 515, "22P02" => 245, "22001" => 8152, "42601" => 102,
            "22012" => 8134, "23503" => 547, "42P07" => 2714, "42883" => 195, "42702" => 209, "22008" => 242, _ => 50000
        };
        return new SqlError(n, e.MessageText);
    }

    Flow Exec(Stmt s)
    {
        switch (s)
        {
            case BlockStmt b:
                foreach (var x in b.Body)
                {
                    var f = Exec(x);
                    if (f != Flow.Normal)
                    {
                        return f;
                    }
                }
                return Flow.Normal;
            case IfStmt i:
                return Cond(i.Cond) ? Exec(i.Then) : i.Else != null ? Exec(i.Else) : Flow.Normal;
            case WhileStmt w:
                while (Cond(w.Cond))
                {
                    var f = Exec(w.Body);
                    if (f == Flow.Break)
                    {
                        break;
                    }
                    if (f == Flow.Return)
                    {
                        return f;
                    }
                }
                return Flow.Normal;
            case TryStmt t:
                try
                {
                    return Exec(t.Try);
                }
                catch (Exception e) when (e is SqlError or PostgresException)
                {
                    return Exec(t.Catch);
                }
            case DeclareStmt d:
                foreach (var (name, type, init) in d.Vars)
                {
                    if (type.Count > 0 && type[0].Is("table"))
                    {
                        // Declaring a table variable raises error 50000 here, unlike SQL Server,
                        // which supports DECLARE @name TABLE (...).
                        throw new SqlError(50000, "Table variables are not supported by this stand-in.");
                    }
                    var v = new Var { Pg = new Translator(type, null).ParseType(0, type.Count).pg };
                    vars[name] = v;
                    if (init != null)
                    {
                        v.Value = Eval(init, v.Pg);
                    }
                }
                return Flow.Normal;
            case SetStmt st:
                if (st.Var != null)
                {
                    var v = Lookup(st.Var);
                    v.Value = Eval(st.Expr, v.Pg);
                }
                return Flow.Normal;
            case ReturnStmt:
                return Flow.Return;
            case JumpStmt j:
                return j.Break ? Flow.Break : Flow.Continue;
            case TranStmt tr:
                if (tr.Kind == "begin")
                {
                    Begin();
                }
                else if (tr.Kind == "commit")
                {
                    Commit();
                }
                else if (tr.Kind == "rollback")
                {
                    Rollback();
                }
                return Flow.Normal;
            case SqlStmt q:
                ExecSql(q.Toks);
                return Flow.Normal;
        }
        return Flow.Normal;
    }

    Var Lookup(string name)
    {
        if (vars.TryGetValue(name, out var v))
        {
            return v;
        }
        throw new SqlError(137, $"Must declare the scalar variable \"{name}\".", 15);
    }

    // Substitutes a variable reference with a PostgreSQL literal of its current value.
    string VarSql(string name)
    {
        switch (name.ToLowerInvariant())
        {
            case "@@identity":
                return "scope_identity()";
            case "@@rowcount":
                return rowCount.ToString(CultureInfo.InvariantCulture);
            case "@@trancount":
                return tranCount.ToString(CultureInfo.InvariantCulture);
        }
        var v = Lookup(name);
        return Literal(v.Value, v.Pg);
    }

    static bool IsText(string pg) => pg == null || pg.StartsWith("varchar") || pg.StartsWith("char") || pg == "text";

    public static string Literal(object v, string pg = null)
    {
        var ci = CultureInfo.InvariantCulture;
        string Neg(string s) => s.StartsWith('-') ? "(" + s + ")" : s;
        return v switch
        {
            null or DBNull => IsText(pg) ? "NULL" : $"CAST(NULL AS {pg})",
            string s => Translator.Lit(s),
            bool b => b ? "1" : "0",
            int or short or long or byte => Neg(Convert.ToString(v, ci)),
            decimal d => Neg(d.ToString(ci)),
            double or float => $"CAST('{Convert.ToDouble(v).ToString("R", ci)}' AS double precision)",
            DateTime d => $"CAST('{new DateTime((d.Ticks + 5) / 10 * 10).ToString("yyyy-MM-dd HH:mm:ss.ffffff", ci)}' AS timestamp)",
            Guid g => Translator.Lit(g.ToString()),
            byte[] bytes => "'\\x" + Convert.ToHexString(bytes) + "'::bytea",
            _ => Translator.Lit(Convert.ToString(v, ci))
        };
    }

    Translator Tr(List<Tok> toks) => new(toks, VarSql);

    bool Cond(List<Tok> cond)
    {
        var tr = Tr(cond);
        return Convert.ToInt32(Scalar($"SELECT CASE WHEN ({tr.Run()}) THEN 1 ELSE 0 END")) == 1;
    }

    object Eval(List<Tok> expr, string pg)
    {
        string e = Tr(expr).Run();
        return Scalar(pg == null ? $"SELECT {e}" : $"SELECT {Translator.CastTo(e, pg)}");
    }

    object Scalar(string sql)
    {
        using var cmd = new NpgsqlCommand(sql, pg);
        var r = Guarded(() => cmd.ExecuteScalar());
        return r is DBNull ? null : r;
    }

    T Guarded<T>(Func<T> f)
    {
        bool sp = tranCount > 0;
        if (sp)
        {
            Exec(pg, "SAVEPOINT tsql_sp");
        }
        try
        {
            var r = f();
            if (sp)
            {
                Exec(pg, "RELEASE SAVEPOINT tsql_sp");
            }
            return r;
        }
        catch (PostgresException e)
        {
            if (sp)
            {
                Exec(pg, "ROLLBACK TO SAVEPOINT tsql_sp");
            }
            throw Map(e);
        }
    }

    static readonly Regex TimeOnlyText = new(@"invalid input syntax for type timestamp: ""(\s*\d{1,2}:\d{2}(:\d{2}(\.\d+)?)?\s*)""");

    void Run(string sql, ushort curCmd, Translator tr = null)
    {
        try
        {
            RunOnce(sql, curCmd, tr);
        }
        catch (SqlError e) when (TimeOnlyText.Match(e.Message) is { Success: true } m && sql.Contains("'" + m.Groups[1].Value + "'"))
        {
            // SQL Server reads a time-only string as that time on 1900-01-01; PostgreSQL rejects it as a timestamp.
            Run(sql.Replace("'" + m.Groups[1].Value + "'", "'1900-01-01 " + m.Groups[1].Value.Trim() + "'"), curCmd, tr);
        }
    }

    // Runs one PostgreSQL statement and reports its result set or row count.
    void RunOnce(string sql, ushort curCmd, Translator tr)
    {
        using var cmd = new NpgsqlCommand(sql, pg);
        var (cols, rows, affected) = Guarded<(IReadOnlyList<Npgsql.Schema.NpgsqlDbColumn>, List<object[]>, int)>(() =>
        {
            using var r = cmd.ExecuteReader();
            if (r.FieldCount == 0)
            {
                r.Close();
                return (null, null, r.RecordsAffected);
            }
            var schema = r.GetColumnSchema();
            var list = new List<object[]>();
            while (r.Read())
            {
                var row = new object[r.FieldCount];
                for (int i = 0; i < row.Length; i++)
                {
                    row[i] = r.IsDBNull(i) ? null : ReadValue(r, i);
                }
                list.Add(row);
            }
            return (schema, list, list.Count);
        });
        rowCount = Math.Max(0, affected);
        if (cols == null)
        {
            Out.Done(curCmd, curCmd is 0xC3 or 0xC4 or 0xC5 ? rowCount : null);
            return;
        }
        Out.Result(Describe(cols, rows, tr), rows);
        Out.Done(0xC1, rows.Count);
    }

    static object ReadValue(NpgsqlDataReader r, int i)
    {
        try
        {
            return r.GetValue(i) switch
            {
                DateOnly d => d.ToDateTime(TimeOnly.MinValue),
                TimeOnly t => t.ToString(),
                TimeSpan t => t.ToString(),
                DateTimeOffset o => o.LocalDateTime,
                Array a and not byte[] => string.Join(",", a.Cast<object>()),
                var v => v
            };
        }
        catch (Exception e) when (e is InvalidCastException or NotSupportedException or OverflowException)
        {
            return r.GetFieldValue<string>(i);
        }
    }

    List<ColInfo> Describe(IReadOnlyList<Npgsql.Schema.NpgsqlDbColumn> schema, List<object[]> rows, Translator tr)
    {
        var attrs = schema.Select(sc =>
        {
            (string rel, string att, string typ) ai = default;
            return (ok: sc.TableOID != 0 && sc.ColumnAttributeNumber is short an && Attr(sc.TableOID, an, out ai), ai);
        }).ToList();
        EnsureCatalog();
        var cols = new List<ColInfo>();
        for (int i = 0; i < schema.Count; i++)
        {
            var sc = schema[i];
            var (fromTable, ai) = attrs[i];
            var c = new ColInfo { Name = ColumnName(sc.ColumnName, fromTable ? ai.rel : null, tr) };
            switch (sc.DataTypeName)
            {
                case "integer":
                    c.Kind = Kind.Int;
                    break;
                case "smallint":
                    c.Kind = fromTable && ai.typ == "tsql_bit" ? Kind.Bit : Kind.Int;
                    c.Size = 2;
                    break;
                case "bigint":
                    c.Kind = Kind.Int;
                    c.Size = fromTable || rows.Any(r => r[i] is long l && (l > int.MaxValue || l < int.MinValue)) ? 8 : 4;
                    break;
                case "boolean":
                    c.Kind = Kind.Bit;
                    break;
                case "double precision":
                    c.Kind = Kind.Float;
                    break;
                case "real":
                    c.Kind = Kind.Real;
                    break;
                case "uuid":
                    c.Kind = Kind.Guid;
                    break;
                case "bytea":
                    c.Kind = Kind.VarBinary;
                    break;
                case "date":
                case var d when d.StartsWith("timestamp"):
                    c.Kind = Kind.DateTime;
                    break;
                case var d when d.StartsWith("numeric"):
                    c.Kind = Kind.Decimal;
                    c.Prec = (byte)Math.Min(38, sc.NumericPrecision ?? 38);
                    c.Scale = (byte)Math.Min(c.Prec, sc.NumericScale ?? rows.Select(r => r[i] is decimal m ? m.Scale : 0).DefaultIfEmpty(0).Max());
                    break;
                case var d when d.StartsWith("character"):
                    c.Kind = Kind.NVarChar;
                    c.Size = sc.ColumnSize is int n && n > 0 && n <= 4000 ? n : -1;
                    break;
                default:
                    c.Kind = Kind.NVarChar;
                    c.Size = -1;
                    break;
            }
            cols.Add(c);
        }
        return cols;
    }

    string ColumnName(string pgName, string rel, Translator tr)
    {
        if (pgName == "?column?")
        {
            return "";
        }
        bool named = tr != null && tr.ItemNames.ContainsKey(pgName);
        if (rel != null && !named && cat.Spell.TryGetValue(rel + "." + pgName, out var s))
        {
            return s;
        }
        if (tr != null && (tr.ItemNames.TryGetValue(pgName, out s) || tr.Idents.TryGetValue(pgName, out s)))
        {
            return s;
        }
        return cat.Spell.TryGetValue(pgName, out s) ? s : pgName;
    }

    bool Attr(uint oid, short num, out (string rel, string att, string typ) info)
    {
        if (!cat.Attrs.TryGetValue(oid, out var map))
        {
            map = new Dictionary<short, (string, string, string)>();
            using var cmd = new NpgsqlCommand($"SELECT a.attnum, c.relname, a.attname, t.typname FROM pg_attribute a JOIN pg_class c ON c.oid = a.attrelid JOIN pg_type t ON t.oid = a.atttypid WHERE a.attrelid = {oid} AND a.attnum > 0", pg);
            using (var r = cmd.ExecuteReader())
            {
                while (r.Read())
                {
                    map[r.GetInt16(0)] = (r.GetString(1), r.GetString(2), r.GetString(3));
                }
            }
            cat.Attrs[oid] = map;
            cat.Loaded = false;
        }
        return map.TryGetValue(num, out info);
    }

    void EnsureCatalog()
    {
        if (cat.Loaded)
        {
            return;
        }
        var spell = new Dictionary<string, string>();
        var ident = new Dictionary<string, string>();
        using (var cmd = new NpgsqlCommand("SELECT tbl, col, spelling, ident FROM tsql.cols", pg))
        using (var r = cmd.ExecuteReader())
        {
            while (r.Read())
            {
                spell[r.GetString(0) + "." + r.GetString(1)] = r.GetString(2);
                spell.TryAdd(r.GetString(1), r.GetString(2));
                if (r.GetBoolean(3))
                {
                    ident[r.GetString(0)] = r.GetString(1);
                }
            }
        }
        cat.Spell = spell;
        cat.Ident = ident;
        cat.Loaded = true;
    }

    void Invalidate()
    {
        cat.Loaded = false;
        cat.Attrs.Clear();
    }
}
