using System;
using System.Collections;

namespace Genesis.Calc.Cartesian
{
	/// <summary>
	/// Represents a strongly-typed collection of IQuadTreeMember objects.
	/// </summary>
	/// <remarks>
	/// A strongly-typed collection class is useful because there is less chance in encountering
	/// a runtime error that is caused by a typecasting error.  This class is intentionally
	/// minimalist; it is designed only for use with the quad tree class.
	/// </remarks>
	public class QuadTreeMemberCollection : ICollection
	{
		private const int CapacityDefault = 4;
		private const int CapacityIncreaseMin = 10;
		private IQuadTreeMember[] _innerList;
		private int _count;

		public QuadTreeMemberCollection()
			: this(CapacityDefault)
		{
		}

		public QuadTreeMemberCollection(int capacity)
		{
			_innerList = new IQuadTreeMember[capacity];
		}

		public void Add(IQuadTreeMember member)
		{
			// Expand if needed
			if (_count == _innerList.Length)
			{
				this.ExpandToHold(_count + 1);
			}

			// Add to the end
			_innerList[_count++] = member;
		}

		public IQuadTreeMember this[Int32 index]
		{
			get { return _innerList[index]; }
		}

		#region Helper Methods

		/// <summary>
		/// Roughly doubles, but by at least 10. For example, capacity 4 grows to 14, and 20 grows
		/// to 40. If even that is below count, count + 10 is used.
		/// </summary>
		private void ExpandToHold(int count)
		{
			// Grow by at least 10, but more is fine if asked for
			int prevSize = _innerList.Length;
			int grow = prevSize;
			if (grow < CapacityIncreaseMin)
			{
				grow = CapacityIncreaseMin;
			}
			int newSize = prevSize + grow;
			if (newSize < count)
			{
				newSize = count + CapacityIncreaseMin;
			}
			IQuadTreeMember[] newList = new IQuadTreeMember[newSize];

			// Copy old items
			Array.Copy(_innerList, 0, newList, 0, _count);

			// NOTE: Don't reset _count, since we've just moved them over
			_innerList = newList;
		}

		#endregion

		#region ICollection Members

		public bool IsSynchronized
		{
			get { return false; }
		}

		public Object SyncRoot
		{
			// Returns null, so callers cannot lock on SyncRoot.
			get { return null; }
		}

		public Int32 Count
		{
			get { return _count; }
		}

		/// <summary>
		/// Sorts only the first _count members, keyed by the matching entries of sortFrom, which
		/// must hold at least _count keys.
		/// </summary>
		public void Sort(Array sortFrom)
		{
			Array.Sort(sortFrom, _innerList, 0, _count);
		}

		public void CopyTo(Array array, Int32 index)
		{
			Array.Copy(_innerList, 0, array, index, _count);
		}

		public IEnumerator GetEnumerator()
		{
			// The enumerator holds the array as it was when created; after an Add that grows the
			// collection it keeps reading the old array.
			return new QuadTreeMemberEnumerator(_innerList, _count);
		}

		#endregion

		private class QuadTreeMemberEnumerator : IEnumerator
		{
			private IQuadTreeMember[] _list;
			private int _count;
			private int _position = -1;

			public QuadTreeMemberEnumerator(IQuadTreeMember[] list, int count)
			{
				_list = list;
				_count = count;
			}

			#region IEnumerator Members

			public void Reset()
			{
				_position = -1;
			}

			public object Current
			{
				get { return _list[_position]; }
			}

			public bool MoveNext()
			{
				// Check if there is a next element
				if (_position < (_count - 1))
				{
					_position++;
					return true;
				}
				else
				{
					return false;
				}
			}

			#endregion
		}
	}
}
