// Stand-in for Microsoft SQL Server for this suite: individual T-SQL statements (DDL, DML, procedures, backup).
using System.Diagnostics;
using System.Text;
using Npgsql;
using static SqlServerStandIn.Translator;

namespace SqlServerStandIn;

public sealed partial class Session
{
    void ExecSql(List<Tok> toks)
    {
        string w = toks[0].Lower, w2 = toks.Count > 1 ? toks[1].Lower : "";
        var tr = Tr(toks);
        switch (w)
        {
            case "select" when ParseAssign(toks, tr) is var pa && pa.items != null:
                SelectAssign(toks, tr, pa);
                break;
            case "select" or "with":
                Select(tr);
                break;
            case "insert":
                Insert(toks, tr);
                break;
            case "update" or "delete" or "merge":
                Run(tr.Run(), (ushort)(w == "delete" ? 0xC4 : 0xC5), tr);
                break;
            case "create" or "alter" when w2 == "table":
                if (w == "create")
                {
                    CreateTable(toks, tr);
                }
                else
                {
                    AlterTable(toks, tr);
                }
                break;
            case "create" or "alter" when w2 == "view":
                CreateView(toks, tr, w == "alter");
                break;
            case "create" or "alter" when w2 == "function":
                CreateFunction(toks, tr);
                break;
            case "create" or "alter" when w2 is "procedure" or "proc":
                var (pname, pi) = ObjName(toks, 2);
                Meta($"INSERT INTO tsql.objs (name, spelling, type, body) VALUES ({Lit(LowerAscii(pname))}, {Lit(pname)}, 'P', {Lit(string.Join(" ", toks.Skip(pi)))}) ON CONFLICT (name) DO UPDATE SET spelling = excluded.spelling, type = 'P', body = excluded.body");
                Out.Done(0, null);
                break;
            case "drop":
                Drop(toks, tr);
                break;
            case "truncate":
                Run(tr.Run() + " RESTART IDENTITY", 0);
                break;
            case "use":
                string old = Db;
                Open(toks[1].Text);
                Out.Database(toks[1].Text, old);
                break;
            case "backup":
                Backup(toks);
                break;
            case "exec" or "execute":
                ExecProc(toks, tr);
                break;
            default:
                Run(tr.Run(), 0);
                if (w is "create" or "alter")
                {
                    Invalidate();
                }
                break;
        }
    }

    // A union of '' with a number column fails in PostgreSQL; retry with such blanks read as 0, one at a time.
    void Select(Translator tr)
    {
        SqlError first = null;
        for (int k = -1; k < tr.Blanks.Count; k++)
        {
            if (k >= 0)
            {
                tr.Zero.Add(tr.Blanks[k]);
            }
            try
            {
                Run(tr.Run(), 0xC1, tr);
                return;
            }
            catch (SqlError e) when (tr.Blanks.Count > 0 && (first != null || BlankError(e)))
            {
                first ??= e;
                if (k >= 0 && !BlankError(e))
                {
                    tr.Zero.Remove(tr.Blanks[k]);
                }
            }
        }
        throw first;
    }

    static bool BlankError(SqlError e) => e.Number == 245 && e.Message.EndsWith(": \"\"");

    // Reads [db.][dbo.]name starting at i; returns the last part and the index after it.
    static (string name, int next) ObjName(List<Tok> toks, int i)
    {
        string name = null;
        while (i < toks.Count && (toks[i].IsName || toks[i].IsOp(".")))
        {
            if (toks[i].IsName)
            {
                if (name != null && !toks[i - 1].IsOp("."))
                {
                    break;
                }
                name = toks[i].Text;
            }
            i++;
        }
        return (name ?? throw new SqlError(102, "Incorrect syntax: object name expected."), i);
    }

    void Meta(string sql)
    {
        if (sql.Length == 0)
        {
            return;
        }
        Guarded(() => new NpgsqlCommand(sql, pg).ExecuteNonQuery());
        Invalidate();
    }

