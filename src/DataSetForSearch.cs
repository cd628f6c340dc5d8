using System;
using System.Data;

namespace mp3SortMoveAndDiff
{
	/// <summary>
	/// The rows of table files: search results, the playlist and the row of a folder scan.
	/// The columns stand in the order of sqlDataAdapter1's mappings.
	/// </summary>
	public class DataSetForSearch : System.Data.DataSet
	{
		public DataSetForSearch()
		{
			DataTable files=this.Tables.Add("files");
			files.Columns.Add("id", typeof(int));
			foreach (string name in new string[] {"path", "artist", "album", "song", "year", "orgartist", "orgalbum", "orgsong", "orgyear"})
				files.Columns.Add(name, typeof(string));
		}
	}
}
