using System;
using System.Collections;

namespace MiroRex.Mail
{
	/// <summary>
	/// Represents a collection of headers.
	/// </summary>
	[Serializable()]
	[CLSCompliant(true)]
	public class HeaderCollection : ICollection, ICloneable
	{
		/// <summary>
		/// Items live in items[0..size); slots from size up to items.Length are spare and kept
		/// null. capacity is fixed at construction and serves both as the first array length and as
		/// the step by which the array grows.
		/// </summary>
		private int size = 0;
		private int capacity = 0;

		/// <summary>
		/// Initializes a new instance of the <b>HeaderCollection</b> class.
		/// </summary>
		public HeaderCollection() : this(10)
		{
		}

		/// <summary>
		/// Never null after construction. RemoveAt can shrink it to zero length, and Add and Insert
		/// handle that by growing it.
		/// </summary>
		private Header[] items = null;

		/// <summary>
		/// Initializes a new instance of the <b>HeaderCollection</b> class with the capacity specified.
		/// </summary>
		/// <param name="capacity">Capacity of collection.</param>
		public HeaderCollection(int capacity)
		{
			// Zero or negative is rejected because Add and Insert grow the array by exactly this
			// amount. A step of zero would leave no room for the new element.
			if (capacity <= 0)
				throw new ArgumentOutOfRangeException();

			this.capacity = capacity;
			this.items = new Header[this.capacity];
			this.size = 0;
		}

		/// <summary>
		/// Initializes a new instance of the <b>HeaderCollection</b> with the items and
		/// capacity specified.
		/// </summary>
		/// <param name="items"><b>HeaderCollection</b> which contains the elements that are copied to the new collection.</param>
		public HeaderCollection(HeaderCollection items) : this(items.capacity)
		{
			// Items are appended one by one through Add, so the copy gets the source's growth step
			// but a fresh array. The Header objects themselves are shared, not duplicated. A null
			// argument fails in the constructor chain when its capacity is read.
			foreach(Header header in items)
				this.Add(header);
		}

		#region Public Members

		/// <summary>
		/// Gets or sets the Header at the specified index.
		/// </summary>
		public virtual Header this[int index]
		{
			get
			{
				// Checked against size, not the array length, so spare slots beyond the last
				// element can be neither read nor written.
				if (index < 0 || index >= this.size)
					throw new ArgumentOutOfRangeException();

				return this.items[index];
			}

			set
			{
				// Setting replaces an existing element only and never extends the collection; Add
				// and Insert do that.
				if (index < 0 || index >= this.size)
					throw new ArgumentOutOfRangeException();

				this.items[index] = value;
			}
		}

		/// <summary>
		/// Adds an object to the ends of the <b>HeaderCollection</b>.
		/// </summary>
		/// <param name="item">Value to add.</param>
		/// <returns>Returns index.</returns>
		public virtual int Add(Header item)
		{
			Header[] newItems = null;

			// Growth is linear. With capacity 10 the array goes 10, 20, 30 as elements 11 and 21
			// arrive, and existing elements keep their positions.
			if (this.size >= this.items.Length)
			{
				newItems = new Header[this.items.Length + this.capacity];
				Array.Copy(this.items, 0, newItems, 0, this.size);
				this.items = newItems;
			}

			// The element is stored before size is raised, so the returned index is the slot it
			// went into, the old size.
			this.items[this.size] = item;

			int index = this.size;
			this.size++;

			return index;
		}

		/// <summary>
		/// Adds an object to the end of the <b>HeaderCollection</b>.
		/// </summary>
		/// <param name="name">The header name.</param>
		/// <param name="value">The header value.</param>
		/// <returns>Returns index.</returns>
		public virtual int Add(string name, string value)
		{
			return this.Add(new Header(name, value));
		}

		/// <summary>
		/// Copies the elements of the specified array or the portion of it to the end of the
		/// <b>HeaderCollection</b>.
		/// </summary>
		/// <param name="items">Values to add.</param>
		public virtual void AddRange(Header[] items)
		{
			// Each header goes through Add, so one call may grow the array several times. A null
			// array throws before anything is added, and null entries are stored as they are.
			foreach(Header header in items)
				this.Add(header);
		}

		/// <summary>
		/// Removes a specific object from the <b>HeaderCollection</b>.
		/// </summary>
		/// <param name="item">The object to remove from the <b>HeaderCollection</b>.</param>
		/// <returns>Returns index of deleted element or -1 if noone is deleted.</returns>
		public virtual int Remove(Header item)
		{
			// Only the first match found by Array.IndexOf, which compares with Equals, is removed.
			// Later duplicates stay.
			int index = this.IndexOf(item);
			if (index != - 1)
			{
				this.RemoveAt(index);
				return index;
			}
			else return -1;
		}

		/// <summary>
		/// Removes the element at the specified index of the <b>HeaderCollection</b>.
		/// </summary>
		/// <param name="index">The zero-based index of the element to remove.</param>
		public virtual void RemoveAt(int index)
		{
			if (index < 0 || index >= this.size)
				throw new ArgumentOutOfRangeException();

			// size is decremented inside the test, so the shift count already uses the new size.
			// Example: with 5 elements, removing index 1 leaves size 4 and moves the 3 elements at
			// 2..4 down to 1..3. Removing the last element needs no shift.
			if (index < --this.size)
				Array.Copy(this.items, index + 1, this.items, index, this.size - index);

			// The array is then reallocated to exactly size elements, so the next Add always grows
			// it by capacity. When the last element goes, the array becomes empty.
			Header[] newItems = new Header[this.size];
			Array.Copy(this.items, 0, newItems, 0, this.size);
			this.items = newItems;
		}

		/// <summary>
		/// Inserts an element into the <b>HeaderCollection</b> at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which value should be inserted.</param>
		/// <param name="item">The object to insert.</param>
		public virtual void Insert(int index, Header item)
		{
			// index may equal size, which appends at the end.
			if (index < 0 || index > this.size)
				throw new ArgumentOutOfRangeException();

			Header[] newItems = null;

			// Growing happens before the shift so the shifted block has room for one more element.
			if (this.size >= this.items.Length)
			{
				newItems = new Header[this.items.Length + this.capacity];
				Array.Copy(this.items, 0, newItems, 0, this.size);
				this.items = newItems;
			}

			// Array.Copy handles the overlapping source and destination and moves index..size-1 up
			// by one. Example: with size 3, inserting at 1 moves elements 1 and 2 to 2 and 3, and
			// slot 1 takes the new item.
			if (index < this.size)
				Array.Copy(this.items, index, this.items, index + 1, this.size - index);

			this.items[index] = item;

			this.size++;
		}

		/// <summary>
		/// Inserts the items into a <b>HeaderCollection</b> at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which the new elements should be inserted.</param>
		/// <param name="items">The values to insert.</param>
		public virtual void InsertRange(int index, Header[] items)
		{
			// index is advanced after each insert so the headers keep their order: inserting a and
			// b at 1 puts a at 1 and b at 2. Each step is range-checked on its own, so a failure
			// partway leaves the earlier inserts in place.
			foreach(Header header in items)
				this.Insert(index++, header);
		}

		/// <summary>
		/// Determines whether an element is in the <b>HeaderCollection</b>.
		/// </summary>
		/// <param name="item">The Object to locate in the <b>HeaderCollection</b>.</param>
		/// <returns>Returns true if HeaderCollection contains specified value.</returns>
		public virtual bool Contains(Header item)
		{
			return this.IndexOf(item) >= 0;
		}

		/// <summary>
		/// Searches for the specified Object and returns the zero-based index of the first
		/// occurrence within the entire <b>HeaderCollection</b>.
		/// </summary>
		/// <param name="item">The item to find.</param>
		/// <returns>Returns position of an item.</returns>
		public virtual int IndexOf(Header item)
		{
			// Limits the search to the occupied slots [0, size), so spare null slots never match.
			return this.IndexOf(item, 0, this.size);
		}

		/// <summary>
		/// Searches for the specified Object and returns the zero-based index of the first
		/// occurrence within the range of elements in the <b>HeaderCollection</b> that extends
		/// from the specified index to the last element.
		/// </summary>
		/// <param name="item">The item to find.</param>
		/// <param name="startIndex">Starting index.</param>
		/// <returns>Returns position of an item.</returns>
		public virtual int IndexOf(Header item, int startIndex)
		{
			// Searches from startIndex to the last element with count size - startIndex.
			// Array.IndexOf rejects a startIndex outside the array or a negative count.
			return this.IndexOf(item, startIndex, this.size - startIndex);
		}

