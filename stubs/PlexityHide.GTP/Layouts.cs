// A small working replacement of the PlexityHide.GTP grid control, written from the calls
// that this program (src/Form1.cs) makes. It is not the product: it holds only what Form1 uses.
// This file: cell layouts, line options, columns and their collections.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace PlexityHide.GTP
{
	// The kinds of cell. Form1 only uses text cells.
	public enum CellType
	{
		CellText
	}

	// One edge line of a cell.
	public class LineOption
	{
		private Color color=Color.LightGray;
		private bool use=false;
		private int width=1;

		public Color Color
		{
			get { return this.color; }
			set { this.color=value; }
		}

		public bool Use
		{
			get { return this.use; }
			set { this.use=value; }
		}

		public int Width
		{
			get { return this.width; }
			set { this.width=value; }
		}
	}

	// How a cell (and its column's header) is painted. Padding and Spacing are read as
	// left, top, right and bottom margins (X, Y, Width, Height).
	public class CellLayout
	{
		private Color backgroundColor=Color.White;
		private bool backgroundUse=false;
		private Color deSelectedColor=SystemColors.Highlight;
		private bool endEllipsis=false;
		private Font font=null;
		private Color fontColor=SystemColors.ControlText;
		private Color headerBackgroundColor=SystemColors.Control;
		private Color headerBackgroundGradiantColor=SystemColors.ControlLight;
		private StringAlignment horzAlign=StringAlignment.Near;
		private StringAlignment vertAlign=StringAlignment.Near;
		private int imageIndexSelect=-1;
		private int imageIndexUnSelect=-1;
		private LineOption lineTop=new LineOption();
		private LineOption lineBottom=new LineOption();
		private LineOption lineLeft=new LineOption();
		private LineOption lineRight=new LineOption();
		private int minHeight=0;
		private string name="";
		private Rectangle padding=Rectangle.Empty;
		private Color selectedColor=SystemColors.Highlight;
		private Rectangle spacing=Rectangle.Empty;

		public Color BackgroundColor
		{
			get { return this.backgroundColor; }
			set { this.backgroundColor=value; }
		}

		public bool BackgroundUse
		{
			get { return this.backgroundUse; }
			set { this.backgroundUse=value; }
		}

		// The colour of the focused cell while the grid has no keyboard focus.
		public Color DeSelectedColor
		{
			get { return this.deSelectedColor; }
			set { this.deSelectedColor=value; }
		}

		public bool EndEllipsis
		{
			get { return this.endEllipsis; }
			set { this.endEllipsis=value; }
		}

		// Null means the grid's own font.
		public Font Font
		{
			get { return this.font; }
			set { this.font=value; }
		}

		public Color FontColor
		{
			get { return this.fontColor; }
			set { this.fontColor=value; }
		}

		public Color HeaderBackgroundColor
		{
			get { return this.headerBackgroundColor; }
			set { this.headerBackgroundColor=value; }
		}

		public Color HeaderBackgroundGradiantColor
		{
			get { return this.headerBackgroundGradiantColor; }
			set { this.headerBackgroundGradiantColor=value; }
		}

		public StringAlignment HorzAlign
		{
			get { return this.horzAlign; }
			set { this.horzAlign=value; }
		}

		public StringAlignment VertAlign
		{
			get { return this.vertAlign; }
			set { this.vertAlign=value; }
		}

		// Index in the grid's ImageList drawn in a selected cell, -1 for none.
		public int ImageIndex_Select
		{
			get { return this.imageIndexSelect; }
			set { this.imageIndexSelect=value; }
		}

		public int ImageIndex_UnSelect
		{
			get { return this.imageIndexUnSelect; }
			set { this.imageIndexUnSelect=value; }
		}

		public LineOption LineTop
		{
			get { return this.lineTop; }
			set { this.lineTop=value; }
		}

		public LineOption LineBottom
		{
			get { return this.lineBottom; }
			set { this.lineBottom=value; }
		}

		public LineOption LineLeft
		{
			get { return this.lineLeft; }
			set { this.lineLeft=value; }
		}

		public LineOption LineRight
		{
			get { return this.lineRight; }
			set { this.lineRight=value; }
		}

		public int MinHeight
		{
			get { return this.minHeight; }
			set { this.minHeight=value; }
		}

		public string Name
		{
			get { return this.name; }
			set { this.name=value; }
		}

		public Rectangle Padding
		{
			get { return this.padding; }
			set { this.padding=value; }
		}

		public Color SelectedColor
		{
			get { return this.selectedColor; }
			set { this.selectedColor=value; }
		}

		public Rectangle Spacing
		{
			get { return this.spacing; }
			set { this.spacing=value; }
		}
	}

	// The grid's named layouts.
	public class CellLayoutCollection
	{
		private Grid grid;
		private List<CellLayout> list=new List<CellLayout>();

		internal CellLayoutCollection(Grid grid)
		{
			this.grid=grid;
		}

		public void Add(CellLayout layout)
		{
			this.list.Add(layout);
			this.grid.Changed();
		}

		// The layout of that name (case ignored), or null.
		public CellLayout GetFromName(string name)
		{
			if (name==null)
				return null;
			foreach (CellLayout l in this.list)
			{
				if (l!=null && string.Compare(l.Name, name, true)==0)
					return l;
			}
			return null;
		}
	}

	// A column: its title, width, the field it shows and how its cells look.
	public class GridColumn
	{
		private bool allowMove=true;
		private bool allowResize=true;
		private bool columnDerivedFromDS=false;
		private string dataSourceColumn=null;
		private Type dataSourceColumnType=null;
		private bool hide=false;
		private string layoutName="Default";
		private bool readOnly=false;
		private string title="";
		private bool tree=false;
		private CellType type=CellType.CellText;
		private int width=100;

		public bool AllowMove
		{
			get { return this.allowMove; }
			set { this.allowMove=value; }
		}

		public bool AllowResize
		{
			get { return this.allowResize; }
			set { this.allowResize=value; }
		}

		public bool ColumnDerivedFromDS
		{
			get { return this.columnDerivedFromDS; }
			set { this.columnDerivedFromDS=value; }
		}

		// The field shown, matched without regard to case. It is also the column's name
		// for a NodeDataConnect's ColumnToFieldMapperHash.
		public string DataSourceColumn
		{
			get { return this.dataSourceColumn; }
			set { this.dataSourceColumn=value; }
		}

		public Type DataSourceColumnType
		{
			get { return this.dataSourceColumnType; }
			set { this.dataSourceColumnType=value; }
		}

		public bool Hide
		{
			get { return this.hide; }
			set { this.hide=value; }
		}

		public string LayoutName
		{
			get { return this.layoutName; }
			set { this.layoutName=value; }
		}

		public bool ReadOnly
		{
			get { return this.readOnly; }
			set { this.readOnly=value; }
		}

		public string Title
		{
			get { return this.title; }
			set { this.title=value; }
		}

		// The tree column is indented by level and shows the +/- boxes.
		public bool Tree
		{
			get { return this.tree; }
			set { this.tree=value; }
		}

		public CellType Type
		{
			get { return this.type; }
			set { this.type=value; }
		}

		public int Width
		{
			get { return this.width; }
			set { this.width=value; }
		}
	}

	// The grid's columns, in display order.
	public class GridColumnCollection
	{
		private Grid grid;
		private List<GridColumn> list=new List<GridColumn>();

		internal GridColumnCollection(Grid grid)
		{
			this.grid=grid;
		}

		public int Count
		{
			get { return this.list.Count; }
		}

		public GridColumn this[int index]
		{
			get { return this.list[index]; }
		}

		public void Add(GridColumn column)
		{
			this.list.Add(column);
			this.grid.Changed();
		}
	}
}
