// Stand-in for SQL Server's T-SQL: runs a batch on MariaDB (sql_mode=MSSQL), rewriting only the forms that
// this project's statements and Mono's LINQ to SQL send: IF [NOT] EXISTS ... ELSE, BEGIN ... END, @@ROWCOUNT,
// SCOPE_IDENTITY(), + between strings, [db].[dbo]. and dbo. prefixes, TOP n, DELETE without FROM, USE,
// transactions, and the column types of CREATE TABLE and CREATE PROCEDURE.
using System.Text;
using System.Text.RegularExpressions;
using MySqlConnector;

/// <summary>
/// Splits a batch into statements with a small lexer and parser that keeps IF, ELSE and BEGIN ...
/// END as a tree. Each IF condition is evaluated through MariaDB, and most other statements are
/// translated into one MariaDB command whose results Tokens writes out. The connection, the
/// parameters and the last row count are shared across the statements of a batch.
/// </summary>
class TSql(MySqlConnection db, Tokens w)
{
    static readonly string[] Starts = { "SELECT", "INSERT", "UPDATE", "DELETE", "IF", "ELSE", "BEGIN", "END", "CREATE", "DROP", "ALTER",
        "DECLARE", "EXEC", "EXECUTE", "USE", "TRUNCATE", "COMMIT", "ROLLBACK", "SET", "RETURN" };
    Dictionary<string, object> parameters;
    byte done;
    long rowCount;

    public static void Prepare(MySqlConnection db) =>
        new MySqlCommand("SET sql_mode='MSSQL,STRICT_ALL_TABLES'", db).ExecuteNonQuery();

    // Runs a batch (in an RPC when inProc); false when a statement failed, after its error token.
    public bool Run(string sql, Dictionary<string, object> parameters, bool inProc)
    {
        this.parameters = parameters;
        done = inProc ? Tokens.DONEINPROC : Tokens.DONE;
        Console.WriteLine("sql: " + Regex.Replace(sql, @"\s+", " ").Trim());
        return Guard(() =>
        {
            List<Tok> t = Lex(sql);
            int p = 0, count = 0;
            // The first failing statement drops the rest of the batch, where SQL Server goes on
            // after many statement errors.
            for (Stmt s; (s = Parse(t, ref p)) != null; count++) Execute(s);
            if (count == 0 && !inProc) w.Done(done, 0, 0, 0);
        });
    }

    // A stored procedure called by RPC: CALL name(@p1, @p2, ...) with the parameters in the order sent.
    public bool Call(string proc, List<string> names, Dictionary<string, object> parameters)
    {
        this.parameters = parameters;
        done = Tokens.DONEINPROC;
        Console.WriteLine("rpc: " + proc);
        return Guard(() => Exec("CALL " + Translate(Lex(proc)) + "(" + string.Join(", ", names) + ")", "CALL"));
    }

