/*
 * Represents one parameter of an mxwBlock. It carries identifying fields set by the block, an
 * untyped Value that raises ValueChanged on change, and sub and grouped parameter collections. Its
 * link to bound data is kept only as a Guid and resolved through the owning mxwTask's bound-data
 * map on each access. Setting BoundDataID also writes this parameter's ID into that data, so ID
 * must be set first. BindToData and Unbind track a bound flag and an owner object.
 * BeginValueChange and EndValueChange fire only when a caller invokes the matching Do method.
 */
using System;
using System.ComponentModel;

namespace NationalInstruments.SignalExpress.Shared
{
	public class mxwProgrammaticParameter
	{
        mxwPPCollection m_SubParameters = new mxwPPCollection();

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public mxwPPCollection SubParameters
        {
            get { return m_SubParameters; }
        }
		private mxwPPCollection m_GroupedParameters = new mxwPPCollection();

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
		public mxwPPCollection GroupedParameters
		{
			get { return m_GroupedParameters; }
		}
		private mxwBlock m_Owner;
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
		public mxwBlock Owner
		{
			get { return m_Owner; }
			internal set { m_Owner = value; }
		}
		private long m_Unknown;

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
		public long Unknown
		{
			get { return m_Unknown; }
			internal set { m_Unknown = value; }
		}
		private string m_Name;

		private object m_Value;
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
		public object Value
		{
			get
			{
				return m_Value;
			}
			set
			{
                // CAR:94130: this condition is needed because array parameters compare the old and the new values
                // by object reference even if they are equals
				if( (m_Value == null && value != null) || (m_Value != null && !m_Value.Equals( value)))
				{
					m_Value = value;
					if( ValueChanged != null)
					{
						ValueChanged(this, EventArgs.Empty);
					}
				}
			}
		}
		private string[] m_EnumStringVals;

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
		public string[] StringVals
		{
			get
			{
				// An unset or null-assigned list is replaced by an empty array on read, so this
				// getter never returns null.
				if( m_EnumStringVals == null)
				{
					m_EnumStringVals = new string[0];
				}
				return m_EnumStringVals;
			}
			set
			{
				m_EnumStringVals = value;
			}
		}
		
		private string m_IDStr;

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
		public string IDStr
		{
			get { return m_IDStr; }
			internal set { m_IDStr = value; }
		}
		
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
		public string Name
		{
			get { return m_Name; }
			internal set { m_Name = value; }
		}
		private Guid m_ID;

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
		public Guid ID
		{
			get { return m_ID; }
			internal set { m_ID = value; }
		}
		private Guid m_BoundDataID;

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
		public Guid BoundDataID
		{
			get { return m_BoundDataID; }
			set 
			{ 
				m_BoundDataID = value;
				// BoundData looks up the new ID in the task's bound data. If nothing is registered
				// there yet, the back-reference is not written.
				if (BoundData != null)
				{
					BoundData.BoundParameterID = m_ID;
				}
			}
		}
		
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
		public mxwData BoundData
		{
			get
			{
				mxwData ret;
				// ret stays null when the ID is not in the task's bound-data map.
				m_Task.TryGetBoundData(BoundDataID, out ret);
				return ret;
			}
		}

		private bool m_CanUseInOI = false;

		public bool CanUseInOI
		{
			get { return m_CanUseInOI; }
			set { m_CanUseInOI = value; }
		}
		private bool m_IsBound;

		public bool IsBound
		{
			get { return m_IsBound; }
		}

        private Guid m_Type;

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
		public Guid Type
		{
			get { return m_Type; }
			internal set { m_Type = value; }
		}
		
		/// <summary>
		/// -1 means no explicit index; the getter then falls back to an index chosen from Type.
		/// </summary>
		private int m_ImageIndex = -1;

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
		public int ImageIndex
		{
			get
			{
				if (m_ImageIndex != -1)
					return m_ImageIndex;
				// Temporary solution to aid design
				return SharedImageList.ImageIndexByType(Type);
			}
			internal set { m_ImageIndex = value; }
		}

		mxwTask m_Task;
		internal mxwProgrammaticParameter( mxwTask task)
		{
			m_Task = task;
		}
		
        [EditorBrowsable(EditorBrowsableState.Never)]
		private object m_OIOwner = null;
        /// <summary>
        /// Sets the OI Owner and binds the parameter if specified
        /// </summary>
        /// <param name="owner">The intending OI owner</param>
        /// <param name="bind">true if parameter should be bound, false otherwise</param>
        public void BindToData(object owner, bool bind, bool setOwner)
        {
            // IsBound becomes true only after the Bind event has been sent.
            if (bind)
            {
                Helpers.SendEvent( Bind, this, EventArgs.Empty);
                m_IsBound = true;
            }

            if (setOwner)
            {
                // A different owner is flagged by a debug assertion. Passing the same owner again,
                // or binding when none is held, satisfies the check.
                MessageSink.Sink.DebugAssert(m_OIOwner == null || m_OIOwner == owner, this, "Cant bind to item that is already bound.");
                m_OIOwner = owner;
            }
        }

        public void Unbind()
        {
            // Clears both the flag and the owner, whereas BindToData can set either one
            // independently.
            m_IsBound = false;
            m_OIOwner = null;
        }

        public object OIOwner
        {
            get { return m_OIOwner; }
            set { m_OIOwner = value; }
        }
        
        public event EventHandler Bind;

		public event EventHandler ValueChanged;

        /// <summary>
        /// Throws the begin value change event.
        /// </summary>
        public void DoBeginValueChange()
        {
            // Checks for subscribers first, because invoking an event with no handlers attached
            // would throw a NullReferenceException.
            if ( BeginValueChange != null )
            {
                BeginValueChange( this, EventArgs.Empty );
            }
        }

        /// <summary>
        /// Throws the end value change event.
        /// </summary>
        public void DoEndValueChange()
        {
            if ( EndValueChange != null )
            {
                EndValueChange( this, EventArgs.Empty );
            }
        }

        /// <summary>
        /// Occurs when the value change process starts.
        /// </summary>
        public event EventHandler BeginValueChange;


        /// <summary>
        /// Occurs when the value change process ends.
        /// </summary>
        public event EventHandler EndValueChange;


		public override string ToString()
		{
			return m_Name;
		}

        private static mxwProgrammaticParameter s_Empty = new mxwProgrammaticParameter(null);
	}
}
