// Stand-in for Microsoft SQL Server for this suite: entry point (TDS listener, or --load <file.sql> <db>).
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn;

public static class Program
{
    public static int Main(string[] args)
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        Session.PgConn = Environment.GetEnvironmentVariable("PG_CONN") ?? Session.PgConn;
        if (args.Length == 3 && args[0] == "--load")
        {
            return Load(args[1], args[2]);
        }
        string listen = Environment.GetEnvironmentVariable("TDS_LISTEN") ?? "127.0.0.1:1433";
        int colon = listen.LastIndexOf(':');
        string host = listen[..colon];
        var ip = host is "" or "*" or "0.0.0.0" ? IPAddress.Any : IPAddress.TryParse(host, out var a) ? a : Dns.GetHostAddresses(host)[0];
        var listener = new TcpListener(ip, int.Parse(listen[(colon + 1)..]));
        listener.Start();
        Console.WriteLine($"SQL Server stand-in listening on {listen}, PostgreSQL at {Session.PgConn}");
        while (true)
        {
            var client = listener.AcceptTcpClient();
            client.NoDelay = true;
            new Thread(() => new TdsConnection(client).Run()) { IsBackground = true }.Start();
        }
    }

    sealed class ConsoleOut : IOut
    {
        public int Line, Errors;

        public void Result(List<ColInfo> cols, List<object[]> rows)
        {
        }

        public void Done(ushort curCmd, long? count)
        {
        }

        public void Error(int number, string message, byte cls)
        {
            Errors++;
            Console.Error.WriteLine($"batch at line {Line}: Msg {number}: {message}");
        }

        public void Tran(byte type, long id)
        {
        }

        public void Database(string newDb, string oldDb)
        {
        }
    }

    static int Load(string file, string db)
    {
        var output = new ConsoleOut();
        using var session = new Session(output);
        session.Open(db);
        var batch = new StringBuilder();
        int line = 0, start = 1, batches = 0;
        foreach (var text in File.ReadLines(file).Append("GO"))
        {
            line++;
            // A count after GO is matched but ignored, so the batch runs once, whereas sqlcmd runs
            // it that many times.
            if (Regex.IsMatch(text, @"^\s*GO\s*(\d+\s*)?$", RegexOptions.IgnoreCase))
            {
                if (batch.ToString().Trim().Length > 0)
                {
                    output.Line = start;
                    session.RunBatch(batch.ToString());
                    batches++;
                }
                batch.Clear();
                start = line + 1;
            }
            else
            {
                batch.AppendLine(text);
            }
        }
        Console.WriteLine($"{file}: {batches} batches loaded into {db}, {output.Errors} errors");
        return 0;
    }
}