    bool Guard(Action run)
    {
        try
        {
            run();
            return true;
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + e.Message);
            // MariaDB's error numbers go to the client as they are, so they do not match SQL
            // Server's numbers; any other failure gets 50000.
            w.Error(e is MySqlException m ? m.Number : 50000, e.Message);
            return false;
        }
    }

    abstract record Stmt;
    record Simple(List<Tok> T) : Stmt;
    record If(List<Tok> Cond, Stmt Then, Stmt Else) : Stmt;
    record Block(List<Stmt> Body) : Stmt;

    record Tok(string Pre, string Text)
    {
        public bool Is(params string[] words) => words.Any(x => string.Equals(Text, x, StringComparison.OrdinalIgnoreCase));
        public string Name => Text.Length > 1 && Text[0] is '[' or '"' ? Text[1..^1] : Text;
        public bool IsString => Text.StartsWith('\'') || Text.StartsWith("N'", StringComparison.OrdinalIgnoreCase);
    }

    // Tokens with the white space before them (comments become a space).
    static List<Tok> Lex(string sql)
    {
        var list = new List<Tok>();
        int i = 0, n = sql.Length;
        while (true)
        {
            int s = i;
            bool comment = false;
            while (i < n)
            {
                if (char.IsWhiteSpace(sql[i])) i++;
                else if (sql[i] == '-' && i + 1 < n && sql[i + 1] == '-') { comment = true; while (i < n && sql[i] != '\n') i++; }
                else if (sql[i] == '/' && i + 1 < n && sql[i + 1] == '*') { comment = true; int e = sql.IndexOf("*/", i + 2); i = e < 0 ? n : e + 2; }
                else break;
            }
            if (i >= n) return list;
            int t = i;
            char c = sql[i];
            if (c == '\'' || c is 'N' or 'n' && i + 1 < n && sql[i + 1] == '\'')
            {
                i += c == '\'' ? 1 : 2;
                while (i < n && !(sql[i] == '\'' && (i + 1 >= n || sql[i + 1] != '\''))) i += sql[i] == '\'' ? 2 : 1;
                i++;
            }
            else if (c is '[' or '"') { int e = sql.IndexOf(c == '[' ? ']' : '"', i + 1); i = e < 0 ? n : e + 1; }
            else if (char.IsLetterOrDigit(c) || c is '_' or '@' or '#')
                do i++; while (i < n && (char.IsLetterOrDigit(sql[i]) || sql[i] is '_' or '@' or '#' or '$' || sql[i] == '.' && char.IsDigit(c)));
            else if (i + 1 < n && sql.Substring(i, 2) is "<>" or "<=" or ">=" or "!=" or "||") i += 2;
            else i++;
            list.Add(new Tok(comment ? " " : sql[s..t], sql[t..Math.Min(i, n)]));
        }
    }

    static Stmt Parse(List<Tok> t, ref int p)
    {
        while (p < t.Count && t[p].Text == ";") p++;
        if (p >= t.Count) return null;
        if (t[p].Is("IF"))
        {
            p++;
            List<Tok> cond = Collect(t, ref p);
            Stmt then = Parse(t, ref p), other = null;
            while (p < t.Count && t[p].Text == ";") p++;
            if (p < t.Count && t[p].Is("ELSE")) { p++; other = Parse(t, ref p); }
            return new If(cond, then, other);
        }
        if (t[p].Is("BEGIN") && !(p + 1 < t.Count && t[p + 1].Is("TRAN", "TRANSACTION")))
        {
            p++;
            var body = new List<Stmt>();
            while (true)
            {
                while (p < t.Count && t[p].Text == ";") p++;
                if (p >= t.Count || t[p].Is("END")) break;
                body.Add(Parse(t, ref p));
            }
            p++;
            return new Block(body);
        }
        if (t[p].Is("CREATE") && p + 1 < t.Count && t[p + 1].Is("PROCEDURE", "PROC"))
        {
            var all = t.GetRange(p, t.Count - p);
            p = t.Count;
            return new Simple(all);
        }
        return new Simple(Collect(t, ref p));
    }

    // One statement: up to a semicolon or the keyword that starts the next one (T-SQL needs neither).
    static List<Tok> Collect(List<Tok> t, ref int p)
    {
        var list = new List<Tok>();
        int depth = 0, cases = 0;
        for (; p < t.Count; p++)
        {
            Tok k = t[p];
            if (depth == 0 && list.Count > 0 && (k.Text == ";" || StartsStatement(k, list, cases))) break;
            if (k.Text == "(") depth++;
            else if (k.Text == ")") depth--;
            else if (k.Is("CASE")) cases++;
            else if (k.Is("END") && cases > 0) cases--;
            list.Add(k);
        }
        return list;
    }

    static bool StartsStatement(Tok k, List<Tok> list, int cases)
    {
        if (cases > 0 || !k.Is(Starts)) return false;
        Tok first = list[0], prev = list[^1];
        if (k.Is("SELECT"))
            return !(first.Is("INSERT") && !list.Any(x => x.Is("VALUES"))) && !prev.Is("UNION", "ALL", "EXCEPT", "INTERSECT");
        if (k.Is("DELETE", "UPDATE")) return !prev.Is("ON");
        if (k.Is("SET")) return !first.Is("UPDATE");
        return true;
    }

    void Execute(Stmt s)
    {
        switch (s)
        {
            case If f:
                if (Convert.ToInt64(Command("SELECT CASE WHEN " + Translate(f.Cond) + " THEN 1 ELSE 0 END").ExecuteScalar()) == 1)
                    Execute(f.Then);
                else if (f.Else != null)
                    Execute(f.Else);
                break;
            case Block b:
                foreach (Stmt x in b.Body) Execute(x);
                break;
            case Simple x:
                Statement(x.T);
                break;
        }
    }

    void Statement(List<Tok> t)
    {
        Tok first = t[0];
        // SET options such as NOCOUNT are only acknowledged, so row counts still go out. BEGIN
        // TRAN becomes START TRANSACTION, which in MariaDB commits any open transaction instead of
        // nesting as SQL Server does.
        if (first.Is("USE"))
        {
            string old = db.Database;
            db.ChangeDatabase(t[1].Name);
            w.EnvDatabase(t[1].Name, old);
            w.Done(done, 0, 0, 0);
        }
        else if (first.Is("SET") && t.Count > 1 && !t[1].Text.StartsWith('@'))
            w.Done(done, 0, 0, 0); // session options: NOCOUNT, TRANSACTION ISOLATION LEVEL, ...
        else if (first.Is("BEGIN"))
            Exec("START TRANSACTION", "BEGIN");
        else if (first.Is("COMMIT", "ROLLBACK"))
            Exec(first.Text, "COMMIT");
        else if (first.Is("CREATE") && t[1].Is("PROCEDURE", "PROC"))
            Exec(Procedure(t), "CREATE");
        else
            Exec(Translate(t), first.Text.ToUpperInvariant());
    }

    // Runs one MariaDB statement; result sets go out as they are, otherwise the row count.
    void Exec(string sql, string verb)
    {
        using MySqlCommand cmd = Command(sql);
        using MySqlDataReader r = cmd.ExecuteReader();
        bool results = false;
        do
        {
            if (r.FieldCount == 0) continue;
            results = true;
            rowCount = Result(r);
            w.Done(done, 0x10, 0xC1, rowCount);
        } while (r.NextResult());
        if (results) return;
        int command = verb switch { "INSERT" => 0xC3, "DELETE" => 0xC4, "UPDATE" => 0xC5, _ => 0 };
        rowCount = Math.Max(r.RecordsAffected, 0);
        w.Done(done, command == 0 ? 0 : 0x10, command, rowCount);
    }

    MySqlCommand Command(string sql)
    {
        var cmd = new MySqlCommand(sql, db);
        foreach (var (name, value) in parameters) cmd.Parameters.AddWithValue(name, value);
        return cmd;
    }

    long Result(MySqlDataReader r)
    {
        var schema = r.GetColumnSchema();
        var columns = new List<(string, char)>();
        for (int i = 0; i < r.FieldCount; i++)
        {
            // DECIMAL columns go out as float, so any digits beyond double precision are lost,
            // whereas SQL Server sends DECIMAL.
            Type type = r.GetFieldType(i);
            // a TINYINT is a BIT column (BOOLEAN), also where MariaDB widens it to TINYINT(4), as through a UNION
            char c = type == typeof(int) || type == typeof(short) || type == typeof(ushort) || type == typeof(byte) ? 'i'
                : type == typeof(long) || type == typeof(ulong) || type == typeof(uint) ? 'l'
                : type == typeof(bool) || type == typeof(sbyte) ? 'b'
                : type == typeof(double) || type == typeof(float) || type == typeof(decimal) ? 'f'
                : type == typeof(DateTime) ? 'd'
                : type == typeof(byte[]) ? 'x'
                : (schema[i].ColumnSize ?? 0) > 4000 ? 't' : 's';
            columns.Add((r.GetName(i), c));
        }
        w.Columns(columns);
        long n = 0;
        var values = new object[r.FieldCount];
        for (; r.Read(); n++)
        {
            r.GetValues(values);
            w.Row(columns, values);
        }
        return n;
    }

    // CREATE PROCEDURE name @a type, ... AS body  ->  CREATE PROCEDURE name(p_a type, ...) BEGIN body; END
    string Procedure(List<Tok> t)
    {
        int asAt = t.FindIndex(k => k.Is("AS"));
        int paramsAt = t.FindIndex(k => k.Text.StartsWith('@'));
        if (paramsAt < 0 || paramsAt > asAt) paramsAt = asAt;
        var names = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        var declarations = new List<string>();
        for (int i = paramsAt; i < asAt; i++)
        {
            var type = new List<Tok>();
            string name = t[i].Text;
            for (i++; i < asAt && t[i].Text != ","; i++) type.Add(t[i]);
            names[name] = "p_" + name[1..];
            declarations.Add(names[name] + " " + Translate(type, null, true));
        }
        var body = new List<string>();
        int p = asAt + 1;
        for (Stmt s; (s = Parse(t, ref p)) != null;)
            foreach (Stmt x in s is Block b ? b.Body : [s])
                body.Add(Translate(((Simple)x).T, names));
        return "CREATE PROCEDURE " + Translate(t.GetRange(2, paramsAt - 2)) + "(" + string.Join(", ", declarations) + ") BEGIN " + string.Join("; ", body) + "; END";
    }

    string Translate(List<Tok> t, Dictionary<string, string> procParams = null, bool ddl = false)
    {
        ddl |= t[0].Is("CREATE", "ALTER");
        var sb = new StringBuilder();
        var limits = new Stack<(int Depth, string Count)>();
        int depth = 0;
        string carry = null; // white space of a dropped dbo. prefix
        for (int i = 0; i < t.Count; i++)
        {
            Tok k = t[i], next = i + 1 < t.Count ? t[i + 1] : null;
            string pre = carry ?? k.Pre, text = k.Text;
            carry = null;
            if (text == "(") depth++;
            else if (text == ")")
            {
                while (limits.Count > 0 && limits.Peek().Depth == depth) sb.Append(" LIMIT " + limits.Pop().Count);
                depth--;
            }
            if (k.Name.Equals("dbo", StringComparison.OrdinalIgnoreCase) && next?.Text == ".")
            {
                carry = k.Pre;
                i++;
                continue;
            }
            if (k.IsString)
                text = text.Replace(@"\", @"\\"); // a backslash is no escape in T-SQL
            else if (text.StartsWith("@@"))
                text = k.Is("@@ROWCOUNT") ? rowCount.ToString() : k.Is("@@IDENTITY") ? "LAST_INSERT_ID()" : text;
            else if (text.StartsWith('@'))
                text = procParams != null && procParams.TryGetValue(text, out string p) ? p : parameters.Keys.FirstOrDefault(x => x.Equals(text, StringComparison.OrdinalIgnoreCase)) ?? text;
            else if (k.Is("CONVERT") && next?.Text == "(") // CONVERT(type, x) -> CAST(x AS type)
            {
                int comma = t.FindIndex(i, x => x.Text == ","), end = comma, open = 0;
                for (; t[end].Text != ")" || open > 0; end++) open += t[end].Text == "(" ? 1 : t[end].Text == ")" ? -1 : 0;
                string type = t[i + 2].Name.ToUpperInvariant() switch
                {
                    "BIGINT" or "INT" or "SMALLINT" or "TINYINT" => "SIGNED",
                    "NVARCHAR" or "VARCHAR" or "NCHAR" or "CHAR" => "CHAR",
                    "FLOAT" => "DOUBLE",
                    _ => Translate(t.GetRange(i + 2, comma - i - 2), null, true),
                };
                text = "CAST(" + Translate(t.GetRange(comma + 1, end - comma - 1)) + " AS " + type + ")";
                i = end;
            }
            else if (k.Is("SCOPE_IDENTITY"))
                text = "LAST_INSERT_ID";
            else if (k.Is("TOP") && i > 0 && t[i - 1].Is("SELECT", "DISTINCT"))
            {
                bool paren = next.Text == "(";
                limits.Push((depth, t[i + (paren ? 2 : 1)].Text));
                i += paren ? 3 : 1;
                carry = pre;
                continue;
            }
            else if (k.Is("DELETE") && next != null && !next.Is("FROM") && (i == 0 || !t[i - 1].Is("ON")))
                text += " FROM";
            else if (text == "+" && (t[i - 1].IsString || next?.IsString == true))
                text = "||";
            else if (ddl && k.Is("IDENTITY"))
            {
                text = "AUTO_INCREMENT";
                if (next?.Text == "(") i = t.FindIndex(i, x => x.Text == ")");
            }
            else if (ddl && k.Is("NVARCHAR", "VARCHAR", "VARBINARY") && i + 2 < t.Count && t[i + 2].Is("MAX"))
            {
                text = k.Is("VARBINARY") ? "LONGBLOB" : "LONGTEXT";
                i += 3;
            }
            else if (ddl && k.Is("BIT"))
                text = "BOOLEAN";
            else if (ddl && k.Is("DATETIME"))
                text = "DATETIME(3)"; // milliseconds, as near as MariaDB comes to 1/300 s
            sb.Append(pre).Append(text);
        }
        while (limits.Count > 0) sb.Append(" LIMIT " + limits.Pop().Count);
        return sb.ToString();
    }
}