    // ---- SELECT @v = ... ----

    static (List<(string v, int s, int e)> items, int end, string limit) ParseAssign(List<Tok> toks, Translator tr)
    {
        int j = 1;
        string limit = null;
        if (j < toks.Count && toks[j].Is("top"))
        {
            j++;
            int m = toks[j].IsOp("(") ? tr.Match(j) : j;
            limit = m > j ? tr.Tr(j + 1, m) : tr.Tr(j, j + 1);
            j = m + 1;
        }
        if (j + 1 >= toks.Count || toks[j].Kind != TK.Var || !toks[j + 1].IsOp("="))
        {
            return (null, 0, null);
        }
        int end = tr.ListEndAt(j, toks.Count);
        var items = new List<(string, int, int)>();
        foreach (var (s, e) in tr.Split(j, end))
        {
            if (toks[s].Kind != TK.Var || !toks[s + 1].IsOp("="))
            {
                throw new SqlError(141, "A SELECT statement that assigns a value to a variable must not be combined with data-retrieval operations.");
            }
            items.Add((toks[s].Text, s + 2, e));
        }
        return (items, end, limit);
    }

    void SelectAssign(List<Tok> toks, Translator tr, (List<(string v, int s, int e)> items, int end, string limit) pa)
    {
        var assigned = pa.items.Select(x => x.v).ToHashSet(StringComparer.OrdinalIgnoreCase);
        var cols = new List<string>();
        var acc = new List<bool>();
        foreach (var (name, s, e) in pa.items)
        {
            var v = Lookup(name);
            bool a = e - s >= 3 && toks[s].Kind == TK.Var && toks[s].Text.Equals(name, StringComparison.OrdinalIgnoreCase) && toks[s + 1].IsOp("+")
                && !toks.Skip(s + 2).Take(e - s - 2).Any(x => (x.Kind == TK.Var && assigned.Contains(x.Text)) || x.Is("case"));
            acc.Add(a);
            cols.Add(a ? "(" + tr.Tr(s + 2, e) + ")" : v.Pg == null ? tr.Tr(s, e) : CastTo(tr.Tr(s, e), v.Pg));
        }
        string sql = "SELECT " + string.Join(", ", cols) + " " + tr.Tr(pa.end, toks.Count) + (pa.limit != null ? " LIMIT " + pa.limit : "");
        using var cmd = new NpgsqlCommand(sql, pg);
        var rows = Guarded(() =>
        {
            var list = new List<object[]>();
            using var r = cmd.ExecuteReader();
            while (r.Read())
            {
                var row = new object[r.FieldCount];
                for (int i = 0; i < row.Length; i++)
                {
                    row[i] = r.IsDBNull(i) ? null : ReadValue(r, i);
                }
                list.Add(row);
            }
            return list;
        });
        foreach (var row in rows)
        {
            for (int i = 0; i < pa.items.Count; i++)
            {
                var v = Lookup(pa.items[i].v);
                v.Value = acc[i] ? Add(v.Value, row[i]) : row[i];
            }
        }
        rowCount = rows.Count;
        Out.Done(0xC1, rows.Count);
    }

    static object Add(object a, object b)
    {
        if (a == null || b == null)
        {
            return null;
        }
        if (a is string || b is string)
        {
            return Convert.ToString(a) + Convert.ToString(b);
        }
        if (a is double || b is double)
        {
            return Convert.ToDouble(a) + Convert.ToDouble(b);
        }
        decimal sum = Convert.ToDecimal(a) + Convert.ToDecimal(b);
        return a switch { int => (object)(int)sum, long => (long)sum, short => (short)sum, _ => sum };
    }

    // ---- DML / DDL ----

