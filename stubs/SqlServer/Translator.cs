// Stand-in for Microsoft SQL Server for this suite: rewrites T-SQL token ranges into PostgreSQL text by general rules.
using System.Text;

namespace SqlServerStandIn;

public sealed class Translator
{
    readonly List<Tok> t;
    readonly Func<string, string> varSub;
    public readonly Dictionary<string, string> ItemNames = new();   // select-list names: lowercase -> spelling
    public readonly Dictionary<string, string> Idents = new();      // every identifier: lowercase -> first spelling
    public readonly List<int> Blanks = new();                       // select items that are just '' (SQL Server reads them as 0 in numeric columns)
    public readonly HashSet<int> Zero = new();                      // blanks to emit as 0

    static readonly HashSet<string> PgOnlyReserved = new(StringComparer.OrdinalIgnoreCase)
    {
        "limit", "offset", "analyse", "analyze", "array", "asymmetric", "both", "do", "leading", "trailing", "placing",
        "returning", "symmetric", "only", "window", "verbose", "lateral", "ilike", "similar", "freeze", "notnull",
        "overlaps", "variadic", "localtime", "localtimestamp", "current_role"
    };

    static readonly HashSet<string> ListEnd = new(StringComparer.OrdinalIgnoreCase)
    {
        "from", "into", "where", "group", "having", "order", "union", "except", "intersect", "option", "for"
    };

    static readonly HashSet<string> NotAlias = new(StringComparer.OrdinalIgnoreCase)
    {
        "end", "null", "and", "or", "not", "is", "else", "then", "when", "case", "as", "distinct", "like", "in", "between"
    };

    static readonly Dictionary<string, string> Units = new(StringComparer.OrdinalIgnoreCase)
    {
        ["year"] = "year", ["yy"] = "year", ["yyyy"] = "year", ["quarter"] = "quarter", ["qq"] = "quarter", ["q"] = "quarter",
        ["month"] = "month", ["mm"] = "month", ["m"] = "month", ["dayofyear"] = "dayofyear", ["dy"] = "dayofyear", ["y"] = "dayofyear",
        ["day"] = "day", ["dd"] = "day", ["d"] = "day", ["week"] = "week", ["wk"] = "week", ["ww"] = "week",
        ["weekday"] = "weekday", ["dw"] = "weekday", ["w"] = "weekday", ["hour"] = "hour", ["hh"] = "hour",
        ["minute"] = "minute", ["mi"] = "minute", ["n"] = "minute", ["second"] = "second", ["ss"] = "second", ["s"] = "second",
        ["millisecond"] = "millisecond", ["ms"] = "millisecond"
    };

    public Translator(List<Tok> toks, Func<string, string> varSub)
    {
        t = toks;
        this.varSub = varSub;
    }

    public static string LowerAscii(string s)
    {
        var c = s.ToCharArray();
        for (int i = 0; i < c.Length; i++)
        {
            if (c[i] >= 'A' && c[i] <= 'Z')
            {
                c[i] = (char)(c[i] + 32);
            }
        }
        return new string(c);
    }

    public static string Q(string name) => "\"" + LowerAscii(name).Replace("\"", "\"\"") + "\"";
    public static string Lit(string s) => "'" + s.Replace("'", "''") + "'";

    public string Run() => Tr(0, t.Count);

    public int Match(int i)
    {
        int depth = 0;
        for (int j = i; j < t.Count; j++)
        {
            if (t[j].IsOp("("))
            {
                depth++;
            }
            else if (t[j].IsOp(")") && --depth == 0)
            {
                return j;
            }
        }
        throw new SqlError(102, "Incorrect syntax near '('.");
    }

    public List<(int s, int e)> Split(int a, int b, string sep = ",")
    {
        var list = new List<(int, int)>();
        int start = a;
        for (int i = a; i < b; i++)
        {
            if (t[i].IsOp("("))
            {
                i = Match(i);
            }
            else if (t[i].IsOp(sep))
            {
                list.Add((start, i));
                start = i + 1;
            }
        }
        if (b > start)
        {
            list.Add((start, b));
        }
        return list;
    }

    static void Emit(StringBuilder sb, string s)
    {
        if (sb.Length > 0 && sb[^1] != '.' && s != "." && sb[^1] != ' ')
        {
            sb.Append(' ');
        }
        sb.Append(s);
    }

    void Ident(Tok k)
    {
        Idents.TryAdd(LowerAscii(k.Text), k.Text);
    }

