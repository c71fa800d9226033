// Stand-in for the SQL Server that 005's resident report window, 011 and the engine's MS SQL
// connection reach through System.Data.SqlClient. It listens on 127.0.0.1, speaks the part of the
// TDS protocol that these clients use, and runs their SQL in SQLite: the database named at login is
// the script <database>.sql of a data folder (CREATE TABLE, INSERT, CREATE VIEW), loaded into a new
// in-memory database for each connection, so nothing written is kept. Every login is accepted.
//
//   dotnet stubs/SqlServer/bin/Debug/net8.0/SqlServer.dll --port 14330 --data <folder> [--data <folder>]...
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 14330;
            List<string> folders = new List<string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--data": folders.Add(args[i + 1]); break;
                }
            }
            if (folders.Count == 0)
            {
                Console.Error.WriteLine("usage: SqlServer --data folder [--data folder]... [--port 14330]");
                return 2;
            }
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1,{port} (databases: the .sql files in {string.Join(", ", folders)})");
            Console.Out.Flush();
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => new Session(client, folders).Run()) { IsBackground = true }.Start();
            }
        }
    }
}
