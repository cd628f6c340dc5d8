// Test helpers: the SQL Server stand-in that the tests start, Form1 as Main builds it with its private
// members reached by reflection, answers to its message boxes, and small MP3 files.
using System;
using System.Collections;
using System.Configuration;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace mp3SortMoveAndDiff.Tests
{
	/// <summary>
	/// Starts stubs/SqlServer on a new database file, at the port of the tests' App.config.
	/// </summary>
	public class SqlServerStandIn : IDisposable
	{
		/// <summary>
		/// Read once from the test App.config; the data source must be host,port, since the
		/// constructor takes the port after the comma.
		/// </summary>
		public static readonly string ConnectionString=ConfigurationManager.AppSettings["ConnectionString"];
		private Process server;
		private string folder;

		public SqlServerStandIn()
		{
			string top=AppDomain.CurrentDomain.BaseDirectory;
			// Climbs from the output folder to the first folder holding src/musicfiles.sql; the
			// trailing slash is cut because GetDirectoryName would otherwise return the same
			// folder.
			while (!File.Exists(Path.Combine(top, "src/musicfiles.sql")))
				top=Path.GetDirectoryName(top.TrimEnd('/'));
			// Searches every folder under bin and starts the first SqlServer.dll found.
			string[] dlls=Directory.GetFiles(Path.Combine(top, "stubs/SqlServer/bin"), "SqlServer.dll", SearchOption.AllDirectories);
			string port=new SqlConnectionStringBuilder(ConnectionString).DataSource.Split(',')[1];
			// A new folder per fixture keeps each run's database file apart; Dispose deletes it.
			this.folder=Path.Combine(Path.GetTempPath(), "mp3tests-"+Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(this.folder);
			// Arguments: the database file to create, the schema script, and the port to listen
			// on.
			ProcessStartInfo psi=new ProcessStartInfo("dotnet", "\""+dlls[0]+"\" \""+Path.Combine(this.folder, "musicfiles.db")+"\" \""+Path.Combine(top, "src/musicfiles.sql")+"\" "+port);
			psi.UseShellExecute=false;
			this.server=Process.Start(psi);
			// Tries a TCP connection every 100 ms until one succeeds; after about 300 failures,
			// some 30 seconds, the last SocketException is thrown.
			for (int i=0; ; i++)
			{
				try
				{
					new TcpClient("127.0.0.1", int.Parse(port)).Close();
					break;
				}
				catch (SocketException)
				{
					if (i>300)
						throw;
					Thread.Sleep(100);
				}
			}
		}

		public string Folder
		{
			get { return this.folder; }
		}

		public void Dispose()
		{
			this.server.Kill();
			this.server.WaitForExit();
			// Deleted only after the process has exited.
			Directory.Delete(this.folder, true);
		}
	}

	public class Db
	{
		public static object Scalar(string sql, params object[] values)
		{
			// A new connection per call, shared with nothing in Form1.
			using (SqlConnection con=new SqlConnection(SqlServerStandIn.ConnectionString))
			{
				con.Open();
				SqlCommand cmd=new SqlCommand(sql, con);
				for (int i=0; i<values.Length; i++)
					cmd.Parameters.AddWithValue("@p"+i, values[i]==null ? (object)DBNull.Value : values[i]);
				return cmd.ExecuteScalar();
			}
		}

		public static int Count(string where, params object[] values)
		{
			// The where text goes in as is; its @p names refer to the values, and one may appear
			// more than once.
			return Convert.ToInt32(Scalar("select count(*) from files where "+where, values));
		}

		public static void AddSong(string path, string artist, string album, string song, string year)
		{
			Scalar("insert into files(path, artist, album, song, year) values (@p0, @p1, @p2, @p3, @p4)", path, artist, album, song, year);
		}
	}

	public class Ui
	{
		/// <summary>
		/// Form1 as Main makes it, shown so that Form1_Load runs.
		/// </summary>
		public static Form1 Open()
		{
			Form1 form=new Form1();
			form.Show();
			// The pump lets Form1_Load and the messages it queues run before the test reads the
			// window.
			Pump(100);
			return form;
		}

		public static void Pump(int milliseconds)
		{
			// DoEvents runs at least once even for 0 ms, with 5 ms sleeps between rounds.
			DateTime end=DateTime.Now.AddMilliseconds(milliseconds);
			do
			{
				Application.DoEvents();
				Thread.Sleep(5);
			}
			while (DateTime.Now<end);
		}

		public static object Call(object target, string name, params object[] args)
		{
			try
			{
				// Finds public or non-public instance methods, including protected ones such as a
				// grid's OnKeyPress.
				return target.GetType().GetMethod(name, BindingFlags.Instance|BindingFlags.NonPublic|BindingFlags.Public).Invoke(target, args);
			}
			catch (TargetInvocationException ex)
			{
				// Rethrows the handler's own exception so the test reports it rather than the
				// reflection wrapper.
				throw ex.InnerException;
			}
		}

		public static object Get(object target, string name)
		{
			// Only private instance fields, such as the controls Form1 declares.
			return target.GetType().GetField(name, BindingFlags.Instance|BindingFlags.NonPublic).GetValue(target);
		}

		public static void Click(Form1 form, string handler)
		{
			// The sender is the field named by the handler up to its first underscore:
			// buttonSearch_Click_1 sends buttonSearch, WipeDB_Click sends WipeDB.
			Call(form, handler, Get(form, handler.Substring(0, handler.IndexOf('_'))), EventArgs.Empty);
		}
	}

	/// <summary>
	/// Answers the message boxes and folder dialogs that show while it lives, in turn, and keeps
	/// their texts.
	/// </summary>
	public class MessageBoxAnswers : IDisposable
	{
		public ArrayList Texts=new ArrayList();
		private DialogResult[] answers;
		/// <summary>
		/// A Windows Forms timer ticks on the UI thread, also while a modal box runs its own
		/// message loop.
		/// </summary>
		private System.Windows.Forms.Timer timer=new System.Windows.Forms.Timer();

		public MessageBoxAnswers(params DialogResult[] answers)
		{
			this.answers=answers;
			this.timer.Interval=50;
			this.timer.Tick+=new EventHandler(this.timer_Tick);
			this.timer.Start();
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			// Picks an open form by type name; if several match, the last one listed is answered.
			Form box=null;
			foreach (Form f in Application.OpenForms)
				if (f.GetType().Name=="MessageBoxForm"||f.GetType().Name=="DialogForm")
					box=f;
			if (box!=null)
			{
				// A message box keeps its text in the private msgbox_text field; other dialogs
				// give their title instead.
				FieldInfo text=box.GetType().GetField("msgbox_text", BindingFlags.Instance|BindingFlags.NonPublic);
				this.Texts.Add(text!=null ? text.GetValue(box) : box.Text);
				// The nth box answered gets the nth answer; setting DialogResult closes the modal
				// box.
				box.DialogResult=this.answers[this.Texts.Count-1];
			}
		}

		public void Dispose()
		{
			// Boxes that show after this are no longer answered.
			this.timer.Dispose();
		}
	}

	public class Mp3
	{
		private static readonly byte[] FrameData=new byte[] {0xFF, 0xFB, 0x90, 0x64, 0, 0, 0, 0};

		public static byte[] Frame(string id, string text)
		{
			// Ten header bytes (ID, four size bytes, two flag bytes), an encoding byte left zero,
			// then the text: TPE1 with Abba makes 15 bytes.
			byte[] frame=new byte[11+text.Length];
			Encoding.ASCII.GetBytes(id, 0, 4, frame, 0);
			// The size counts the encoding byte and the text but not the header: Abba gives 5,
			// written big-endian as 0,0,0,5.
			int size=text.Length+1;
			frame[4]=(byte)(size>>24);
			frame[5]=(byte)(size>>16);
			frame[6]=(byte)(size>>8);
			frame[7]=(byte)size;
			Encoding.ASCII.GetBytes(text, 0, text.Length, frame, 11);
			return frame;
		}

		/// <summary>
		/// An ID3v2.3 tag of these frames and that many bytes of padding, then frame data.
		/// </summary>
		public static void WriteId3v2(string path, int padding, params byte[][] frames)
		{
			MemoryStream tag=new MemoryStream();
			foreach (byte[] frame in frames)
				tag.Write(frame, 0, frame.Length);
			tag.Write(new byte[padding], 0, padding);
			// The size excludes the 10-byte header: long.mp3 has frames of 311, 15, 15, 19 and 15
			// bytes plus 100 padding, 475 in all.
			int size=(int)tag.Length;
			MemoryStream file=new MemoryStream();
			// ID3, version 3.0, no flags, then the size in four 7-bit bytes: 475 is 3*128+91,
			// written 0,0,3,91.
			file.Write(new byte[] {(byte)'I', (byte)'D', (byte)'3', 3, 0, 0, (byte)((size>>21)&0x7F), (byte)((size>>14)&0x7F), (byte)((size>>7)&0x7F), (byte)(size&0x7F)}, 0, 10);
			tag.WriteTo(file);
			file.Write(FrameData, 0, FrameData.Length);
			File.WriteAllBytes(path, file.ToArray());
		}

		/// <summary>
		/// Frame data, then an ID3v1 tag at the end of the file.
		/// </summary>
		public static void WriteId3v1(string path, string title, string artist, string album)
		{
			// The ID3v1 tag is the last 128 bytes: TAG, then 30-byte title, artist and album
			// fields at offsets 3, 33 and 63; year and the rest stay zero.
			byte[] file=new byte[FrameData.Length+128];
			FrameData.CopyTo(file, 0);
			int tag=FrameData.Length;
			Encoding.ASCII.GetBytes("TAG", 0, 3, file, tag);
			Encoding.ASCII.GetBytes(title, 0, title.Length, file, tag+3);
			Encoding.ASCII.GetBytes(artist, 0, artist.Length, file, tag+33);
			Encoding.ASCII.GetBytes(album, 0, album.Length, file, tag+63);
			File.WriteAllBytes(path, file);
		}
	}
}
