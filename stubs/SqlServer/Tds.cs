// A small stand-in for SQL Server for this machine (TDS to SQLite), not SQL Server.
// TDS packets, and the reading and writing of the values inside them.
using System;
using System.IO;
using System.Text;

namespace SqlServerStandIn
{
	// Cuts TDS messages out of packets and back into packets.
	public class TdsPackets
	{
		Stream stream;
		int spid;
		byte packetId;
		public int PacketSize = 4096;

		public TdsPackets(Stream stream, int spid)
		{
			this.stream = stream;
			this.spid = spid;
		}

		// Reads packets up to the one marked end of message; null when the client has gone.
		public byte[] ReadMessage(out int type)
		{
			type = 0;
			MemoryStream message = new MemoryStream();
			byte[] header = new byte[8];
			while (true)
			{
				if (!ReadFully(header, 8))
					return null;
				type = header[0];
				int length = (header[2] << 8) | header[3];
				byte[] data = new byte[length - 8];
				if (!ReadFully(data, data.Length))
					return null;
				message.Write(data, 0, data.Length);
				if ((header[1] & 0x01) != 0)
					return message.ToArray();
			}
		}

		bool ReadFully(byte[] buffer, int count)
		{
			int done = 0;
			while (done < count)
			{
				int n = stream.Read(buffer, done, count - done);
				if (n <= 0)
					return false;
				done += n;
			}
			return true;
		}

		// Sends a reply (type 4, tabular result) in packets of the negotiated size.
		public void WriteMessage(byte[] data)
		{
			int chunk = PacketSize - 8;
			int offset = 0;
			do
			{
				int n = Math.Min(chunk, data.Length - offset);
				bool last = offset + n >= data.Length;
				byte[] packet = new byte[n + 8];
				packet[0] = 4;
				packet[1] = (byte)(last ? 1 : 0);
				packet[2] = (byte)((n + 8) >> 8);
				packet[3] = (byte)(n + 8);
				packet[4] = (byte)(spid >> 8);
				packet[5] = (byte)spid;
				packet[6] = ++packetId;
				Array.Copy(data, offset, packet, 8, n);
				stream.Write(packet, 0, packet.Length);
				offset += n;
			}
			while (offset < data.Length);
			stream.Flush();
		}
	}

	// Reads little-endian values from a message.
	public class TdsReader
	{
		byte[] data;
		public int Pos;

		public TdsReader(byte[] data)
		{
			this.data = data;
		}

		public bool AtEnd
		{
			get { return Pos >= data.Length; }
		}

		public int Byte()
		{
			return data[Pos++];
		}

		public int UShort()
		{
			int v = data[Pos] | (data[Pos + 1] << 8);
			Pos += 2;
			return v;
		}

		public int Int()
		{
			int v = BitConverter.ToInt32(data, Pos);
			Pos += 4;
			return v;
		}

		public long Long()
		{
			long v = BitConverter.ToInt64(data, Pos);
			Pos += 8;
			return v;
		}

		public byte[] Bytes(int count)
		{
			byte[] b = new byte[count];
			Array.Copy(data, Pos, b, 0, count);
			Pos += count;
			return b;
		}

		public string Unicode(int chars)
		{
			string s = Encoding.Unicode.GetString(data, Pos, chars * 2);
			Pos += chars * 2;
			return s;
		}

		// A B_VARCHAR: a length in characters (one byte), then UCS-2.
		public string BVarChar()
		{
			return Unicode(Byte());
		}

		// Skips ALL_HEADERS, whose first four bytes hold its whole length.
		public void SkipAllHeaders()
		{
			Pos += BitConverter.ToInt32(data, Pos);
		}

		// A PLP value (a (max) type): total length, then chunks up to a zero one; null for NULL.
		public byte[] Plp()
		{
			if (Long() == -1)
				return null;
			MemoryStream ms = new MemoryStream();
			int n;
			while ((n = Int()) != 0)
				ms.Write(Bytes(n), 0, n);
			return ms.ToArray();
		}
	}

	// Builds the tokens of a reply.
	public class TdsWriter
	{
		MemoryStream ms = new MemoryStream();

		// SQL_Latin1_General_CP1_CI_AS: LCID 0x0409, CI and AS flags, sort id 52 (code page 1252)
		public static readonly byte[] Collation = new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 };

		public byte[] ToArray()
		{
			return ms.ToArray();
		}

		public void Byte(int v)
		{
			ms.WriteByte((byte)v);
		}

		public void UShort(int v)
		{
			Byte(v);
			Byte(v >> 8);
		}

		public void Int(int v)
		{
			Bytes(BitConverter.GetBytes(v));
		}

		public void Long(long v)
		{
			Bytes(BitConverter.GetBytes(v));
		}

		public void Bytes(byte[] b)
		{
			ms.Write(b, 0, b.Length);
		}

		public void BVarChar(string s)
		{
			if (s.Length > 255)
				s = s.Substring(0, 255);
			Byte(s.Length);
			Bytes(Encoding.Unicode.GetBytes(s));
		}

		public void UsVarChar(string s)
		{
			UShort(s.Length);
			Bytes(Encoding.Unicode.GetBytes(s));
		}

		// DONE (0xFD), DONEPROC (0xFE) or DONEINPROC (0xFF)
		public void Done(int token, int status, int curCmd, long count)
		{
			Byte(token);
			UShort(status);
			UShort(curCmd);
			Long(count);
		}

		// ENVCHANGE whose values are B_VARCHAR
		public void EnvChange(int type, string newValue, string oldValue)
		{
			TdsWriter body = new TdsWriter();
			body.Byte(type);
			body.BVarChar(newValue);
			body.BVarChar(oldValue);
			Token(0xE3, body);
		}

		// ENVCHANGE whose values are B_VARBYTE (collation, transaction descriptors)
		public void EnvChange(int type, byte[] newValue, byte[] oldValue)
		{
			TdsWriter body = new TdsWriter();
			body.Byte(type);
			body.Byte(newValue.Length);
			body.Bytes(newValue);
			body.Byte(oldValue.Length);
			body.Bytes(oldValue);
			Token(0xE3, body);
		}

		public void Error(int number, string message)
		{
			TdsWriter body = new TdsWriter();
			body.Int(number);
			body.Byte(1);
			body.Byte(16);
			body.UsVarChar(message);
			body.BVarChar("SqlServerStandIn");
			body.BVarChar("");
			body.Int(1);
			Token(0xAA, body);
		}

		public void LoginAck()
		{
			TdsWriter body = new TdsWriter();
			body.Byte(1);
			body.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
			body.BVarChar("Microsoft SQL Server");
			body.Bytes(new byte[] { 11, 0, 0, 1 });
			Token(0xAD, body);
		}

		// A token with a two-byte length in front of its body.
		void Token(int token, TdsWriter body)
		{
			byte[] b = body.ToArray();
			Byte(token);
			UShort(b.Length);
			Bytes(b);
		}
	}
}
