/*
 * Holds the blocks and bound data of one task and answers Guid lookups across them. GetBlock gets
 * or creates blocks by Guid and points them back at this task. Data owned by a block lives in that
 * block, while bound data lives in a task-level map filled by GetBoundData. The constructor
 * registers the observer and the task itself in ServiceContainer so they can be resolved by type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;

namespace NationalInstruments.SignalExpress.Shared
{
	public class mxwTask
	{
		ServiceContainer m_ServiceContainer = new ServiceContainer();
		public ServiceContainer ServiceContainer
		{
			get { return m_ServiceContainer; }
		}
		Dictionary<Guid, mxwData> m_BoundData = new Dictionary<Guid, mxwData>();

        public Dictionary<Guid, mxwData> BoundData
        {
            get { return m_BoundData; }
        }
        DotNetObserver m_Observer;

		public DotNetObserver Observer
		{
			get { return m_Observer; }
		}

		private Dictionary<Guid, object> m_Hashtable = new Dictionary<Guid, object>();
		List<mxwBlock> m_BlockList = new List<mxwBlock>();
		Dictionary<Guid, mxwBlock> m_BlockMap = new Dictionary<Guid, mxwBlock>();
		
		private long m_Unknown;

        public Dictionary<Guid, object> Hashtable
		{
			get { return m_Hashtable; }
		}

		public long Unknown
		{
			get { return m_Unknown; }
		}

		public List<mxwBlock> Blocks
		{
			get { return m_BlockList; }
		}

		internal mxwTask( long unknown)
		{
			m_Unknown = unknown;
			m_Observer = new DotNetObserver();
			ServiceContainer.AddService( typeof(DotNetObserver), m_Observer);
			ServiceContainer.AddService( typeof(mxwTask), this);
		}
		public mxwData GetDataFromID( Guid id)
		{
			mxwData temp = null;
			// Searches each block's own data map in list order, so a Guid present in two blocks
			// resolves to the earlier block.
			foreach( mxwBlock block in Blocks)
			{
				temp = block.GetDataFromID( id);
				if( temp != null)
				{
					return temp;
				}
			}
			return null;
		}
        public mxwProgrammaticParameter GetPPFromID(Guid boundDataID)
        {
            mxwData temp;
            if (m_BoundData.TryGetValue(boundDataID, out temp))
            {
                // Goes through the data's stored parameter ID, so the result is null when the data
                // exists but no block holds that parameter.
                return temp.BoundParameter;
            }
            return null;
        }

		public bool TryGetPP( Guid ppID, out mxwProgrammaticParameter param)
		{
			param = null;
			foreach( mxwBlock item in m_BlockList)
			{
				if( item.TryGetPP( ppID, out param))
				{
					return true;
				}
			}
			return false;
		}
		public mxwPPCollection GetAllPPs()
		{
			mxwPPCollection ret = new mxwPPCollection();
			foreach (mxwBlock item in m_BlockList)
			{
				// AddRange skips parameters already present by reference, so a parameter shared by
				// two blocks appears once.
				ret.AddRange(item.Parameters);
			}
			return ret;
		}
        public bool TryGetBoundData(Guid dataID, out mxwData data)
        {
            return m_BoundData.TryGetValue(dataID, out data);
        }
		public mxwBlock GetBlock( long unkn, string name, Guid type, Guid id, int imageIndex)
		{
			mxwBlock block;
			// Get-or-create by id: the same Guid yields the same block object, and every call
			// overwrites its descriptive fields and its Task.
			if (!m_BlockMap.TryGetValue(id, out block))
			{
				block = new mxwBlock();
				m_BlockMap.Add(id, block);
			}
			block.Name = name;
			block.Unknown = unkn;
			block.Type = type;
			block.ImageIndex = imageIndex;
			block.ID = id;
            block.Task = this;
			return block;
		}
		public mxwData GetBoundData( long unkn, string name, Guid type, Guid id, int imageIndex)
		{
			mxwData data;
			if (!m_BoundData.TryGetValue(id, out data))
			{
				data = CreateData(type);
				m_BoundData.Add(id, data);
			}
			data.Name = name;
			data.Unknown = unkn;
			data.Type = type;
			data.ImageIndex = imageIndex;
			data.ID = id;
			return data;
		}
        public mxwData GetBoundData(long unkn, string name, Guid type, Guid id, int imageIndex, mxwProgrammaticParameter param)
        {
            mxwData data = GetBoundData(unkn, name, type, id, imageIndex);
            // Links both directions. The data receives the parameter's ID, then the parameter's
            // BoundDataID setter finds this data in the map and writes the same ID again.
            data.BoundParameterID = param.ID;
            param.BoundDataID = id;
            return data;
        }
        internal mxwData CreateData(Guid type)
        {
            // g_LVDoubleType and g_LVU32Type both produce mxwNumericData, g_LVEnumType produces
            // mxwStringData, and any other Guid falls through to plain mxwData.
            if (type == Helpers.g_LVDoubleType)
            {
                return new mxwNumericData(this);
            }
            else if (type == Helpers.g_LVEnumType)
            {
                return new mxwStringData(this);
            }
            else if (type == Helpers.g_LVU32Type)
            {
                return new mxwNumericData(this);
            }
            else if (type == Helpers.g_LVBooleanType)
            {
                return new mxwBooleanData(this);
            }
            return new mxwData(this);
        }
    }
}
