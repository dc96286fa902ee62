/*
 * Extends ArrayList with overloads typed to ISelectableObject, so callers can add, search and read
 * selected items without casting. The typed methods sit beside ArrayList's object versions rather
 * than replacing them, so a call with a plain object argument still reaches the untyped base
 * member.
 */
using System;
using System.Collections;

namespace BaseBlockControls
{
	/// <summary>
	/// A list of selectable objects.
	/// </summary>
	public class SelectList:ArrayList
	{
        #region Constructors
        public SelectList()
		{
		}

		/// <summary>
		/// Copies, in order, only the MoveList entries that implement ISelectableObject and skips
		/// the rest. For example, three entries with one that is not selectable yield two items.
		/// </summary>
		public SelectList(MoveList MoveItems):this()
		{
			for(int i=0; i<=MoveItems.Count-1; i++)
			{
				if (MoveItems[i] is ISelectableObject)
				{
					this.Add((ISelectableObject)(MoveItems[i]));
				}
			}
		}
        #endregion

        #region ArrayList Overrides
        public int Add(ISelectableObject value)
		{
			return base.Add(value);
		}
		public	void AddRange(SelectList c)
		{
			base.AddRange(c);
		}
		/// <summary>
		/// Hides the base indexer, so every read through a SelectList reference casts its entry to
		/// ISelectableObject.
		/// </summary>
		public	ISelectableObject this[int index]
		{
			get
			{
				return (ISelectableObject)base[index];
			}
			set
			{
				base[index] = value;
			}
		}
		public	int BinarySearch(int index, int count, ISelectableObject value, IComparer comparer)
		{
			return base.BinarySearch(index, count, value, comparer);
		}
		public	int BinarySearch(ISelectableObject value)
		{
			return base.BinarySearch(value);
		}
		public	int BinarySearch(ISelectableObject value, IComparer comparer)
		{
			return base.BinarySearch(value, comparer);
		}
		public override void Clear()
		{
			base.Clear();
		}
		public	bool Contains(ISelectableObject item)
		{
			return base.Contains (item);
		}
		public	int IndexOf(ISelectableObject value, int startIndex)
		{
			return base.IndexOf(value, startIndex);
		}
		public	int IndexOf(ISelectableObject value, int startIndex, int count)
		{
			return base.IndexOf(value, startIndex, count);
		}
		public	int IndexOf(ISelectableObject value)
		{
			return base.IndexOf(value);
		}
		public	void Insert(int index, ISelectableObject value)
		{
			base.Insert(index, value);
		}
		public	int LastIndexOf(ISelectableObject value)
		{
			return base.LastIndexOf(value);
		}
		public	int LastIndexOf(ISelectableObject value, int startIndex)
		{
			return base.LastIndexOf(value, startIndex);
		}
		public	int LastIndexOf(ISelectableObject value, int startIndex, int count)
		{
			return base.LastIndexOf(value, startIndex, count);
		}
		public	void Remove(ISelectableObject obj)
		{
			base.Remove(obj);
		} // remove obj
        #endregion
	}
}