    public string Tr(int a, int b, bool stripOrder = false)
    {
        var sb = new StringBuilder();
        string limit = null;
        for (int i = a; i < b; i++)
        {
            var k = t[i];
            bool call = i + 1 < b && t[i + 1].IsOp("(");
            switch (k.Kind)
            {
                case TK.Op when k.Text == "(":
                    int j = Match(i);
                    Emit(sb, "(" + Tr(i + 1, j, stripOrder) + ")");
                    i = j;
                    break;
                case TK.Op:
                    Emit(sb, k.Text switch { "!<" => ">=", "!>" => "<=", _ => k.Text });
                    break;
                case TK.Str:
                    Emit(sb, Zero.Contains(i) ? "0" : Lit(k.Text));
                    break;
                case TK.Bin:
                    Emit(sb, "'\\x" + k.Text + "'::bytea");
                    break;
                case TK.Num:
                    Emit(sb, k.Text);
                    break;
                case TK.Var:
                    Emit(sb, varSub(k.Text));
                    break;
                case TK.Quoted when i + 1 < b && t[i + 1].IsOp(".") && (k.Text.Equals("dbo", StringComparison.OrdinalIgnoreCase) || (i + 2 < b && t[i + 2].IsOp("."))):
                    i += t[i + 2].IsOp(".") ? 2 : 1;
                    break;
                case TK.Quoted:
                    Ident(k);
                    Emit(sb, Q(k.Text));
                    break;
                default:
                    i = Word(sb, i, b, call, stripOrder, ref limit);
                    break;
            }
        }
        if (limit != null)
        {
            Emit(sb, "LIMIT " + limit);
        }
        return sb.ToString();
    }

    bool Next(int i, int b, string w) => i + 1 < b && t[i + 1].Is(w);

    int Word(StringBuilder sb, int i, int b, bool call, bool stripOrder, ref string limit)
    {
        var k = t[i];
        string w = k.Lower;
        if (w == "with" && call)
        {
            return Match(i + 1);
        }
        if (call)
        {
            return Call(sb, i, w);
        }
        if (w == "dbo" && i + 1 < b && t[i + 1].IsOp("."))
        {
            return i + 1;
        }
        if (i + 2 < b && t[i + 1].IsOp(".") && t[i + 2].IsOp("."))
        {
            return i + 2;
        }
        switch (w)
        {
            case "select":
                return Select(sb, i, b, ref limit);
            case "like":
                // ILIKE matches case-insensitively whatever the collation, while SQL Server's LIKE
                // follows the column's collation, so case-sensitive collations give other results
                // here.
                Emit(sb, "ILIKE");
                return i;
            case "with" when Next(i, b, "check") || Next(i, b, "nocheck"):
                return i + 1;
            case "clustered" or "nonclustered" or "rowguidcol" or "sparse":
                return i;
            case "asc" or "desc" when stripOrder:
                return i;
            case "asc" or "desc":
                Emit(sb, w == "desc" ? "DESC NULLS LAST" : "ASC NULLS FIRST");
                return i;
            case "on" when i + 1 < b && t[i + 1].IsName && t[i + 1].Text.Equals("primary", StringComparison.OrdinalIgnoreCase):
                return i + 1;
            case "textimage_on" or "filestream_on" or "collate":
                return i + 1;
            case "not" when Next(i, b, "for") && i + 2 < b && t[i + 2].Is("replication"):
                return i + 2;
            case "identity":
                Emit(sb, "GENERATED BY DEFAULT AS IDENTITY");
                return i;
            case "insert" when !Next(i, b, "into"):
                Emit(sb, "INSERT INTO");
                return i;
            case "delete" when i + 2 < b && t[i + 1].IsName && !t[i + 1].Is("from") && !t[i + 2].Is("from"):
                Emit(sb, "DELETE FROM");
                return i;
        }
        Ident(k);
        Emit(sb, PgOnlyReserved.Contains(w) || w[0] == '#' ? Q(w) : k.Text);
        return i;
    }