		/// <summary>
		/// Searches for the specified Object and returns the zero-based index of the first occurrence
		/// within the range of elements in the <b>HeaderCollection</b> that starts at the specified index and
		/// contains the specified number of elements.
		/// </summary>
		/// <param name="item">The item to find.</param>
		/// <param name="startIndex">The zero-based starting index of the search.</param>
		/// <param name="count">Number of items to search.</param>
		/// <returns>Returns position of an item.</returns>
		public virtual int IndexOf(Header item, int startIndex, int count)
		{
			// Matching uses the elements' Equals, and the result is -1 when nothing matches.
			return Array.IndexOf(this.items, item, startIndex, count);
		}

		/// <summary>
		/// Searches for the specified item and returns the zero-based index of the last occurrence
		/// within the entire <b>HeaderCollection</b>.
		/// </summary>
		/// <param name="item">The item to find.</param>
		/// <returns>Returns the last occurrence within the entire <b>HeaderCollection</b>.</returns>
		public virtual int LastIndexOf(Header item)
		{
			// An empty collection returns -1 at once, so a start of size - 1 = -1 is never passed
			// on.
			if (this.size == 0) return -1;
			// Searches backward from the last element over all size elements.
			return this.LastIndexOf(item, this.size - 1, this.size);
		}

		/// <summary>
		/// Searches for the specified item and returns the zero-based index of the last occurrence
		/// within the range of elements in the <b>HeaderCollection</b> that extends from the first
		/// element to the specified index.
		/// </summary>
		/// <param name="item">The item to find.</param>
		/// <param name="startIndex">Starting index.</param>
		/// <returns>Returns the last occurrence within the range of elements in the <b>HeaderCollection</b>
		/// that extends from the first element to the specified index</returns>
		public virtual int LastIndexOf(Header item, int startIndex)
		{
			// Covers elements 0..startIndex. Starting at 4 searches 5 elements, from 4 down to 0.
			return this.LastIndexOf(item, startIndex, startIndex + 1);
		}

		/// <summary>
		/// Searches for the specified item and returns the zero-based index of the last occurrence
		/// within the range of elements in the <b>HeaderCollection</b> that contains the specified
		/// number of elements and ends at the specified index.
		/// </summary>
		/// <param name="item">The item to find.</param>
		/// <param name="startIndex">Starting index.</param>
		/// <param name="count">Number of items to search.</param>
		/// <returns>Returns the last occurrence within the range of elements in the <b>HeaderCollection</b>
		/// that contains the specified number of elements and ends at the specified index.</returns>
		public virtual int LastIndexOf(Header item, int startIndex, int count)
		{
			// The range runs backward: it ends at startIndex and spans count elements toward index
			// 0.
			return Array.LastIndexOf(this.items, item, startIndex, count);
		}

		/// <summary>
		/// Reverses the order of the elements in the entire <b>HeaderCollection</b>.
		/// </summary>
		public virtual void Reverse()
		{
			// Only the occupied slots are reversed, so spare null slots stay at the end.
			this.Reverse(0, this.size);
		}

		/// <summary>
		/// Reverses the order of the elements in the specified range.
		/// </summary>
		/// <param name="index">The zero-based starting index of the range to reverse.</param>
		/// <param name="count">Number of items to reverse.</param>
		public virtual void Reverse(int index, int count)
		{
			Array.Reverse(this.items, index, count);
		}

		/// <summary>
		/// Sorts the elements in the entire <b>HeaderCollection</b> using the
		/// <see cref="IComparable"/> implementation of each element.
		/// </summary>
		public virtual void Sort()
		{
			// Comparer.Default needs the headers to implement IComparable; otherwise Array.Sort
			// throws InvalidOperationException.
			this.Sort(Comparer.Default, 0, this.size);
		}

		/// <summary>
		/// Sorts the elements in the entire <b>HeaderCollection</b> using the specified
		/// <see cref="IComparer"/> implementation.
		/// </summary>
		/// <param name="comparer">The given <see cref="IComparer"/> implementation.</param>
		public virtual void Sort(IComparer comparer)
		{
			this.Sort(comparer, 0, this.size);
		}

		/// <summary>
		/// Sorts the elements in a range of elements in <b>HeaderCollection</b> using the specified
		/// <see cref="IComparer"/> implementation.
		/// </summary>
		/// <param name="comparer">The given <see cref="IComparer"/> implementation.</param>
		/// <param name="index">The zero-based starting index of the range to sort.</param>
		/// <param name="count">Number of items to sort.</param>
		public virtual void Sort(IComparer comparer, int index, int count)
		{
			if (index < 0 || index > this.size || count < 0)
				throw new ArgumentOutOfRangeException();

			// Together with the check above, this keeps index + count within size, so spare null
			// slots are never drawn into the sort. Example: with size 5 and index 2, count may be
			// up to 3.
			if (this.size - index < count)
				throw new ArgumentException();

			// Array.Sort is not stable, so headers that compare equal may change their relative
			// order.
			Array.Sort(this.items, index, count, comparer);
		}

		/// <summary>
		/// Removes all elements from the <b>HeaderCollection</b>.
		/// </summary>
		public virtual void Clear()
		{
			// Nulls the used slots so the collection no longer holds the headers, but keeps the
			// array at its current length for reuse.
			Array.Clear(this.items, 0, this.size);
			this.size = 0;
		}

		/// <summary>
		/// Copies the entire <b>HeaderCollection</b> to a compatible one-dimensional array, starting
		/// at the beginning of the target array.
		/// </summary>
		/// <param name="array">The one-dimensional Array that is the destination of
		/// the elements copied from <b>HeaderCollection</b>.
		/// The <see cref="Array"/> must have zero-based indexing.</param>
		public virtual void CopyTo(Array array)
		{
			this.CopyTo(array, 0, 0, this.size);
		}

		/// <summary>
		/// Copies the entire <b>HeaderCollection</b> to a compatible one-dimensional array,
		/// starting at the specified index of the target array.
		/// </summary>
		/// <param name="array">The one-dimensional Array that is the destination of the elements
		/// copied from <b>HeaderCollection</b>.
		/// The <see cref="Array"/> must have zero-based indexing.</param>
		/// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
		public virtual void CopyTo(Array array, int arrayIndex)
		{
			this.CopyTo(array, arrayIndex, 0, this.size);
		}

		/// <summary>
		/// Copies a range of elements from the <b>HeaderCollection</b> to a compatible
		/// one-dimensional array, starting at the specified index of the target array.
		/// </summary>
		/// <param name="array">The one-dimensional Array that is the destination of the elements
		/// copied from <b>HeaderCollection</b>. The <see cref="Array"/> must have zero-based indexing.</param>
		/// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
		/// <param name="index">The zero-based index in <b>HeaderCollection</b> at which copying begins.</param>
		/// <param name="count">The number of elements to copy.</param>
		public virtual void CopyTo(Array array, int arrayIndex, int index, int count)
		{
			// Only the source range is checked here. A too small target, a negative index or
			// count, or a null array make Array.Copy throw.
			if (this.size - index < count)
				throw new ArgumentException();

			Array.Copy(this.items, index, array, arrayIndex, count);
		}

		/// <summary>
		/// Creates a shallow copy of the <b>HeaderCollection</b>.
		/// </summary>
		/// <returns>Returns a shallow copy of the <b>HeaderCollection</b>.</returns>
		public virtual object Clone()
		{
			// The default constructor's 10-slot array is replaced right away. The clone takes
			// size, growth step and array length from this one.
			HeaderCollection newHeaderCollection = new HeaderCollection();
			newHeaderCollection.size = this.size;
			newHeaderCollection.capacity = this.capacity;
			newHeaderCollection.items = new Header[this.items.Length];

			// Only the occupied slots are copied. The Header objects are shared, so a change to
			// one shows in both collections; adding or removing does not.
			Array.Copy(this.items, 0, newHeaderCollection.items, 0, this.size);
			return newHeaderCollection;
		}

		/// <summary>
		/// Copies the elements of the <b>HeaderCollection</b> to a new array.
		/// </summary>
		/// <returns>Returns an array containing elements of the <b>HeaderCollection</b>.</returns>
		public virtual object[] ToArray()
		{
			// The length is size, not the array length, so spare slots are left out.
			object[] array = new object[this.size];
			Array.Copy(this.items, 0, array, 0, this.size);
			return array;
		}

