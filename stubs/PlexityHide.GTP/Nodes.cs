// A small working replacement of the PlexityHide.GTP grid control, written from the calls
// that this program (src/Form1.cs) makes. It is not the product: it holds only what Form1 uses.
// This file: the node tree, its cells and the binding of node lists to DataTables.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace PlexityHide.GTP
{
	public delegate void NodeEventHandler(Grid aGrid, NodeEventArgs e);

	public delegate void NodeExpandStatusHandler(GridNode node);

	public class NodeEventArgs : EventArgs
	{
		private GridNode gridNode;

		public NodeEventArgs(GridNode gridNode)
		{
			this.gridNode=gridNode;
		}

		public GridNode GridNode
		{
			get { return this.gridNode; }
		}
	}

	// The grid's rows: the root nodes, the focused cell and hit testing.
	public class GridStructure
	{
		private Grid grid;
		private NodeCollection rootNodes;
		private bool rowSelect=false;
		internal Cell focused;

		internal GridStructure(Grid grid)
		{
			this.grid=grid;
			this.rootNodes=new NodeCollection(grid, null);
		}

		public NodeCollection RootNodes
		{
			get { return this.rootNodes; }
		}

		// True: the focused cell's whole row shows selected and cells are not edited.
		public bool RowSelect
		{
			get { return this.rowSelect; }
			set
			{
				this.rowSelect=value;
				this.grid.Invalidate();
			}
		}

		// The focused cell or null. Setting it focuses that cell and scrolls it into view.
		public Cell FocusedCell
		{
			get { return this.focused; }
			set { this.grid.SetFocusedCell(value); }
		}

		// The cell at a point in the grid's client coordinates, or null.
		public Cell CellFromXY(int x, int y)
		{
			GridNode node;
			int column;
			bool box;
			if (!this.grid.HitTest(x, y, out node, out column, out box))
				return null;
			return node.GetCell(column);
		}
	}

	// How a node list is bound: the table and the optional column-to-field map.
	public class NodeDataConnect
	{
		internal DataTable table;
		private bool mapperUse=false;
		private Hashtable mapper=new Hashtable(StringComparer.OrdinalIgnoreCase);
		private Grid grid;

		internal NodeDataConnect(Grid grid)
		{
			this.grid=grid;
		}

		// The bound DataTable, or null.
		public object DataSource
		{
			get { return this.table; }
		}

		public bool ColumnToFieldMapperHashUse
		{
			get { return this.mapperUse; }
			set
			{
				this.mapperUse=value;
				this.grid.Invalidate();
			}
		}

		// Column name (its DataSourceColumn, case ignored) to field name.
		public Hashtable ColumnToFieldMapperHash
		{
			get { return this.mapper; }
		}

		// The table column that a grid column shows, or null.
		internal DataColumn FieldFor(GridColumn column)
		{
			if (this.table==null || column==null)
				return null;
			string name=null;
			if (this.mapperUse)
			{
				if (column.DataSourceColumn!=null)
					name=this.mapper[column.DataSourceColumn] as string;
				if (name==null && column.Title!=null)
					name=this.mapper[column.Title] as string;
			}
			if (name==null)
				name=column.DataSourceColumn;
			if (name==null || !this.table.Columns.Contains(name))
				return null;
			return this.table.Columns[name];
		}
	}

	// A list of nodes (root nodes or a node's sub nodes). Bound to a table it holds a node
	// per row, in the table's order, and follows the table's changes.
	public class NodeCollection
	{
		private Grid grid;
		private GridNode parent;
		private List<GridNode> nodes=new List<GridNode>();
		private NodeDataConnect connect;

		internal NodeCollection(Grid grid, GridNode parent)
		{
			this.grid=grid;
			this.parent=parent;
			this.connect=new NodeDataConnect(grid);
		}

		public int Count
		{
			get { return this.nodes.Count; }
		}

		public GridNode this[int index]
		{
			get { return this.nodes[index]; }
		}

		public NodeDataConnect NodeDataConnect
		{
			get { return this.connect; }
		}

		internal GridNode Parent
		{
			get { return this.parent; }
		}

		internal Grid Grid
		{
			get { return this.grid; }
		}

		internal int IndexOf(GridNode node)
		{
			return this.nodes.IndexOf(node);
		}

		// Adds an unbound node that keeps its own values.
		public GridNode AddNode()
		{
			GridNode node=new GridNode(this, null);
			this.nodes.Add(node);
			this.grid.Changed();
			this.grid.NodeInserted(node);
			return node;
		}

		// Removes all the nodes and drops the binding.
		public void Clear()
		{
			this.DetachAll();
			this.grid.Changed();
		}

		// Drops the binding and detaches every node, without repainting.
		internal void DetachAll()
		{
			DataTable old=this.connect.table;
			if (old!=null)
			{
				old.RowChanged-=new DataRowChangeEventHandler(this.TableRowChanged);
				old.RowDeleted-=new DataRowChangeEventHandler(this.TableRowChanged);
				old.TableCleared-=new DataTableClearEventHandler(this.TableCleared);
				this.connect.table=null;
			}
			foreach (GridNode n in this.nodes)
				n.Detach();
			this.nodes.Clear();
		}

		// Binds to a DataTable, or a DataSet's table named by member (its first table when
		// member is empty); null unbinds and removes the nodes.
		internal void Bind(object source, string member)
		{
			DataTable table=source as DataTable;
			DataSet set=source as DataSet;
			if (set!=null)
			{
				if (member!=null && member.Length>0)
					table=set.Tables.Contains(member) ? set.Tables[member] : null;
				else if (set.Tables.Count>0)
					table=set.Tables[0];
			}
			this.DetachAll();
			if (table!=null)
			{
				this.connect.table=table;
				table.RowChanged+=new DataRowChangeEventHandler(this.TableRowChanged);
				table.RowDeleted+=new DataRowChangeEventHandler(this.TableRowChanged);
				table.TableCleared+=new DataTableClearEventHandler(this.TableCleared);
				this.Sync();
			}
			this.grid.Changed();
		}

		private void TableRowChanged(object sender, DataRowChangeEventArgs e)
		{
			// Values are read from the rows when painted, so a changed row only repaints.
			if (e.Action==DataRowAction.Change || e.Action==DataRowAction.ChangeOriginal || e.Action==DataRowAction.ChangeCurrentAndOriginal)
				this.grid.Invalidate();
			else if (e.Action!=DataRowAction.Nothing)
				this.Sync();
		}

		private void TableCleared(object sender, DataTableClearEventArgs e)
		{
			this.Sync();
		}

		// Makes the bound nodes match the table's rows: existing rows keep their nodes, new
		// rows get new nodes (OnNodeInserted fires for them), gone rows lose theirs. Unbound
		// nodes stay after the bound ones.
		private void Sync()
		{
			DataTable table=this.connect.table;
			Dictionary<DataRow, GridNode> old=new Dictionary<DataRow, GridNode>();
			List<GridNode> list=new List<GridNode>();
			List<GridNode> added=new List<GridNode>();
			foreach (GridNode n in this.nodes)
			{
				if (n.Row!=null)
					old[n.Row]=n;
			}
			if (table!=null)
			{
				foreach (DataRow r in table.Rows)
				{
					if (r.RowState==DataRowState.Deleted || r.RowState==DataRowState.Detached)
						continue;
					GridNode n;
					if (old.TryGetValue(r, out n))
						old.Remove(r);
					else
					{
						n=new GridNode(this, r);
						added.Add(n);
					}
					list.Add(n);
				}
			}
			foreach (GridNode n in this.nodes)
			{
				if (n.Row==null)
					list.Add(n);
			}
			foreach (GridNode n in old.Values)
				n.Detach();
			this.nodes=list;
			this.grid.Changed();
			foreach (GridNode n in added)
			{
				if (!n.Removed)
					this.grid.NodeInserted(n);
			}
		}
	}

	// A row of the grid; its cells follow the grid's columns.
	public class GridNode
	{
		private NodeCollection owner;
		private DataRow row;
		private List<Cell> cells=new List<Cell>();
		private NodeCollection subNodes;
		private bool expanded=true;
		private bool removed=false;

		internal GridNode(NodeCollection owner, DataRow row)
		{
			this.owner=owner;
			this.row=row;
			this.subNodes=new NodeCollection(owner.Grid, this);
		}

		internal DataRow Row
		{
			get { return this.row; }
		}

		internal NodeCollection Owner
		{
			get { return this.owner; }
		}

		internal bool Removed
		{
			get { return this.removed; }
		}

		internal void Detach()
		{
			this.removed=true;
			this.subNodes.DetachAll();
		}

		// A bound node's row index in its table's Rows; an unbound node's place in its list.
		public int Index
		{
			get
			{
				if (this.row!=null && this.row.Table!=null)
					return this.row.Table.Rows.IndexOf(this.row);
				return this.owner.IndexOf(this);
			}
		}

		// 0 for root nodes, 1 for their sub nodes and so on.
		public int SubLevel
		{
			get
			{
				if (this.owner.Parent==null)
					return 0;
				return this.owner.Parent.SubLevel+1;
			}
		}

		public GridNode ParentNode
		{
			get { return this.owner.Parent; }
		}

		// Setting another value fires the grid's OnNodeExpandStatus.
		public bool Expanded
		{
			get { return this.expanded; }
			set
			{
				if (this.expanded==value)
					return;
				this.expanded=value;
				this.owner.Grid.Changed();
				this.owner.Grid.NodeExpandStatus(this);
			}
		}

		public NodeCollection SubNodes
		{
			get { return this.subNodes; }
		}

		// A DataTable (or a DataSet's first table) to bind the sub nodes to; null unbinds.
		public object SubNodes_DataSource
		{
			get { return this.subNodes.NodeDataConnect.DataSource; }
			set { this.subNodes.Bind(value, null); }
		}

		// The cell of the column at that index.
		public Cell GetCell(int index)
		{
			while (this.cells.Count<=index)
				this.cells.Add(new Cell(this, this.cells.Count));
			return this.cells[index];
		}

		// The field a column shows on this node, or null (unbound, or no such field).
		internal DataColumn FieldFor(int column)
		{
			if (this.row==null || this.row.RowState==DataRowState.Deleted || this.row.RowState==DataRowState.Detached)
				return null;
			Grid grid=this.owner.Grid;
			if (column<0 || column>=grid.Columns.Count)
				return null;
			return this.owner.NodeDataConnect.FieldFor(grid.Columns[column]);
		}
	}

	// A cell: its node, its own layout (or null) and its content.
	public class Cell
	{
		private GridNode node;
		private int column;
		private CellLayout layout;
		private CellContent content;

		internal Cell(GridNode node, int column)
		{
			this.node=node;
			this.column=column;
			this.content=new CellContent(this);
		}

		public GridNode Node
		{
			get { return this.node; }
		}

		internal int Column
		{
			get { return this.column; }
		}

		// The cell's own layout; null takes the column's LayoutName, then "Default".
		public CellLayout Layout
		{
			get { return this.layout; }
			set
			{
				this.layout=value;
				this.node.Owner.Grid.Changed();
			}
		}

		public CellContent Content
		{
			get { return this.content; }
		}
	}

	// A cell's value: a bound cell reads and writes its row's field, an unbound one keeps
	// its own.
	public class CellContent
	{
		private Cell cell;
		private object value;

		internal CellContent(Cell cell)
		{
			this.cell=cell;
		}

		public object Value
		{
			get
			{
				DataColumn field=this.cell.Node.FieldFor(this.cell.Column);
				if (field!=null)
					return this.cell.Node.Row[field];
				return this.value;
			}
			set
			{
				DataColumn field=this.cell.Node.FieldFor(this.cell.Column);
				if (field!=null)
					this.cell.Node.Row[field]=value==null ? DBNull.Value : value;
				else
				{
					this.value=value;
					this.cell.Node.Owner.Grid.Invalidate();
				}
			}
		}
	}
}