    void Insert(List<Tok> toks, Translator tr)
    {
        Run(tr.Run(), 0xC3, tr);
        var (name, i) = ObjName(toks, toks.Count > 1 && toks[1].Is("into") ? 2 : 1);
        EnsureCatalog();
        string tbl = LowerAscii(name);
        if (cat.Ident.TryGetValue(tbl, out var col) && i < toks.Count && toks[i].IsOp("("))
        {
            int close = tr.Match(i);
            if (toks.Skip(i).Take(close - i).Any(x => x.IsName && LowerAscii(x.Text) == col))
            {
                Scalar($"SELECT setval(pg_get_serial_sequence({Lit(Q(tbl))}, {Lit(col)}), coalesce(max({Q(col)}), 1)) FROM {Q(tbl)}");
            }
        }
    }

    string ColDef(List<Tok> toks, Translator tr, int s, int e, StringBuilder meta, string tbl)
    {
        var f = toks[s];
        int te = s + 2;
        if (te < e && toks[te].IsOp("("))
        {
            te = tr.Match(te) + 1;
        }
        var (pgType, decl, _) = tr.ParseType(s + 1, te);
        bool ident = toks.Skip(te).Take(e - te).Any(x => x.Is("identity"));
        // An IDENTITY column of any non-integer type, such as decimal(10,0), becomes bigint here.
        // SQL Server keeps a decimal or numeric identity column with scale 0 as declared.
        if (ident && pgType is not ("integer" or "bigint" or "smallint"))
        {
            pgType = "bigint";
        }
        string col = LowerAscii(f.Text);
        meta.Append($"INSERT INTO tsql.cols VALUES ({Lit(tbl)}, {Lit(col)}, {Lit(f.Text)}, {Lit(decl)}, {ident}) ON CONFLICT (tbl, col) DO UPDATE SET spelling = excluded.spelling, decl = excluded.decl, ident = excluded.ident;");
        return Q(f.Text) + " " + pgType + " " + tr.Tr(te, e);
    }

    static bool IsConstraint(Tok f) => f.Is("constraint") || f.Is("primary") || f.Is("unique") || f.Is("foreign") || f.Is("check") || f.Is("index");

    void CreateTable(List<Tok> toks, Translator tr)
    {
        var (name, i) = ObjName(toks, 2);
        if (i >= toks.Count || !toks[i].IsOp("("))
        {
            throw new SqlError(102, "Incorrect syntax near '" + name + "'.");
        }
        string tbl = LowerAscii(name);
        int close = tr.Match(i);
        var meta = new StringBuilder($"DELETE FROM tsql.cols WHERE tbl = {Lit(tbl)};");
        var defs = tr.Split(i + 1, close).Select(p => IsConstraint(toks[p.s]) ? tr.Tr(p.s, p.e) : ColDef(toks, tr, p.s, p.e, meta, tbl));
        Run($"CREATE {(name.StartsWith('#') ? "TEMP " : "")}TABLE {Q(name)} ({string.Join(", ", defs)}) {tr.Tr(close + 1, toks.Count)}", 0);
        meta.Append($"INSERT INTO tsql.objs (name, spelling, type) VALUES ({Lit(tbl)}, {Lit(name)}, 'U') ON CONFLICT (name) DO UPDATE SET spelling = excluded.spelling, type = 'U';");
        Meta(meta.ToString());
    }