		/// <summary>
		/// Copies the elements of the <b>HeaderCollection</b> to a new array of specified element type.
		/// </summary>
		/// <param name="type">Type of element to search.</param>
		/// <returns>Returns an array containing elements of the <b>HeaderCollection</b>.</returns>
		public virtual Array ToArray(Type type)
		{
			// type must be able to hold Header references, or Array.Copy throws. An empty
			// collection yields an empty array of that type.
			Array array = Array.CreateInstance(type, this.size);
			Array.Copy(this.items, 0, array, 0, this.size);
			return array;
		}

		/// <summary>
		/// Returns an enumerator that can iterate through the <b>HeaderCollection</b>.
		/// </summary>
		/// <returns>Returns an enumerator for the entire <b>HeaderCollection</b>.</returns>
		public virtual IEnumerator GetEnumerator()
		{
			// The enumerator reads through the indexer on each Current, so it sees later changes.
			// Its range is fixed by the size at the moment it is created.
			return new HeaderCollectionEnumerator(this);
		}

		/// <summary>
		/// Returns an enumerator that can iterate through a range of elements in the
		/// <b>HeaderCollection</b>.
		/// </summary>
		/// <param name="index">The zero-based starting index of the <b>HeaderCollection</b> section that the
		/// enumerator should refer to.</param>
		/// <param name="count">The number of elements in the <b>HeaderCollection</b> section that the
		/// enumerator should refer to.</param>
		/// <returns>Returns an enumerator for the range of elements in the <b>HeaderCollection</b>
		/// starting at index and containing count number of elements.</returns>
		public virtual IEnumerator GetEnumerator(int index, int count)
		{
			// index and count are not checked here. A bad range surfaces when Current is read,
			// through the indexer's range check.
			return new HeaderCollectionEnumerator(this, index, count);
		}

		/// <summary>
		/// Create a thread-safe wrapper around the <b>HeaderCollection</b>.
		/// </summary>
		/// <returns>Returns a synchronized thread-safe <b>HeaderCollection</b>.</returns>
		public static HeaderCollection Synchronized()
		{
			// Wraps a new empty collection with the default growth step of 10.
			return new SyncHeaderCollection(new HeaderCollection());
		}

		/// <summary>
		/// Create a thread-safe wrapper around a <b>HeaderCollection</b>.
		/// </summary>
		/// <param name="headerCollection">Header collection to synchronize.</param>
		/// <returns>Returns a synchronized thread-safe <b>HeaderCollection</b> wrapper.</returns>
		public static HeaderCollection Synchronized(HeaderCollection headerCollection)
		{
			// The locking holds only for calls made through the returned wrapper. Direct calls on
			// headerCollection take no lock.
			return new SyncHeaderCollection(headerCollection);
		}

		/// <summary>
		/// Create a read-only wrapper around a <b>HeaderCollection</b>.
		/// </summary>
		/// <param name="headerCollection">Header collection to wrap.</param>
		/// <returns>Returns a read-warpper wrapper.</returns>
		public static HeaderCollection ReadOnly(HeaderCollection headerCollection)
		{
			// The wrapper shares the collection rather than copying it, so changes made through
			// headerCollection stay visible through it.
			return new ReadOnlyHeaderCollection(headerCollection);
		}