    int Select(StringBuilder sb, int i, int b, ref string limit)
    {
        Emit(sb, "SELECT");
        int j = i + 1;
        if (j < b && (t[j].Is("distinct") || t[j].Is("all")))
        {
            Emit(sb, t[j++].Text.ToUpperInvariant());
        }
        if (j < b && t[j].Is("top"))
        {
            j++;
            if (t[j].IsOp("("))
            {
                int m = Match(j);
                limit = "(" + Tr(j + 1, m) + ")";
                j = m + 1;
            }
            else
            {
                limit = t[j].Kind == TK.Var ? varSub(t[j].Text) : t[j].Text;
                j++;
            }
            // PERCENT is skipped and n is still used as LIMIT n, so TOP 10 PERCENT returns 10 rows
            // here, unlike SQL Server, which returns 10 percent of the rows.
            if (j < b && t[j].Is("percent"))
            {
                j++;
            }
            // WITH TIES is dropped, so rows tying with the last returned row are left out here,
            // unlike SQL Server, which includes them.
            if (j + 1 < b && t[j].Is("with") && t[j + 1].Is("ties"))
            {
                j += 2;
            }
        }
        int end = ListEndAt(j, b);
        var items = Split(j, end);
        for (int n = 0; n < items.Count; n++)
        {
            Emit(sb, Item(items[n].s, items[n].e) + (n < items.Count - 1 ? "," : ""));
        }
        return end - 1;
    }

    public int ListEndAt(int j, int b)
    {
        for (int e = j; e < b; e++)
        {
            if (t[e].IsOp("("))
            {
                e = Match(e);
            }
            else if (t[e].IsOp(";") || (t[e].Kind == TK.Word && ListEnd.Contains(t[e].Text)))
            {
                return e;
            }
        }
        return b;
    }

    string Alias(Tok k)
    {
        ItemNames.TryAdd(LowerAscii(k.Text), k.Text);
        return "AS " + Q(k.Text);
    }

    string Item(int s, int e)
    {
        int n = e - s;
        var last = t[e - 1];
        if (t[s].Kind == TK.Str && t[s].Text.Length == 0 && (n <= 2 || (n == 3 && t[s + 1].Is("as"))) && !Blanks.Contains(s))
        {
            Blanks.Add(s);
        }
        if (n > 2 && t[s].IsName && t[s + 1].IsOp("="))
        {
            return Tr(s + 2, e) + " " + Alias(t[s]);
        }
        if (n > 2 && t[e - 2].Is("as") && (last.IsName || last.Kind == TK.Str))
        {
            return Tr(s, e - 2) + " " + Alias(last);
        }
        if (last.IsOp("*"))
        {
            return Tr(s, e);
        }
        bool colRef = (n == 1 && last.IsName && !last.Is("null")) || (n == 3 && t[s].IsName && t[s + 1].IsOp(".") && last.IsName);
        if (colRef)
        {
            ItemNames.TryAdd(LowerAscii(last.Text), last.Text);
            return Tr(s, e);
        }
        var prev = t[e - 2 < s ? s : e - 2];
        if (n >= 2 && last.IsName && !NotAlias.Contains(last.Text) && (prev.Kind != TK.Op || prev.Text == ")") && !prev.Is("as"))
        {
            return Tr(s, e - 1) + " " + Alias(last);
        }
        return Tr(s, e) + " AS \"?column?\"";
    }

    int Call(StringBuilder sb, int i, string w)
    {
        int open = i + 1, close = Match(open);
        var args = Split(open + 1, close);
        string a(int n) => n < args.Count ? Tr(args[n].s, args[n].e) : "NULL";
        string r;
        switch (w)
        {
            case "isnull":
                r = "coalesce(" + Tr(open + 1, close) + ")";
                break;
            case "convert" when args.Count >= 2:
                r = Cast(a(1), args[0].s, args[0].e, args.Count > 2 ? a(2) : null);
                break;
            case "cast":
                int asAt = -1;
                for (int j = open + 1; j < close; j++)
                {
                    if (t[j].IsOp("("))
                    {
                        j = Match(j);
                    }
                    else if (t[j].Is("as"))
                    {
                        asAt = j;
                    }
                }
                r = asAt < 0 ? "CAST(" + Tr(open + 1, close) + ")" : Cast(Tr(open + 1, asAt), asAt + 1, close, null);
                break;
            case "datediff" or "dateadd" or "datepart" when args.Count > 0 && args[0].e - args[0].s == 1:
                var u = t[args[0].s];
                string unit = Units.TryGetValue(u.Text, out var x) ? x : u.Text.ToLowerInvariant();
                r = w + "(" + Lit(unit) + string.Concat(Enumerable.Range(1, args.Count - 1).Select(n => ", " + a(n))) + ")";
                break;
            case "iif" when args.Count == 3:
                r = $"CASE WHEN {a(0)} THEN {a(1)} ELSE {a(2)} END";
                break;
            case "identity":
                r = args.Count == 2 ? $"GENERATED BY DEFAULT AS IDENTITY (START WITH {a(0)} INCREMENT BY {a(1)})" : "GENERATED BY DEFAULT AS IDENTITY";
                break;
            case "count_big":
                r = "count(" + Tr(open + 1, close) + ")";
                break;
            case "char":
                r = "chr(" + a(0) + ")";
                break;
            case "replicate":
                r = "repeat(" + Tr(open + 1, close) + ")";
                break;
            case "rand":
                // The seed argument is ignored, so RAND(5) gives a new random() value on each call
                // here, unlike SQL Server, where the same seed gives the same value.
                r = "random()";
                break;
            case "key" or "unique":
                r = t[i].Text + " (" + Tr(open + 1, close, true) + ")";
                break;
            case "clustered" or "nonclustered":
                r = "(" + Tr(open + 1, close, true) + ")";
                break;
            default:
                r = (PgOnlyReserved.Contains(w) ? Q(w) : t[i].Text) + "(" + Tr(open + 1, close) + ")";
                break;
        }
        Emit(sb, r);
        return close;
    }

