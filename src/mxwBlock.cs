/*
 * Models one block of an mxwTask, which sets its identifying fields. Each block keeps its own
 * Guid-keyed maps of output data and of mxwProgrammaticParameter objects, handed out by
 * get-or-create methods. A repeated call with the same ID refreshes the entry's fields rather than
 * adding a duplicate. Task must be assigned before GetData runs, because new data objects come
 * from Task.CreateData.
 */
using System;
using System.Collections.Generic;

namespace NationalInstruments.SignalExpress.Shared
{
	public class mxwBlock
	{
		private long m_Unknown;

		public Guid Type
		{
			get { return m_Type; }
			internal set { m_Type = value; }
		}

		public long Unknown
		{
			get { return m_Unknown; }
			internal set { m_Unknown = value; }
		}
		string m_Name;

		public string Name
		{
			get { return m_Name; }
			internal set { m_Name = value; }
		}

		List<mxwData> m_Outputs = new List<mxwData>();

		public List<mxwData> Outputs
		{
			get { return m_Outputs; }
		}
		
		private Guid m_Type;
		public enum mxwBlockKind
		{
			mxwUnknownBlockKind = 0,
			mxwHWGenerationBlockKind = 1,
			mxwHWAcquisitionBlockKind = 2,
			mxwSWGenerationBlockKind = 4,
			mxwUserDefinedBlockKind = 8,
			mxwSWProcessingBlockKind = 16,
			mxwStructureBlockKind = 32,
			mxwFileIOBlockKind = 64
		}
        private mxwBlock m_LoopController;

        public mxwBlock LoopController
        {
            get { return m_LoopController; }
            set { m_LoopController = value; }
        }
        /// <summary>
        /// Keyed by data ID. Only GetData fills this map; GetDataFromID reads it, and
        /// mxwTask.GetDataFromID searches it block by block.
        /// </summary>
        Dictionary<Guid, mxwData> m_DataMap = new Dictionary<Guid, mxwData>();
        Dictionary<Guid, mxwProgrammaticParameter> m_PPMap = new Dictionary<Guid, mxwProgrammaticParameter>();
        mxwPPCollection m_Parameters = new mxwPPCollection();

		public mxwPPCollection Parameters
		{
			get { return m_Parameters; }
		}
		private mxwBlockKind m_BlockKind;

		public mxwBlockKind BlockKind
		{
			get { return m_BlockKind; }
			set { m_BlockKind = value; }
		}
		private int m_ImageIndex;

		public int ImageIndex
		{
			get { return m_ImageIndex; }
            internal set { m_ImageIndex = value; }
        }
        private Guid m_ID;

        public Guid ID
        {
            get { return m_ID; }
            internal set { m_ID = value; }
        }
        private mxwTask m_Task;
        public mxwTask Task
        {
            get { return m_Task; }
            internal set { m_Task = value; }
        }
        internal mxwBlock()
        {

        }
        public mxwData GetData( long unkn, string name, Guid type, Guid id, int imageIndex)
        {
            mxwData outputData;
            if (!m_DataMap.TryGetValue(id, out outputData))
            {
                // On a later call with the same id, the first object is kept even if type differs,
                // so its class stays as first chosen and only its Type field is updated.
                outputData = Task.CreateData(type);
                m_DataMap.Add(id, outputData);
            }
            outputData.Name = name;
            outputData.Unknown = unkn;
            outputData.Type = type;
            outputData.Owner = this;
            outputData.ImageIndex = imageIndex;
            outputData.ID = id;
            return outputData;
        }
        public bool TryGetPP(Guid id, out mxwProgrammaticParameter param)
        {
            return m_PPMap.TryGetValue( id, out param);
        }
        public bool TryCreatePP(long unknown, string name, string idStr, mxwData boundData, Guid type, Guid id, int imageIndex, out mxwProgrammaticParameter ret)
        {
            bool result = false;
            // Returns true only when a new parameter was created. For an existing id the object is
            // reused and keeps its original Type and Owner, while the fields below are
            // overwritten.
            if (!m_PPMap.TryGetValue(id, out ret))
            {
                ret = new mxwProgrammaticParameter(m_Task);
                ret.Type = type;
                ret.Owner = this;
                m_PPMap.Add(id, ret);
                result = true;
            }
            ret.Unknown = unknown;
            ret.Name = name;
            ret.IDStr = idStr;
            ret.ID = id;
            // ID is assigned first because the BoundDataID setter copies m_ID into the bound
            // data's BoundParameterID. A null boundData leaves any earlier BoundDataID in place.
            if (boundData != null)
            {
                ret.BoundDataID = boundData.ID;
            }
            ret.ImageIndex = imageIndex;
            return result;
        }
        public mxwData GetDataFromID(Guid id)
        {
            mxwData ret;
            // ret is left null when the id is unknown, so callers get null rather than an
            // exception.
            m_DataMap.TryGetValue(id, out ret);
            return ret;
        }
    }
}