    void AlterTable(List<Tok> toks, Translator tr)
    {
        var (name, i) = ObjName(toks, 2);
        string head = $"ALTER TABLE {Q(name)} ", tbl = LowerAscii(name);
        if (toks[i].Is("with"))
        {
            i += 2;
        }
        var meta = new StringBuilder();
        string sql;
        if (toks[i].Is("check") || toks[i].Is("nocheck"))
        {
            // ALTER TABLE ... CHECK or NOCHECK CONSTRAINT only reports completion here. In SQL
            // Server it turns constraint checking on or off.
            Out.Done(0, null);
            return;
        }
        if (toks[i].Is("add") && toks[i + 1].Is("constraint") && toks[i + 3].Is("default"))
        {
            int forAt = toks.FindIndex(i, x => x.Is("for"));
            sql = head + $"ALTER COLUMN {Q(toks[forAt + 1].Text)} SET DEFAULT {tr.Tr(i + 4, forAt)}";
        }
        else if (toks[i].Is("add") && IsConstraint(toks[i + 1]))
        {
            sql = head + "ADD " + tr.Tr(i + 1, toks.Count);
        }
        else if (toks[i].Is("add"))
        {
            sql = head + string.Join(", ", tr.Split(i + 1, toks.Count).Select(p => "ADD COLUMN " + ColDef(toks, tr, p.s, p.e, meta, tbl)));
        }
        else if (toks[i].Is("alter") && toks[i + 1].Is("column"))
        {
            var c = Q(toks[i + 2].Text);
            int te = i + 4 < toks.Count && toks[i + 4].IsOp("(") ? tr.Match(i + 4) + 1 : i + 4;
            var (pgType, _, _) = tr.ParseType(i + 3, te);
            sql = head + $"ALTER COLUMN {c} TYPE {pgType} USING {c}::{pgType}";
            if (te < toks.Count)
            {
                sql += $", ALTER COLUMN {c} " + (toks[te].Is("not") ? "SET NOT NULL" : "DROP NOT NULL");
            }
        }
        else
        {
            sql = head + tr.Tr(i, toks.Count);
        }
        Run(sql, 0);
        Meta(meta.ToString());
    }

    void CreateView(List<Tok> toks, Translator tr, bool alter)
    {
        var (name, i) = ObjName(toks, 2);
        int asAt = toks.FindIndex(i, x => x.Is("as"));
        if (alter)
        {
            Guarded(() => new NpgsqlCommand($"DROP VIEW IF EXISTS {Q(name)}", pg).ExecuteNonQuery());
        }
        Run($"CREATE VIEW {Q(name)} {tr.Tr(i, asAt)} AS {tr.Tr(asAt + 1, toks.Count)}", 0);
        string tbl = LowerAscii(name);
        EnsureCatalog();
        var meta = new StringBuilder($"DELETE FROM tsql.cols WHERE tbl = {Lit(tbl)};");
        using (var cmd = new NpgsqlCommand($"SELECT attname FROM pg_attribute WHERE attrelid = {Lit(Q(tbl))}::regclass AND attnum > 0", pg))
        using (var r = cmd.ExecuteReader())
        {
            while (r.Read())
            {
                string a = r.GetString(0);
                string sp = tr.ItemNames.TryGetValue(a, out var x) || tr.Idents.TryGetValue(a, out x) || cat.Spell.TryGetValue(a, out x) ? x : a;
                meta.Append($"INSERT INTO tsql.cols VALUES ({Lit(tbl)}, {Lit(a)}, {Lit(sp)}, 'view', false);");
            }
        }
        meta.Append($"INSERT INTO tsql.objs (name, spelling, type) VALUES ({Lit(tbl)}, {Lit(name)}, 'V') ON CONFLICT (name) DO UPDATE SET spelling = excluded.spelling, type = 'V';");
        Meta(meta.ToString());
    }

    void Drop(List<Tok> toks, Translator tr)
    {
        string what = toks[1].Lower;
        int i = 2;
        if (toks.Count > 3 && toks[2].Is("if") && toks[3].Is("exists"))
        {
            i = 4;
        }
        var names = new List<string>();
        while (i < toks.Count)
        {
            var (n, next) = ObjName(toks, i);
            names.Add(LowerAscii(n));
            i = next + 1;
        }
        if (what is "table" or "view" or "function")
        {
            // The drop always uses IF EXISTS, so dropping a missing table, view or function gives
            // no error. SQL Server raises error 3701 unless the statement itself says IF EXISTS.
            Run($"DROP {what.ToUpperInvariant()} IF EXISTS {string.Join(", ", names.Select(Q))}", 0);
        }
        else if (what is "proc" or "procedure")
        {
            Out.Done(0, null);
        }
        else
        {
            Run(tr.Run(), 0);
        }
        string list = string.Join(", ", names.Select(Lit));
        Meta($"DELETE FROM tsql.cols WHERE tbl IN ({list}); DELETE FROM tsql.objs WHERE name IN ({list});");
    }

