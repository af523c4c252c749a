// Stand-in for Microsoft SQL Server for this suite: T-SQL tokenizer.
using System.Text;

namespace SqlServerStandIn;

public enum TK { Word, Quoted, Str, Num, Var, Op, Bin }

public sealed class Tok
{
    public TK Kind;
    public string Text;      // Word: as written; Quoted: inner name; Str: unescaped value; Var: @name; Bin: hex digits
    public bool Space;       // whitespace or a comment came before it

    public Tok(TK kind, string text, bool space)
    {
        Kind = kind;
        Text = text;
        Space = space;
    }

    public bool Is(string word) => Kind == TK.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
    public bool IsOp(string op) => Kind == TK.Op && Text == op;
    public bool IsName => Kind == TK.Word || Kind == TK.Quoted;
    public string Lower => Text.ToLowerInvariant();
    public override string ToString() => Kind switch
    {
        TK.Str => "N'" + Text.Replace("'", "''") + "'",
        TK.Quoted => "[" + Text.Replace("]", "]]") + "]",
        TK.Bin => "0x" + Text,
        _ => Text
    };
}

public static class Lexer
{
    static bool IdStart(char c) => char.IsLetter(c) || c == '_' || c == '#';
    static bool IdPart(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '#' || c == '$' || c == '@';

    public static List<Tok> Lex(string s)
    {
        var list = new List<Tok>();
        int i = 0;
        bool space = false;
        while (i < s.Length)
        {
            char c = s[i];
            if (char.IsWhiteSpace(c))
            {
                i++;
                space = true;
                continue;
            }
            if (c == '-' && i + 1 < s.Length && s[i + 1] == '-')
            {
                while (i < s.Length && s[i] != '\n')
                {
                    i++;
                }
                space = true;
                continue;
            }
            if (c == '/' && i + 1 < s.Length && s[i + 1] == '*')
            {
                // An unclosed block comment silently swallows the rest of the batch here, whereas
                // SQL Server rejects the batch with a missing end comment mark error.
                int depth = 0;
                do
                {
                    if (s[i] == '/' && i + 1 < s.Length && s[i + 1] == '*')
                    {
                        depth++;
                        i += 2;
                    }
                    else if (s[i] == '*' && i + 1 < s.Length && s[i + 1] == '/')
                    {
                        depth--;
                        i += 2;
                    }
                    else
                    {
                        i++;
                    }
                }
                while (depth > 0 && i < s.Length);
                space = true;
                continue;
            }
            int start = i;
            if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < s.Length && s[i + 1] == '\''))
            {
                i = c == '\'' ? i + 1 : i + 2;
                list.Add(new Tok(TK.Str, ReadQuoted(s, ref i, '\''), space));
            }
            else if (c == '[')
            {
                i++;
                list.Add(new Tok(TK.Quoted, ReadQuoted(s, ref i, ']'), space));
            }
            else if (c == '"')
            {
                // Double-quoted text is always an identifier here, as under QUOTED_IDENTIFIER ON.
                // SET options are ignored, so SET QUOTED_IDENTIFIER OFF never turns it into a
                // string literal the way SQL Server does.
                i++;
                list.Add(new Tok(TK.Quoted, ReadQuoted(s, ref i, '"'), space));
            }
            else if (c == '0' && i + 1 < s.Length && (s[i + 1] == 'x' || s[i + 1] == 'X'))
            {
                i += 2;
                while (i < s.Length && Uri.IsHexDigit(s[i]))
                {
                    i++;
                }
                list.Add(new Tok(TK.Bin, s.Substring(start + 2, i - start - 2), space));
            }
            else if (char.IsDigit(c) || (c == '.' && i + 1 < s.Length && char.IsDigit(s[i + 1])))
            {
                while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.'))
                {
                    i++;
                }
                if (i < s.Length && (s[i] == 'e' || s[i] == 'E') && i + 1 < s.Length && (char.IsDigit(s[i + 1]) || s[i + 1] == '-' || s[i + 1] == '+'))
                {
                    i += 2;
                    while (i < s.Length && char.IsDigit(s[i]))
                    {
                        i++;
                    }
                }
                list.Add(new Tok(TK.Num, s.Substring(start, i - start), space));
            }
            else if (c == '@')
            {
                i++;
                while (i < s.Length && IdPart(s[i]))
                {
                    i++;
                }
                list.Add(new Tok(TK.Var, s.Substring(start, i - start), space));
            }
            else if (IdStart(c))
            {
                while (i < s.Length && IdPart(s[i]))
                {
                    i++;
                }
                list.Add(new Tok(TK.Word, s.Substring(start, i - start), space));
            }
            else
            {
                string two = i + 1 < s.Length ? s.Substring(i, 2) : "";
                // Only these pairs become one token, so T-SQL's compound %=, &=, |= and ^= split
                // into two operators, and SET @x %= 2 is not rewritten as SET @x += 2 is.
                string op = two is "<=" or ">=" or "<>" or "!=" or "!<" or "!>" or "+=" or "-=" or "*=" or "/=" or "||" ? two : c.ToString();
                i += op.Length;
                list.Add(new Tok(TK.Op, op, space));
            }
            space = false;
        }
        return list;
    }

    static string ReadQuoted(string s, ref int i, char close)
    {
        var sb = new StringBuilder();
        while (i < s.Length)
        {
            if (s[i] == close)
            {
                if (i + 1 < s.Length && s[i + 1] == close)
                {
                    sb.Append(close);
                    i += 2;
                    continue;
                }
                i++;
                return sb.ToString();
            }
            sb.Append(s[i++]);
        }
        throw new SqlError(105, "Unclosed quotation mark after the character string '" + sb + "'.");
    }
}

public sealed class SqlError : Exception
{
    public int Number;
    public byte Class;

    public SqlError(int number, string message, byte cls = 16) : base(message)
    {
        Number = number;
        Class = cls;
    }
}
