// Stand-in for Microsoft SQL Server for this suite: splits a T-SQL batch into statements and control flow.
namespace SqlServerStandIn;

public abstract class Stmt
{
}

public sealed class SqlStmt : Stmt
{
    public List<Tok> Toks;
}

public sealed class BlockStmt : Stmt
{
    public List<Stmt> Body = new();
}

public sealed class IfStmt : Stmt
{
    public List<Tok> Cond;
    public Stmt Then, Else;
}

public sealed class WhileStmt : Stmt
{
    public List<Tok> Cond;
    public Stmt Body;
}

public sealed class TryStmt : Stmt
{
    public Stmt Try, Catch;
}

public sealed class DeclareStmt : Stmt
{
    public List<(string name, List<Tok> type, List<Tok> init)> Vars = new();
}

public sealed class SetStmt : Stmt
{
    public string Var;
    public List<Tok> Expr;     // null for SET options (ignored)
}

public sealed class ReturnStmt : Stmt
{
    public List<Tok> Expr;
}

public sealed class JumpStmt : Stmt
{
    public bool Break;
}

public sealed class TranStmt : Stmt
{
    public string Kind;         // begin, commit, rollback, save
}

public sealed class Parser
{
    readonly List<Tok> t;
    int p;

    static readonly HashSet<string> Starts = new(StringComparer.OrdinalIgnoreCase)
    {
        "select", "insert", "update", "delete", "declare", "set", "if", "else", "begin", "end", "while", "create", "drop",
        "alter", "truncate", "use", "backup", "exec", "execute", "return", "print", "break", "continue", "raiserror",
        "commit", "rollback", "merge", "grant", "revoke", "deny", "save", "waitfor", "goto"
    };

    public Parser(List<Tok> toks)
    {
        t = toks;
    }

    public List<Stmt> ParseAll()
    {
        var list = new List<Stmt>();
        while (true)
        {
            SkipSemis();
            if (p >= t.Count)
            {
                return list;
            }
            list.Add(Statement());
        }
    }

    void SkipSemis()
    {
        while (p < t.Count && t[p].IsOp(";"))
        {
            p++;
        }
    }

    bool At(string w, int off = 0) => p + off < t.Count && t[p + off].Is(w);

    /// <summary>
    /// Every syntax error here is number 156 with the wording SQL Server keeps for message 102; SQL
    /// Server uses 156 only in the form "Incorrect syntax near the keyword '...'".
    /// </summary>
    SqlError Syntax() => new SqlError(156, "Incorrect syntax near '" + (p < t.Count ? t[p].ToString() : "end of batch") + "'.");

    Stmt Statement()
    {
        SkipSemis();
        if (p >= t.Count)
        {
            throw Syntax();
        }
        var k = t[p];
        if (k.Is("begin"))
        {
            if (At("tran", 1) || At("transaction", 1) || At("distributed", 1))
            {
                // BEGIN DISTRIBUTED TRAN becomes an ordinary begin, and no distributed transaction
                // is started as in SQL Server.
                p += At("distributed", 1) ? 3 : 2;
                SkipName();
                return new TranStmt { Kind = "begin" };
            }
            if (At("try", 1))
            {
                p += 2;
                var tr = new TryStmt { Try = Block("try") };
                if (!(At("begin") && At("catch", 1)))
                {
                    throw Syntax();
                }
                p += 2;
                tr.Catch = Block("catch");
                return tr;
            }
            p++;
            return Block(null);
        }
        if (k.Is("commit") || k.Is("rollback") || (k.Is("save") && (At("tran", 1) || At("transaction", 1))))
        {
            p++;
            if (At("tran") || At("transaction") || At("work"))
            {
                p++;
            }
            SkipName();
            // Only the kind is kept, because SkipName drops any transaction or savepoint name, so
            // SAVE TRAN s and ROLLBACK TRAN s carry no name, whereas SQL Server rolls back just to
            // the named savepoint.
            return new TranStmt { Kind = k.Lower };
        }
        if (k.Is("if") || k.Is("while"))
        {
            p++;
            var cond = Until(false);
            var body = Statement();
            if (k.Is("while"))
            {
                return new WhileStmt { Cond = cond, Body = body };
            }
            var st = new IfStmt { Cond = cond, Then = body };
            int save = p;
            SkipSemis();
            if (At("else"))
            {
                p++;
                st.Else = Statement();
            }
            else
            {
                p = save;
            }
            return st;
        }
        if (k.Is("declare"))
        {
            p++;
            var d = new DeclareStmt();
            while (p < t.Count && t[p].Kind == TK.Var)
            {
                string name = t[p++].Text;
                if (At("as"))
                {
                    p++;
                }
                int ts = p;
                p++;
                if (p < t.Count && t[p].IsOp("("))
                {
                    while (!t[p].IsOp(")"))
                    {
                        p++;
                    }
                    p++;
                }
                var type = t.GetRange(ts, p - ts);
                List<Tok> init = null;
                if (p < t.Count && t[p].IsOp("="))
                {
                    p++;
                    init = Until(true);
                }
                d.Vars.Add((name, type, init));
                if (p < t.Count && t[p].IsOp(","))
                {
                    p++;
                }
                else
                {
                    break;
                }
            }
            return d;
        }
        if (k.Is("set") && p + 1 < t.Count && t[p + 1].Kind == TK.Var)
        {
            string name = t[p + 1].Text;
            var op = p + 2 < t.Count ? t[p + 2] : null;
            p += 3;
            var expr = Until(false);
            if (op != null && op.Kind == TK.Op && op.Text.Length == 2 && op.Text[1] == '=')
            {
                var e = new List<Tok> { new Tok(TK.Var, name, true), new Tok(TK.Op, op.Text[..1], true), new Tok(TK.Op, "(", true) };
                e.AddRange(expr);
                e.Add(new Tok(TK.Op, ")", false));
                expr = e;
            }
            return new SetStmt { Var = name, Expr = expr };
        }
        if (k.Is("set"))
        {
            p++;
            Until(false);
            return new SetStmt();
        }
        if (k.Is("return"))
        {
            p++;
            return new ReturnStmt { Expr = Until(false) };
        }
        if (k.Is("break") || k.Is("continue"))
        {
            p++;
            return new JumpStmt { Break = k.Is("break") };
        }
        // The rest of the batch becomes one statement with no check that CREATE or ALTER comes
        // first, whereas SQL Server rejects such a statement unless it begins the batch.
        if ((k.Is("create") || k.Is("alter")) && (At("function", 1) || At("procedure", 1) || At("proc", 1) || At("view", 1) || At("trigger", 1)))
        {
            var all = t.GetRange(p, t.Count - p);
            p = t.Count;
            return new SqlStmt { Toks = all };
        }
        if (k.Is("else") || k.Is("end"))
        {
            throw Syntax();
        }
        int start = p;
        p++;
        var rest = Until(false, k);
        rest.InsertRange(0, t.GetRange(start, 1));
        return new SqlStmt { Toks = rest };
    }