    // ---- functions: translated to PL/pgSQL ----

    void CreateFunction(List<Tok> toks, Translator tr)
    {
        var (name, i) = ObjName(toks, 2);
        int close = tr.Match(i);
        var ps = new List<string>();
        foreach (var (s, e) in tr.Split(i + 1, close))
        {
            int ts = toks[s + 1].Is("as") ? s + 2 : s + 1;
            int eq = toks.FindIndex(ts, e - ts, x => x.IsOp("="));
            var (pgType, _, _) = tr.ParseType(ts, eq < 0 ? e : eq);
            ps.Add(Q(toks[s].Text) + " " + pgType + (eq < 0 ? "" : " DEFAULT " + tr.Tr(eq + 1, e)));
        }
        int j = close + 1;
        if (!toks[j].Is("returns") || toks[j + 1].Is("table") || toks[j + 1].Kind == TK.Var)
        {
            // Only scalar functions are accepted. SQL Server also supports inline and
            // multi-statement table-valued functions, which raise error 50000 here.
            throw new SqlError(50000, "Only scalar functions are supported by this stand-in.");
        }
        int asAt = toks.FindIndex(j, x => x.Is("as"));
        var (ret, _, _) = tr.ParseType(j + 1, asAt);
        var body = toks.GetRange(asAt + 1, toks.Count - asAt - 1);
        var pl = new Pl(this);
        foreach (var st in new Parser(body).ParseAll())
        {
            pl.Emit(st);
        }
        Run($"CREATE OR REPLACE FUNCTION {Q(name)}({string.Join(", ", ps)}) RETURNS {ret} LANGUAGE plpgsql AS $tsql$ DECLARE {pl.Decl} BEGIN {pl.Body} END $tsql$", 0);
        Meta($"INSERT INTO tsql.objs (name, spelling, type) VALUES ({Lit(LowerAscii(name))}, {Lit(name)}, 'FN') ON CONFLICT (name) DO UPDATE SET spelling = excluded.spelling, type = 'FN';");
    }

    sealed class Pl
    {
        readonly Session s;
        public readonly StringBuilder Decl = new(), Body = new();

        public Pl(Session session)
        {
            s = session;
        }

        Translator T(List<Tok> toks) => new(toks, n => n.StartsWith("@@") ? s.VarSql(n) : Q(n));

        public void Emit(Stmt st)
        {
            switch (st)
            {
                case BlockStmt b:
                    b.Body.ForEach(Emit);
                    break;
                case DeclareStmt d:
                    foreach (var (name, type, init) in d.Vars)
                    {
                        Decl.Append($"{Q(name)} {T(type).ParseType(0, type.Count).pg}; ");
                        if (init != null)
                        {
                            Body.Append($"{Q(name)} := ({T(init).Run()}); ");
                        }
                    }
                    break;
                case SetStmt set when set.Var != null:
                    Body.Append($"{Q(set.Var)} := ({T(set.Expr).Run()}); ");
                    break;
                case IfStmt i:
                    Body.Append($"IF ({T(i.Cond).Run()}) THEN NULL; ");
                    Emit(i.Then);
                    if (i.Else != null)
                    {
                        Body.Append("ELSE NULL; ");
                        Emit(i.Else);
                    }
                    Body.Append("END IF; ");
                    break;
                case WhileStmt w:
                    Body.Append($"WHILE ({T(w.Cond).Run()}) LOOP ");
                    Emit(w.Body);
                    Body.Append("END LOOP; ");
                    break;
                case ReturnStmt r:
                    Body.Append(r.Expr.Count > 0 ? $"RETURN ({T(r.Expr).Run()}); " : "RETURN NULL; ");
                    break;
                case JumpStmt j:
                    Body.Append(j.Break ? "EXIT; " : "CONTINUE; ");
                    break;
                case SqlStmt q:
                    var tr = T(q.Toks);
                    var pa = q.Toks[0].Is("select") ? ParseAssign(q.Toks, tr) : default;
                    if (pa.items != null)
                    {
                        Body.Append("SELECT " + string.Join(", ", pa.items.Select(x => tr.Tr(x.s, x.e))) + " INTO " + string.Join(", ", pa.items.Select(x => Q(x.v)))
                            + " " + tr.Tr(pa.end, q.Toks.Count) + (pa.limit != null ? " LIMIT " + pa.limit : "") + "; ");
                    }
                    else
                    {
                        Body.Append(tr.Run() + "; ");
                    }
                    break;
                case SetStmt:
                    break;
                default:
                    throw new SqlError(50000, "Statement not supported inside a function by this stand-in.");
            }
        }
    }

