// Form1 as a user drives it, each task from its start in the window, against the SQL Server stand-in.
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using PlexityHide.GTP;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization=true)]

namespace mp3SortMoveAndDiff.Tests
{
	public class Form1Tests : IClassFixture<SqlServerStandIn>, IDisposable
	{
		private SqlServerStandIn server;
		private Form1 form;
		private string scanLabel;

		public Form1Tests(SqlServerStandIn server)
		{
			this.server=server;
			// The files table is emptied before each test, so counts such as Db.Count("1=1") see
			// only the rows that test adds.
			Db.Scalar("delete from files");
		}

		public void Dispose()
		{
			// Tests that never open a window leave form null.
			if (this.form!=null)
				this.form.Dispose();
		}

		private Control Field(string name)
		{
			// Reads a private field of the form by its exact name, so these strings must match
			// Form1's field names.
			return (Control)Ui.Get(this.form, name);
		}

		// the scan's own label texts, apart from the window's count
		private void RememberScanLabel(object sender, EventArgs e)
		{
			string text=((Control)sender).Text;
			// Texts such as "files: 300 dups: 0" are kept and "File count in DB: N" from
			// UpdateFileCount is passed over, so the last kept text is the scan's.
			if (text.StartsWith("files:"))
				this.scanLabel=text;
		}

		private Grid Grid(string name)
		{
			return (Grid)Ui.Get(this.form, name);
		}

		private DataTable Table(string dataSet)
		{
			// The named DataSet's files table; tests hold on to this reference, so later searches
			// are expected to refill the same table object.
			return ((DataSet)Ui.Get(this.form, dataSet)).Tables["files"];
		}

		private string IndexButtons()
		{
			string texts="";
			// Six buttons, each text followed by a bar: with three artists this gives
			// "Abba|Blur|Crea||||".
			for (int i=1; i<=6; i++)
				texts+=Field("buttonIndex"+i).Text+"|";
			return texts;
		}

		private void Search(string column, string text)
		{
			((RadioButton)Field("radioButton"+column)).Checked=true;
			Field("textBoxSearch").Text=text;
			// Ui.Click passes the buttonSearch field as sender, taken from the handler name up to
			// its first underscore.
			Ui.Click(this.form, "buttonSearch_Click_1");
		}

		private void Key(Grid grid, GridNode node, char key)
		{
			// Focusing the node's first cell makes the handler treat that row as the current one.
			grid.GridStructure.FocusedCell=node.GetCell(0);
			Ui.Call(grid, "OnKeyPress", new KeyPressEventArgs(key));
		}