    void SkipName()
    {
        if (p < t.Count && (t[p].IsName || t[p].Kind == TK.Var) && !Starts.Contains(t[p].Text))
        {
            p++;
        }
    }

    BlockStmt Block(string kind)
    {
        var b = new BlockStmt();
        while (true)
        {
            SkipSemis();
            if (p >= t.Count)
            {
                throw Syntax();
            }
            // An empty BEGIN ... END is accepted here as an empty block, whereas SQL Server
            // reports a syntax error at END.
            if (At("end"))
            {
                p++;
                // A bare END also closes a TRY or CATCH block, whereas SQL Server requires END TRY
                // and END CATCH.
                if (kind != null && At(kind))
                {
                    p++;
                }
                return b;
            }
            b.Body.Add(Statement());
        }
    }

    // Collects tokens up to the start of the next statement (or a comma at depth 0 when comma is set).
    List<Tok> Until(bool comma, Tok first = null)
    {
        var list = new List<Tok>();
        int depth = 0, cases = 0;
        bool sawSet = false, sawSelect = first != null && first.Is("select"), sawValues = false;
        while (p < t.Count)
        {
            var k = t[p];
            if (k.IsOp("("))
            {
                depth++;
            }
            else if (k.IsOp(")"))
            {
                depth--;
            }
            else if (depth == 0)
            {
                if (k.IsOp(";") || (comma && k.IsOp(",")))
                {
                    break;
                }
                if (k.Is("case"))
                {
                    cases++;
                }
                else if (k.Is("end") && cases > 0)
                {
                    cases--;
                }
                else if (k.Is("values"))
                {
                    sawValues = true;
                }
                else if (k.Kind == TK.Word && Starts.Contains(k.Text) && !(cases > 0 && k.Is("else")))
                {
                    var prev = list.Count > 0 ? list[^1] : first;
                    bool cont = false;
                    if (k.Is("select"))
                    {
                        cont = (prev != null && (prev.Is("union") || prev.Is("all") || prev.Is("except") || prev.Is("intersect") || prev.Is("as")))
                            || (first != null && (first.Is("insert") || first.Is("with")) && !sawSelect && !sawValues);
                        sawSelect |= cont;
                    }
                    else if (k.Is("set"))
                    {
                        cont = first != null && ((first.Is("update") && !sawSet) || first.Is("alter"));
                        sawSet |= cont;
                    }
                    else if (k.Is("insert") || k.Is("update") || k.Is("delete"))
                    {
                        cont = prev != null && (prev.Is("on") || prev.Is("for")) && first != null && (first.Is("create") || first.Is("alter"));
                    }
                    else if (k.Is("drop") || k.Is("alter"))
                    {
                        cont = first != null && first.Is("alter");
                    }
                    else if (k.Is("if"))
                    {
                        cont = prev != null && (prev.Is("table") || prev.Is("view") || prev.Is("function") || prev.Is("procedure") || prev.Is("proc") || prev.Is("index"));
                    }
                    if (!cont)
                    {
                        break;
                    }
                }
            }
            list.Add(k);
            p++;
        }
        return list;
    }
}