    // ---- procedures: stored as T-SQL, run by this interpreter ----

    void ExecProc(List<Tok> toks, Translator tr)
    {
        int i = 1;
        if (toks[i].Kind == TK.Var && toks[i + 1].IsOp("="))
        {
            i += 2;
        }
        if (toks[i].IsOp("("))
        {
            RunNested(Convert.ToString(Eval(toks.GetRange(i, toks.Count - i), null)), null);
            return;
        }
        var (name, j) = ObjName(toks, i);
        var args = new List<(string name, object value, string target)>();
        foreach (var (s, e) in tr.Split(j, toks.Count))
        {
            int vs = s + 1 < e && toks[s].Kind == TK.Var && toks[s + 1].IsOp("=") ? s + 2 : s;
            int ve = toks[e - 1].Is("output") || toks[e - 1].Is("out") ? e - 1 : e;
            string target = ve < e && toks[vs].Kind == TK.Var ? toks[vs].Text : null;
            args.Add((vs > s ? toks[s].Text : null, Eval(toks.GetRange(vs, ve - vs), null), target));
        }
        if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
        {
            var p = new Dictionary<string, Var>(StringComparer.OrdinalIgnoreCase);
            foreach (var a in args.Skip(2).Where(a => a.name != null))
            {
                p[a.name] = new Var { Value = a.value };
            }
            RunNested(Convert.ToString(args[0].value), p);
            return;
        }
        var scope = CallProc(name, args.Select(a => (a.name, a.value)).ToList());
        if (scope == null)
        {
            return;
        }
        foreach (var a in args.Where(a => a.target != null))
        {
            var formal = a.name ?? scope.Keys.ElementAtOrDefault(args.IndexOf(a));
            if (formal != null && scope.TryGetValue(formal, out var v))
            {
                Lookup(a.target).Value = v.Value;
            }
        }
    }

    void RunNested(string sql, Dictionary<string, Var> parms)
    {
        var saved = vars;
        vars = parms ?? new Dictionary<string, Var>(StringComparer.OrdinalIgnoreCase);
        try
        {
            foreach (var st in new Parser(Lexer.Lex(sql)).ParseAll())
            {
                if (Exec(st) == Flow.Return)
                {
                    break;
                }
            }
        }
        finally
        {
            vars = saved;
        }
    }

