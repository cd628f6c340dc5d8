/*
 * Indexes MP3 files into a SQL Server table named files, then lets the user search it, browse it
 * as an artist/album/song tree, edit tags, and queue songs for the embedded media player. A worker
 * thread walks a chosen folder tree; HandleFile reads each file's ID3v2 frames through GetTag, or
 * else the ID3v1 block at the end of the file, and inserts one row at a time through
 * sqlDataAdapter1, posting progress back to the UI thread with BeginInvoke. Searches fill
 * dataSetForSearch, and double-click or Enter copies rows into dataSetFilesPlayList. A one-second
 * timer starts row 0 of that queue whenever the player is idle. Form1_Load opens the two
 * connections that every later query uses, so it must run before any other handler.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace mp3SortMoveAndDiff
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private System.Windows.Forms.Label labelFileCount;
		/// <summary>
		/// Opened in Form1_Load and shared by the count, wipe, index-button and tree queries and by
		/// sqlDataAdapter1's select, update and delete commands; inserts get their own connection
		/// in Form1_Load.
		/// </summary>
		private System.Data.SqlClient.SqlConnection sqlConnectionMusicFilesDB;
		/// <summary>
		/// Writes rows of the table mapped as files; HandleFile uses it for inserts from the worker
		/// thread and buttonSave_Click for edits made to the search results.
		/// </summary>
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapter1;
		private System.Windows.Forms.RadioButton radioButtonArtist;
		private System.Windows.Forms.RadioButton radioButtonAlbum;
		private System.Windows.Forms.RadioButton radioButtonSong;
		private System.Windows.Forms.RadioButton radioButtonYear;
		private System.Windows.Forms.Button buttonSearch;
		private System.Windows.Forms.TextBox textBoxSearch;
		/// <summary>
		/// Takes the main connection string in Form1_Load; the search adapter and the batch rename
		/// run on it.
		/// </summary>
		private System.Data.SqlClient.SqlConnection sqlConnectionMusicFilesSearch;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterSearch;
		private AxWMPLib.AxWindowsMediaPlayer axWindowsMediaPlayer1;
		private PlexityHide.GTP.Grid gridPlayList;
		/// <summary>
		/// The play queue: row 0 is the next song timer1_Elapsed starts, and grid node indexes
		/// equal row indexes.
		/// </summary>
		private mp3SortMoveAndDiff.DataSetForSearch dataSetFilesPlayList;
		/// <summary>
		/// Elapsed is raised on the form's thread because SynchronizingObject is the form, so the
		/// handler may touch controls.
		/// </summary>
		private System.Timers.Timer timer1;
		private System.Windows.Forms.Label labelPlayerStat;
		private System.Windows.Forms.Button WipeDB;
		private System.Data.SqlClient.SqlCommand sqlCommand1;
		/// <summary>
		/// Holds the current search result; AddToPlayList and buttonFillInBlanks_Click treat grid
		/// node i as row i of this table.
		/// </summary>
		private mp3SortMoveAndDiff.DataSetForSearch dataSetForSearch;
		/// <summary>
		/// Staging table for the folder search; it holds at most the one row HandleFile is
		/// inserting.
		/// </summary>
		private mp3SortMoveAndDiff.DataSetForSearch dataSetLookInFolders1;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand2;
		private System.Data.SqlClient.SqlCommand sqlInsertCommand2;
		private System.Data.SqlClient.SqlCommand sqlUpdateCommand2;
		private System.Data.SqlClient.SqlCommand sqlDeleteCommand2;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.Button buttonIndex1;
		private System.Windows.Forms.Button buttonIndex2;
		private System.Windows.Forms.Button buttonIndex3;
		private System.Windows.Forms.Button buttonIndex4;
		private System.Windows.Forms.Button buttonIndex5;
		private System.Windows.Forms.Button buttonIndex6;
		/// <summary>
		/// Next id handed out by GetCorrectRow when it appends a row.
		/// </summary>
		private int id=0;
		private System.Windows.Forms.Button buttonFillInBlanks;
		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.Button buttonEnableEdit;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand1;
		private System.Data.SqlClient.SqlCommand sqlInsertCommand1;
		private System.Data.SqlClient.SqlCommand sqlUpdateCommand1;
		private System.Data.SqlClient.SqlCommand sqlDeleteCommand1;
		private System.Data.SqlClient.SqlCommand sqlCommandBatchRename;
		private PlexityHide.GTP.Grid gridSearch;
		private System.Windows.Forms.Button buttonBatchRename;
		private System.Windows.Forms.TextBox textBoxNewName;
		private System.Windows.Forms.TextBox textBoxOldName;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private PlexityHide.GTP.Grid gridTree;
	
		/// <summary>
		/// Artist, album and song of the track last started by timer1_Elapsed, shown in the status
		/// label by the play-state handler.
		/// </summary>
		private string npArtist="";
		private string npAlbum="";
		private string npSong="";

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// A running folder search ends with the window
				if (lookInFoldersThread!=null)
				{
					// Abort and then Join ensure the worker no longer touches the staging table or
					// the label by the time components are disposed.
					lookInFoldersThread.Abort();
					lookInFoldersThread.Join();
				}
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
			System.Configuration.AppSettingsReader configurationAppSettings = new System.Configuration.AppSettingsReader();
			PlexityHide.GTP.CellLayout cellLayout1 = new PlexityHide.GTP.CellLayout();
			PlexityHide.GTP.LineOption lineOption1 = new PlexityHide.GTP.LineOption();
			PlexityHide.GTP.LineOption lineOption2 = new PlexityHide.GTP.LineOption();
			PlexityHide.GTP.LineOption lineOption3 = new PlexityHide.GTP.LineOption();
			PlexityHide.GTP.LineOption lineOption4 = new PlexityHide.GTP.LineOption();
			PlexityHide.GTP.GridColumn gridColumn1 = new PlexityHide.GTP.GridColumn();
			PlexityHide.GTP.GridColumn gridColumn2 = new PlexityHide.GTP.GridColumn();
			PlexityHide.GTP.GridColumn gridColumn3 = new PlexityHide.GTP.GridColumn();
			PlexityHide.GTP.GridColumn gridColumn4 = new PlexityHide.GTP.GridColumn();
			PlexityHide.GTP.CellLayout cellLayout2 = new PlexityHide.GTP.CellLayout();
			PlexityHide.GTP.LineOption lineOption5 = new PlexityHide.GTP.LineOption();
			PlexityHide.GTP.LineOption lineOption6 = new PlexityHide.GTP.LineOption();
			PlexityHide.GTP.LineOption lineOption7 = new PlexityHide.GTP.LineOption();
			PlexityHide.GTP.LineOption lineOption8 = new PlexityHide.GTP.LineOption();
			PlexityHide.GTP.GridColumn gridColumn5 = new PlexityHide.GTP.GridColumn();
			PlexityHide.GTP.GridColumn gridColumn6 = new PlexityHide.GTP.GridColumn();
			PlexityHide.GTP.GridColumn gridColumn7 = new PlexityHide.GTP.GridColumn();
			PlexityHide.GTP.GridColumn gridColumn8 = new PlexityHide.GTP.GridColumn();
			PlexityHide.GTP.CellLayout cellLayout3 = new PlexityHide.GTP.CellLayout();
			PlexityHide.GTP.LineOption lineOption9 = new PlexityHide.GTP.LineOption();
			PlexityHide.GTP.LineOption lineOption10 = new PlexityHide.GTP.LineOption();
			PlexityHide.GTP.LineOption lineOption11 = new PlexityHide.GTP.LineOption();
			PlexityHide.GTP.LineOption lineOption12 = new PlexityHide.GTP.LineOption();
			PlexityHide.GTP.CellLayout cellLayout4 = new PlexityHide.GTP.CellLayout();
			PlexityHide.GTP.LineOption lineOption13 = new PlexityHide.GTP.LineOption();
			PlexityHide.GTP.LineOption lineOption14 = new PlexityHide.GTP.LineOption();
			PlexityHide.GTP.LineOption lineOption15 = new PlexityHide.GTP.LineOption();
			PlexityHide.GTP.LineOption lineOption16 = new PlexityHide.GTP.LineOption();
			PlexityHide.GTP.CellLayout cellLayout5 = new PlexityHide.GTP.CellLayout();
			PlexityHide.GTP.LineOption lineOption17 = new PlexityHide.GTP.LineOption();
			PlexityHide.GTP.LineOption lineOption18 = new PlexityHide.GTP.LineOption();
			PlexityHide.GTP.LineOption lineOption19 = new PlexityHide.GTP.LineOption();
			PlexityHide.GTP.LineOption lineOption20 = new PlexityHide.GTP.LineOption();
			PlexityHide.GTP.CellLayout cellLayout6 = new PlexityHide.GTP.CellLayout();
			PlexityHide.GTP.LineOption lineOption21 = new PlexityHide.GTP.LineOption();
			PlexityHide.GTP.LineOption lineOption22 = new PlexityHide.GTP.LineOption();
			PlexityHide.GTP.LineOption lineOption23 = new PlexityHide.GTP.LineOption();
			PlexityHide.GTP.LineOption lineOption24 = new PlexityHide.GTP.LineOption();
			PlexityHide.GTP.GridColumn gridColumn9 = new PlexityHide.GTP.GridColumn();
			this.button1 = new System.Windows.Forms.Button();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.labelFileCount = new System.Windows.Forms.Label();
			this.sqlConnectionMusicFilesDB = new System.Data.SqlClient.SqlConnection();
			this.sqlDataAdapter1 = new System.Data.SqlClient.SqlDataAdapter();
			this.sqlDeleteCommand1 = new System.Data.SqlClient.SqlCommand();
			this.sqlInsertCommand1 = new System.Data.SqlClient.SqlCommand();
			this.sqlSelectCommand1 = new System.Data.SqlClient.SqlCommand();
			this.sqlUpdateCommand1 = new System.Data.SqlClient.SqlCommand();
			this.radioButtonArtist = new System.Windows.Forms.RadioButton();
			this.radioButtonAlbum = new System.Windows.Forms.RadioButton();
			this.radioButtonSong = new System.Windows.Forms.RadioButton();
			this.radioButtonYear = new System.Windows.Forms.RadioButton();
			this.textBoxSearch = new System.Windows.Forms.TextBox();
			this.buttonSearch = new System.Windows.Forms.Button();
			this.sqlConnectionMusicFilesSearch = new System.Data.SqlClient.SqlConnection();
			this.sqlDataAdapterSearch = new System.Data.SqlClient.SqlDataAdapter();
			this.sqlDeleteCommand2 = new System.Data.SqlClient.SqlCommand();
			this.sqlInsertCommand2 = new System.Data.SqlClient.SqlCommand();
			this.sqlSelectCommand2 = new System.Data.SqlClient.SqlCommand();
			this.sqlUpdateCommand2 = new System.Data.SqlClient.SqlCommand();
			this.WipeDB = new System.Windows.Forms.Button();
			this.axWindowsMediaPlayer1 = new AxWMPLib.AxWindowsMediaPlayer();
			this.gridPlayList = new PlexityHide.GTP.Grid(this.components);
			this.dataSetFilesPlayList = new mp3SortMoveAndDiff.DataSetForSearch();
			this.timer1 = new System.Timers.Timer();
			this.labelPlayerStat = new System.Windows.Forms.Label();
			this.sqlCommand1 = new System.Data.SqlClient.SqlCommand();
			this.dataSetForSearch = new mp3SortMoveAndDiff.DataSetForSearch();
			this.dataSetLookInFolders1 = new mp3SortMoveAndDiff.DataSetForSearch();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.gridSearch = new PlexityHide.GTP.Grid(this.components);
			this.buttonIndex6 = new System.Windows.Forms.Button();
			this.buttonIndex5 = new System.Windows.Forms.Button();
			this.buttonIndex4 = new System.Windows.Forms.Button();
			this.buttonIndex3 = new System.Windows.Forms.Button();
			this.buttonIndex2 = new System.Windows.Forms.Button();
			this.buttonIndex1 = new System.Windows.Forms.Button();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.gridTree = new PlexityHide.GTP.Grid(this.components);
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.buttonBatchRename = new System.Windows.Forms.Button();
			this.textBoxNewName = new System.Windows.Forms.TextBox();
			this.textBoxOldName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.buttonEnableEdit = new System.Windows.Forms.Button();
			this.buttonSave = new System.Windows.Forms.Button();
			this.buttonFillInBlanks = new System.Windows.Forms.Button();
			this.sqlCommandBatchRename = new System.Data.SqlClient.SqlCommand();
			((System.ComponentModel.ISupportInitialize)(this.axWindowsMediaPlayer1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSetFilesPlayList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.timer1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSetForSearch)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSetLookInFolders1)).BeginInit();
			this.tabControl1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.SuspendLayout();
			// 
			// button1
			// 
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button1.Location = new System.Drawing.Point(16, 8);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(112, 23);
			this.button1.TabIndex = 0;
			this.button1.Text = "Look in folders";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// folderBrowserDialog1
			// 
			this.folderBrowserDialog1.SelectedPath = "C:\\Program\\cdex";
			// 
			// labelFileCount
			// 
			this.labelFileCount.Location = new System.Drawing.Point(240, 13);
			this.labelFileCount.Name = "labelFileCount";
			this.labelFileCount.Size = new System.Drawing.Size(185, 16);
			this.labelFileCount.TabIndex = 5;
			this.labelFileCount.Text = "Number of files";
			// 
			// sqlConnectionMusicFilesDB
			// 
			this.sqlConnectionMusicFilesDB.ConnectionString = ((string)(configurationAppSettings.GetValue("ConnectionString", typeof(string))));
			// 
			// sqlDataAdapter1
			// 
			this.sqlDataAdapter1.DeleteCommand = this.sqlDeleteCommand1;
			this.sqlDataAdapter1.InsertCommand = this.sqlInsertCommand1;
			this.sqlDataAdapter1.SelectCommand = this.sqlSelectCommand1;
			this.sqlDataAdapter1.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
																									  new System.Data.Common.DataTableMapping("Table", "files", new System.Data.Common.DataColumnMapping[] {
																																																			  new System.Data.Common.DataColumnMapping("id", "id"),
																																																			  new System.Data.Common.DataColumnMapping("path", "path"),
																																																			  new System.Data.Common.DataColumnMapping("artist", "artist"),
																																																			  new System.Data.Common.DataColumnMapping("album", "album"),
																																																			  new System.Data.Common.DataColumnMapping("song", "song"),
																																																			  new System.Data.Common.DataColumnMapping("year", "year"),
																																																			  new System.Data.Common.DataColumnMapping("orgartist", "orgartist"),
																																																			  new System.Data.Common.DataColumnMapping("orgalbum", "orgalbum"),
																																																			  new System.Data.Common.DataColumnMapping("orgsong", "orgsong"),
																																																			  new System.Data.Common.DataColumnMapping("orgyear", "orgyear")})});
			this.sqlDataAdapter1.UpdateCommand = this.sqlUpdateCommand1;
			// 
			// sqlDeleteCommand1
			// 
			this.sqlDeleteCommand1.CommandText = @"DELETE FROM files WHERE (id = @Original_id) AND (album = @Original_album OR
                      @Original_album IS NULL AND album IS NULL) AND (artist = @Original_artist OR
                      @Original_artist IS NULL AND artist IS NULL) AND (orgalbum = @Original_orgalbum OR
                      @Original_orgalbum IS NULL AND orgalbum IS NULL) AND (orgartist = @Original_orgartist OR
                      @Original_orgartist IS NULL AND orgartist IS NULL) AND (orgsong = @Original_orgsong OR
                      @Original_orgsong IS NULL AND orgsong IS NULL) AND (orgyear = @Original_orgyear OR
                      @Original_orgyear IS NULL AND orgyear IS NULL) AND (path = @Original_path) AND (song = @Original_song OR
                      @Original_song IS NULL AND song IS NULL) AND (year = @Original_year OR
                      @Original_year IS NULL AND year IS NULL)";
			this.sqlDeleteCommand1.Connection = this.sqlConnectionMusicFilesDB;
			this.sqlDeleteCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_id", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "id", System.Data.DataRowVersion.Original, null));
			this.sqlDeleteCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_album", System.Data.SqlDbType.VarChar, 300, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "album", System.Data.DataRowVersion.Original, null));
			this.sqlDeleteCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_artist", System.Data.SqlDbType.VarChar, 300, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "artist", System.Data.DataRowVersion.Original, null));
			this.sqlDeleteCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_orgalbum", System.Data.SqlDbType.VarChar, 300, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "orgalbum", System.Data.DataRowVersion.Original, null));
			this.sqlDeleteCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_orgartist", System.Data.SqlDbType.VarChar, 300, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "orgartist", System.Data.DataRowVersion.Original, null));
			this.sqlDeleteCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_orgsong", System.Data.SqlDbType.VarChar, 300, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "orgsong", System.Data.DataRowVersion.Original, null));
			this.sqlDeleteCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_orgyear", System.Data.SqlDbType.VarChar, 6, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "orgyear", System.Data.DataRowVersion.Original, null));
			this.sqlDeleteCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_path", System.Data.SqlDbType.VarChar, 300, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "path", System.Data.DataRowVersion.Original, null));
			this.sqlDeleteCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_song", System.Data.SqlDbType.VarChar, 300, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "song", System.Data.DataRowVersion.Original, null));
			this.sqlDeleteCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_year", System.Data.SqlDbType.VarChar, 6, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "year", System.Data.DataRowVersion.Original, null));
			// 
			// sqlInsertCommand1
			// 
			this.sqlInsertCommand1.CommandText = @"INSERT INTO files(path, artist, album, song, year, orgartist, orgalbum, orgsong, orgyear) VALUES (@path, @artist, @album, @song, @year, @orgartist, @orgalbum, @orgsong, @orgyear); 
SELECT id, path, artist, album, song, year, orgartist, orgalbum, orgsong, orgyear FROM files WHERE (id = @@IDENTITY)";
			this.sqlInsertCommand1.Connection = this.sqlConnectionMusicFilesDB;
			this.sqlInsertCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@path", System.Data.SqlDbType.VarChar, 300, "path"));
			this.sqlInsertCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@artist", System.Data.SqlDbType.VarChar, 300, "artist"));
			this.sqlInsertCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@album", System.Data.SqlDbType.VarChar, 300, "album"));
			this.sqlInsertCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@song", System.Data.SqlDbType.VarChar, 300, "song"));
			this.sqlInsertCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@year", System.Data.SqlDbType.VarChar, 6, "year"));
			this.sqlInsertCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@orgartist", System.Data.SqlDbType.VarChar, 300, "orgartist"));
			this.sqlInsertCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@orgalbum", System.Data.SqlDbType.VarChar, 300, "orgalbum"));
			this.sqlInsertCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@orgsong", System.Data.SqlDbType.VarChar, 300, "orgsong"));
			this.sqlInsertCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@orgyear", System.Data.SqlDbType.VarChar, 6, "orgyear"));
			// 
			// sqlSelectCommand1
			// 
			this.sqlSelectCommand1.CommandText = "SELECT id, path, artist, album, song, year, orgartist, orgalbum, orgsong, orgyear" +
				" FROM files";
			this.sqlSelectCommand1.Connection = this.sqlConnectionMusicFilesDB;
			// 
			// sqlUpdateCommand1
			// 
			this.sqlUpdateCommand1.CommandText = @"UPDATE files SET path = @path, artist = @artist, album = @album, song = @song, year = @year, orgartist = @orgartist, orgalbum = @orgalbum, orgsong = @orgsong, orgyear = @orgyear WHERE (id = @Original_id) ; 
SELECT id, path, artist, album, song, year, orgartist, orgalbum, orgsong, orgyear FROM files WHERE (id = @id)";
			this.sqlUpdateCommand1.Connection = this.sqlConnectionMusicFilesDB;
			this.sqlUpdateCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@path", System.Data.SqlDbType.VarChar, 300, "path"));
			this.sqlUpdateCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@artist", System.Data.SqlDbType.VarChar, 300, "artist"));
			this.sqlUpdateCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@album", System.Data.SqlDbType.VarChar, 300, "album"));
			this.sqlUpdateCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@song", System.Data.SqlDbType.VarChar, 300, "song"));
			this.sqlUpdateCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@year", System.Data.SqlDbType.VarChar, 6, "year"));
			this.sqlUpdateCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@orgartist", System.Data.SqlDbType.VarChar, 300, "orgartist"));
			this.sqlUpdateCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@orgalbum", System.Data.SqlDbType.VarChar, 300, "orgalbum"));
			this.sqlUpdateCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@orgsong", System.Data.SqlDbType.VarChar, 300, "orgsong"));
			this.sqlUpdateCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@orgyear", System.Data.SqlDbType.VarChar, 6, "orgyear"));
			this.sqlUpdateCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_id", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "id", System.Data.DataRowVersion.Original, null));
			this.sqlUpdateCommand1.Parameters.Add(new System.Data.SqlClient.SqlParameter("@id", System.Data.SqlDbType.Int, 4, "id"));
			// 
			// radioButtonArtist
			// 
			this.radioButtonArtist.Checked = true;
			this.radioButtonArtist.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.radioButtonArtist.Location = new System.Drawing.Point(16, 8);
			this.radioButtonArtist.Name = "radioButtonArtist";
			this.radioButtonArtist.Size = new System.Drawing.Size(56, 16);
			this.radioButtonArtist.TabIndex = 0;
			this.radioButtonArtist.TabStop = true;
			this.radioButtonArtist.Text = "Artist";
			this.radioButtonArtist.Click += new System.EventHandler(this.radioButtonArtist_Click);
			// 
			// radioButtonAlbum
			// 
			this.radioButtonAlbum.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.radioButtonAlbum.Location = new System.Drawing.Point(16, 28);
			this.radioButtonAlbum.Name = "radioButtonAlbum";
			this.radioButtonAlbum.Size = new System.Drawing.Size(56, 16);
			this.radioButtonAlbum.TabIndex = 1;
			this.radioButtonAlbum.Text = "Album";
			this.radioButtonAlbum.Click += new System.EventHandler(this.radioButtonAlbum_Click);
			// 
			// radioButtonSong
			// 
			this.radioButtonSong.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.radioButtonSong.Location = new System.Drawing.Point(80, 8);
			this.radioButtonSong.Name = "radioButtonSong";
			this.radioButtonSong.Size = new System.Drawing.Size(48, 16);
			this.radioButtonSong.TabIndex = 2;
			this.radioButtonSong.Text = "Song";
			this.radioButtonSong.Click += new System.EventHandler(this.radioButtonSong_Click);
			// 
			// radioButtonYear
			// 
			this.radioButtonYear.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.radioButtonYear.Location = new System.Drawing.Point(80, 28);
			this.radioButtonYear.Name = "radioButtonYear";
			this.radioButtonYear.Size = new System.Drawing.Size(48, 16);
			this.radioButtonYear.TabIndex = 3;
			this.radioButtonYear.Text = "Year";
			this.radioButtonYear.Click += new System.EventHandler(this.radioButtonYear_Click);
			// 
			// textBoxSearch
			// 
			this.textBoxSearch.Location = new System.Drawing.Point(136, 9);
			this.textBoxSearch.Name = "textBoxSearch";
			this.textBoxSearch.Size = new System.Drawing.Size(168, 20);
			this.textBoxSearch.TabIndex = 7;
			this.textBoxSearch.Text = "";
			this.textBoxSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxSearch_KeyPress);
			// 
			// buttonSearch
			// 
			this.buttonSearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonSearch.Location = new System.Drawing.Point(312, 9);
			this.buttonSearch.Name = "buttonSearch";
			this.buttonSearch.TabIndex = 8;
			this.buttonSearch.Text = "Search";
			this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click_1);
			// 
			// sqlConnectionMusicFilesSearch
			// 
			this.sqlConnectionMusicFilesSearch.ConnectionString = "workstation id=EVRANOR;packet size=4096;integrated security=SSPI;data source=nyfe" +
				"tto;persist security info=False;initial catalog=musicfiles";
			// 
			// sqlDataAdapterSearch
			// 
			this.sqlDataAdapterSearch.DeleteCommand = this.sqlDeleteCommand2;
			this.sqlDataAdapterSearch.InsertCommand = this.sqlInsertCommand2;
			this.sqlDataAdapterSearch.SelectCommand = this.sqlSelectCommand2;
			this.sqlDataAdapterSearch.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
																											new System.Data.Common.DataTableMapping("Table", "files", new System.Data.Common.DataColumnMapping[] {
																																																					  new System.Data.Common.DataColumnMapping("id", "id"),
																																																					  new System.Data.Common.DataColumnMapping("path", "path"),
																																																					  new System.Data.Common.DataColumnMapping("artist", "artist"),
																																																					  new System.Data.Common.DataColumnMapping("album", "album"),
																																																					  new System.Data.Common.DataColumnMapping("song", "song"),
																																																					  new System.Data.Common.DataColumnMapping("year", "year"),
																																																					  new System.Data.Common.DataColumnMapping("orgartist", "orgartist"),
																																																					  new System.Data.Common.DataColumnMapping("orgalbum", "orgalbum"),
																																																					  new System.Data.Common.DataColumnMapping("orgsong", "orgsong"),
																																																					  new System.Data.Common.DataColumnMapping("orgyear", "orgyear")})});
			this.sqlDataAdapterSearch.UpdateCommand = this.sqlUpdateCommand2;
			// 
			// sqlDeleteCommand2
			// 
			this.sqlDeleteCommand2.CommandText = @"DELETE FROM files WHERE (id = @Original_id) AND (album = @Original_album OR
                      @Original_album IS NULL AND album IS NULL) AND (artist = @Original_artist OR
                      @Original_artist IS NULL AND artist IS NULL) AND (orgalbum = @Original_orgalbum OR
                      @Original_orgalbum IS NULL AND orgalbum IS NULL) AND (orgartist = @Original_orgartist OR
                      @Original_orgartist IS NULL AND orgartist IS NULL) AND (orgsong = @Original_orgsong OR
                      @Original_orgsong IS NULL AND orgsong IS NULL) AND (orgyear = @Original_orgyear OR
                      @Original_orgyear IS NULL AND orgyear IS NULL) AND (path = @Original_path) AND (song = @Original_song OR
                      @Original_song IS NULL AND song IS NULL) AND (year = @Original_year OR
                      @Original_year IS NULL AND year IS NULL)";
			this.sqlDeleteCommand2.Connection = this.sqlConnectionMusicFilesSearch;
			this.sqlDeleteCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_id", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "id", System.Data.DataRowVersion.Original, null));
			this.sqlDeleteCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_album", System.Data.SqlDbType.VarChar, 300, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "album", System.Data.DataRowVersion.Original, null));
			this.sqlDeleteCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_artist", System.Data.SqlDbType.VarChar, 300, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "artist", System.Data.DataRowVersion.Original, null));
			this.sqlDeleteCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_orgalbum", System.Data.SqlDbType.VarChar, 300, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "orgalbum", System.Data.DataRowVersion.Original, null));
			this.sqlDeleteCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_orgartist", System.Data.SqlDbType.VarChar, 300, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "orgartist", System.Data.DataRowVersion.Original, null));
			this.sqlDeleteCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_orgsong", System.Data.SqlDbType.VarChar, 300, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "orgsong", System.Data.DataRowVersion.Original, null));
			this.sqlDeleteCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_orgyear", System.Data.SqlDbType.VarChar, 6, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "orgyear", System.Data.DataRowVersion.Original, null));
			this.sqlDeleteCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_path", System.Data.SqlDbType.VarChar, 300, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "path", System.Data.DataRowVersion.Original, null));
			this.sqlDeleteCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_song", System.Data.SqlDbType.VarChar, 300, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "song", System.Data.DataRowVersion.Original, null));
			this.sqlDeleteCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_year", System.Data.SqlDbType.VarChar, 6, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "year", System.Data.DataRowVersion.Original, null));
			// 
			// sqlInsertCommand2
			// 
			this.sqlInsertCommand2.CommandText = @"INSERT INTO files(path, artist, album, song, year, orgartist, orgalbum, orgsong, orgyear) VALUES (@path, @artist, @album, @song, @year, @orgartist, @orgalbum, @orgsong, @orgyear); 
SELECT id, path, artist, album, song, year, orgartist, orgalbum, orgsong, orgyear FROM files WHERE (id = @@IDENTITY)";
			this.sqlInsertCommand2.Connection = this.sqlConnectionMusicFilesSearch;
			this.sqlInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@path", System.Data.SqlDbType.VarChar, 300, "path"));
			this.sqlInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@artist", System.Data.SqlDbType.VarChar, 300, "artist"));
			this.sqlInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@album", System.Data.SqlDbType.VarChar, 300, "album"));
			this.sqlInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@song", System.Data.SqlDbType.VarChar, 300, "song"));
			this.sqlInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@year", System.Data.SqlDbType.VarChar, 6, "year"));
			this.sqlInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@orgartist", System.Data.SqlDbType.VarChar, 300, "orgartist"));
			this.sqlInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@orgalbum", System.Data.SqlDbType.VarChar, 300, "orgalbum"));
			this.sqlInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@orgsong", System.Data.SqlDbType.VarChar, 300, "orgsong"));
			this.sqlInsertCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@orgyear", System.Data.SqlDbType.VarChar, 6, "orgyear"));
			// 
			// sqlSelectCommand2
			// 
			this.sqlSelectCommand2.CommandText = "SELECT id, path, artist, album, song, year, orgartist, orgalbum, orgsong, orgyear" +
				" FROM files";
			this.sqlSelectCommand2.Connection = this.sqlConnectionMusicFilesSearch;
			// 
			// sqlUpdateCommand2
			// 
			this.sqlUpdateCommand2.CommandText = @"UPDATE files SET path = @path, artist = @artist, album = @album, song = @song, year = @year, orgartist = @orgartist, orgalbum = @orgalbum, orgsong = @orgsong, orgyear = @orgyear WHERE (id = @Original_id) AND (album = @Original_album OR
@Original_album IS NULL AND album IS NULL) AND (artist = @Original_artist OR
@Original_artist IS NULL AND artist IS NULL) AND (orgalbum = @Original_orgalbum OR
@Original_orgalbum IS NULL AND orgalbum IS NULL) AND (orgartist = @Original_orgartist OR
@Original_orgartist IS NULL AND orgartist IS NULL) AND (orgsong = @Original_orgsong OR
@Original_orgsong IS NULL AND orgsong IS NULL) AND (orgyear = @Original_orgyear OR
@Original_orgyear IS NULL AND orgyear IS NULL) AND (path = @Original_path) AND (song = @Original_song OR
@Original_song IS NULL AND song IS NULL) AND (year = @Original_year OR
@Original_year IS NULL AND year IS NULL); 
SELECT id, path, artist, album, song, year, orgartist, orgalbum, o" +
				"rgsong, orgyear FROM files WHERE (id = @id)";
			this.sqlUpdateCommand2.Connection = this.sqlConnectionMusicFilesSearch;
			this.sqlUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@path", System.Data.SqlDbType.VarChar, 300, "path"));
			this.sqlUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@artist", System.Data.SqlDbType.VarChar, 300, "artist"));
			this.sqlUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@album", System.Data.SqlDbType.VarChar, 300, "album"));
			this.sqlUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@song", System.Data.SqlDbType.VarChar, 300, "song"));
			this.sqlUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@year", System.Data.SqlDbType.VarChar, 6, "year"));
			this.sqlUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@orgartist", System.Data.SqlDbType.VarChar, 300, "orgartist"));
			this.sqlUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@orgalbum", System.Data.SqlDbType.VarChar, 300, "orgalbum"));
			this.sqlUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@orgsong", System.Data.SqlDbType.VarChar, 300, "orgsong"));
			this.sqlUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@orgyear", System.Data.SqlDbType.VarChar, 6, "orgyear"));
			this.sqlUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_id", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "id", System.Data.DataRowVersion.Original, null));
			this.sqlUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_album", System.Data.SqlDbType.VarChar, 300, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "album", System.Data.DataRowVersion.Original, null));
			this.sqlUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_artist", System.Data.SqlDbType.VarChar, 300, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "artist", System.Data.DataRowVersion.Original, null));
			this.sqlUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_orgalbum", System.Data.SqlDbType.VarChar, 300, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "orgalbum", System.Data.DataRowVersion.Original, null));
			this.sqlUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_orgartist", System.Data.SqlDbType.VarChar, 300, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "orgartist", System.Data.DataRowVersion.Original, null));
			this.sqlUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_orgsong", System.Data.SqlDbType.VarChar, 300, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "orgsong", System.Data.DataRowVersion.Original, null));
			this.sqlUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_orgyear", System.Data.SqlDbType.VarChar, 6, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "orgyear", System.Data.DataRowVersion.Original, null));
			this.sqlUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_path", System.Data.SqlDbType.VarChar, 300, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "path", System.Data.DataRowVersion.Original, null));
			this.sqlUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_song", System.Data.SqlDbType.VarChar, 300, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "song", System.Data.DataRowVersion.Original, null));
			this.sqlUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Original_year", System.Data.SqlDbType.VarChar, 6, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "year", System.Data.DataRowVersion.Original, null));
			this.sqlUpdateCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@id", System.Data.SqlDbType.Int, 4, "id"));
			// 
			// WipeDB
			// 
			this.WipeDB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.WipeDB.Location = new System.Drawing.Point(144, 8);
			this.WipeDB.Name = "WipeDB";
			this.WipeDB.TabIndex = 6;
			this.WipeDB.Text = "Wipe DB";
			this.WipeDB.Click += new System.EventHandler(this.WipeDB_Click);
			// 
			// axWindowsMediaPlayer1
			// 
			this.axWindowsMediaPlayer1.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.axWindowsMediaPlayer1.Enabled = true;
			this.axWindowsMediaPlayer1.Location = new System.Drawing.Point(0, 624);
			this.axWindowsMediaPlayer1.Name = "axWindowsMediaPlayer1";
			this.axWindowsMediaPlayer1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWindowsMediaPlayer1.OcxState")));
			this.axWindowsMediaPlayer1.Size = new System.Drawing.Size(904, 48);
			this.axWindowsMediaPlayer1.TabIndex = 9;
			// 
			// gridPlayList
			// 
			this.gridPlayList.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.gridPlayList.AutoCreateColumnsFromDataset = false;
			this.gridPlayList.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(250)), ((System.Byte)(250)), ((System.Byte)(250)));
			this.gridPlayList.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.gridPlayList.BottomColor = System.Drawing.Color.White;
			cellLayout1.BackgroundColor = System.Drawing.Color.White;
			cellLayout1.BackgroundUse = false;
			cellLayout1.DeSelectedColor = System.Drawing.SystemColors.Highlight;
			cellLayout1.EndEllipsis = false;
			cellLayout1.Font = new System.Drawing.Font("Times New Roman", 14F, System.Drawing.FontStyle.Bold);
			cellLayout1.FontColor = System.Drawing.Color.Blue;
			cellLayout1.HeaderBackgroundColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
			cellLayout1.HeaderBackgroundGradiantColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(255)));
			cellLayout1.HorzAlign = System.Drawing.StringAlignment.Near;
			cellLayout1.ImageIndex_Select = -1;
			cellLayout1.ImageIndex_UnSelect = -1;
			lineOption1.Color = System.Drawing.Color.LightGray;
			lineOption1.Use = true;
			lineOption1.Width = 1;
			cellLayout1.LineBottom = lineOption1;
			lineOption2.Color = System.Drawing.Color.LightGray;
			lineOption2.Use = false;
			lineOption2.Width = 1;
			cellLayout1.LineLeft = lineOption2;
			lineOption3.Color = System.Drawing.Color.LightGray;
			lineOption3.Use = true;
			lineOption3.Width = 1;
			cellLayout1.LineRight = lineOption3;
			lineOption4.Color = System.Drawing.Color.LightGray;
			lineOption4.Use = false;
			lineOption4.Width = 1;
			cellLayout1.LineTop = lineOption4;
			cellLayout1.MinHeight = 19;
			cellLayout1.Name = "Default";
			cellLayout1.Padding = new System.Drawing.Rectangle(0, 0, 0, 0);
			cellLayout1.SelectedColor = System.Drawing.SystemColors.Highlight;
			cellLayout1.Spacing = new System.Drawing.Rectangle(0, 0, 0, 0);
			cellLayout1.VertAlign = System.Drawing.StringAlignment.Near;
			this.gridPlayList.CellLayouts.Add(cellLayout1);
			gridColumn1.AllowMove = true;
			gridColumn1.AllowResize = true;
			gridColumn1.ColumnDerivedFromDS = false;
			gridColumn1.DataSourceColumn = "Artist";
			gridColumn1.DataSourceColumnType = typeof(int);
			gridColumn1.Hide = false;
			gridColumn1.LayoutName = "Default";
			gridColumn1.ReadOnly = true;
			gridColumn1.Title = "artist";
			gridColumn1.Tree = false;
			gridColumn1.Type = PlexityHide.GTP.CellType.CellText;
			gridColumn1.Width = 200;
			gridColumn2.AllowMove = true;
			gridColumn2.AllowResize = true;
			gridColumn2.ColumnDerivedFromDS = false;
			gridColumn2.DataSourceColumn = "Album";
			gridColumn2.DataSourceColumnType = null;
			gridColumn2.Hide = false;
			gridColumn2.LayoutName = "Default";
			gridColumn2.ReadOnly = true;
			gridColumn2.Title = "album";
			gridColumn2.Tree = false;
			gridColumn2.Type = PlexityHide.GTP.CellType.CellText;
			gridColumn2.Width = 250;
			gridColumn3.AllowMove = true;
			gridColumn3.AllowResize = true;
			gridColumn3.ColumnDerivedFromDS = false;
			gridColumn3.DataSourceColumn = "Song";
			gridColumn3.DataSourceColumnType = null;
			gridColumn3.Hide = false;
			gridColumn3.LayoutName = "Default";
			gridColumn3.ReadOnly = true;
			gridColumn3.Title = "song";
			gridColumn3.Tree = false;
			gridColumn3.Type = PlexityHide.GTP.CellType.CellText;
			gridColumn3.Width = 250;
			gridColumn4.AllowMove = true;
			gridColumn4.AllowResize = true;
			gridColumn4.ColumnDerivedFromDS = false;
			gridColumn4.DataSourceColumn = "year";
			gridColumn4.DataSourceColumnType = null;
			gridColumn4.Hide = false;
			gridColumn4.LayoutName = "Default";
			gridColumn4.ReadOnly = true;
			gridColumn4.Title = "year";
			gridColumn4.Tree = false;
			gridColumn4.Type = PlexityHide.GTP.CellType.CellText;
			gridColumn4.Width = 150;
			this.gridPlayList.Columns.Add(gridColumn1);
			this.gridPlayList.Columns.Add(gridColumn2);
			this.gridPlayList.Columns.Add(gridColumn3);
			this.gridPlayList.Columns.Add(gridColumn4);
			this.gridPlayList.CurrentEditor = null;
			this.gridPlayList.DrawPyjamas = true;
			this.gridPlayList.HasHeader = true;
			this.gridPlayList.ImageList = null;
			this.gridPlayList.Location = new System.Drawing.Point(8, 336);
			this.gridPlayList.Name = "gridPlayList";
			this.gridPlayList.PyjamasColor = System.Drawing.Color.FromArgb(192, 192, 255);
			this.gridPlayList.PyjamasGradientColor = System.Drawing.SystemColors.ControlLightLight;
			this.gridPlayList.RootNodes_DataMember = "files";
			this.gridPlayList.RootNodes_DataSource = this.dataSetFilesPlayList;
			this.gridPlayList.Size = new System.Drawing.Size(882, 240);
			this.gridPlayList.TabIndex = 10;
			this.gridPlayList.Text = "grid2";
			this.gridPlayList.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.gridPlayList_KeyPress);
			// 
			// dataSetFilesPlayList
			// 
			this.dataSetFilesPlayList.DataSetName = "DataSetFiles";
			this.dataSetFilesPlayList.Locale = new System.Globalization.CultureInfo("sv-SE");
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Interval = 1000;
			this.timer1.SynchronizingObject = this;
			this.timer1.Elapsed += new System.Timers.ElapsedEventHandler(this.timer1_Elapsed);
			// 
			// labelPlayerStat
			// 
			this.labelPlayerStat.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.labelPlayerStat.Font = new System.Drawing.Font("Abadi MT Condensed", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelPlayerStat.Location = new System.Drawing.Point(16, 584);
			this.labelPlayerStat.Name = "labelPlayerStat";
			this.labelPlayerStat.Size = new System.Drawing.Size(872, 32);
			this.labelPlayerStat.TabIndex = 11;
			this.labelPlayerStat.Text = "Status";
			// 
			// dataSetForSearch
			// 
			this.dataSetForSearch.DataSetName = "DataSetForSearch";
			this.dataSetForSearch.Locale = new System.Globalization.CultureInfo("sv-SE");
			// 
			// dataSetLookInFolders1
			// 
			this.dataSetLookInFolders1.DataSetName = "DataSetLookInFolders";
			this.dataSetLookInFolders1.Locale = new System.Globalization.CultureInfo("sv-SE");
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Location = new System.Drawing.Point(7, 3);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.Padding = new System.Drawing.Point(0, 0);
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(882, 333);
			this.tabControl1.TabIndex = 12;
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.gridSearch);
			this.tabPage2.Controls.Add(this.buttonIndex6);
			this.tabPage2.Controls.Add(this.buttonIndex5);
			this.tabPage2.Controls.Add(this.buttonIndex4);
			this.tabPage2.Controls.Add(this.buttonIndex3);
			this.tabPage2.Controls.Add(this.buttonIndex2);
			this.tabPage2.Controls.Add(this.buttonIndex1);
			this.tabPage2.Controls.Add(this.radioButtonArtist);
			this.tabPage2.Controls.Add(this.radioButtonSong);
			this.tabPage2.Controls.Add(this.radioButtonAlbum);
			this.tabPage2.Controls.Add(this.radioButtonYear);
			this.tabPage2.Controls.Add(this.textBoxSearch);
			this.tabPage2.Controls.Add(this.buttonSearch);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(874, 307);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Search";
			// 
			// gridSearch
			// 
			this.gridSearch.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.gridSearch.AutoCreateColumnsFromDataset = false;
			this.gridSearch.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(250)), ((System.Byte)(250)), ((System.Byte)(250)));
			this.gridSearch.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.gridSearch.BottomColor = System.Drawing.Color.White;
			cellLayout2.BackgroundColor = System.Drawing.Color.White;
			cellLayout2.BackgroundUse = false;
			cellLayout2.DeSelectedColor = System.Drawing.SystemColors.Highlight;
			cellLayout2.EndEllipsis = false;
			cellLayout2.Font = new System.Drawing.Font("Times New Roman", 14F, System.Drawing.FontStyle.Bold);
			cellLayout2.FontColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(64)), ((System.Byte)(0)));
			cellLayout2.HeaderBackgroundColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(224)), ((System.Byte)(192)));
			cellLayout2.HeaderBackgroundGradiantColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
			cellLayout2.HorzAlign = System.Drawing.StringAlignment.Near;
			cellLayout2.ImageIndex_Select = -1;
			cellLayout2.ImageIndex_UnSelect = -1;
			lineOption5.Color = System.Drawing.Color.LightGray;
			lineOption5.Use = true;
			lineOption5.Width = 1;
			cellLayout2.LineBottom = lineOption5;
			lineOption6.Color = System.Drawing.Color.LightGray;
			lineOption6.Use = false;
			lineOption6.Width = 1;
			cellLayout2.LineLeft = lineOption6;
			lineOption7.Color = System.Drawing.Color.LightGray;
			lineOption7.Use = true;
			lineOption7.Width = 1;
			cellLayout2.LineRight = lineOption7;
			lineOption8.Color = System.Drawing.Color.LightGray;
			lineOption8.Use = false;
			lineOption8.Width = 1;
			cellLayout2.LineTop = lineOption8;
			cellLayout2.MinHeight = 19;
			cellLayout2.Name = "Default";
			cellLayout2.Padding = new System.Drawing.Rectangle(0, 0, 0, 0);
			cellLayout2.SelectedColor = System.Drawing.SystemColors.Highlight;
			cellLayout2.Spacing = new System.Drawing.Rectangle(0, 0, 0, 0);
			cellLayout2.VertAlign = System.Drawing.StringAlignment.Near;
			this.gridSearch.CellLayouts.Add(cellLayout2);
			gridColumn5.AllowMove = true;
			gridColumn5.AllowResize = true;
			gridColumn5.ColumnDerivedFromDS = false;
			gridColumn5.DataSourceColumn = "Artist";
			gridColumn5.DataSourceColumnType = null;
			gridColumn5.Hide = false;
			gridColumn5.LayoutName = "Default";
			gridColumn5.ReadOnly = true;
			gridColumn5.Title = "Artist";
			gridColumn5.Tree = false;
			gridColumn5.Type = PlexityHide.GTP.CellType.CellText;
			gridColumn5.Width = 200;
			gridColumn6.AllowMove = true;
			gridColumn6.AllowResize = true;
			gridColumn6.ColumnDerivedFromDS = false;
			gridColumn6.DataSourceColumn = "Album";
			gridColumn6.DataSourceColumnType = null;
			gridColumn6.Hide = false;
			gridColumn6.LayoutName = "Default";
			gridColumn6.ReadOnly = true;
			gridColumn6.Title = "Album";
			gridColumn6.Tree = false;
			gridColumn6.Type = PlexityHide.GTP.CellType.CellText;
			gridColumn6.Width = 250;
			gridColumn7.AllowMove = true;
			gridColumn7.AllowResize = true;
			gridColumn7.ColumnDerivedFromDS = false;
			gridColumn7.DataSourceColumn = "Song";
			gridColumn7.DataSourceColumnType = null;
			gridColumn7.Hide = false;
			gridColumn7.LayoutName = "Default";
			gridColumn7.ReadOnly = true;
			gridColumn7.Title = "Song";
			gridColumn7.Tree = false;
			gridColumn7.Type = PlexityHide.GTP.CellType.CellText;
			gridColumn7.Width = 250;
			gridColumn8.AllowMove = true;
			gridColumn8.AllowResize = true;
			gridColumn8.ColumnDerivedFromDS = false;
			gridColumn8.DataSourceColumn = "year";
			gridColumn8.DataSourceColumnType = null;
			gridColumn8.Hide = false;
			gridColumn8.LayoutName = "Default";
			gridColumn8.ReadOnly = true;
			gridColumn8.Title = "Year";
			gridColumn8.Tree = false;
			gridColumn8.Type = PlexityHide.GTP.CellType.CellText;
			gridColumn8.Width = 150;
			this.gridSearch.Columns.Add(gridColumn5);
			this.gridSearch.Columns.Add(gridColumn6);
			this.gridSearch.Columns.Add(gridColumn7);
			this.gridSearch.Columns.Add(gridColumn8);
			this.gridSearch.CurrentEditor = null;
			this.gridSearch.DrawPyjamas = true;
			this.gridSearch.HasHeader = true;
			this.gridSearch.ImageList = null;
			this.gridSearch.Location = new System.Drawing.Point(3, 64);
			this.gridSearch.Name = "gridSearch";
			this.gridSearch.PyjamasColor = System.Drawing.Color.FromArgb(255, 255, 192);
			this.gridSearch.PyjamasGradientColor = System.Drawing.SystemColors.ControlLightLight;
			this.gridSearch.RootNodes_DataMember = null;
			this.gridSearch.RootNodes_DataSource = null;
			this.gridSearch.RootNodes_DataSourceList = null;
			this.gridSearch.Size = new System.Drawing.Size(869, 243);
			this.gridSearch.TabIndex = 15;
			this.gridSearch.Text = "grid2";
			this.gridSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.gridSearch_KeyPress);
			this.gridSearch.DoubleClick += new System.EventHandler(this.gridSearch_DoubleClick);
			// 
			// buttonIndex6
			// 
			this.buttonIndex6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonIndex6.Location = new System.Drawing.Point(704, 6);
			this.buttonIndex6.Name = "buttonIndex6";
			this.buttonIndex6.Size = new System.Drawing.Size(48, 40);
			this.buttonIndex6.TabIndex = 14;
			this.buttonIndex6.Text = "button2";
			this.buttonIndex6.Click += new System.EventHandler(this.buttonIndex1_Click);
			// 
			// buttonIndex5
			// 
			this.buttonIndex5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonIndex5.Location = new System.Drawing.Point(648, 6);
			this.buttonIndex5.Name = "buttonIndex5";
			this.buttonIndex5.Size = new System.Drawing.Size(48, 40);
			this.buttonIndex5.TabIndex = 13;
			this.buttonIndex5.Text = "button2";
			this.buttonIndex5.Click += new System.EventHandler(this.buttonIndex1_Click);
			// 
			// buttonIndex4
			// 
			this.buttonIndex4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonIndex4.Location = new System.Drawing.Point(592, 6);
			this.buttonIndex4.Name = "buttonIndex4";
			this.buttonIndex4.Size = new System.Drawing.Size(48, 40);
			this.buttonIndex4.TabIndex = 12;
			this.buttonIndex4.Text = "button2";
			this.buttonIndex4.Click += new System.EventHandler(this.buttonIndex1_Click);
			// 
			// buttonIndex3
			// 
			this.buttonIndex3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonIndex3.Location = new System.Drawing.Point(536, 6);
			this.buttonIndex3.Name = "buttonIndex3";
			this.buttonIndex3.Size = new System.Drawing.Size(48, 40);
			this.buttonIndex3.TabIndex = 11;
			this.buttonIndex3.Text = "button2";
			this.buttonIndex3.Click += new System.EventHandler(this.buttonIndex1_Click);
			// 
			// buttonIndex2
			// 
			this.buttonIndex2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonIndex2.Location = new System.Drawing.Point(480, 6);
			this.buttonIndex2.Name = "buttonIndex2";
			this.buttonIndex2.Size = new System.Drawing.Size(48, 40);
			this.buttonIndex2.TabIndex = 10;
			this.buttonIndex2.Text = "button2";
			this.buttonIndex2.Click += new System.EventHandler(this.buttonIndex1_Click);
			// 
			// buttonIndex1
			// 
			this.buttonIndex1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonIndex1.Location = new System.Drawing.Point(424, 6);
			this.buttonIndex1.Name = "buttonIndex1";
			this.buttonIndex1.Size = new System.Drawing.Size(48, 40);
			this.buttonIndex1.TabIndex = 9;
			this.buttonIndex1.Text = "button2";
			this.buttonIndex1.Click += new System.EventHandler(this.buttonIndex1_Click);
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.gridTree);
			this.tabPage3.Location = new System.Drawing.Point(4, 22);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(874, 307);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "Tree";
			// 
			// gridTree
			// 
			this.gridTree.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.gridTree.AutoCreateColumnsFromDataset = false;
			this.gridTree.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.gridTree.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.gridTree.BottomColor = System.Drawing.Color.White;
			cellLayout3.BackgroundColor = System.Drawing.Color.White;
			cellLayout3.BackgroundUse = false;
			cellLayout3.DeSelectedColor = System.Drawing.SystemColors.Highlight;
			cellLayout3.EndEllipsis = false;
			cellLayout3.Font = new System.Drawing.Font("Times New Roman", 14F);
			cellLayout3.FontColor = System.Drawing.SystemColors.ControlText;
			cellLayout3.HeaderBackgroundColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(224)), ((System.Byte)(192)));
			cellLayout3.HeaderBackgroundGradiantColor = System.Drawing.Color.Yellow;
			cellLayout3.HorzAlign = System.Drawing.StringAlignment.Near;
			cellLayout3.ImageIndex_Select = -1;
			cellLayout3.ImageIndex_UnSelect = -1;
			lineOption9.Color = System.Drawing.Color.LightGray;
			lineOption9.Use = true;
			lineOption9.Width = 1;
			cellLayout3.LineBottom = lineOption9;
			lineOption10.Color = System.Drawing.Color.LightGray;
			lineOption10.Use = false;
			lineOption10.Width = 1;
			cellLayout3.LineLeft = lineOption10;
			lineOption11.Color = System.Drawing.Color.LightGray;
			lineOption11.Use = true;
			lineOption11.Width = 1;
			cellLayout3.LineRight = lineOption11;
			lineOption12.Color = System.Drawing.Color.LightGray;
			lineOption12.Use = false;
			lineOption12.Width = 1;
			cellLayout3.LineTop = lineOption12;
			cellLayout3.MinHeight = 19;
			cellLayout3.Name = "Default";
			cellLayout3.Padding = new System.Drawing.Rectangle(0, 0, 0, 0);
			cellLayout3.SelectedColor = System.Drawing.SystemColors.Highlight;
			cellLayout3.Spacing = new System.Drawing.Rectangle(0, 0, 0, 0);
			cellLayout3.VertAlign = System.Drawing.StringAlignment.Near;
			cellLayout4.BackgroundColor = System.Drawing.Color.White;
			cellLayout4.BackgroundUse = false;
			cellLayout4.DeSelectedColor = System.Drawing.SystemColors.Highlight;
			cellLayout4.EndEllipsis = false;
			cellLayout4.Font = new System.Drawing.Font("Arial", 20F);
			cellLayout4.FontColor = System.Drawing.Color.Maroon;
			cellLayout4.HeaderBackgroundColor = System.Drawing.SystemColors.ControlDark;
			cellLayout4.HeaderBackgroundGradiantColor = System.Drawing.SystemColors.ControlLight;
			cellLayout4.HorzAlign = System.Drawing.StringAlignment.Near;
			cellLayout4.ImageIndex_Select = -1;
			cellLayout4.ImageIndex_UnSelect = -1;
			lineOption13.Color = System.Drawing.Color.LightGray;
			lineOption13.Use = false;
			lineOption13.Width = 1;
			cellLayout4.LineBottom = lineOption13;
			lineOption14.Color = System.Drawing.Color.LightGray;
			lineOption14.Use = false;
			lineOption14.Width = 1;
			cellLayout4.LineLeft = lineOption14;
			lineOption15.Color = System.Drawing.Color.LightGray;
			lineOption15.Use = false;
			lineOption15.Width = 1;
			cellLayout4.LineRight = lineOption15;
			lineOption16.Color = System.Drawing.Color.Maroon;
			lineOption16.Use = false;
			lineOption16.Width = 2;
			cellLayout4.LineTop = lineOption16;
			cellLayout4.MinHeight = 25;
			cellLayout4.Name = "artist";
			cellLayout4.Padding = new System.Drawing.Rectangle(0, 0, 0, 0);
			cellLayout4.SelectedColor = System.Drawing.SystemColors.Highlight;
			cellLayout4.Spacing = new System.Drawing.Rectangle(0, 0, 0, 1);
			cellLayout4.VertAlign = System.Drawing.StringAlignment.Center;
			cellLayout5.BackgroundColor = System.Drawing.Color.White;
			cellLayout5.BackgroundUse = false;
			cellLayout5.DeSelectedColor = System.Drawing.SystemColors.Highlight;
			cellLayout5.EndEllipsis = false;
			cellLayout5.Font = new System.Drawing.Font("Times New Roman", 14F, System.Drawing.FontStyle.Italic);
			cellLayout5.FontColor = System.Drawing.Color.Green;
			cellLayout5.HeaderBackgroundColor = System.Drawing.SystemColors.ControlDark;
			cellLayout5.HeaderBackgroundGradiantColor = System.Drawing.SystemColors.ControlLight;
			cellLayout5.HorzAlign = System.Drawing.StringAlignment.Near;
			cellLayout5.ImageIndex_Select = -1;
			cellLayout5.ImageIndex_UnSelect = -1;
			lineOption17.Color = System.Drawing.Color.LightGray;
			lineOption17.Use = false;
			lineOption17.Width = 1;
			cellLayout5.LineBottom = lineOption17;
			lineOption18.Color = System.Drawing.Color.LightGray;
			lineOption18.Use = false;
			lineOption18.Width = 1;
			cellLayout5.LineLeft = lineOption18;
			lineOption19.Color = System.Drawing.Color.LightGray;
			lineOption19.Use = false;
			lineOption19.Width = 1;
			cellLayout5.LineRight = lineOption19;
			lineOption20.Color = System.Drawing.Color.LightGray;
			lineOption20.Use = false;
			lineOption20.Width = 1;
			cellLayout5.LineTop = lineOption20;
			cellLayout5.MinHeight = 19;
			cellLayout5.Name = "album";
			cellLayout5.Padding = new System.Drawing.Rectangle(0, 0, 0, 0);
			cellLayout5.SelectedColor = System.Drawing.SystemColors.Highlight;
			cellLayout5.Spacing = new System.Drawing.Rectangle(0, 0, 0, 0);
			cellLayout5.VertAlign = System.Drawing.StringAlignment.Near;
			cellLayout6.BackgroundColor = System.Drawing.Color.White;
			cellLayout6.BackgroundUse = false;
			cellLayout6.DeSelectedColor = System.Drawing.SystemColors.Highlight;
			cellLayout6.EndEllipsis = false;
			cellLayout6.Font = new System.Drawing.Font("Vrinda", 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			cellLayout6.FontColor = System.Drawing.Color.Navy;
			cellLayout6.HeaderBackgroundColor = System.Drawing.SystemColors.ControlDark;
			cellLayout6.HeaderBackgroundGradiantColor = System.Drawing.SystemColors.ControlLight;
			cellLayout6.HorzAlign = System.Drawing.StringAlignment.Near;
			cellLayout6.ImageIndex_Select = -1;
			cellLayout6.ImageIndex_UnSelect = -1;
			lineOption21.Color = System.Drawing.Color.LightGray;
			lineOption21.Use = false;
			lineOption21.Width = 1;
			cellLayout6.LineBottom = lineOption21;
			lineOption22.Color = System.Drawing.Color.LightGray;
			lineOption22.Use = false;
			lineOption22.Width = 1;
			cellLayout6.LineLeft = lineOption22;
			lineOption23.Color = System.Drawing.Color.LightGray;
			lineOption23.Use = false;
			lineOption23.Width = 1;
			cellLayout6.LineRight = lineOption23;
			lineOption24.Color = System.Drawing.Color.LightGray;
			lineOption24.Use = false;
			lineOption24.Width = 1;
			cellLayout6.LineTop = lineOption24;
			cellLayout6.MinHeight = 28;
			cellLayout6.Name = "song";
			cellLayout6.Padding = new System.Drawing.Rectangle(0, 0, 0, 0);
			cellLayout6.SelectedColor = System.Drawing.SystemColors.Highlight;
			cellLayout6.Spacing = new System.Drawing.Rectangle(0, 0, 0, 0);
			cellLayout6.VertAlign = System.Drawing.StringAlignment.Center;
			this.gridTree.CellLayouts.Add(cellLayout3);
			this.gridTree.CellLayouts.Add(cellLayout4);
			this.gridTree.CellLayouts.Add(cellLayout5);
			this.gridTree.CellLayouts.Add(cellLayout6);
			gridColumn9.AllowMove = true;
			gridColumn9.AllowResize = true;
			gridColumn9.ColumnDerivedFromDS = false;
			gridColumn9.DataSourceColumn = "artist";
			gridColumn9.DataSourceColumnType = null;
			gridColumn9.Hide = false;
			gridColumn9.LayoutName = "Default";
			gridColumn9.ReadOnly = true;
			gridColumn9.Title = "Name";
			gridColumn9.Tree = true;
			gridColumn9.Type = PlexityHide.GTP.CellType.CellText;
			gridColumn9.Width = 600;
			this.gridTree.Columns.Add(gridColumn9);
			this.gridTree.CurrentEditor = null;
			this.gridTree.DrawPyjamas = true;
			this.gridTree.HasHeader = false;
			this.gridTree.ImageList = null;
			this.gridTree.Location = new System.Drawing.Point(8, 8);
			this.gridTree.Name = "gridTree";
			this.gridTree.PyjamasColor = System.Drawing.Color.FromArgb(255, 255, 192);
			this.gridTree.PyjamasGradientColor = System.Drawing.Color.Yellow;
			this.gridTree.RootNodes_DataMember = null;
			this.gridTree.RootNodes_DataSource = null;
			this.gridTree.RootNodes_DataSourceList = null;
			this.gridTree.Size = new System.Drawing.Size(864, 296);
			this.gridTree.TabIndex = 0;
			this.gridTree.Text = "grid1";
			this.gridTree.OnNodeExpandStatus += new PlexityHide.GTP.NodeExpandStatusHandler(this.gridTree_OnNodeExpandStatus);
			this.gridTree.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.gridTree_KeyPress);
			this.gridTree.DoubleClick += new System.EventHandler(this.gridTree_DoubleClick);
			this.gridTree.OnNodeInserted += new PlexityHide.GTP.NodeEventHandler(this.gridTree_OnNodeInserted);
			this.gridTree.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gridTree_KeyUp);
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.buttonBatchRename);
			this.tabPage1.Controls.Add(this.textBoxNewName);
			this.tabPage1.Controls.Add(this.textBoxOldName);
			this.tabPage1.Controls.Add(this.label2);
			this.tabPage1.Controls.Add(this.label1);
			this.tabPage1.Controls.Add(this.buttonEnableEdit);
			this.tabPage1.Controls.Add(this.buttonSave);
			this.tabPage1.Controls.Add(this.buttonFillInBlanks);
			this.tabPage1.Controls.Add(this.labelFileCount);
			this.tabPage1.Controls.Add(this.button1);
			this.tabPage1.Controls.Add(this.WipeDB);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(874, 307);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Admin";
			// 
			// buttonBatchRename
			// 
			this.buttonBatchRename.Location = new System.Drawing.Point(632, 80);
			this.buttonBatchRename.Name = "buttonBatchRename";
			this.buttonBatchRename.TabIndex = 14;
			this.buttonBatchRename.Text = "Go";
			this.buttonBatchRename.Click += new System.EventHandler(this.buttonBatchRename_Click);
			// 
			// textBoxNewName
			// 
			this.textBoxNewName.Location = new System.Drawing.Point(360, 80);
			this.textBoxNewName.Name = "textBoxNewName";
			this.textBoxNewName.Size = new System.Drawing.Size(224, 20);
			this.textBoxNewName.TabIndex = 13;
			this.textBoxNewName.Text = "";
			// 
			// textBoxOldName
			// 
			this.textBoxOldName.Location = new System.Drawing.Point(96, 80);
			this.textBoxOldName.Name = "textBoxOldName";
			this.textBoxOldName.Size = new System.Drawing.Size(152, 20);
			this.textBoxOldName.TabIndex = 12;
			this.textBoxOldName.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(288, 80);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 16);
			this.label2.TabIndex = 11;
			this.label2.Text = "New name";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 80);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 16);
			this.label1.TabIndex = 10;
			this.label1.Text = "Old name";
			// 
			// buttonEnableEdit
			// 
			this.buttonEnableEdit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonEnableEdit.Location = new System.Drawing.Point(496, 8);
			this.buttonEnableEdit.Name = "buttonEnableEdit";
			this.buttonEnableEdit.Size = new System.Drawing.Size(96, 24);
			this.buttonEnableEdit.TabIndex = 9;
			this.buttonEnableEdit.Text = "Editable";
			this.buttonEnableEdit.Click += new System.EventHandler(this.buttonEnableEdit_Click);
			// 
			// buttonSave
			// 
			this.buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonSave.Location = new System.Drawing.Point(704, 8);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(96, 24);
			this.buttonSave.TabIndex = 8;
			this.buttonSave.Text = "Save";
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// buttonFillInBlanks
			// 
			this.buttonFillInBlanks.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonFillInBlanks.Location = new System.Drawing.Point(600, 8);
			this.buttonFillInBlanks.Name = "buttonFillInBlanks";
			this.buttonFillInBlanks.Size = new System.Drawing.Size(96, 24);
			this.buttonFillInBlanks.TabIndex = 7;
			this.buttonFillInBlanks.Text = "Fill blanks/trim";
			this.buttonFillInBlanks.Click += new System.EventHandler(this.buttonFillInBlanks_Click);
			// 
			// sqlCommandBatchRename
			// 
			this.sqlCommandBatchRename.Connection = this.sqlConnectionMusicFilesSearch;
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(904, 670);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.labelPlayerStat);
			this.Controls.Add(this.gridPlayList);
			this.Controls.Add(this.axWindowsMediaPlayer1);
			this.Name = "Form1";
			this.Text = "Form1";
			this.Load += new System.EventHandler(this.Form1_Load);
			((System.ComponentModel.ISupportInitialize)(this.axWindowsMediaPlayer1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSetFilesPlayList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.timer1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSetForSearch)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSetLookInFolders1)).EndInit();
			this.tabControl1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new Form1());
		}

		//Perform real search in a separate thread
		private Thread lookInFoldersThread;
		/// <summary>
		/// Set before the thread starts; ThreadStart takes no argument, so the root folder reaches
		/// the worker through this field.
		/// </summary>
		private string lookInFolderStart;
		/// <summary>
		/// Counts rows inserted in the current search; both counters are reset per search and only
		/// the worker increments them.
		/// </summary>
		private int filefound;
		private int duplicatefilefound;
		private void SearchForMp3_ThreadStart()
		{
			SearchForMp3(lookInFolderStart);
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			//Suspend a running search while the dialog shows
			bool suspended=false;
			// Only a thread in the Running state is suspended; a thread in any other state is left
			// alone and later aborted directly.
			if (lookInFoldersThread!=null&&lookInFoldersThread.ThreadState==ThreadState.Running)
			{
				lookInFoldersThread.Suspend();
				suspended=true;
			}

			if (folderBrowserDialog1.ShowDialog(this)==DialogResult.OK)
			{
				// The old search ends before the new one starts
				if (lookInFoldersThread!=null)
				{
					// Abort throws on a suspended thread, so a thread suspended above is resumed
					// first.
					if (suspended)
						lookInFoldersThread.Resume();
					lookInFoldersThread.Abort();
					lookInFoldersThread.Join();
				}
				// Counts restart at zero, so the label shows only the new search's totals.
				filefound=0;
				duplicatefilefound=0;
				lookInFoldersThread=new System.Threading.Thread(new ThreadStart(SearchForMp3_ThreadStart));
				lookInFolderStart=folderBrowserDialog1.SelectedPath;
				lookInFoldersThread.Start();
			}
			else if (suspended)
				lookInFoldersThread.Resume();
		}

		/// <summary>
		/// Reads the frame at the front of the ID3v2 buffer: tag is its four-character id and
		/// outvalue its text; the buffer is then cut past that frame. A false return ends the frame
		/// loop in HandleFile.
		/// </summary>
		private bool GetTag(out string tag, out string outvalue, ref byte[] id3v2)
		{
			// Fewer than 11 bytes cannot hold a 10-byte frame header plus the encoding byte.
			if (id3v2.Length<11)
			{
				tag="????";
				outvalue="";
				return false;
			}

			tag="";
			tag+=(char)id3v2[0];
			tag+=(char)id3v2[1];
			tag+=(char)id3v2[2];
			tag+=(char)id3v2[3];

			// The frame size is the big-endian number in bytes 4 to 7, and one is subtracted for the
			// text-encoding byte that follows the 10-byte frame header. For example, bytes 4-6=0 and
			// 7=6 give len 5, so the value is read from offsets 11 to 15.
			int len=((id3v2[4]<<24)+(id3v2[5]<<16)+(id3v2[6]<<8)+id3v2[7])-1;

			// A frame may end exactly at the buffer end. A frame that runs past it is reported with
			// "????" and stops the loop in HandleFile.
			if (11+len<=id3v2.Length)
			{
				outvalue="";
				// Each byte becomes the char with the same code, one byte per character.
				for (int i=0; i<len; i++)
					outvalue+=(char)id3v2[11+i];
			}
			else
			{
				tag="????";
				outvalue="";
				return false;
			}

			// The frame's 11+len bytes are dropped. A size field of 0 gives len -1, so only 10
			// bytes are dropped and the value is empty.
			byte[] tmpBuffer=new byte[id3v2.Length-(11+len)];
			Array.Copy(id3v2, 11+len, tmpBuffer, 0, tmpBuffer.Length);
			// The ref parameter lets each call shrink the caller's buffer, so repeated calls walk
			// the frames in order.
			id3v2=tmpBuffer;

			// The values of this frame are stored by HandleFile; an empty buffer ends its loop on
			// the next call.
			return true;
		}

		/// <summary>
		/// Runs on the worker thread for one file: reads its tags, stores one row, inserts it, and
		/// reports the running counts.
		/// </summary>
		private void HandleFile(string pathFilename)
		{
			int tagLength;
			string tmp="";
			bool Id3v2Found=false;
			byte[] id3v2=null;
			System.IO.FileStream fs=null;
			try
			{
				//Read file
				fs = System.IO.File.OpenRead(pathFilename);
				fs.Position=0;
				tagLength=10;
				byte[] data = new byte[tagLength];
				// These 10 bytes are the ID3v2 header if the file starts with "ID3".
				fs.Read(data, 0, tagLength);
	
				//Get ID3v2 data, if no just search for ID3v1	
				if (data[0]=='I' & data[1]=='D' & data[2]=='3')
				{
					//Found ID3v2 tag, get the complete tag and store it in id3V2
					// The size is four 7-bit bytes, 6 to 9
					int tagSize=(data[6]<<21)+(data[7]<<14)+(data[8]<<7)+data[9];
					// The header is already consumed, so this read starts at the first frame; the
					// size excludes the 10 header bytes.
					id3v2=new byte[tagSize];
					fs.Read(id3v2, 0, tagSize);
					Id3v2Found=true;
				}
				else
				{
					//Read ID3v1
					tagLength=130;
					byte[] data1 = new byte[tagLength];
					fs.Position=fs.Length-(tagLength+1);
					fs.Read(data1, 0, tagLength);

					// NUL bytes become spaces, so padded fields lose them when trimmed later.
					foreach (byte c in data1)
						if (c==0)
							tmp+=" ";
						else
							tmp+=(char)c;
				}
			}
			catch (System.Exception ex)
			{
				//Set Result text on error;
				tmp=ex.Message;
			}
			finally
			{
				if (fs!=null)
					fs.Close();
			}
	
			//Set Nodes Data Columns
			string Song="";
			string Album="";
			string Artist="";
			string Year="";
			string Etc="";

			// The position of "TAG" is used only by the ID3v1 branch; an error message stored in
			// tmp normally has none and goes to Etc.
			int i=tmp.IndexOf("TAG");
			if (Id3v2Found)
			{
				string tagString;
				string tagValue;
				while (GetTag(out tagString, out tagValue, ref id3v2))
				{

					// Only these four frame ids fill columns; every other frame is appended to Etc
					// as "id=value ,".
					if (tagString=="TPE1")
						Artist=tagValue;
					else if (tagString=="TALB")
						Album=tagValue;
					else if (tagString=="TIT2")
						Song=tagValue;
					else if (tagString=="TYER")
						Year=tagValue;
					else
						Etc+=tagString+"="+tagValue+" ,";

				}
			}
			else if (i>=0)
			{
				// With "TAG" at offset 3 of the window, the song is chars 6–35, the artist 36–65
				// and the album 66–95. Year is not set on this path: the 30 chars read into Etc
				// start where the album ends. If Substring runs past the end, the fields already
				// read are kept.
				try
				{
					i+=3;
					Song=tmp.Substring(i, 30);
					i+=30;
					Artist=tmp.Substring(i, 30);
					i+=30;
					Album=tmp.Substring(i, 30);
					i+=30;
					Etc=tmp.Substring(i, 30);
					i+=30;
				}
				catch
				{
				}
			}
			else
				Etc=tmp;

			// A blank title falls back to the file name, so "C:\m\a.mp3" gives "a".
			if (Song.Trim()=="")
				Song=System.IO.Path.GetFileNameWithoutExtension(pathFilename);

			// Only song, artist and album lose apostrophes; path and year keep them.
			ReplaceForbiddenChars(ref Song);
			ReplaceForbiddenChars(ref Artist);
			ReplaceForbiddenChars(ref Album);

			//Save result in dataset...
			DataRow Row=dataSetLookInFolders1.Tables["files"].NewRow();
			Row["path"]=pathFilename.Trim();
			Row["song"]=Song.Trim();
			Row["album"]=Album.Trim();
			Row["year"]=Year.Trim();
			Row["artist"]=Artist.Trim();

			//COLUMN added for storing original values when later change
			Row["orgsong"]=Song.Trim();
			Row["orgalbum"]=Album.Trim();
			Row["orgyear"]=Year.Trim();
			Row["orgartist"]=Artist.Trim();

			// The table holds only this row, so Update sends exactly one insert.
			dataSetLookInFolders1.Tables["files"].Rows.Add(Row);
			filefound++;

			//Update Datatable (not in transaction...)
			try
			{
				// Any exception from the insert is counted as a duplicate, whatever its cause.
				sqlDataAdapter1.Update(dataSetLookInFolders1.Tables["files"]);
			}
			catch
			{
				duplicatefilefound++;
			}

			// Clearing drops a row whose insert failed; left as Added, it would be sent again with
			// the next file.
			dataSetLookInFolders1.Tables["files"].Rows.Clear();
			//Inform User on progress, on the thread that owns the label
			this.BeginInvoke(new ShowFilesFoundHandler(this.ShowFilesFound), new object[] {"files: "+filefound.ToString()+" dups: "+duplicatefilefound.ToString()});
		}

		private delegate void ShowFilesFoundHandler(string text);
		/// <summary>
		/// Called through BeginInvoke so the label is changed on the thread that owns it.
		/// </summary>
		private void ShowFilesFound(string text)
		{
			this.labelFileCount.Text=text;
		}

		/// <summary>
		/// Returns the first row matching a DataTable.Select filter, or appends a new row if none
		/// match. For example, with no match and id 7, the row gets id 7 and id becomes 8.
		/// </summary>
		private DataRow GetCorrectRow(DataTable DT, string Expr)
		{
		
			DataRow [] aDR = DT.Select(Expr);

			DataRow EndOfQueueRow=null;

			if(aDR.Length==0)
			{
				// No rows found.. So add one to represent the row at the end that can be
				// used to add additional rows.

				EndOfQueueRow = DT.NewRow();

				EndOfQueueRow.BeginEdit();
				EndOfQueueRow["id"] = id++;

				EndOfQueueRow.EndEdit();
				DT.Rows.Add(EndOfQueueRow);
			}
			else
			{
				// rows found, assign first row to the current row
				EndOfQueueRow =aDR[0];
			}
			return EndOfQueueRow;
		}


		private void HandleDir(string s)
		{
			SearchForMp3(s);
		}

		/// <summary>
		/// Depth first: the folder's .mp3 files are handled before its subfolders are entered.
		/// </summary>
		private void SearchForMp3(string path)
		{
			// A folder that can't be read is left out, and the search goes on
			try
			{
				// Files and subfolders are listed fully before any is processed, so the whole tree
				// is never held in memory at once.
				string[] Files=System.IO.Directory.GetFiles(path, "*.mp3");
				foreach (string File in Files)
					HandleFile(File);

				string[] Paths=System.IO.Directory.GetDirectories(path);
				foreach (string Dir in Paths)
					HandleDir(Dir);
			}
			catch (System.UnauthorizedAccessException)
			{
			}
		}

		/// <summary>
		/// Used on song, artist and album before they are stored; for example, "Don't" becomes
		/// "Dont".
		/// </summary>
		private void ReplaceForbiddenChars(ref string s)
		{
			s=s.Replace("'", "");
		}

		private void Form1_Load(object sender, System.EventArgs e)
		{
			// Both connections use the connection string from app settings.
			this.sqlConnectionMusicFilesSearch.ConnectionString=this.sqlConnectionMusicFilesDB.ConnectionString;
			// The folder search inserts from its own thread, so it has a connection of its own
			this.sqlInsertCommand1.Connection=new SqlConnection(this.sqlConnectionMusicFilesDB.ConnectionString);
			try
			{
				// If opening fails, the message is shown and loading continues with the
				// connections closed.
				sqlConnectionMusicFilesDB.Open();
				sqlConnectionMusicFilesSearch.Open();
			}
			catch
			{
				MessageBox.Show(this,"ERROR: Probably something wrong with the connectionstring... Change it in app.config./n (change server name, or maybe you dont have a database yet ?  /n " +
					"Create a db by executing the sql script foun dwith the source.) "+sqlConnectionMusicFilesDB.ConnectionString);
			}
			// The search grid starts in row-select mode; buttonEnableEdit_Click turns it off.
			gridSearch.GridStructure.RowSelect=true;
			axWindowsMediaPlayer1.PlayStateChange+=new AxWMPLib._WMPOCXEvents_PlayStateChangeEventHandler(axWindowsMediaPlayer1_PlayStateChange);
			// The index buttons are built for the initially checked Artist column.
			UpdateFileCount();
			UpdateIndexButtons();
			UpdateTree();
		}

		/// <summary>
		/// The returned name goes straight into SQL text as a column name and also serves as the
		/// cache key in UpdateIndexButtons; "???" means no radio button is checked.
		/// </summary>
		private string GetWhereCrit()
		{
			if (radioButtonArtist.Checked)
				return "artist";
			if (radioButtonAlbum.Checked)
				return "album";
			if (radioButtonSong.Checked)
				return "song";
			if (radioButtonYear.Checked)
				return "year";
			return "???";
		}

		private void buttonSearch_Click_1(object sender, System.EventArgs e)
		{
			string aCritCol=GetWhereCrit();
			// A user "*" becomes the SQL LIKE wildcard.
			string crit=textBoxSearch.Text.Replace("*", "%");
			// With no wildcard the text becomes a prefix match: "Abb" becomes "Abb%", while "*ba*"
			// becomes "%ba%" unchanged. Empty text stays empty and so matches only empty values.
			if (crit!=""&&crit.IndexOf("%")==-1)
				crit+="%";
			// Only the column name is concatenated; the typed value is bound through @crit.
			sqlDataAdapterSearch.SelectCommand.CommandText="SELECT id, path, artist, album, song, year, orgartist, orgalbum, orgsong, orgyear FROM files where "+aCritCol+" like(@crit) order by "+aCritCol;
			sqlDataAdapterSearch.SelectCommand.Parameters.Clear();
			sqlDataAdapterSearch.SelectCommand.Parameters.AddWithValue("@crit", crit);
			dataSetForSearch.Tables["files"].Rows.Clear();
			// The grid is detached during Fill and reattached at the end, so it builds once from
			// the finished table.
			gridSearch.RootNodes_DataSource=null;
			sqlDataAdapterSearch.Fill(dataSetForSearch.Tables["files"]);
			bool Changes=false;
			DataTable DT=dataSetForSearch.Tables["files"];
			int antal=DT.Rows.Count;
			// Rows are removed from the end, so the first 1000 rows in the chosen column's order
			// remain.
			while (DT.Rows.Count>1000)
			{
				DT.Rows.RemoveAt(DT.Rows.Count-1);
				Changes=true;
			}
			if (Changes)
			{
				MessageBox.Show("Answer reduced to 1000 rows from "+antal.ToString());
				dataSetForSearch.Tables["files"].AcceptChanges();
			}
			gridSearch.RootNodes_DataSource=dataSetForSearch.Tables["files"];

		}

		private void textBoxSearch_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar=='\r')
				buttonSearch_Click_1(null, null);
		}

		private void gridSearch_DoubleClick(object sender, System.EventArgs e)
		{
			System.Drawing.Point p=gridSearch.PointToClient(Control.MousePosition);
			PlexityHide.GTP.Cell c=gridSearch.GridStructure.CellFromXY(p.X, p.Y);

			if(c!=null)
			{
				AddToPlayList(c.Node);
			}
		}

		/// <summary>
		/// Moves a search row into the play queue. node.Index is used as the row index, so the grid
		/// order must match the table order.
		/// </summary>
		private void AddToPlayList(PlexityHide.GTP.GridNode node)
		{
			//copy
			DataRow from=dataSetForSearch.Tables["files"].Rows[node.Index];
			// ItemArray copies every column, including id and path, in table order.
			DataRow newRow=dataSetFilesPlayList.Tables["files"].Rows.Add(from.ItemArray);
			//Remove
			newRow.AcceptChanges();
			// Delete followed by AcceptChanges removes the row outright, so it leaves the results
			// without being deleted from the database by a later Save.
			from.Delete();
			from.AcceptChanges();
			// Re-enabled because timer1_Elapsed disables the timer once the queue is empty.
			timer1.Enabled=true;
		}

		private void axWindowsMediaPlayer1_PlayStateChange(object sender, AxWMPLib._WMPOCXEvents_PlayStateChangeEvent e)
		{
			this.labelPlayerStat.Text=axWindowsMediaPlayer1.status;

			if (axWindowsMediaPlayer1.currentMedia!=null)
			{
				labelPlayerStat.Text+=" : "+npArtist+"//"+npAlbum+"//"+npSong;
			}
		}

		/// <summary>
		/// Fires every second while enabled. It starts the next song only when the player status is
		/// empty or "Stopped", so a paused track blocks the queue.
		/// </summary>
		private void timer1_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			//Play next
			if (axWindowsMediaPlayer1.status==""||axWindowsMediaPlayer1.status=="Stopped")
			{
				if (dataSetFilesPlayList.Tables["files"].Rows.Count > 0)
				{
					axWindowsMediaPlayer1.URL=dataSetFilesPlayList.Tables["files"].Rows[0]["path"] as string;
					npArtist=dataSetFilesPlayList.Tables["files"].Rows[0]["artist"] as string;
					npAlbum=dataSetFilesPlayList.Tables["files"].Rows[0]["album"] as string;
					npSong=dataSetFilesPlayList.Tables["files"].Rows[0]["song"] as string;
					// Row 0 is removed once handed to the player, so the next tick sees the
					// following song at the front.
					DataRow remove=dataSetFilesPlayList.Tables["files"].Rows[0];
					remove.Delete();
					remove.AcceptChanges();
				}
				// The timer stays on while the player is busy and stops only when the queue is
				// empty at an idle tick.
				if (dataSetFilesPlayList.Tables["files"].Rows.Count == 0)
					timer1.Enabled=false;
			}
		}

		private void UpdateFileCount()
		{
			sqlCommand1.Connection=this.sqlConnectionMusicFilesDB;
			sqlCommand1.CommandText="select count(*) from files";
			// sqlCommand1 is reused by several methods on one connection, so the reader is closed
			// before returning.
			SqlDataReader dr=sqlCommand1.ExecuteReader();
			dr.Read();
			labelFileCount.Text="File count in DB: "+dr.GetValue(0).ToString();
			this.Text="mp3SearchAndPlay songs in DB: "+dr.GetValue(0).ToString();
			dr.Close();
		}

		private void WipeDB_Click(object sender, System.EventArgs e)
		{
			if (MessageBox.Show(null, "Are you sure you want to wipe the DB and clear all its contents?", "Sure?", MessageBoxButtons.YesNo)==DialogResult.Yes)
			{
				sqlCommand1.Connection=this.sqlConnectionMusicFilesDB;
				sqlCommand1.CommandText="delete from files";
				SqlTransaction Tran;
				// The delete runs inside a transaction, so the second prompt can still undo it.
				Tran=sqlConnectionMusicFilesDB.BeginTransaction();
				try
				{
					sqlCommand1.Transaction=Tran;
					sqlCommand1.ExecuteNonQuery();
					if (MessageBox.Show(null, "Still sure about this?", "Sure?", MessageBoxButtons.YesNo)==DialogResult.Yes)
						Tran.Commit();
					else
						Tran.Rollback();
				}
				catch
				{
					// A failing delete is rolled back and the exception is rethrown to the caller.
					Tran.Rollback();
					throw;
				}

				UpdateFileCount();
			}
		}

		private void gridPlayList_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Backspace removes the focused playlist row, using the same index-equals-row rule as
			// AddToPlayList.
			if (e.KeyChar==(char)Keys.Back && gridPlayList.GridStructure.FocusedCell!=null)
			{
				DataRow from=dataSetFilesPlayList.Tables["files"].Rows[gridPlayList.GridStructure.FocusedCell.Node.Index];
				// Delete then AcceptChanges removes the row outright, so the timer never plays it.
				from.Delete();
				from.AcceptChanges();
			}
		}

		private void gridSearch_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar=='\r' && gridSearch.GridStructure.FocusedCell!=null)
			{
				AddToPlayList(gridSearch.GridStructure.FocusedCell.Node);
			}
		}

		/// <summary>
		/// Distinct first-four-character prefixes of the indexed column, in sorted order.
		/// </summary>
		private StringCollection indexContent;
		/// <summary>
		/// Column the prefixes were built for; when it is unchanged, UpdateIndexButtons does
		/// nothing.
		/// </summary>
		private string indexCrit;
		/// <summary>
		/// Index of the first prefix in the visible window.
		/// </summary>
		private int indexButtonsPos=0;

		/// <summary>
		/// Button 1 shows "&lt;&lt;" whenever the window is not at the start. Button 6 shows
		/// "&gt;&gt;" while more than one entry lies past button 5. For example, with 8 entries at
		/// position 3: button 1 is "&lt;&lt;", buttons 2–5 show entries 3–6, and button 6 shows
		/// entry 7. Buttons with no entry show no text.
		/// </summary>
		private void UpdateIndexButtonsPos()
		{
			if (indexButtonsPos<0)
				indexButtonsPos=0;
			// Clamps the window so five entries fit before the end; the second check below covers
			// lists shorter than five. For example, a count of 3 gives -2, then 0.
			if (indexButtonsPos+5 > indexContent.Count)
				indexButtonsPos=indexContent.Count-5;
			if (indexButtonsPos<0)
				indexButtonsPos=0;
			int pos=indexButtonsPos;
			// At position 0, button 1 shows an entry and pos advances; otherwise button 1 shows
			// "<<" and button 2 shows entry pos.
			if (pos!=0)
				buttonIndex1.Text="<<";
			else if (pos < indexContent.Count)
			{
				buttonIndex1.Text=indexContent[pos];
				pos++;
			}
			else
				buttonIndex1.Text="";
			if (pos < indexContent.Count)
				buttonIndex2.Text=indexContent[pos];
			else
				buttonIndex2.Text="";
			pos++;
			if (pos < indexContent.Count)
				buttonIndex3.Text=indexContent[pos];
			else
				buttonIndex3.Text="";
			pos++;
			if (pos < indexContent.Count)
				buttonIndex4.Text=indexContent[pos];
			else
				buttonIndex4.Text="";

			pos++;
			if (pos < indexContent.Count)
				buttonIndex5.Text=indexContent[pos];
			else
				buttonIndex5.Text="";

			pos++;
			// For 8 entries at position 0, buttons 1–5 show entries 0–4, pos reaches 5 here, and 5
			// < 7 gives ">>".
			if (pos < indexContent.Count-1)
				buttonIndex6.Text=">>";
			else if (pos == indexContent.Count-1)
				buttonIndex6.Text=indexContent[pos];
			else
				buttonIndex6.Text="";
		}

		private void UpdateIndexButtons()
		{
			if (GetWhereCrit()==indexCrit)
				return; //No need

			indexCrit=GetWhereCrit();

			sqlCommand1.Connection=this.sqlConnectionMusicFilesDB;
			// Substring takes the first four characters; a NULL value becomes an empty entry
			// through ToString.
			sqlCommand1.CommandText="select distinct Substring("+indexCrit+",1,4) as x from files order by x";
			SqlDataReader dr=sqlCommand1.ExecuteReader();
			indexContent=new StringCollection();
			while (dr.Read())
				indexContent.Add(dr.GetValue(0).ToString());
			dr.Close();
			// A new column resets the window to its start.
			indexButtonsPos=0;
			UpdateIndexButtonsPos();
		}

		/// <summary>
		/// The radio handlers only rebuild the index buttons; the search itself runs on Search,
		/// Enter or an index button.
		/// </summary>
		private void radioButtonSong_Click(object sender, System.EventArgs e)
		{
			UpdateIndexButtons();
		}

		private void radioButtonAlbum_Click(object sender, System.EventArgs e)
		{
			UpdateIndexButtons();
		}

		private void radioButtonYear_Click(object sender, System.EventArgs e)
		{
			UpdateIndexButtons();
		}

		private void radioButtonArtist_Click(object sender, System.EventArgs e)
		{
			UpdateIndexButtons();
		}

		/// <summary>
		/// Shared by all six index buttons; the button text alone decides between paging and
		/// searching.
		/// </summary>
		private void buttonIndex1_Click(object sender, System.EventArgs e)
		{
			string s=((Button)sender).Text;
			if (s=="<<")
			{
				indexButtonsPos--;
				UpdateIndexButtonsPos();
			}
			else if (s==">>")
			{
				indexButtonsPos++;
				UpdateIndexButtonsPos();
			}
			else
			{
				// A prefix such as "Abba" becomes "Abba%" in the search, matching values that
				// start with it.
				textBoxSearch.Text=s;
				buttonSearch_Click_1(null, null);
			}
		}

		/// <summary>
		/// Fills blank artist and album fields from the folder names and trims all three text
		/// fields. Changes stay in the table until Save.
		/// </summary>
		private void buttonFillInBlanks_Click(object sender, System.EventArgs e)
		{
			for (int i=0; i<gridSearch.GridStructure.RootNodes.Count; i++)
			{
				DataRow DR=dataSetForSearch.Tables["files"].Rows[i];
				string path=DR["path"].ToString();
				//Get artist and album from dir
				string dir=path;
				string lastDir=path;
				// For "C:\Music\Artist\Album\x.mp3" the parts give dir = "Album" and lastDir =
				// "Artist". With fewer than three parts, both stay as the whole path.
				string[] d=path.Split(System.IO.Path.DirectorySeparatorChar);
				if (d.Length>=3)
				{
					dir=d[d.Length-2];
					lastDir=d[d.Length-3];
				}

				// Blankness is read from grid cells 0 and 1, which show artist and album; grid
				// node i is taken as table row i.
				if (gridSearch.GridStructure.RootNodes[i].GetCell(0).Content.Value.ToString().Trim()=="")
				{
					DR.BeginEdit();
					DR["artist"]=lastDir;
					DR.EndEdit();
				}

				if (gridSearch.GridStructure.RootNodes[i].GetCell(1).Content.Value.ToString().Trim()=="")
				{
					DR.BeginEdit();
					DR["album"]=dir;
					DR.EndEdit();
				}

				if (DR["album"].ToString().Trim()!=DR["album"].ToString())
					DR["album"]=DR["album"].ToString().Trim();
				if (DR["artist"].ToString().Trim()!=DR["artist"].ToString())
					DR["artist"]=DR["artist"].ToString().Trim();

				if (DR["song"].ToString().Trim()!=DR["song"].ToString())
					DR["song"]=DR["song"].ToString().Trim();

			}
		}

		private void buttonEnableEdit_Click(object sender, System.EventArgs e)
		{
			gridSearch.Columns[0].ReadOnly=false;
			gridSearch.Columns[1].ReadOnly=false;
			gridSearch.Columns[2].ReadOnly=false;
			gridSearch.Columns[3].ReadOnly=false;
			gridSearch.GridStructure.RowSelect=false;
		}

		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			// Sent through sqlDataAdapter1, whose update matches on id alone, so the edit
			// overwrites the row whatever its current values. The search adapter's update, which
			// compares every original value, is not used here.
			sqlDataAdapter1.Update(dataSetForSearch.Tables["files"]);
		}

		private void buttonBatchRename_Click(object sender, System.EventArgs e)
		{
			SqlTransaction Tran;
			// The rename runs in a transaction, so the user can inspect the affected row count
			// before committing.
			Tran=sqlCommandBatchRename.Connection.BeginTransaction();
			// Only artists exactly equal to the old name change.
			sqlCommandBatchRename.CommandText= "update files set artist=@newName where artist=@oldName";
			sqlCommandBatchRename.Parameters.Clear();
			sqlCommandBatchRename.Parameters.AddWithValue("@newName", textBoxNewName.Text);
			sqlCommandBatchRename.Parameters.AddWithValue("@oldName", textBoxOldName.Text);
			sqlCommandBatchRename.Transaction=Tran;
			int antal;
			try
			{
				antal=sqlCommandBatchRename.ExecuteNonQuery();
			}
			catch
			{
				Tran.Rollback();
				throw;
			}
			if (MessageBox.Show(null, "Update affects "+antal.ToString()+" rows. Commit?", "Check", MessageBoxButtons.OKCancel)==DialogResult.OK)
				Tran.Commit();
			else
				Tran.Rollback();
		}

		private void UpdateTree()
		{
			DataSet ds=new DataSet("Artists");
			ds.Tables.Add("Artist");
			ds.Tables["Artist"].Columns.Add("artist");
			// Each artist row becomes a root node; inserting it raises gridTree_OnNodeInserted,
			// which adds the "Loading" placeholder.
			SqlDataAdapter sda=new SqlDataAdapter("select distinct artist from files order by artist", sqlConnectionMusicFilesDB);
			gridTree.RootNodes_DataSource=null;
			sda.Fill(ds, "Artist");
			gridTree.RootNodes_DataSource=ds.Tables["Artist"];
		}

		private void gridTree_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode==System.Windows.Forms.Keys.F5)
				UpdateTree();
		}

		/// <summary>
		/// Children load only on an expand that still shows the single "Loading" placeholder, so
		/// each node queries the database once per tree refresh.
		/// </summary>
		private void gridTree_OnNodeExpandStatus(PlexityHide.GTP.GridNode node)
		{
		
			//Expand an artist (= update)
			if (node.Expanded && node.SubLevel==0 && node.SubNodes.Count==1 && node.SubNodes[0].GetCell(0).Content.Value!=null && node.SubNodes[0].GetCell(0).Content.Value.ToString()=="Loading")
			{

				DataSet ds=new DataSet("Albums");
				ds.Tables.Add("Album");
				ds.Tables["Album"].Columns.Add("album");
				SqlDataAdapter sda=new SqlDataAdapter("select distinct album from files where artist=@artist order by album", sqlConnectionMusicFilesDB);
				sda.SelectCommand.Parameters.AddWithValue("@artist", node.GetCell(0).Content.Value.ToString());
				node.SubNodes.Clear();
				node.SubNodes_DataSource=null;
				node.SubNodes.NodeDataConnect.ColumnToFieldMapperHashUse=true;
				// The tree's only column is bound to a field named artist, so this maps it to the
				// album field of the child table.
				node.SubNodes.NodeDataConnect.ColumnToFieldMapperHash.Add("Artist", "album");
				sda.Fill(ds, "Album");
				node.SubNodes_DataSource=ds.Tables["Album"];

			}//end: Expand an artist (= update)

			//Expand an album (= update)
			else if (node.Expanded && node.SubLevel==1 && node.SubNodes.Count==1 && node.SubNodes[0].GetCell(0).Content.Value!=null && node.SubNodes[0].GetCell(0).Content.Value.ToString()=="Loading")
			{

				DataSet ds=new DataSet("Songs");
				ds.Tables.Add("Song");
				ds.Tables["Song"].Columns.Add("song");
				// The table declares only song; Fill adds path and id, which AddToPlayListFromTree
				// later reads back.
				SqlDataAdapter sda=new SqlDataAdapter("select distinct song,path,id from files where album=@album and artist=@artist order by song", sqlConnectionMusicFilesDB);
				sda.SelectCommand.Parameters.AddWithValue("@album", node.GetCell(0).Content.Value.ToString());
				sda.SelectCommand.Parameters.AddWithValue("@artist", node.ParentNode.GetCell(0).Content.Value.ToString());
				node.SubNodes.Clear();
				node.SubNodes_DataSource=null;
				node.SubNodes.NodeDataConnect.ColumnToFieldMapperHashUse=true;
				node.SubNodes.NodeDataConnect.ColumnToFieldMapperHash.Add("artist", "song");
				sda.Fill(ds, "Song");
				node.SubNodes_DataSource=ds.Tables["Song"];

			}//end: Expand an album (= update)

		}

		private void gridTree_OnNodeInserted(PlexityHide.GTP.Grid aGrid, PlexityHide.GTP.NodeEventArgs e)
		{
			//At inserted row, check if this will have a subtree (= insert "Loading" node that will be changed when node is expanded)
			if (e.GridNode.SubLevel == 0 || e.GridNode.SubLevel == 1)
			{
				// The placeholder gives artists and albums an expand marker before their children
				// load; songs at level 2 get none.
				e.GridNode.SubNodes.AddNode().GetCell(0).Content.Value="Loading";
				e.GridNode.Expanded=false; //Need to collapse it here
			}

			//Edit layout depending on level
			if (e.GridNode.SubLevel == 0)
				e.GridNode.GetCell(0).Layout=this.gridTree.CellLayouts.GetFromName("artist");
			else if (e.GridNode.SubLevel == 1)
				e.GridNode.GetCell(0).Layout=this.gridTree.CellLayouts.GetFromName("album");
			else if (e.GridNode.SubLevel == 2)
				e.GridNode.GetCell(0).Layout=this.gridTree.CellLayouts.GetFromName("song");
		}

		/// <summary>
		/// Queues a song node (level 2) by reading path and id from its parent's bound table and
		/// artist and album from its ancestor nodes.
		/// </summary>
		private void AddToPlayListFromTree(PlexityHide.GTP.GridNode node)
		{
			if (node.SubLevel==2)
			{
				DataTable dt2=node.ParentNode.SubNodes.NodeDataConnect.DataSource as DataTable;
				DataRow from=dt2.Rows[node.Index];
				// Values follow the column order id, path, artist, album, song of the files
				// selects; the year and original-value columns are left null.
				object[] values = new object[] {
												   from["id"], 
												   from["path"],
												   node.ParentNode.ParentNode.GetCell(0).Content.Value,
												   node.ParentNode.GetCell(0).Content.Value,
												   from["song"],
												   null, null, null, null, null};
				try
				{
					// Any exception from Add is swallowed, and the timer is enabled anyway.
					DataRow nyrad=dataSetFilesPlayList.Tables["files"].Rows.Add(values);
					nyrad.AcceptChanges();
				}
				catch
				{
				}
				timer1.Enabled=true;
			}
		}

		private void gridTree_DoubleClick(object sender, System.EventArgs e)
		{
			System.Drawing.Point p=gridTree.PointToClient(Control.MousePosition);
			PlexityHide.GTP.Cell c=gridTree.GridStructure.CellFromXY(p.X, p.Y);

			if(c!=null)
			{
				AddToPlayListFromTree(c.Node);
			}
		}

		private void gridTree_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar=='\r' && gridTree.GridStructure.FocusedCell!=null)
			{
				// Enter toggles nodes that have children, placeholders included; childless song
				// nodes are queued instead.
				if (gridTree.GridStructure.FocusedCell.Node.SubNodes.Count>0)
					gridTree.GridStructure.FocusedCell.Node.Expanded
						=!gridTree.GridStructure.FocusedCell.Node.Expanded;
				else
					AddToPlayListFromTree(gridTree.GridStructure.FocusedCell.Node);
			}
		}
	}
}
