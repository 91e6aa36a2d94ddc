/*
 * Keeps one process-wide TaskManager, created on first access to Manager, that maps each long key
 * to a single mxwTask, creating it on the first GetTask and forgetting it on ReleaseTask.
 */
using System.Collections.Generic;

namespace NationalInstruments.SignalExpress.Shared
{
	public class TaskManager
	{
		static TaskManager s_Mgr;
		public static TaskManager Manager
		{
			get
			{
				if (s_Mgr == null)
				{
					s_Mgr = new TaskManager();
				}
				return s_Mgr;
			}
		}
		Dictionary<long, mxwTask> m_Tasks = new Dictionary<long, mxwTask>();
        internal TaskManager()
        {

        }
		public mxwTask GetTask( long taskUnknown)
		{
			mxwTask ret;
			if( !m_Tasks.TryGetValue(taskUnknown, out ret))
			{
				ret = new mxwTask(taskUnknown);
				m_Tasks.Add(taskUnknown, ret);
			}
			return ret;
		}
		public void ReleaseTask( long taskUnknown)
		{
			m_Tasks.Remove(taskUnknown);
		}
	}
}