    // Runs a stored procedure; returns its parameter scope (output values), or null for unknown system procedures.
    public Dictionary<string, Var> CallProc(string name, List<(string name, object value)> args)
    {
        var body = Scalar($"SELECT body FROM tsql.objs WHERE name = {Lit(LowerAscii(name))} AND type = 'P'") as string;
        if (body == null)
        {
            // Any unknown procedure whose name starts with sp_ only reports completion and returns
            // null. SQL Server raises error 2812 for a procedure it cannot find, whatever its
            // name.
            if (name.StartsWith("sp_", StringComparison.OrdinalIgnoreCase))
            {
                Out.Done(0, null);
                return null;
            }
            throw new SqlError(2812, $"Could not find stored procedure '{name}'.");
        }
        var toks = Lexer.Lex(body);
        var tr = Tr(toks);
        int asAt = -1;
        for (int k = 0; k < toks.Count; k++)
        {
            if (toks[k].IsOp("("))
            {
                k = tr.Match(k);
            }
            else if (toks[k].Is("as") && (k == 0 || toks[k - 1].Kind != TK.Var))
            {
                asAt = k;
                break;
            }
        }
        int ps = toks[0].IsOp("(") ? 1 : 0, pe = toks[0].IsOp("(") ? tr.Match(0) : asAt;
        var scope = new Dictionary<string, Var>(StringComparer.OrdinalIgnoreCase);
        int pos = 0;
        foreach (var (s, e) in ps < pe ? tr.Split(ps, pe) : new List<(int, int)>())
        {
            string pn = toks[s].Text;
            int ts = toks[s + 1].Is("as") ? s + 2 : s + 1;
            int eq = toks.FindIndex(ts, e - ts, x => x.IsOp("="));
            int te = eq >= 0 ? eq : e;
            while (te > ts + 1 && (toks[te - 1].Is("output") || toks[te - 1].Is("out") || toks[te - 1].Is("readonly")))
            {
                te--;
            }
            var v = new Var { Pg = tr.ParseType(ts, te).pg, Output = toks.Skip(ts).Take(e - ts).Any(x => x.Is("output") || x.Is("out")) };
            var arg = args.FindIndex(a => pn.Equals(a.name, StringComparison.OrdinalIgnoreCase));
            if (arg < 0 && pos < args.Count && args[pos].name == null)
            {
                arg = pos;
            }
            if (arg >= 0)
            {
                v.Value = args[arg].value;
            }
            else if (eq >= 0)
            {
                int ee = e;
                while (ee > eq + 1 && (toks[ee - 1].Is("output") || toks[ee - 1].Is("out") || toks[ee - 1].Is("readonly")))
                {
                    ee--;
                }
                v.Value = Eval(toks.GetRange(eq + 1, ee - eq - 1), v.Pg);
            }
            scope[pn] = v;
            pos++;
        }
        var saved = vars;
        vars = scope;
        try
        {
            foreach (var st in new Parser(toks.GetRange(asAt + 1, toks.Count - asAt - 1)).ParseAll())
            {
                if (Exec(st) == Flow.Return)
                {
                    break;
                }
            }
        }
        finally
        {
            vars = saved;
        }
        return scope;
    }

    // ---- backup: a pg_dump of the database ----

    void Backup(List<Tok> toks)
    {
        var (dbName, _) = ObjName(toks, 2);
        var file = toks.FirstOrDefault(x => x.Kind == TK.Str)?.Text ?? throw new SqlError(3201, "Backup device not given.");
        var b = new NpgsqlConnectionStringBuilder(PgConn);
        // BACKUP writes a pg_dump script of the PostgreSQL database to the named file, not a SQL
        // Server backup set. It ignores every WITH option and every device type other than the
        // quoted file name.
        string exe = Environment.GetEnvironmentVariable("PG_DUMP") ?? (File.Exists("/usr/lib/postgresql/15/bin/pg_dump") ? "/usr/lib/postgresql/15/bin/pg_dump" : "pg_dump");
        var psi = new ProcessStartInfo(exe) { RedirectStandardError = true, UseShellExecute = false };
        foreach (var a in new[] { "-h", b.Host ?? "127.0.0.1", "-p", b.Port.ToString(), "-U", b.Username ?? "postgres", "-f", file, LowerAscii(dbName) })
        {
            psi.ArgumentList.Add(a);
        }
        if (b.Password != null)
        {
            psi.Environment["PGPASSWORD"] = b.Password;
        }
        var dir = Path.GetDirectoryName(Path.GetFullPath(file));
        Directory.CreateDirectory(dir);
        using var p = Process.Start(psi);
        string err = p.StandardError.ReadToEnd();
        p.WaitForExit();
        if (p.ExitCode != 0)
        {
            throw new SqlError(3201, $"Cannot open backup device '{file}'. {err.Trim()}");
        }
        Out.Done(0, null);
    }
}