		// A left click on the cell, as the grid gets it from the mouse
		private void ClickCell(Grid grid, Cell cell)
		{
			// Probes the grid every 8 pixels across and 2 down and sends one mouse-down at the
			// first point that maps to the cell; if no probe hits it, nothing is sent.
			for (int y=0; y<grid.Height; y+=2)
				for (int x=0; x<grid.Width; x+=8)
					if (grid.GridStructure.CellFromXY(x, y)==cell)
					{
						Ui.Call(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
						return;
					}
		}

		private void AddSongs()
		{
			// Five rows over three artists: Gold is an album of both Abba and Cream, and Blur's
			// album has the artist's name.
			Db.AddSong("/m/Abba/Gold/1.mp3", "Abba", "Gold", "Waterloo", "1974");
			Db.AddSong("/m/Abba/Gold/2.mp3", "Abba", "Gold", "SOS", "1975");
			Db.AddSong("/m/Abba/Arrival/1.mp3", "Abba", "Arrival", "Fernando", "1976");
			Db.AddSong("/m/Cream/Gold/1.mp3", "Cream", "Gold", "Badge", "1969");
			Db.AddSong("/m/Blur/Blur/1.mp3", "Blur", "Blur", "Song 2", "1997");
		}

		[Fact]
		public void StartShowsSongCountIndexButtonsAndArtists()
		{
			this.AddSongs();
			this.form=Ui.Open();
			// The label and the window title both count the five rows; the index buttons are
			// expected to cut Cream to its first four letters.
			Assert.Equal("File count in DB: 5", Field("labelFileCount").Text);
			Assert.Equal("mp3SearchAndPlay songs in DB: 5", this.form.Text);
			// three artists: the buttons past them show nothing
			Assert.Equal("Abba|Blur|Crea||||", this.IndexButtons());
			// Root nodes come in name order, so Blur sits between Abba and Cream.
			NodeCollection artists=this.Grid("gridTree").GridStructure.RootNodes;
			Assert.Equal(3, artists.Count);
			Assert.Equal("Blur", artists[1].GetCell(0).Content.Value);
		}

		[Fact]
		public void StartWithServerDownNamesTheConnectionString()
		{
			this.form=new Form1();
			SqlConnection db=(SqlConnection)Ui.Get(this.form, "sqlConnectionMusicFilesDB");
			// Nothing listens on port 1 of the local host, and the five-second connect timeout
			// bounds how long Show waits before the failure is reported.
			db.ConnectionString="data source=127.0.0.1,1;initial catalog=musicfiles;user id=musicfiles;password=musicfiles;connect timeout=5";
			using (MessageBoxAnswers answers=new MessageBoxAnswers(DialogResult.OK))
			{
				// Show runs Form1_Load, whose error box is answered OK; its text must end with the
				// connection string.
				this.form.Show();
				Assert.EndsWith(") "+db.ConnectionString, (string)answers.Texts[0]);
			}
		}

		[Fact]
		public void LookInFoldersStoresTagsAndCountsDuplicates()
		{
			string dir=Path.Combine(this.server.Folder, "scan");
			Directory.CreateDirectory(Path.Combine(dir, "sub"));
			// a first frame of 300 bytes
			Mp3.WriteId3v2(Path.Combine(dir, "long.mp3"), 100, Mp3.Frame("COMM", new string('x', 300)), Mp3.Frame("TPE1", "Abba"), Mp3.Frame("TALB", "Gold"), Mp3.Frame("TIT2", "Waterloo"), Mp3.Frame("TYER", "1974"));
			// no padding: the last frame ends where the tag does
			Mp3.WriteId3v2(Path.Combine(dir, "tight.mp3"), 0, Mp3.Frame("TIT2", "SOS"), Mp3.Frame("TPE1", "Abba"), Mp3.Frame("TALB", "Gold"), Mp3.Frame("TYER", "1975"));
			// Only an ID3v1 tag with no year, so the year column is expected to be empty.
			Mp3.WriteId3v1(Path.Combine(dir, "sub/v1.mp3"), "Help", "Beatles", "Help!");
			// Only an artist frame; the song is expected to fall back to the file name without its
			// extension.
			Mp3.WriteId3v2(Path.Combine(dir, "sub/untitled.mp3"), 10, Mp3.Frame("TPE1", "Blur"));
			this.form=Ui.Open();

			// SearchForMp3 runs here on the test thread; the pump lets the label updates it posts
			// reach the window.
			Ui.Call(this.form, "SearchForMp3", dir);
			Ui.Pump(50);
			Assert.Equal("files: 4 dups: 0", Field("labelFileCount").Text);
			// @p3 appears twice, so song and orgsong must both hold the title.
			string where="path=@p0 and artist=@p1 and album=@p2 and song=@p3 and year=@p4 and orgsong=@p3";
			Assert.Equal(1, Db.Count(where, Path.Combine(dir, "long.mp3"), "Abba", "Gold", "Waterloo", "1974"));
			Assert.Equal(1, Db.Count(where, Path.Combine(dir, "tight.mp3"), "Abba", "Gold", "SOS", "1975"));
			Assert.Equal(1, Db.Count(where, Path.Combine(dir, "sub/v1.mp3"), "Beatles", "Help!", "Help", ""));
			// no title: the file name
			Assert.Equal(1, Db.Count("artist='Blur' and song='untitled'"));

			// Scanning the same folder again: the label counts on from 4 to 8 files, the four new
			// ones counted as duplicates, and the table keeps its four rows.
			Ui.Call(this.form, "SearchForMp3", dir);
			Ui.Pump(50);
			Assert.Equal("files: 8 dups: 4", Field("labelFileCount").Text);
			Assert.Equal(4, Db.Count("1=1"));
		}

		[Fact]
		public void LookInFoldersRunsBesideTheWindowAndAfterACancelledDialog()
		{
			string dir=Path.Combine(this.server.Folder, "many");
			Directory.CreateDirectory(dir);
			// 300 files give the scan thread enough work to overlap the window's own queries
			// below.
			for (int i=0; i<300; i++)
				Mp3.WriteId3v2(Path.Combine(dir, i+".mp3"), 0, Mp3.Frame("TIT2", "Song "+i));
			this.form=Ui.Open();
			// on the Admin tab, where the label shows
			((TabControl)Field("tabControl1")).SelectedTab=(TabPage)Field("tabPage1");
			((FolderBrowserDialog)Ui.Get(this.form, "folderBrowserDialog1")).SelectedPath=dir;
			// UpdateFileCount writes to this same label, so the handler keeps the scan's last text
			// apart.
			Field("labelFileCount").TextChanged+=new EventHandler(this.RememberScanLabel);
			// The OK answers the folder dialog, whose SelectedPath is already set.
			using (new MessageBoxAnswers(DialogResult.OK))
				Ui.Click(this.form, "button1_Click");
			// Taken right after the first click: the thread that search started, which the
			// cancelled second click must leave running.
			Thread scan=(Thread)Ui.Get(this.form, "lookInFoldersThread");
			// the window's own queries meanwhile
			for (int i=0; i<20; i++)
			{
				Ui.Call(this.form, "UpdateFileCount");
				Ui.Pump(1);
			}
			// a second search, cancelled: the first one goes on
			using (new MessageBoxAnswers(DialogResult.Cancel))
				Ui.Click(this.form, "button1_Click");
			// Waits up to 1000 rounds of 20 ms for the scan thread to end; the last pump lets its
			// final label text arrive.
			for (int i=0; i<1000 && scan.IsAlive; i++)
				Ui.Pump(20);
			Ui.Pump(50);
			Assert.Equal("files: 300 dups: 0", this.scanLabel);
			Assert.Equal(300, Db.Count("1=1"));
		}

		[Fact]
		public void WipeDbDeletesOnlyWhenConfirmedTwice()
		{
			this.AddSongs();
			this.form=Ui.Open();
			// Yes to the first question and No to the second must leave all five rows and the
			// count label unchanged.
			using (new MessageBoxAnswers(DialogResult.Yes, DialogResult.No))
				Ui.Click(this.form, "WipeDB_Click");
			Assert.Equal(5, Db.Count("1=1"));
			Assert.Equal("File count in DB: 5", Field("labelFileCount").Text);

			using (new MessageBoxAnswers(DialogResult.Yes, DialogResult.Yes))
				Ui.Click(this.form, "WipeDB_Click");
			Assert.Equal(0, Db.Count("1=1"));
			Assert.Equal("File count in DB: 0", Field("labelFileCount").Text);
		}

		[Fact]
		public void SearchMatchesPrefixOrWildcardInColumnOrder()
		{
			this.AddSongs();
			this.form=Ui.Open();
			// A plain text matches as a prefix regardless of case, so s finds Song 2 and SOS, in
			// that column order, and no other song.
			this.Search("Song", "s");
			DataTable found=this.Table("dataSetForSearch");
			Assert.Equal(2, found.Rows.Count);
			Assert.Equal("Song 2", found.Rows[0]["song"]);
			Assert.Equal("SOS", found.Rows[1]["song"]);
			Assert.Equal(2, this.Grid("gridSearch").GridStructure.RootNodes.Count);

			// Enter in the text box searches too
			((RadioButton)Field("radioButtonAlbum")).Checked=true;
			Field("textBoxSearch").Text="*rr*";
			// The key handler gets a null sender and a carriage return, as Enter gives.
			Ui.Call(this.form, "textBoxSearch_KeyPress", null, new KeyPressEventArgs('\r'));
			Assert.Equal(1, found.Rows.Count);
			Assert.Equal("Arrival", found.Rows[0]["album"]);
		}

		[Fact]
		public void SearchCutsMoreThan1000Rows()
		{
			// 1001 rows under one artist, one more than the search keeps.
			for (int i=0; i<1001; i++)
				Db.AddSong("/m/"+i+".mp3", "Many", "", "Song "+i, "");
			this.form=Ui.Open();
			using (MessageBoxAnswers answers=new MessageBoxAnswers(DialogResult.OK))
			{
				this.Search("Artist", "Many");
				Assert.Equal("Answer reduced to 1000 rows from 1001", answers.Texts[0]);
			}
			Assert.Equal(1000, this.Table("dataSetForSearch").Rows.Count);
		}

		[Fact]
		public void IndexButtonsPageAndSearch()
		{
			// Eight artists for six buttons, so the names need more than one page.
			foreach (string artist in new string[] {"Aaaa", "Bbbb", "Cccc", "Dddd", "Eeee", "Ffff", "Gggg", "Hhhh"})
				Db.AddSong("/m/"+artist+".mp3", artist, "Same", artist+" song", "");
			this.form=Ui.Open();
			// The first page shows five names with >> in the last button.
			Assert.Equal("Aaaa|Bbbb|Cccc|Dddd|Eeee|>>|", this.IndexButtons());
			// Button 6 holds >>: each press moves on by one name, and once << takes button 1 only
			// four names fit between the arrows.
			Ui.Call(this.form, "buttonIndex1_Click", Field("buttonIndex6"), EventArgs.Empty);
			Assert.Equal("<<|Bbbb|Cccc|Dddd|Eeee|>>|", this.IndexButtons());
			Ui.Call(this.form, "buttonIndex1_Click", Field("buttonIndex6"), EventArgs.Empty);
			// Two more presses start at Dddd, from where five names reach the end, so >> goes and
			// button 6 holds Hhhh.
			Ui.Call(this.form, "buttonIndex1_Click", Field("buttonIndex6"), EventArgs.Empty);
			Assert.Equal("<<|Dddd|Eeee|Ffff|Gggg|Hhhh|", this.IndexButtons());
			// << in button 1 moves back one name, to Cccc.
			Ui.Call(this.form, "buttonIndex1_Click", Field("buttonIndex1"), EventArgs.Empty);
			Assert.Equal("<<|Cccc|Dddd|Eeee|Ffff|>>|", this.IndexButtons());

			// Button 3 holds Dddd: pressing a name puts it in the search box and searches the
			// checked column.
			Ui.Call(this.form, "buttonIndex1_Click", Field("buttonIndex3"), EventArgs.Empty);
			Assert.Equal("Dddd", Field("textBoxSearch").Text);
			Assert.Equal("Dddd song", this.Table("dataSetForSearch").Rows[0]["song"]);

			// another column rebuilds them: one album
			((RadioButton)Field("radioButtonAlbum")).Checked=true;
			Ui.Click(this.form, "radioButtonAlbum_Click");
			Assert.Equal("Same||||||", this.IndexButtons());
		}

		[Fact]
		public void PlaylistTakesSearchRowsAndBackspaceRemoves()
		{
			this.AddSongs();
			this.form=Ui.Open();
			// Badge, Fernando, Song 2, SOS, Waterloo
			this.Search("Song", "*");
			Grid search=this.Grid("gridSearch");
			// Enter on SOS, the fourth row, adds it to the playlist and takes it out of the search
			// grid, leaving four rows.
			this.Key(search, search.GridStructure.RootNodes[3], '\r');
			DataTable playList=this.Table("dataSetFilesPlayList");
			Assert.Equal(1, playList.Rows.Count);
			Assert.Equal("SOS", playList.Rows[0]["song"]);
			Assert.Equal(4, search.GridStructure.RootNodes.Count);
			// Index 3 now holds Waterloo, so this Enter adds it as well.
			this.Key(search, search.GridStructure.RootNodes[3], '\r');

			Grid grid=this.Grid("gridPlayList");
			Assert.Equal(2, grid.GridStructure.RootNodes.Count);
			// Backspace on the first playlist row removes SOS from the playlist table.
			this.Key(grid, grid.GridStructure.RootNodes[0], (char)Keys.Back);
			Assert.Equal(1, playList.Rows.Count);
			Assert.Equal("Waterloo", playList.Rows[0]["song"]);
		}

		[Fact]
		public void PlayGoesThroughThePlaylist()
		{
			string dir=Path.Combine(this.server.Folder, "play");
			Directory.CreateDirectory(dir);
			// Zero-filled 100-byte files give the player paths that exist.
			File.WriteAllBytes(Path.Combine(dir, "1.mp3"), new byte[100]);
			File.WriteAllBytes(Path.Combine(dir, "2.mp3"), new byte[100]);
			Db.AddSong(Path.Combine(dir, "1.mp3"), "Abba", "Gold", "Waterloo", "1974");
			Db.AddSong(Path.Combine(dir, "2.mp3"), "Blur", "Blur", "Song 2", "1997");
			this.form=Ui.Open();
			this.Search("Song", "*");
			Grid search=this.Grid("gridSearch");
			// Song 2 sorts before Waterloo, so two presses on the first row queue Song 2, then
			// Waterloo.
			this.Key(search, search.GridStructure.RootNodes[0], '\r');
			this.Key(search, search.GridStructure.RootNodes[0], '\r');
			DataTable playList=this.Table("dataSetFilesPlayList");
			Control status=Field("labelPlayerStat");
			System.Timers.Timer timer=(System.Timers.Timer)Ui.Get(this.form, "timer1");

			// A song leaves the playlist once it plays; each wait allows up to 300 rounds of 20
			// ms.
			for (int i=0; i<300 && status.Text!="Playing : Blur//Blur//Song 2"; i++)
				Ui.Pump(20);
			Assert.Equal(1, playList.Rows.Count);
			for (int i=0; i<300 && status.Text!="Playing : Abba//Gold//Waterloo"; i++)
				Ui.Pump(20);
			Assert.Equal("Playing : Abba//Gold//Waterloo", status.Text);
			Assert.Equal(0, playList.Rows.Count);
			// With the playlist empty after the last song, timer1 must be stopped.
			Assert.False(timer.Enabled);
		}

		[Fact]
		public void TreeLoadsAlbumsAndSongsAndAddsToPlaylist()
		{
			this.AddSongs();
			this.form=Ui.Open();
			Grid tree=this.Grid("gridTree");
			GridNode abba=tree.GridStructure.RootNodes[0];
			// Expanding an artist loads its albums in name order.
			abba.Expanded=true;
			Assert.Equal(2, abba.SubNodes.Count);
			Assert.Equal("Arrival", abba.SubNodes[0].GetCell(0).Content.Value);
			GridNode gold=abba.SubNodes[1];
			// Enter on an album node expands it and loads its songs.
			this.Key(tree, gold, '\r');
			Assert.True(gold.Expanded);
			// Cream's Gold stays apart
			Assert.Equal(2, gold.SubNodes.Count);
			Assert.Equal("SOS", gold.SubNodes[0].GetCell(0).Content.Value);

			// Enter on a song node adds a playlist row with the song's path, artist, album and
			// title.
			this.Key(tree, gold.SubNodes[1], '\r');
			DataRow added=this.Table("dataSetFilesPlayList").Rows[0];
			Assert.Equal("/m/Abba/Gold/1.mp3", added["path"]);
			Assert.Equal("Abba//Gold//Waterloo", added["artist"]+"//"+added["album"]+"//"+added["song"]);

			Db.AddSong("/m/Doors/x.mp3", "Doors", "L.A. Woman", "Riders", "1971");
			// F5 on key-up reloads the artists, four now with Doors.
			Ui.Call(tree, "OnKeyUp", new KeyEventArgs(Keys.F5));
			Assert.Equal(4, tree.GridStructure.RootNodes.Count);
		}

		[Fact]
		public void FillBlanksFromFoldersAndSave()
		{
			// Empty artist and album and spaces around the song; the values are expected to come
			// from the folders of the path, /m/Abba/Gold.
			Db.AddSong("/m/Abba/Gold/1.mp3", "", "", " Waterloo ", "1974");
			Db.AddSong("/m/Blur/Blur/1.mp3", "Blur ", "Blur", "Song 2", "1997");
			this.form=Ui.Open();
			// Both years start with 19, so both rows land in the search grid.
			this.Search("Year", "19");
			Ui.Click(this.form, "buttonFillInBlanks_Click");
			// Filling blanks changes only the rows in the window; nothing reaches the database
			// before Save.
			Assert.Equal(0, Db.Count("artist='Abba'"));
			Ui.Click(this.form, "buttonSave_Click");
			Assert.Equal(1, Db.Count("artist='Abba' and album='Gold' and song='Waterloo'"));
			Assert.Equal(1, Db.Count("artist='Blur' and album='Blur'"));
		}

		[Fact]
		public void EditedCellIsSaved()
		{
			this.AddSongs();
			// orgalbum needs a value for the check below that Save leaves it alone.
			Db.Scalar("update files set orgalbum=album");
			this.form=Ui.Open();
			this.Search("Song", "Badge");
			// Editing must be on before a click opens an editor on the cell.
			Ui.Click(this.form, "buttonEnableEdit_Click");
			Grid search=this.Grid("gridSearch");
			Cell album=search.GridStructure.RootNodes[0].GetCell(1);
			search.GridStructure.FocusedCell=album;
			this.ClickCell(search, album);
			// The click is expected to put a TextBox among the grid's child controls; setting its
			// text and pressing Enter commits the value to the row.
			foreach (Control editor in search.Controls)
				if (editor is TextBox)
				{
					editor.Text="Disraeli Gears";
					Ui.Call(editor, "OnKeyDown", new KeyEventArgs(Keys.Enter));
				}
			Assert.Equal("Disraeli Gears", this.Table("dataSetForSearch").Rows[0]["album"]);
			Ui.Click(this.form, "buttonSave_Click");
			// the original value stays
			Assert.Equal(1, Db.Count("song='Badge' and album='Disraeli Gears' and orgalbum='Gold'"));
		}

		[Fact]
		public void BatchRenameCommitsOnOkOnly()
		{
			this.AddSongs();
			this.form=Ui.Open();
			Field("textBoxOldName").Text="Abba";
			Field("textBoxNewName").Text="Agnetha";
			using (MessageBoxAnswers answers=new MessageBoxAnswers(DialogResult.Cancel))
			{
				Ui.Click(this.form, "buttonBatchRename_Click");
				// The question names the three Abba rows; Cancel must leave them unchanged.
				Assert.Equal("Update affects 3 rows. Commit?", answers.Texts[0]);
			}
			Assert.Equal(3, Db.Count("artist='Abba'"));
			// OK commits the rename of all three.
			using (new MessageBoxAnswers(DialogResult.OK))
				Ui.Click(this.form, "buttonBatchRename_Click");
			Assert.Equal(0, Db.Count("artist='Abba'"));
			Assert.Equal(3, Db.Count("artist='Agnetha'"));
		}
	}
}
