/*
 * Provides inclusive integer ranges, and pairs a table specification with one range of nodes and
 * one of elements. TableRanges picks between the two ranges by the kind of item the table affects.
 */
using Model;

namespace ResultTables
{
	public sealed class IntRange
	{
		private int fromValue;
		private int toValue;

		public IntRange(int from, int to)
		{
			From = from;
			To = to;
		}

		public IntRange()
		{
		}

		public int From
		{
			get
			{
				return fromValue;
			}
			set
			{
				fromValue = value;
			}
		}

		public int To
		{
			get
			{
				return toValue;
			}
			set
			{
				toValue = value;
			}
		}

		/// <summary>
		/// Both ends count: From 3, To 7 gives 7 - 3 + 1 = 5. When To is below From the result is
		/// zero or negative, e.g. From 5, To 3 gives -1.
		/// </summary>
		public int Count
		{
			get
			{
				return To - From + 1;
			}
		}

		public void Set(int from, int to)
		{
			From = from;
			To = to;
		}

		/// <summary>
		/// Sets both ends to -1. Count then reads 1 and Contains(-1) returns true, so these members
		/// alone do not reveal a cleared range.
		/// </summary>
		public void Clear()
		{
			From = -1;
			To = -1;
		}

		public bool Contains(int value)
		{
			return value >= From && value <= To;
		}

		public bool Contains(IntRange other)
		{
			if (other == null)
			{
				throw new System.ArgumentNullException("other");
			}
			return other.From >= From && other.To <= To;
		}
	}
	public sealed class TableRanges
	{
		private readonly IntRange nodesRange = new IntRange();
		private readonly IntRange elementsRange = new IntRange();
		private readonly MeldaZa.CoreAssets.AppManager.Mats.Solver.Core.TableSpecification table;

		public TableRanges(MeldaZa.CoreAssets.AppManager.Mats.Solver.Core.TableSpecification table, int nodesFrom, int nodesTo, int elementsFrom, int elementsTo)
		{
			this.table = table ?? throw new System.ArgumentNullException("table");
			NodesRange.Set(nodesFrom, nodesTo);
			ElementsRange.Set(elementsFrom, elementsTo);
		}

		public IntRange NodesRange
		{
			get
			{
				return nodesRange;
			}
		}
		public IntRange ElementsRange
		{
			get
			{
				return elementsRange;
			}
		}
		public MeldaZa.CoreAssets.AppManager.Mats.Solver.Core.TableSpecification Table
		{
			get
			{
				return table;
			}
		}

		/// <summary>
		/// Returns NodesRange when AffectedItem is Node and ElementsRange for any other kind. The
		/// result is the live range object, so Set or Clear on it changes this TableRanges.
		/// </summary>
		public IntRange ActiveRange
		{
			get
			{
				return Table.AffectedItem == AffectedItemKind.Node ? NodesRange : ElementsRange;
			}
		}
	}
}
