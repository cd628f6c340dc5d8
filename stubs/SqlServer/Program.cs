// A small stand-in for SQL Server for this machine (TDS to SQLite), not SQL Server.
// It listens for TDS clients and hands their statements to a SQLite database file.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
	public class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.Error.WriteLine("usage: dotnet SqlServer.dll <database file> <schema script> [port]");
				return 2;
			}
			// varchar parameters arrive in code page 1252 (the collation this stand-in announces)
			Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
			string dbFile = Path.GetFullPath(args[0]);
			int port = 1433;
			if (args.Length > 2)
				port = int.Parse(args[2]);
			if (!File.Exists(dbFile))
				CreateDatabase(dbFile, args[1]);

			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Console.WriteLine("SqlServer stand-in listening on 127.0.0.1:" + port + ", database " + dbFile);
			while (true)
			{
				TcpClient client = listener.AcceptTcpClient();
				Session session = new Session(client, dbFile);
				Thread thread = new Thread(new ThreadStart(session.Run));
				thread.IsBackground = true;
				thread.Start();
			}
		}

		// Opens a connection of its own to the database file: WAL journal, so readers go on
		// while another connection holds a transaction, and a busy timeout for writers.
		public static SqliteConnection Open(string dbFile)
		{
			SqliteConnectionStringBuilder csb = new SqliteConnectionStringBuilder();
			csb.DataSource = dbFile;
			csb.Pooling = false;
			SqliteConnection db = new SqliteConnection(csb.ToString());
			db.Open();
			Execute(db, "PRAGMA journal_mode=WAL");
			Execute(db, "PRAGMA busy_timeout=10000");
			return db;
		}

		public static void Execute(SqliteConnection db, string sql)
		{
			using (SqliteCommand cmd = db.CreateCommand())
			{
				cmd.CommandText = sql;
				cmd.ExecuteNonQuery();
			}
		}

		// Runs the schema script, its batches split on lines that are just GO.
		static void CreateDatabase(string dbFile, string scriptFile)
		{
			string[] lines = File.ReadAllLines(scriptFile);
			try
			{
				using (SqliteConnection db = Open(dbFile))
				{
					StringBuilder batch = new StringBuilder();
					for (int i = 0; i <= lines.Length; i++)
					{
						if (i < lines.Length && lines[i].Trim().ToUpperInvariant() != "GO")
						{
							batch.Append(lines[i]).Append('\n');
							continue;
						}
						if (batch.ToString().Trim().Length > 0)
							Execute(db, Translate(batch.ToString()));
						batch.Length = 0;
					}
				}
			}
			catch
			{
				SqliteConnection.ClearAllPools();
				File.Delete(dbFile);
				throw;
			}
		}

		// The T-SQL that SQLite reads otherwise: identity columns, @@IDENTITY, and text columns,
		// which compare and sort without regard to case as in SQL Server's default collation.
		public static string Translate(string sql)
		{
			sql = Regex.Replace(sql, @"\bint\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)", "INTEGER", RegexOptions.IgnoreCase);
			sql = Regex.Replace(sql, @"\bvarchar\s*\(\s*\d+\s*\)", "$0 COLLATE NOCASE", RegexOptions.IgnoreCase);
			sql = Regex.Replace(sql, "@@IDENTITY", "last_insert_rowid()", RegexOptions.IgnoreCase);
			return sql;
		}
	}
}
