/*
 * Holds one named, Guid-identified data item with an untyped Value, lists of consuming blocks and
 * grouped data, and the ID of a bound mxwProgrammaticParameter. The parameter object itself is not
 * stored. BoundParameter looks it up through the mxwTask each time, so the result reflects
 * whatever the task's blocks hold at that moment.
 */
using System;
using System.Collections.Generic;

namespace NationalInstruments.SignalExpress.Shared
{
	public class mxwData
	{
		private object m_OIOwner;

		public object OIOwner
		{
			get { return m_OIOwner; }
			set { m_OIOwner = value; }
		}

		private Guid m_BoundParameterID;

		public Guid BoundParameterID
		{
			get { return m_BoundParameterID; }
			set { m_BoundParameterID = value; }
		}

		private mxwBlock m_Owner;

		public mxwBlock Owner
		{
			get { return m_Owner; }
			set { m_Owner = value; }
		}

		private long m_Unknown;

		public long Unknown
		{
			get { return m_Unknown; }
			internal set { m_Unknown = value; }
		}
		private List<mxwBlock> m_Consumers = new List<mxwBlock>();

		public List<mxwBlock> Consumers
		{
			get { return m_Consumers; }
		}
		
		private List<mxwData> m_GroupedData = new List<mxwData>();

		public List<mxwData> GroupedData
		{
			get { return m_GroupedData; }
		}
		private int m_ImageIndex;

		public int ImageIndex
		{
			get { return m_ImageIndex; }
			internal set { m_ImageIndex = value; }
		}
		private string m_Name;

		public string Name
		{
			get { return m_Name; }
			internal set { m_Name = value; }
		}
		private Guid m_ID;

		public Guid ID
		{
			get { return m_ID; }
			internal set { m_ID = value; }
		}
		private Guid m_Type;

		public Guid Type
		{
			get { return m_Type; }
			internal set { m_Type = value; }
		}
		/// <summary>
		/// Returns a <see cref="mxwProgrammaticParameter"/> object that is bound to this data 
		/// or null if no such object exists.
		/// </summary>
		public mxwProgrammaticParameter BoundParameter
		{
			get
			{
				mxwProgrammaticParameter ret;
				// ret stays null when no block of the task holds a parameter with this ID.
				m_Task.TryGetPP(m_BoundParameterID, out ret);
				return ret;
			}
		}
		mxwTask m_Task;
		internal mxwData( mxwTask task)
		{
			m_Task = task;
		}
		private object m_Value;
		public object Value
		{
			get
			{
				return m_Value;
			}
			set
			{
				// Stores the value only when it differs by Equals from the current one. While the
				// current value is null, any value, null included, is stored.
				if( m_Value == null || !m_Value.Equals( value))
				{
					m_Value = value;
				}
			}
		}
		public override string ToString()
		{
			return m_Name;
		}
	}
}
