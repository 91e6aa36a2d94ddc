using System;
using System.Collections.Generic;
using System.Collections;

namespace NationalInstruments.SignalExpress.Shared
{
    /// <summary>
    /// Represents a list of programmatic parameters. This object can be passed as data to the IRenderer object.
    /// </summary>
    public class mxwPPCollection : IList<mxwProgrammaticParameter>, IList
    {

        /// <summary>
        /// Holds each parameter at most once; duplicates are detected by the list's default
        /// equality.
        /// </summary>
        List<mxwProgrammaticParameter> m_List;

        public mxwPPCollection()
        {
            m_List = new List<mxwProgrammaticParameter>();
        }
        /// <summary>
        /// Copies through Add, so duplicates in the source are dropped; a null source throws.
        /// </summary>
        public mxwPPCollection(mxwPPCollection items)
            : this()
        {
            AddRange(items);
        }
        public mxwPPCollection(mxwProgrammaticParameter[] items)
            : this()
        {
            // A null array gives an empty collection.
            if (items == null)
                return;
            for (int i = 0; i < items.Length; i++)
            {
                Add(items[i]);
            }
        }

        /// <summary>
        /// Items already present are skipped, so the call can be repeated without growing the list.
        /// </summary>
        public void AddRange(mxwPPCollection items)
        {
            IEnumerator<mxwProgrammaticParameter> enumerator = items.GetEnumerator();
            while (enumerator.MoveNext())
            {
                Add(enumerator.Current);
            }
        }
        /// <summary>
        /// Returns type of block the programmatic parameters in this list can bind to.
        /// </summary>
        public Type GetBindingType
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return typeof(mxwProgrammaticParameter); }
        }
        /// <summary>
        /// Returns the type of the programmatic paramters. Used by IRenderer trying to reuse
        /// UI editors.
        /// </summary>
        public Type GetParameterType
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return typeof(mxwProgrammaticParameter); }
        }
        /// <summary>
        /// Locates a programmatic paramter in the list of programmatic parameters. Equality is 
        /// determined by object references.
        /// </summary>
        /// <param name="item">The programmatic parameter to locate</param>
        /// <returns>Returns the zero based index of the item if found in the list, otherwise -1</returns>
        public int IndexOf(mxwProgrammaticParameter item)
        {
            return m_List.IndexOf(item);
        }
        /// <summary>
        /// Inserts a programmatic parameter at the specified index.
        /// </summary>
        /// <param name="index">The zero based index for where to insert the item</param>
        /// <param name="item">The programmatic parameter to insert</param>
        public void Insert(int index, mxwProgrammaticParameter item)
        {
            // Only insert if it doesnt exist
            if (m_List.IndexOf(item) == -1)
            {
                m_List.Insert(index, item);
            }
        }
        /// <summary>
        /// Removes an item from the list. 
        /// </summary>
        /// <param name="index">The zero based index to remove the item at.</param>
        public void RemoveAt(int index)
        {
            // Throws ArgumentOutOfRangeException for an index outside 0..Count-1.
            m_List.RemoveAt(index);
        }
        /// <summary>
        /// Sets and retrieves an item at a given index.
        /// </summary>
        public mxwProgrammaticParameter this[int index]
        {
            get
            {
                return m_List[index];
            }
            set
            {
                // The indexer setter bypasses the uniqueness check, so it can put a duplicate into
                // the list.
                m_List[index] = value;
            }
        }

        /// <summary>
        /// Adds a programmatic parameter to the list.
        /// </summary>
        /// <param name="item">Item to add.</param>
        public void Add(mxwProgrammaticParameter item)
        {
            // Adding a parameter already present leaves the list unchanged.
            if (m_List.IndexOf(item) == -1)
            {
                m_List.Add(item);
            }
        }
        /// <summary>
        /// Clears the list.
        /// </summary>
        public void Clear()
        {
            m_List.Clear();
        }
        /// <summary>
        /// Determines whether an item is in the list.
        /// </summary>
        /// <param name="item">Item to search for.</param>
        /// <returns>True if the item is in the list, otherwise false.</returns>
        public bool Contains(mxwProgrammaticParameter item)
        {
            return m_List.Contains(item);
        }
        /// <summary>
        /// Copies the contents of the list to an array.
        /// </summary>
        /// <param name="array">The destination array.</param>
        /// <param name="arrayIndex">The index in the destination array at which storing begins.</param>
        public void CopyTo(mxwProgrammaticParameter[] array, int arrayIndex)
        {
            m_List.CopyTo(array, arrayIndex);
        }
        /// <summary>
        /// Returns the number of items in the list.
        /// </summary>
        public int Count
        {
            get { return m_List.Count; }
        }
        /// <summary>
        /// Returns whether the list is read only.
        /// </summary>
        public bool IsReadOnly
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Removes an item from the list.
        /// </summary>
        /// <param name="item">Item to remove.</param>
        /// <returns>True if the item was successfully removed, otherwise false.</returns>
        public bool Remove(mxwProgrammaticParameter item)
        {
            return m_List.Remove(item);
        }
        /// <summary>
        /// Returns an enumerator to iterate the list.
        /// </summary>
        /// <returns>An enumerator for the list.</returns>
        public IEnumerator<mxwProgrammaticParameter> GetEnumerator()
        {
            return m_List.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_List.GetEnumerator();
        }

        /// <summary>
        /// Non-parameter values become null through the as-cast, so a single null entry can be
        /// added.
        /// </summary>
        public int Add(object value)
        {
            mxwProgrammaticParameter p_val = value as mxwProgrammaticParameter;

            // Only add if it doesnt exist
            if (m_List.IndexOf(p_val) == -1)
            {
                // Inserting at Count appends, the same as Add.
                m_List.Insert(m_List.Count, p_val);
            }
            // Returns the last index even when nothing was added, which then is not the index of
            // the given value; for an empty list with nothing added this is -1.
            return m_List.Count - 1;
        }

        public bool Contains(object value)
        {
            // Any non-parameter value is searched for as null.
            mxwProgrammaticParameter p_val = value as mxwProgrammaticParameter;
            return Contains(p_val);
        }

        public int IndexOf(object value)
        {
            mxwProgrammaticParameter p_val = value as mxwProgrammaticParameter;
            return IndexOf(p_val);
        }

        public void Insert(int index, object value)
        {
            mxwProgrammaticParameter p_val = value as mxwProgrammaticParameter;
            // A non-parameter value is inserted as null unless null is already present.
            Insert(index, p_val);
        }

        public bool IsFixedSize
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return false; }
        }

        public void Remove(object value)
        {
            mxwProgrammaticParameter p_val = value as mxwProgrammaticParameter;
            Remove(p_val);
        }

        /// <summary>
        /// Only reads are supported through the non-generic indexer; writes throw.
        /// </summary>
        object IList.this[int index]
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this[index];
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        /// <summary>
        /// The non-generic copy and the synchronization members below throw instead of working.
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool IsSynchronized
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public object SyncRoot
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { throw new Exception("The method or operation is not implemented."); }
        }
    }
}
