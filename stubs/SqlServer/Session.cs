// A small stand-in for SQL Server for this machine (TDS to SQLite), not SQL Server.
// One client connection: login, SQL batches, sp_executesql and transactions, on a SQLite
// connection of its own.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
	public class Session
	{
		static int lastSpid = 50;
		static long lastTransaction;

		TcpClient client;
		string dbFile;
		int spid;
		TdsPackets packets;
		SqliteConnection db;
		byte[] transaction = new byte[8];

		public Session(TcpClient client, string dbFile)
		{
			this.client = client;
			this.dbFile = dbFile;
			spid = Interlocked.Increment(ref lastSpid);
		}

		public void Run()
		{
			try
			{
				packets = new TdsPackets(client.GetStream(), spid);
				db = Program.Open(dbFile);
				while (true)
				{
					int type;
					byte[] message = packets.ReadMessage(out type);
					if (message == null)
						break;
					TdsWriter w = new TdsWriter();
					TdsReader r = new TdsReader(message);
					if (type == 0x12)
						PreLogin(w);
					else if (type == 0x10)
						Login(r);
					else if (type == 0x01)
					{
						r.SkipAllHeaders();
						Execute(r.Unicode((message.Length - r.Pos) / 2), null, null, false, w);
					}
					else if (type == 0x03)
						Rpc(r, w);
					else if (type == 0x0E)
						TransactionManager(r, w);
					else if (type == 0x06)
						w.Done(0xFD, 0x20, 0, 0); // attention: acknowledge it
					else
					{
						w.Error(50000, "Request type " + type + " is not supported by this stand-in");
						w.Done(0xFD, 0x02, 0, 0);
					}
					byte[] reply = w.ToArray();
					if (reply.Length > 0)
						packets.WriteMessage(reply);
				}
			}
			catch (IOException)
			{
				// the client went away
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("Session " + spid + ": " + e);
			}
			finally
			{
				if (db != null)
					db.Dispose(); // rolls back a transaction left open
				client.Close();
			}
		}

		void PreLogin(TdsWriter w)
		{
			// option table: token, offset, length (big-endian), then the data after 0xFF
			byte[][] options = new byte[][] {
				new byte[] { 11, 0, 0, 1, 0, 0 },  // VERSION
				new byte[] { 2 },                  // ENCRYPTION: ENCRYPT_NOT_SUP
				new byte[] { 0 },                  // INSTOPT: ok
				BitConverter.GetBytes(spid),       // THREADID
				new byte[] { 0 } };                // MARS: off
			int offset = options.Length * 5 + 1;
			for (int i = 0; i < options.Length; i++)
			{
				w.Byte(i);
				w.Byte(offset >> 8);
				w.Byte(offset);
				w.Byte(0);
				w.Byte(options[i].Length);
				offset += options[i].Length;
			}
			w.Byte(0xFF);
			for (int i = 0; i < options.Length; i++)
				w.Bytes(options[i]);
		}

		// LOGIN7: any login is accepted; the database name and packet size are taken from it.
		void Login(TdsReader r)
		{
			TdsWriter w = new TdsWriter();
			r.Pos = 8;
			int packetSize = r.Int();
			r.Pos = 68;
			int dbOffset = r.UShort();
			int dbLength = r.UShort();
			r.Pos = dbOffset;
			string database = r.Unicode(dbLength);
			if (database.Length == 0)
				database = "master";
			if (packetSize < 512 || packetSize > 32767)
				packetSize = 4096;

			w.EnvChange(1, database, "master");
			w.EnvChange(7, TdsWriter.Collation, new byte[0]);
			w.EnvChange(4, packetSize.ToString(), "4096");
			w.LoginAck();
			w.Done(0xFD, 0, 0, 0);
			// the reply to the login still goes in packets of the old size
			packets.WriteMessage(w.ToArray());
			packets.PacketSize = packetSize;
		}

		// RPC: only sp_executesql (proc id 10 or by name): @stmt, @params, then the parameters.
		void Rpc(TdsReader r, TdsWriter w)
		{
			r.SkipAllHeaders();
			int nameLength = r.UShort();
			string proc;
			if (nameLength == 0xFFFF)
				proc = r.UShort().ToString();
			else
				proc = r.Unicode(nameLength);
			r.UShort(); // option flags
			if (proc != "10" && proc.ToLowerInvariant() != "sp_executesql")
			{
				w.Error(2812, "Could not find stored procedure '" + proc + "'.");
				w.Done(0xFE, 0x02, 0, 0);
				return;
			}
			string statement = null;
			List<string> names = new List<string>();
			List<object> values = new List<object>();
			try
			{
				for (int i = 0; !r.AtEnd; i++)
				{
					string name = r.BVarChar();
					r.Byte(); // status flags
					object value = ReadValue(r);
					if (i == 0)
						statement = Convert.ToString(value);
					else if (i > 1)
					{
						names.Add(name);
						values.Add(value);
					}
				}
			}
			catch (NotSupportedException e)
			{
				w.Error(8016, e.Message);
				w.Done(0xFE, 0x02, 0, 0);
				return;
			}
			Execute(statement, names, values, true, w);
		}

		// One parameter value, by its TYPE_INFO; DBNull for NULL.
		object ReadValue(TdsReader r)
		{
			int type = r.Byte();
			if (type == 0x26) // INTN
			{
				r.Byte();
				int length = r.Byte();
				if (length == 1)
					return (long)r.Byte();
				if (length == 2)
					return (long)(short)r.UShort();
				if (length == 4)
					return (long)r.Int();
				if (length == 8)
					return r.Long();
				return DBNull.Value;
			}
			byte[] data;
			if (type == 0xE7 || type == 0xA7) // NVARCHAR, BIGVARCHAR
			{
				int max = r.UShort();
				r.Bytes(5); // collation
				if (max == 0xFFFF)
					data = r.Plp();
				else
				{
					int length = r.UShort();
					data = length == 0xFFFF ? null : r.Bytes(length);
				}
			}
			else if (type == 0x63 || type == 0x23) // NTEXT, TEXT
			{
				r.Int();
				r.Bytes(5);
				int length = r.Int();
				data = length == -1 ? null : r.Bytes(length);
			}
			else
				throw new NotSupportedException("Parameter type 0x" + type.ToString("X2") + " is not supported by this stand-in");
			if (data == null)
				return DBNull.Value;
			if (type == 0xA7 || type == 0x23)
				return Encoding.GetEncoding(1252).GetString(data);
			return Encoding.Unicode.GetString(data);
		}

		// Transaction Manager requests: begin, commit, rollback on this client's connection.
		void TransactionManager(TdsReader r, TdsWriter w)
		{
			r.SkipAllHeaders();
			int request = r.UShort();
			try
			{
				if (request == 5)
				{
					Program.Execute(db, "BEGIN");
					transaction = BitConverter.GetBytes(Interlocked.Increment(ref lastTransaction));
					w.EnvChange(8, transaction, new byte[0]);
				}
				else if (request == 7)
				{
					Program.Execute(db, "COMMIT");
					w.EnvChange(9, new byte[0], transaction);
				}
				else if (request == 8)
				{
					Program.Execute(db, "ROLLBACK");
					w.EnvChange(10, new byte[0], transaction);
				}
				else
					throw new NotSupportedException("Transaction request " + request + " is not supported by this stand-in");
				w.Done(0xFD, 0, 0, 0);
			}
			catch (Exception e)
			{
				w.Error(ErrorNumber(e), e.Message);
				w.Done(0xFD, 0x02, 0, 0);
			}
		}

		// Runs each statement of a batch in turn; an error ends the batch.
		void Execute(string text, List<string> names, List<object> values, bool rpc, TdsWriter w)
		{
			List<string> statements = Split(text);
			int doneToken = rpc ? 0xFF : 0xFD;
			bool failed = false;
			for (int i = 0; i < statements.Count && !failed; i++)
			{
				int more = (rpc || i < statements.Count - 1) ? 0x01 : 0;
				using (SqliteCommand cmd = db.CreateCommand())
				{
					cmd.CommandText = Program.Translate(statements[i]);
					for (int p = 0; names != null && p < names.Count; p++)
						cmd.Parameters.AddWithValue(names[p], values[p]);
					try
					{
						Run(cmd, statements[i], doneToken, more, w);
					}
					catch (Exception e)
					{
						w.Error(ErrorNumber(e), e.Message);
						w.Done(doneToken, (rpc ? 0x01 : 0) | 0x02, 0, 0);
						failed = true;
					}
				}
			}
			if (statements.Count == 0 && !rpc)
				w.Done(0xFD, 0, 0, 0);
			if (rpc)
			{
				w.Byte(0x79); // RETURNSTATUS
				w.Int(0);
				w.Done(0xFE, failed ? 0x02 : 0, 0xE0, 0);
			}
		}

		// One statement: rows (COLMETADATA, ROW..., DONE SELECT) or a row count.
		void Run(SqliteCommand cmd, string statement, int doneToken, int more, TdsWriter w)
		{
			using (SqliteDataReader reader = cmd.ExecuteReader())
			{
				int n = reader.FieldCount;
				if (n == 0)
				{
					string verb = statement.TrimStart().Split(' ', '\t', '\r', '\n', '(')[0].ToUpperInvariant();
					int curCmd = verb == "INSERT" ? 0xC3 : verb == "UPDATE" ? 0xC5 : verb == "DELETE" ? 0xC4 : 0;
					if (curCmd == 0)
						w.Done(doneToken, more, 0, 0);
					else
						w.Done(doneToken, more | 0x10, curCmd, reader.RecordsAffected);
					return;
				}
				// column kinds from the values read: 4 or 8 (INTN) for integers, 0 for text
				int[] kinds = new int[n];
				for (int c = 0; c < n; c++)
					kinds[c] = -1;
				Type[] declared = new Type[n];
				for (int c = 0; c < n; c++)
					declared[c] = reader.GetFieldType(c);
				List<object[]> rows = new List<object[]>();
				while (reader.Read())
				{
					object[] row = new object[n];
					reader.GetValues(row);
					rows.Add(row);
					for (int c = 0; c < n; c++)
					{
						if (row[c] == DBNull.Value || kinds[c] == 0)
							continue;
						if (row[c] is long)
						{
							long v = (long)row[c];
							if (v < int.MinValue || v > int.MaxValue)
								kinds[c] = 8;
							else if (kinds[c] != 8)
								kinds[c] = 4;
						}
						else
							kinds[c] = 0;
					}
				}
				// a column of NULLs only (or no rows) takes the column's declared affinity
				for (int c = 0; c < n; c++)
					if (kinds[c] == -1)
						kinds[c] = declared[c] == typeof(long) ? 4 : 0;

				w.Byte(0x81); // COLMETADATA
				w.UShort(n);
				for (int c = 0; c < n; c++)
				{
					w.Int(0);     // user type
					w.UShort(1);  // flags: nullable
					if (kinds[c] == 0)
					{
						w.Byte(0xE7); // NVARCHAR(4000)
						w.UShort(8000);
						w.Bytes(TdsWriter.Collation);
					}
					else
					{
						w.Byte(0x26);
						w.Byte(kinds[c]);
					}
					w.BVarChar(reader.GetName(c));
				}
				foreach (object[] row in rows)
				{
					w.Byte(0xD1); // ROW
					for (int c = 0; c < n; c++)
						WriteValue(w, kinds[c], row[c]);
				}
				w.Done(doneToken, more | 0x10, 0xC1, rows.Count);
			}
		}

		static void WriteValue(TdsWriter w, int kind, object value)
		{
			if (kind == 0)
			{
				if (value == DBNull.Value)
				{
					w.UShort(0xFFFF);
					return;
				}
				string s = Convert.ToString(value, CultureInfo.InvariantCulture);
				if (s.Length > 4000)
					s = s.Substring(0, 4000); // the column is nvarchar(4000)
				w.UShort(s.Length * 2);
				w.Bytes(Encoding.Unicode.GetBytes(s));
			}
			else if (value == DBNull.Value)
				w.Byte(0);
			else
			{
				w.Byte(kind);
				if (kind == 4)
					w.Int((int)(long)value);
				else
					w.Long((long)value);
			}
		}

		// A SQL Server-like error number for what SQLite refused.
		static int ErrorNumber(Exception e)
		{
			if (e.Message.IndexOf("UNIQUE constraint") >= 0)
				return 2627;
			return 50000;
		}

		// Splits a batch on ';' outside quotes and brackets; empty statements are left out.
		static List<string> Split(string text)
		{
			List<string> list = new List<string>();
			char quote = '\0';
			int start = 0;
			for (int i = 0; i <= text.Length; i++)
			{
				char c = i < text.Length ? text[i] : ';';
				if (quote != '\0')
				{
					if (c == quote)
						quote = '\0';
				}
				else if (c == '\'' || c == '"')
					quote = c;
				else if (c == '[')
					quote = ']';
				else if (c == ';')
				{
					string s = text.Substring(start, i - start).Trim();
					if (s.Length > 0)
						list.Add(s);
					start = i + 1;
				}
			}
			return list;
		}
	}
}