    string Cast(string expr, int ts, int te, string style)
    {
        var (pg, decl, len) = ParseType(ts, te);
        if (decl is "varchar" or "nvarchar" or "char" or "nchar" or "text" or "ntext" or "sysname")
        {
            string s = "tsql_str(" + expr + (style != null ? ", " + style : "") + ")";
            // With no length given the result is not cut, unlike SQL Server, where CAST or CONVERT
            // to varchar without a length keeps 30 characters.
            return len != null && len != "max" ? $"CAST({s} AS varchar({len}))" : s;
        }
        return decl == "bit" ? $"CAST({expr} AS boolean)" : CastTo(expr, pg);
    }

    // SQL Server converts to an integer type by truncating; PostgreSQL's cast rounds.
    public static string CastTo(string expr, string pg) =>
        pg is "integer" or "bigint" or "smallint" ? $"CAST(trunc(({expr})::numeric) AS {pg})" : $"CAST(({expr}) AS {pg})";

    // Parses a T-SQL type at [ts, te) and returns (PostgreSQL type, T-SQL type name, first length argument).
    public (string pg, string decl, string len) ParseType(int ts, int te)
    {
        string name = t[ts].Lower;
        var args = new List<string>();
        if (ts + 1 < te && t[ts + 1].IsOp("("))
        {
            int m = Match(ts + 1);
            foreach (var (s, e) in Split(ts + 2, m))
            {
                args.Add(t[s].Lower);
            }
        }
        return (MapType(name, args), name, args.Count > 0 ? args[0] : null);
    }

    public static string MapType(string name, List<string> args)
    {
        string a0 = args.Count > 0 ? args[0] : null;
        switch (name)
        {
            case "int" or "integer":
                return "integer";
            case "bigint" or "smallint":
                return name;
            case "tinyint":
                return "smallint";
            case "bit":
                return "tsql_bit";
            case "decimal" or "numeric" or "dec":
                return a0 == null ? "numeric(18,0)" : $"numeric({a0},{(args.Count > 1 ? args[1] : "0")})";
            case "money":
                return "numeric(19,4)";
            case "smallmoney":
                return "numeric(10,4)";
            case "float":
                return a0 != null && int.TryParse(a0, out int p) && p <= 24 ? "real" : "double precision";
            case "real":
                return "real";
            case "datetime" or "datetime2" or "smalldatetime":
                // All three map to timestamp with microsecond precision, so values are not rounded
                // to the minute (smalldatetime) or to 1/300 second (datetime) as SQL Server does.
                return "timestamp";
            case "date" or "time":
                return name;
            case "datetimeoffset":
                return "timestamptz";
            case "char" or "nchar":
                return $"char({a0 ?? "1"})";
            case "varchar" or "nvarchar":
                return a0 == null ? "varchar" : a0 == "max" ? "text" : $"varchar({a0})";
            case "text" or "ntext" or "xml" or "sql_variant":
                return "text";
            case "sysname":
                return "varchar(128)";
            case "uniqueidentifier":
                return "uuid";
            // rowversion becomes plain bytea, so no value is generated on insert or update here,
            // unlike SQL Server, which sets a new one on every change.
            case "binary" or "varbinary" or "image" or "rowversion":
                return "bytea";
            default:
                return a0 == null ? name : $"{name}({string.Join(",", args)})";
        }
    }
}