		/// <summary>
		/// Create a fixed-size wrapper around a <b>HeaderCollection</b>.
		/// </summary>
		/// <param name="headerCollection">Header collection to wrap.</param>
		/// <returns>Returns a fixed-size wrapper.</returns>
		public static HeaderCollection FixedSize(HeaderCollection headerCollection)
		{
			// The wrapper blocks adding and removing, but elements may still be replaced through
			// the indexer.
			return new FixedSizeHeaderCollection(headerCollection);
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets the number of elements contained in the <b>HeaderCollection</b>.
		/// </summary>
		public virtual int Count
		{
			get { return this.size; }
		}

		/// <summary>
		/// Gets the number of elements the <b>HeaderCollection</b> can contain before
		/// resizing is required.
		/// </summary>
		public virtual int Capacity
		{
			// Returns the value given at construction, which is also the growth step. It does not
			// follow the length of the backing array.
			get { return this.capacity; }
		}

		/// <summary>
		/// Gets a value indicating whether the <b>HeaderCollection</b> is read-only.
		/// Default implementation returns false.
		/// </summary>
		public virtual bool IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// Gets a value indicating whether the <b>HeaderCollection</b> has a fixed size.
		/// Default implementation returns false.
		/// </summary>
		public virtual bool IsFixedSize
		{
			get { return false; }
		}

		/// <summary>
		/// Gets a value indicating whether access to the <b>HeaderCollection</b> is synchronized
		/// (thread safe). Default implementation returns false.
		/// </summary>
		public virtual bool IsSynchronized
		{
			get { return false; }
		}

		/// <summary>
		/// Gets an object that can be used to synchronize access to the <b>HeaderCollection</b>.
		/// </summary>
		public virtual Object SyncRoot
		{
			// The collection itself is the lock object. Wrappers hand out this same object, so
			// locking it through any of them guards the same data.
			get { return this; }
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// A thread-safe, synchronized wrapper around a <b>HeaderCollection</b>.
		/// </summary>
		[Serializable()]
		[CLSCompliant(true)]
		private sealed class SyncHeaderCollection : HeaderCollection
		{
			/// <summary>
			/// Holds the collection being guarded. Every member below forwards to it under a lock
			/// on its SyncRoot, and the wrapper's own inherited storage is not read.
			/// </summary>
			private HeaderCollection headerCollection = null;

			private SyncHeaderCollection()
			{
			}

			/// <summary>
			/// A null argument is accepted here and fails only on the first forwarded call.
			/// </summary>
			internal SyncHeaderCollection(HeaderCollection headerCollection)
			{
				this.headerCollection = headerCollection;
			}

			#region Public Members

			/// <summary>
			/// Gets or sets the Header at the specified index.
			/// </summary>
			public override Header this[int index]
			{
				get
				{
					// The lock is taken on the wrapped collection's SyncRoot rather than on the
					// wrapper, so two wrappers over the same collection exclude each other.
					lock (this.headerCollection.SyncRoot)
					{
						return this.headerCollection[index];
					}
				}

				set
				{
					lock (this.headerCollection.SyncRoot)
					{
						this.headerCollection[index] = value;
					}
				}
			}

			/// <summary>
			/// Adds an object to the ends of the <b>HeaderCollection</b>.
			/// </summary>
			/// <param name="item">Value to add.</param>
			/// <returns>Returns index.</returns>
			public override int Add(Header item)
			{
				lock (this.headerCollection.SyncRoot)
				{
					return this.headerCollection.Add(item);
				}
			}

			/// <summary>
			/// Adds an object to the end of the <b>HeaderCollection</b>.
			/// </summary>
			/// <param name="name">The header name.</param>
			/// <param name="value">The header value.</param>
			/// <returns>Returns index.</returns>
			public override int Add(string name, string value)
			{
				lock (this.headerCollection.SyncRoot)
				{
					return this.headerCollection.Add(name, value);
				}
			}

			/// <summary>
			/// Copies the elements of the specified array or the portion of it to the end of the
			/// <b>HeaderCollection</b>.
			/// </summary>
			/// <param name="items">Values to add.</param>
			public override void AddRange(Header[] items)
			{
				lock (this.headerCollection.SyncRoot)
				{
					this.headerCollection.AddRange(items);
				}
			}

			/// <summary>
			/// Removes a specific object from the <b>HeaderCollection</b>.
			/// </summary>
			/// <param name="item">The object to remove from the <b>HeaderCollection</b>.</param>
			/// <returns>Returns index of deleted element or -1 if noone is deleted.</returns>
			public override int Remove(Header item)
			{
				lock (this.headerCollection.SyncRoot)
				{
					return this.headerCollection.Remove(item);
				}
			}

			/// <summary>
			/// Removes the element at the specified index of the <b>HeaderCollection</b>.
			/// </summary>
			/// <param name="index">The zero-based index of the element to remove.</param>
			public override void RemoveAt(int index)
			{
				lock (this.headerCollection.SyncRoot)
				{
					this.headerCollection.RemoveAt(index);
				}
			}

			/// <summary>
			/// Inserts an element into the <b>HeaderCollection</b> at the specified index.
			/// </summary>
			/// <param name="index">The zero-based index at which value should be inserted.</param>
			/// <param name="item">The object to insert.</param>
			public override void Insert(int index, Header item)
			{
				lock (this.headerCollection.SyncRoot)
				{
					this.headerCollection.Insert(index, item);
				}
			}

			/// <summary>
			/// Inserts the items into a <b>HeaderCollection</b> at the specified index.
			/// </summary>
			/// <param name="index">The zero-based index at which the new elements should be inserted.</param>
			/// <param name="items">The values to insert.</param>
			public override void InsertRange(int index, Header[] items)
			{
				lock (this.headerCollection.SyncRoot)
				{
					this.headerCollection.InsertRange(index, items);
				}
			}

			/// <summary>
			/// Determines whether an element is in the <b>HeaderCollection</b>.
			/// </summary>
			/// <param name="item">The Object to locate in the <b>HeaderCollection</b>.</param>
			/// <returns>Returns true if HeaderCollection contains specified value.</returns>
			public override bool Contains(Header item)
			{
				lock (this.headerCollection.SyncRoot)
				{
					return this.headerCollection.Contains(item);
				}
			}

			/// <summary>
			/// Searches for the specified Object and returns the zero-based index of the first
			/// occurrence within the entire <b>HeaderCollection</b>.
			/// </summary>
			/// <param name="item">The item to find.</param>
			/// <returns>Returns position of an item.</returns>
			public override int IndexOf(Header item)
			{
				lock (this.headerCollection.SyncRoot)
				{
					return this.headerCollection.IndexOf(item);
				}
			}

			/// <summary>
			/// Searches for the specified Object and returns the zero-based index of the first
			/// occurrence within the range of elements in the <b>HeaderCollection</b> that extends
			/// from the specified index to the last element.
			/// </summary>
			/// <param name="item">The item to find.</param>
			/// <param name="startIndex">Starting index.</param>
			/// <returns>Returns position of an item.</returns>
			public override int IndexOf(Header item, int startIndex)
			{
				lock (this.headerCollection.SyncRoot)
				{
					return this.headerCollection.IndexOf(item, startIndex);
				}
			}

			/// <summary>
			/// Searches for the specified Object and returns the zero-based index of the first occurrence
			/// within the range of elements in the <b>HeaderCollection</b> that starts at the specified index and
			/// contains the specified number of elements.
			/// </summary>
			/// <param name="item">The item to find.</param>
			/// <param name="startIndex">The zero-based starting index of the search.</param>
			/// <param name="count">Number of items to search.</param>
			/// <returns>Returns position of an item.</returns>
			public override int IndexOf(Header item, int startIndex, int count)
			{
				lock (this.headerCollection.SyncRoot)
				{
					return this.headerCollection.IndexOf(item, startIndex, count);
				}
			}

			/// <summary>
			/// Searches for the specified item and returns the zero-based index of the last occurrence
			/// within the entire <b>HeaderCollection</b>.
			/// </summary>
			/// <param name="item">The item to find.</param>
			/// <returns>Returns the last occurrence within the entire <b>HeaderCollection</b>.</returns>
			public override int LastIndexOf(Header item)
			{
				lock (this.headerCollection.SyncRoot)
				{
					return this.headerCollection.LastIndexOf(item);
				}
			}

			/// <summary>
			/// Searches for the specified item and returns the zero-based index of the last occurrence
			/// within the range of elements in the <b>HeaderCollection</b> that extends from the first
			/// element to the specified index.
			/// </summary>
			/// <param name="item">The item to find.</param>
			/// <param name="startIndex">Starting index.</param>
			/// <returns>Returns the last occurrence within the range of elements in the <b>HeaderCollection</b>
			/// that extends from the first element to the specified index</returns>
			public override int LastIndexOf(Header item, int startIndex)
			{
				lock (this.headerCollection.SyncRoot)
				{
					return this.headerCollection.LastIndexOf(item, startIndex);
				}
			}

			/// <summary>
			/// Searches for the specified item and returns the zero-based index of the last occurrence
			/// within the range of elements in the <b>HeaderCollection</b> that contains the specified
			/// number of elements and ends at the specified index.
			/// </summary>
			/// <param name="item">The item to find.</param>
			/// <param name="startIndex">Starting index.</param>
			/// <param name="count">Number of items to search.</param>
			/// <returns>Returns the last occurrence within the range of elements in the <b>HeaderCollection</b>
			/// that contains the specified number of elements and ends at the specified index.</returns>
			public override int LastIndexOf(Header item, int startIndex, int count)
			{
				lock (this.headerCollection.SyncRoot)
				{
					return this.headerCollection.LastIndexOf(item, startIndex, count);
				}
			}

			/// <summary>
			/// Reverses the order of the elements in the entire <b>HeaderCollection</b>.
			/// </summary>
			public override void Reverse()
			{
				lock (this.headerCollection.SyncRoot)
				{
					this.headerCollection.Reverse();
				}
			}

			/// <summary>
			/// Reverses the order of the elements in the specified range.
			/// </summary>
			/// <param name="index">The zero-based starting index of the range to reverse.</param>
			/// <param name="count">Number of items to reverse.</param>
			public override void Reverse(int index, int count)
			{
				lock (this.headerCollection.SyncRoot)
				{
					this.headerCollection.Reverse(index, count);
				}
			}

			/// <summary>
			/// Sorts the elements in the entire <b>HeaderCollection</b> using the
			/// <see cref="IComparable"/> implementation of each element.
			/// </summary>
			public override void Sort()
			{
				lock (this.headerCollection.SyncRoot)
				{
					this.headerCollection.Sort();
				}
			}

			/// <summary>
			/// Sorts the elements in the entire <b>HeaderCollection</b> using the specified
			/// <see cref="IComparer"/> implementation.
			/// </summary>
			/// <param name="comparer">The given <see cref="IComparer"/> implementation.</param>
			public override void Sort(IComparer comparer)
			{
				lock (this.headerCollection.SyncRoot)
				{
					this.headerCollection.Sort(comparer);
				}
			}

			/// <summary>
			/// Sorts the elements in a range of elements in <b>HeaderCollection</b> using the specified
			/// <see cref="IComparer"/> implementation.
			/// </summary>
			/// <param name="comparer">The given <see cref="IComparer"/> implementation.</param>
			/// <param name="index">The zero-based starting index of the range to sort.</param>
			/// <param name="count">Number of items to sort.</param>
			public override void Sort(IComparer comparer, int index, int count)
			{
				lock (this.headerCollection.SyncRoot)
				{
					this.headerCollection.Sort(comparer, index, count);
				}
			}

			/// <summary>
			/// Removes all elements from the <b>HeaderCollection</b>.
			/// </summary>
			public override void Clear()
			{
				lock (this.headerCollection.SyncRoot)
				{
					this.headerCollection.Clear();
				}
			}

			/// <summary>
			/// Copies the entire <b>HeaderCollection</b> to a compatible one-dimensional array, starting
			/// at the beginning of the target array.
			/// </summary>
			/// <param name="array">The one-dimensional Array that is the destination of
			/// the elements copied from <b>HeaderCollection</b>.
			/// The <see cref="Array"/> must have zero-based indexing.</param>
			public override void CopyTo(Array array)
			{
				lock (this.headerCollection.SyncRoot)
				{
					this.headerCollection.CopyTo(array);
				}
			}

			/// <summary>
			/// Copies the entire <b>HeaderCollection</b> to a compatible one-dimensional array,
			/// starting at the specified index of the target array.
			/// </summary>
			/// <param name="array">The one-dimensional Array that is the destination of the elements
			/// copied from <b>HeaderCollection</b>.
			/// The <see cref="Array"/> must have zero-based indexing.</param>
			/// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
			public override void CopyTo(Array array, int arrayIndex)
			{
				lock (this.headerCollection.SyncRoot)
				{
					this.headerCollection.CopyTo(array, arrayIndex);
				}
			}

			/// <summary>
			/// Copies a range of elements from the <b>HeaderCollection</b> to a compatible
			/// one-dimensional array, starting at the specified index of the target array.
			/// </summary>
			/// <param name="array">The one-dimensional Array that is the destination of the elements
			/// copied from <b>HeaderCollection</b>. The <see cref="Array"/> must have zero-based indexing.</param>
			/// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
			/// <param name="index">The zero-based index in <b>HeaderCollection</b> at which copying begins.</param>
			/// <param name="count">The number of elements to copy.</param>
			public override void CopyTo(Array array, int arrayIndex, int index, int count)
			{
				lock (this.headerCollection.SyncRoot)
				{
					this.headerCollection.CopyTo(array, arrayIndex, index, count);
				}
			}

			/// <summary>
			/// Creates a shallow copy of the <b>HeaderCollection</b>.
			/// </summary>
			/// <returns>Returns a shallow copy of the <b>HeaderCollection</b>.</returns>
			public override object Clone()
			{
				lock (this.headerCollection.SyncRoot)
				{
					return this.headerCollection.Clone();
				}
			}

			/// <summary>
			/// Copies the elements of the <b>HeaderCollection</b> to a new array.
			/// </summary>
			/// <returns>Returns an array containing elements of the <b>HeaderCollection</b>.</returns>
			public override object[] ToArray()
			{
				lock (this.headerCollection.SyncRoot)
				{
					return this.headerCollection.ToArray();
				}
			}

			/// <summary>
			/// Copies the elements of the <b>HeaderCollection</b> to a new array of specified element type.
			/// </summary>
			/// <param name="type">Type of element to search.</param>
			/// <returns>Returns an array containing elements of the <b>HeaderCollection</b>.</returns>
			public override Array ToArray(Type type)
			{
				lock (this.headerCollection.SyncRoot)
				{
					return this.headerCollection.ToArray(type);
				}
			}

			/// <summary>
			/// Returns an enumerator that can iterate through the <b>HeaderCollection</b>.
			/// </summary>
			/// <returns>Returns an enumerator for the entire <b>HeaderCollection</b>.</returns>
			public override IEnumerator GetEnumerator()
			{
				// The lock covers only creating the enumerator, and iterating afterwards runs
				// unlocked. Callers that enumerate while other threads write must hold SyncRoot
				// themselves for the whole loop.
				lock (this.headerCollection.SyncRoot)
				{
					return this.headerCollection.GetEnumerator();
				}
			}

			/// <summary>
			/// Returns an enumerator that can iterate through a range of elements in the
			/// <b>HeaderCollection</b>.
			/// </summary>
			/// <param name="index">The zero-based starting index of the <b>HeaderCollection</b> section that the
			/// enumerator should refer to.</param>
			/// <param name="count">The number of elements in the <b>HeaderCollection</b> section that the
			/// enumerator should refer to.</param>
			/// <returns>Returns an enumerator for the range of elements in the <b>HeaderCollection</b>
			/// starting at index and containing count number of elements.</returns>
			public override IEnumerator GetEnumerator(int index, int count)
			{
				lock (this.headerCollection.SyncRoot)
				{
					return this.headerCollection.GetEnumerator(index, count);
				}
			}

			#endregion

			#region Public Properties

			/// <summary>
			/// Gets the number of elements contained in the <b>HeaderCollection</b>.
			/// </summary>
			public override int Count
			{
				get
				{
					lock (this.headerCollection.SyncRoot)
					{
						return this.headerCollection.size;
					}
				}
			}

			/// <summary>
			/// Gets the number of elements the <b>HeaderCollection</b> can contain before
			/// resizing is required.
			/// </summary>
			public override int Capacity
			{
				get
				{
					lock (this.headerCollection.SyncRoot)
					{
						return this.headerCollection.capacity;
					}
				}
			}

			/// <summary>
			/// Gets a value indicating whether the <b>HeaderCollection</b> is read-only.
			/// </summary>
			public override bool IsReadOnly
			{
				get { return this.headerCollection.IsReadOnly; }
			}

			/// <summary>
			/// Gets a value indicating whether the <b>HeaderCollection</b> has a fixed size.
			/// </summary>
			public override bool IsFixedSize
			{
				get { return this.headerCollection.IsFixedSize; }
			}

			/// <summary>
			/// Gets a value indicating whether access to the <b>HeaderCollection</b>
			/// is synchronized (thread safe).
			/// </summary>
			public override bool IsSynchronized
			{
				get { return true; }
			}

			/// <summary>
			/// Gets an object that can be used to synchronize access to the <b>HeaderCollection</b>.
			/// </summary>
			public override Object SyncRoot
			{
				// Forwarding keeps one lock object down a chain of wrappers, so nesting wrappers
				// does not add a second lock.
				get { return this.headerCollection.SyncRoot; }
			}

			#endregion
		}

		/// <summary>
		/// A read-only wrapper around a <b>HeaderCollection</b>.
		/// </summary>
		[Serializable()]
		[CLSCompliant(true)]
		private sealed class ReadOnlyHeaderCollection : HeaderCollection
		{
			/// <summary>
			/// Read-only view over the shared collection. Members that add, remove, replace or
			/// clear throw NotSupportedException, and the rest forward without locking.
			/// </summary>
			private HeaderCollection headerCollection = null;

			private ReadOnlyHeaderCollection()
			{
			}

			internal ReadOnlyHeaderCollection(HeaderCollection headerCollection)
			{
				this.headerCollection = headerCollection;
			}

			#region Public Members

			/// <summary>
			/// Gets or sets the Header at the specified index.
			/// </summary>
			public override Header this[int index]
			{
				get { return this.headerCollection[index]; }
				set { throw new NotSupportedException(); }
			}

			/// <summary>
			/// Adds an object to the ends of the <b>HeaderCollection</b>.
			/// </summary>
			/// <param name="item">Value to add.</param>
			/// <returns>Returns index.</returns>
			public override int Add(Header item)
			{
				throw new NotSupportedException();
			}

			/// <summary>
			/// Adds an object to the end of the <b>HeaderCollection</b>.
			/// </summary>
			/// <param name="name">The header name.</param>
			/// <param name="value">The header value.</param>
			/// <returns>Returns index.</returns>
			public override int Add(string name, string value)
			{
				throw new NotSupportedException();
			}

			/// <summary>
			/// Copies the elements of the specified array or the portion of it to the end of the
			/// <b>HeaderCollection</b>.
			/// </summary>
			/// <param name="items">Values to add.</param>
			public override void AddRange(Header[] items)
			{
				throw new NotSupportedException();
			}

			/// <summary>
			/// Removes a specific object from the <b>HeaderCollection</b>.
			/// </summary>
			/// <param name="item">The object to remove from the <b>HeaderCollection</b>.</param>
			/// <returns>Returns index of deleted element or -1 if noone is deleted.</returns>
			public override int Remove(Header item)
			{
				throw new NotSupportedException();
			}

			/// <summary>
			/// Removes the element at the specified index of the <b>HeaderCollection</b>.
			/// </summary>
			/// <param name="index">The zero-based index of the element to remove.</param>
			public override void RemoveAt(int index)
			{
				throw new NotSupportedException();
			}

			/// <summary>
			/// Inserts an element into the <b>HeaderCollection</b> at the specified index.
			/// </summary>
			/// <param name="index">The zero-based index at which value should be inserted.</param>
			/// <param name="item">The object to insert.</param>
			public override void Insert(int index, Header item)
			{
				throw new NotSupportedException();
			}

			/// <summary>
			/// Inserts the items into a <b>HeaderCollection</b> at the specified index.
			/// </summary>
			/// <param name="index">The zero-based index at which the new elements should be inserted.</param>
			/// <param name="items">The values to insert.</param>
			public override void InsertRange(int index, Header[] items)
			{
				throw new NotSupportedException();
			}

			/// <summary>
			/// Determines whether an element is in the <b>HeaderCollection</b>.
			/// </summary>
			/// <param name="item">The Object to locate in the <b>HeaderCollection</b>.</param>
			/// <returns>Returns true if HeaderCollection contains specified value.</returns>
			public override bool Contains(Header item)
			{
				return this.headerCollection.Contains(item);
			}

			/// <summary>
			/// Searches for the specified Object and returns the zero-based index of the first
			/// occurrence within the entire <b>HeaderCollection</b>.
			/// </summary>
			/// <param name="item">The item to find.</param>
			/// <returns>Returns position of an item.</returns>
			public override int IndexOf(Header item)
			{
				return this.headerCollection.IndexOf(item);
			}

			/// <summary>
			/// Searches for the specified Object and returns the zero-based index of the first
			/// occurrence within the range of elements in the <b>HeaderCollection</b> that extends
			/// from the specified index to the last element.
			/// </summary>
			/// <param name="item">The item to find.</param>
			/// <param name="startIndex">Starting index.</param>
			/// <returns>Returns position of an item.</returns>
			public override int IndexOf(Header item, int startIndex)
			{
				return this.headerCollection.IndexOf(item, startIndex);
			}

			/// <summary>
			/// Searches for the specified Object and returns the zero-based index of the first occurrence
			/// within the range of elements in the <b>HeaderCollection</b> that starts at the specified index and
			/// contains the specified number of elements.
			/// </summary>
			/// <param name="item">The item to find.</param>
			/// <param name="startIndex">The zero-based starting index of the search.</param>
			/// <param name="count">Number of items to search.</param>
			/// <returns>Returns position of an item.</returns>
			public override int IndexOf(Header item, int startIndex, int count)
			{
				return this.headerCollection.IndexOf(item, startIndex, count);
			}

			/// <summary>
			/// Searches for the specified item and returns the zero-based index of the last occurrence
			/// within the entire <b>HeaderCollection</b>.
			/// </summary>
			/// <param name="item">The item to find.</param>
			/// <returns>Returns the last occurrence within the entire <b>HeaderCollection</b>.</returns>
			public override int LastIndexOf(Header item)
			{
				return this.headerCollection.LastIndexOf(item);
			}

			/// <summary>
			/// Searches for the specified item and returns the zero-based index of the last occurrence
			/// within the range of elements in the <b>HeaderCollection</b> that extends from the first
			/// element to the specified index.
			/// </summary>
			/// <param name="item">The item to find.</param>
			/// <param name="startIndex">Starting index.</param>
			/// <returns>Returns the last occurrence within the range of elements in the <b>HeaderCollection</b>
			/// that extends from the first element to the specified index</returns>
			public override int LastIndexOf(Header item, int startIndex)
			{
				return this.headerCollection.LastIndexOf(item, startIndex);
			}

			/// <summary>
			/// Searches for the specified item and returns the zero-based index of the last occurrence
			/// within the range of elements in the <b>HeaderCollection</b> that contains the specified
			/// number of elements and ends at the specified index.
			/// </summary>
			/// <param name="item">The item to find.</param>
			/// <param name="startIndex">Starting index.</param>
			/// <param name="count">Number of items to search.</param>
			/// <returns>Returns the last occurrence within the range of elements in the <b>HeaderCollection</b>
			/// that contains the specified number of elements and ends at the specified index.</returns>
			public override int LastIndexOf(Header item, int startIndex, int count)
			{
				return this.headerCollection.LastIndexOf(item, startIndex, count);
			}

			/// <summary>
			/// Reverses the order of the elements in the entire <b>HeaderCollection</b>.
			/// </summary>
			public override void Reverse()
			{
				this.headerCollection.Reverse();
			}

			/// <summary>
			/// Reverses the order of the elements in the specified range.
			/// </summary>
			/// <param name="index">The zero-based starting index of the range to reverse.</param>
			/// <param name="count">Number of items to reverse.</param>
			public override void Reverse(int index, int count)
			{
				this.headerCollection.Reverse(index, count);
			}

			/// <summary>
			/// Sorts the elements in the entire <b>HeaderCollection</b> using the
			/// <see cref="IComparable"/> implementation of each element.
			/// </summary>
			public override void Sort()
			{
				this.headerCollection.Sort();
			}

			/// <summary>
			/// Sorts the elements in the entire <b>HeaderCollection</b> using the specified
			/// <see cref="IComparer"/> implementation.
			/// </summary>
			/// <param name="comparer">The given <see cref="IComparer"/> implementation.</param>
			public override void Sort(IComparer comparer)
			{
				this.headerCollection.Sort(comparer);
			}

			/// <summary>
			/// Sorts the elements in a range of elements in <b>HeaderCollection</b> using the specified
			/// <see cref="IComparer"/> implementation.
			/// </summary>
			/// <param name="comparer">The given <see cref="IComparer"/> implementation.</param>
			/// <param name="index">The zero-based starting index of the range to sort.</param>
			/// <param name="count">Number of items to sort.</param>
			public override void Sort(IComparer comparer, int index, int count)
			{
				this.headerCollection.Sort(comparer, index, count);
			}

			/// <summary>
			/// Removes all elements from the <b>HeaderCollection</b>.
			/// </summary>
			public override void Clear()
			{
				throw new NotSupportedException();
			}

			/// <summary>
			/// Copies the entire <b>HeaderCollection</b> to a compatible one-dimensional array, starting
			/// at the beginning of the target array.
			/// </summary>
			/// <param name="array">The one-dimensional Array that is the destination of
			/// the elements copied from <b>HeaderCollection</b>.
			/// The <see cref="Array"/> must have zero-based indexing.</param>
			public override void CopyTo(Array array)
			{
				this.headerCollection.CopyTo(array);
			}

			/// <summary>
			/// Copies the entire <b>HeaderCollection</b> to a compatible one-dimensional array,
			/// starting at the specified index of the target array.
			/// </summary>
			/// <param name="array">The one-dimensional Array that is the destination of the elements
			/// copied from <b>HeaderCollection</b>.
			/// The <see cref="Array"/> must have zero-based indexing.</param>
			/// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
			public override void CopyTo(Array array, int arrayIndex)
			{
				this.headerCollection.CopyTo(array, arrayIndex);
			}

			/// <summary>
			/// Copies a range of elements from the <b>HeaderCollection</b> to a compatible
			/// one-dimensional array, starting at the specified index of the target array.
			/// </summary>
			/// <param name="array">The one-dimensional Array that is the destination of the elements
			/// copied from <b>HeaderCollection</b>. The <see cref="Array"/> must have zero-based indexing.</param>
			/// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
			/// <param name="index">The zero-based index in <b>HeaderCollection</b> at which copying begins.</param>
			/// <param name="count">The number of elements to copy.</param>
			public override void CopyTo(Array array, int arrayIndex, int index, int count)
			{
				this.headerCollection.CopyTo(array, arrayIndex, index, count);
			}

			/// <summary>
			/// Creates a shallow copy of the <b>HeaderCollection</b>.
			/// </summary>
			/// <returns>Returns a shallow copy of the <b>HeaderCollection</b>.</returns>
			public override object Clone()
			{
				// The clone wraps the same collection rather than copying it, so it reflects any
				// later changes.
				ReadOnlyHeaderCollection newHeaderCollection =
					new ReadOnlyHeaderCollection(this.headerCollection);
				return newHeaderCollection;
			}

			/// <summary>
			/// Copies the elements of the <b>HeaderCollection</b> to a new array.
			/// </summary>
			/// <returns>Returns an array containing elements of the <b>HeaderCollection</b>.</returns>
			public override object[] ToArray()
			{
				return this.headerCollection.ToArray();
			}

			/// <summary>
			/// Copies the elements of the <b>HeaderCollection</b> to a new array of specified element type.
			/// </summary>
			/// <param name="type">Type of element to search.</param>
			/// <returns>Returns an array containing elements of the <b>HeaderCollection</b>.</returns>
			public override Array ToArray(Type type)
			{
				return this.headerCollection.ToArray(type);
			}

			/// <summary>
			/// Returns an enumerator that can iterate through the <b>HeaderCollection</b>.
			/// </summary>
			/// <returns>Returns an enumerator for the entire <b>HeaderCollection</b>.</returns>
			public override IEnumerator GetEnumerator()
			{
				return this.headerCollection.GetEnumerator();
			}

			/// <summary>
			/// Returns an enumerator that can iterate through a range of elements in the
			/// <b>HeaderCollection</b>.
			/// </summary>
			/// <param name="index">The zero-based starting index of the <b>HeaderCollection</b> section that the
			/// enumerator should refer to.</param>
			/// <param name="count">The number of elements in the <b>HeaderCollection</b> section that the
			/// enumerator should refer to.</param>
			/// <returns>Returns an enumerator for the range of elements in the <b>HeaderCollection</b>
			/// starting at index and containing count number of elements.</returns>
			public override IEnumerator GetEnumerator(int index, int count)
			{
				return this.headerCollection.GetEnumerator(index, count);
			}

			#endregion

			#region Public Properties

			/// <summary>
			/// Gets the number of elements contained in the <b>HeaderCollection</b>.
			/// </summary>
			public override int Count
			{
				get { return this.headerCollection.size; }
			}

			/// <summary>
			/// Gets the number of elements the <b>HeaderCollection</b> can contain before
			/// resizing is required.
			/// </summary>
			public override int Capacity
			{
				get { return this.headerCollection.capacity; }
			}

			/// <summary>
			/// Gets a value indicating whether the <b>HeaderCollection</b> is read-only.
			/// </summary>
			public override bool IsReadOnly
			{
				// Always true for this view, whatever the wrapped collection reports.
				get { return true; }
			}

			/// <summary>
			/// Gets a value indicating whether the <b>HeaderCollection</b> has a fixed size.
			/// </summary>
			public override bool IsFixedSize
			{
				get { return this.headerCollection.IsFixedSize; }
			}

			/// <summary>
			/// Gets a value indicating whether access to the <b>HeaderCollection</b> is synchronized
			/// (thread safe).
			/// </summary>
			public override bool IsSynchronized
			{
				get { return this.headerCollection.IsSynchronized; }
			}

			/// <summary>
			/// Gets an object that can be used to synchronize access to the <b>HeaderCollection</b>.
			/// </summary>
			public override Object SyncRoot
			{
				get { return this.headerCollection.SyncRoot; }
			}

			#endregion
		}

		/// <summary>
		/// A fixed-size wrapper around a <b>HeaderCollection</b>.
		/// </summary>
		[Serializable()]
		[CLSCompliant(true)]
		private sealed class FixedSizeHeaderCollection : HeaderCollection
		{
			/// <summary>
			/// Fixed-size view. The element count cannot change through it, but the indexer setter
			/// still replaces elements and Sort and Reverse still reorder them.
			/// </summary>
			private HeaderCollection headerCollection = null;

			private FixedSizeHeaderCollection()
			{
			}

			internal FixedSizeHeaderCollection(HeaderCollection headerCollection)
			{
				this.headerCollection = headerCollection;
			}

			#region Public Members

			/// <summary>
			/// Gets or sets the Header at the specified index.
			/// </summary>
			public override Header this[int index]
			{
				get { return this.headerCollection[index]; }
				// Replacing keeps the count unchanged, which is why it is allowed here while Add,
				// Insert and Remove throw.
				set { headerCollection[index] = value; }
			}

			/// <summary>
			/// Adds an object to the ends of the <b>HeaderCollection</b>.
			/// </summary>
			/// <param name="item">Value to add.</param>
			/// <returns>Returns index.</returns>
			public override int Add(Header item)
			{
				throw new NotSupportedException();
			}

			/// <summary>
			/// Adds an object to the end of the <b>HeaderCollection</b>.
			/// </summary>
			/// <param name="name">The header name.</param>
			/// <param name="value">The header value.</param>
			/// <returns>Returns index.</returns>
			public override int Add(string name, string value)
			{
				throw new NotSupportedException();
			}

			/// <summary>
			/// Copies the elements of the specified array or the portion of it to the end of the
			/// <b>HeaderCollection</b>.
			/// </summary>
			/// <param name="items">Values to add.</param>
			public override void AddRange(Header[] items)
			{
				throw new NotSupportedException();
			}

			/// <summary>
			/// Removes a specific object from the <b>HeaderCollection</b>.
			/// </summary>
			/// <param name="item">The object to remove from the <b>HeaderCollection</b>.</param>
			/// <returns>Returns index of deleted element or -1 if noone is deleted.</returns>
			public override int Remove(Header item)
			{
				throw new NotSupportedException();
			}

			/// <summary>
			/// Removes the element at the specified index of the <b>HeaderCollection</b>.
			/// </summary>
			/// <param name="index">The zero-based index of the element to remove.</param>
			public override void RemoveAt(int index)
			{
				throw new NotSupportedException();
			}

			/// <summary>
			/// Inserts an element into the <b>HeaderCollection</b> at the specified index.
			/// </summary>
			/// <param name="index">The zero-based index at which value should be inserted.</param>
			/// <param name="item">The object to insert.</param>
			public override void Insert(int index, Header item)
			{
				throw new NotSupportedException();
			}

			/// <summary>
			/// Inserts the items into a <b>HeaderCollection</b> at the specified index.
			/// </summary>
			/// <param name="index">The zero-based index at which the new elements should be inserted.</param>
			/// <param name="items">The values to insert.</param>
			public override void InsertRange(int index, Header[] items)
			{
				throw new NotSupportedException();
			}

			/// <summary>
			/// Determines whether an element is in the <b>HeaderCollection</b>.
			/// </summary>
			/// <param name="item">The Object to locate in the <b>HeaderCollection</b>.</param>
			/// <returns>Returns true if HeaderCollection contains specified value.</returns>
			public override bool Contains(Header item)
			{
				return this.headerCollection.Contains(item);
			}

			/// <summary>
			/// Searches for the specified Object and returns the zero-based index of the first
			/// occurrence within the entire <b>HeaderCollection</b>.
			/// </summary>
			/// <param name="item">The item to find.</param>
			/// <returns>Returns position of an item.</returns>
			public override int IndexOf(Header item)
			{
				return this.headerCollection.IndexOf(item);
			}

			/// <summary>
			/// Searches for the specified Object and returns the zero-based index of the first
			/// occurrence within the range of elements in the <b>HeaderCollection</b> that extends
			/// from the specified index to the last element.
			/// </summary>
			/// <param name="item">The item to find.</param>
			/// <param name="startIndex">Starting index.</param>
			/// <returns>Returns position of an item.</returns>
			public override int IndexOf(Header item, int startIndex)
			{
				return this.headerCollection.IndexOf(item, startIndex);
			}

			/// <summary>
			/// Searches for the specified Object and returns the zero-based index of the first occurrence
			/// within the range of elements in the <b>HeaderCollection</b> that starts at the specified index and
			/// contains the specified number of elements.
			/// </summary>
			/// <param name="item">The item to find.</param>
			/// <param name="startIndex">The zero-based starting index of the search.</param>
			/// <param name="count">Number of items to search.</param>
			/// <returns>Returns position of an item.</returns>
			public override int IndexOf(Header item, int startIndex, int count)
			{
				return this.headerCollection.IndexOf(item, startIndex, count);
			}

			/// <summary>
			/// Searches for the specified item and returns the zero-based index of the last occurrence
			/// within the entire <b>HeaderCollection</b>.
			/// </summary>
			/// <param name="item">The item to find.</param>
			/// <returns>Returns the last occurrence within the entire <b>HeaderCollection</b>.</returns>
			public override int LastIndexOf(Header item)
			{
				return this.headerCollection.LastIndexOf(item);
			}

			/// <summary>
			/// Searches for the specified item and returns the zero-based index of the last occurrence
			/// within the range of elements in the <b>HeaderCollection</b> that extends from the first
			/// element to the specified index.
			/// </summary>
			/// <param name="item">The item to find.</param>
			/// <param name="startIndex">Starting index.</param>
			/// <returns>Returns the last occurrence within the range of elements in the <b>HeaderCollection</b>
			/// that extends from the first element to the specified index</returns>
			public override int LastIndexOf(Header item, int startIndex)
			{
				return this.headerCollection.LastIndexOf(item, startIndex);
			}

			/// <summary>
			/// Searches for the specified item and returns the zero-based index of the last occurrence
			/// within the range of elements in the <b>HeaderCollection</b> that contains the specified
			/// number of elements and ends at the specified index.
			/// </summary>
			/// <param name="item">The item to find.</param>
			/// <param name="startIndex">Starting index.</param>
			/// <param name="count">Number of items to search.</param>
			/// <returns>Returns the last occurrence within the range of elements in the <b>HeaderCollection</b>
			/// that contains the specified number of elements and ends at the specified index.</returns>
			public override int LastIndexOf(Header item, int startIndex, int count)
			{
				return this.headerCollection.LastIndexOf(item, startIndex, count);
			}

			/// <summary>
			/// Reverses the order of the elements in the entire <b>HeaderCollection</b>.
			/// </summary>
			public override void Reverse()
			{
				this.headerCollection.Reverse();
			}

			/// <summary>
			/// Reverses the order of the elements in the specified range.
			/// </summary>
			/// <param name="index">The zero-based starting index of the range to reverse.</param>
			/// <param name="count">Number of items to reverse.</param>
			public override void Reverse(int index, int count)
			{
				this.headerCollection.Reverse(index, count);
			}

			/// <summary>
			/// Sorts the elements in the entire <b>HeaderCollection</b> using the
			/// <see cref="IComparable"/> implementation of each element.
			/// </summary>
			public override void Sort()
			{
				this.headerCollection.Sort();
			}

			/// <summary>
			/// Sorts the elements in the entire <b>HeaderCollection</b> using the specified
			/// <see cref="IComparer"/> implementation.
			/// </summary>
			/// <param name="comparer">The given <see cref="IComparer"/> implementation.</param>
			public override void Sort(IComparer comparer)
			{
				this.headerCollection.Sort(comparer);
			}

			/// <summary>
			/// Sorts the elements in a range of elements in <b>HeaderCollection</b> using the specified
			/// <see cref="IComparer"/> implementation.
			/// </summary>
			/// <param name="comparer">The given <see cref="IComparer"/> implementation.</param>
			/// <param name="index">The zero-based starting index of the range to sort.</param>
			/// <param name="count">Number of items to sort.</param>
			public override void Sort(IComparer comparer, int index, int count)
			{
				this.headerCollection.Sort(comparer, index, count);
			}

			/// <summary>
			/// Removes all elements from the <b>HeaderCollection</b>.
			/// </summary>
			public override void Clear()
			{
				throw new NotSupportedException();
			}

			/// <summary>
			/// Copies the entire <b>HeaderCollection</b> to a compatible one-dimensional array, starting
			/// at the beginning of the target array.
			/// </summary>
			/// <param name="array">The one-dimensional Array that is the destination of
			/// the elements copied from <b>HeaderCollection</b>.
			/// The <see cref="Array"/> must have zero-based indexing.</param>
			public override void CopyTo(Array array)
			{
				this.headerCollection.CopyTo(array);
			}

			/// <summary>
			/// Copies the entire <b>HeaderCollection</b> to a compatible one-dimensional array,
			/// starting at the specified index of the target array.
			/// </summary>
			/// <param name="array">The one-dimensional Array that is the destination of the elements
			/// copied from <b>HeaderCollection</b>.
			/// The <see cref="Array"/> must have zero-based indexing.</param>
			/// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
			public override void CopyTo(Array array, int arrayIndex)
			{
				this.headerCollection.CopyTo(array, arrayIndex);
			}

			/// <summary>
			/// Copies a range of elements from the <b>HeaderCollection</b> to a compatible
			/// one-dimensional array, starting at the specified index of the target array.
			/// </summary>
			/// <param name="array">The one-dimensional Array that is the destination of the elements
			/// copied from <b>HeaderCollection</b>. The <see cref="Array"/> must have zero-based indexing.</param>
			/// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
			/// <param name="index">The zero-based index in <b>HeaderCollection</b> at which copying begins.</param>
			/// <param name="count">The number of elements to copy.</param>
			public override void CopyTo(Array array, int arrayIndex, int index, int count)
			{
				this.headerCollection.CopyTo(array, arrayIndex, index, count);
			}

			/// <summary>
			/// Creates a shallow copy of the <b>HeaderCollection</b>.
			/// </summary>
			/// <returns>Returns a shallow copy of the <b>HeaderCollection</b>.</returns>
			public override object Clone()
			{
				// As in the read-only view, the clone is another wrapper over the same collection,
				// not a copy of its elements.
				FixedSizeHeaderCollection newHeaderCollection =
					new FixedSizeHeaderCollection(this.headerCollection);
				return newHeaderCollection;
			}

			/// <summary>
			/// Copies the elements of the <b>HeaderCollection</b> to a new array.
			/// </summary>
			/// <returns>Returns an array containing elements of the <b>HeaderCollection</b>.</returns>
			public override object[] ToArray()
			{
				return this.headerCollection.ToArray();
			}

			/// <summary>
			/// Copies the elements of the <b>HeaderCollection</b> to a new array of specified element type.
			/// </summary>
			/// <param name="type">Type of element to search.</param>
			/// <returns>Returns an array containing elements of the <b>HeaderCollection</b>.</returns>
			public override Array ToArray(Type type)
			{
				return this.headerCollection.ToArray(type);
			}

			/// <summary>
			/// Returns an enumerator that can iterate through the <b>HeaderCollection</b>.
			/// </summary>
			/// <returns>Returns an enumerator for the entire <b>HeaderCollection</b>.</returns>
			public override IEnumerator GetEnumerator()
			{
				return this.headerCollection.GetEnumerator();
			}

			/// <summary>
			/// Returns an enumerator that can iterate through a range of elements in the
			/// <b>HeaderCollection</b>.
			/// </summary>
			/// <param name="index">The zero-based starting index of the <b>HeaderCollection</b> section that the
			/// enumerator should refer to.</param>
			/// <param name="count">The number of elements in the <b>HeaderCollection</b> section that the
			/// enumerator should refer to.</param>
			/// <returns>Returns an enumerator for the range of elements in the <b>HeaderCollection</b>
			/// starting at index and containing count number of elements.</returns>
			public override IEnumerator GetEnumerator(int index, int count)
			{
				return this.headerCollection.GetEnumerator(index, count);
			}

			#endregion

			#region Public Properties

			/// <summary>
			/// Gets the number of elements contained in the <b>HeaderCollection</b>.
			/// </summary>
			public override int Count
			{
				get { return this.headerCollection.size; }
			}

			/// <summary>
			/// Gets the number of elements the <b>HeaderCollection</b> can contain before
			/// resizing is required.
			/// </summary>
			public override int Capacity
			{
				get { return this.headerCollection.capacity; }
			}

			/// <summary>
			/// Gets a value indicating whether the <b>HeaderCollection</b> is read-only.
			/// </summary>
			public override bool IsReadOnly
			{
				get { return this.headerCollection.IsReadOnly; }
			}

			/// <summary>
			/// Gets a value indicating whether the <b>HeaderCollection</b> has a fixed size.
			/// </summary>
			public override bool IsFixedSize
			{
				get { return true; }
			}

			/// <summary>
			/// Gets a value indicating whether access to the <b>HeaderCollection</b> is synchronized
			/// (thread safe).
			/// </summary>
			public override bool IsSynchronized
			{
				get { return this.headerCollection.IsSynchronized; }
			}

			/// <summary>
			/// Gets an object that can be used to synchronize access to the <b>HeaderCollection</b>.
			/// </summary>
			public override Object SyncRoot
			{
				get { return this.headerCollection.SyncRoot; }
			}

			#endregion
		}

		/// <summary>
		/// Supports a simple iteration over a <see cref="HeaderCollection"/>.
		/// </summary>
		[Serializable()]
		[CLSCompliant(true)]
		private sealed class HeaderCollectionEnumerator : IEnumerator
		{
			/// <summary>
			/// index runs one ahead of the current element: MoveNext advances it first and Current
			/// reads index - 1.
			/// </summary>
			private int index;
			private int count;
			private int startIndex;
			private int endIndex;
			private HeaderCollection headerCollection = null;

			private HeaderCollectionEnumerator()
			{
			}

			/// <summary>
			/// Covers the whole collection as sized at this moment, so elements added later are not
			/// reached.
			/// </summary>
			internal HeaderCollectionEnumerator(HeaderCollection headerCollection) :
				this(headerCollection, 0, headerCollection.size)
			{
			}

			internal HeaderCollectionEnumerator(HeaderCollection headerCollection, int index,
				int count)
			{
				this.headerCollection = headerCollection;
				this.index = index;
				this.count = count;
				this.startIndex = this.index;
				// endIndex is exclusive and fixed here. With index 2 and count 3 it is 5, so
				// elements 2, 3 and 4 are returned.
				this.endIndex = this.index + this.count;
			}

			void IEnumerator.Reset()
			{
				// Puts the position back before the first element, so the next MoveNext yields
				// startIndex again.
				this.index = this.startIndex;
			}

			bool IEnumerator.MoveNext()
			{
				// The old value is tested and index is already advanced. With start 2 and end 5,
				// three calls return true and leave index at 3, 4 and 5, and the fourth returns
				// false.
				if (index++ >= this.endIndex) return false;
				else return true;
			}

			object IEnumerator.Current
			{
				// Reading through the indexer checks against the collection's current size.
				// Current therefore throws ArgumentOutOfRangeException if elements were removed
				// since, or if MoveNext has not yet been called with a start of 0.
				get { return this.headerCollection[index - 1]; }
			}
		}

		#endregion
	}
}
