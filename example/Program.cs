/*
 * Fetches the task for key 1 from the shared manager and checks that its service container returns
 * its observer and the task itself. It then builds one listed block holding numeric and boolean
 * data, and an enum parameter linked both ways to bound data. The handlers are attached before the
 * value change and the bind, so both events print. The task is released under the same key it was
 * fetched with.
 */
using System;
using NationalInstruments.SignalExpress.Shared;

namespace Example
{
	/// <summary>
	/// Walks through the library's public calls once and prints each result on its own line.
	/// </summary>
	class Program
	{
		static void Main()
		{
			mxwTask task = TaskManager.Manager.GetTask(1);
			Console.WriteLine("observer resolved: " + (task.ServiceContainer.GetService(typeof(DotNetObserver)) == task.Observer));
			Console.WriteLine("task resolved: " + (task.ServiceContainer.GetService(typeof(mxwTask)) == task));

			mxwBlock block = task.GetBlock(0, "Acquire", Guid.NewGuid(), Guid.NewGuid(), 0);
			// GetBlock alone leaves task.Blocks empty, and the task-wide lookups such as GetAllPPs
			// only search listed blocks.
			task.Blocks.Add(block);
			Console.WriteLine("block: " + block.Name);

			// The double type GUID makes GetData return mxwNumericData, so the cast holds; the
			// boolean GUID below gives mxwBooleanData the same way.
			mxwNumericData voltage = (mxwNumericData)block.GetData(0, "Voltage", Helpers.g_LVDoubleType, Guid.NewGuid(), 0);
			voltage.Value = 4.5;
			Console.WriteLine("NumericValue: " + voltage.NumericValue);
			mxwBooleanData overload = (mxwBooleanData)block.GetData(0, "Overload", Helpers.g_LVBooleanType, Guid.NewGuid(), 0);
			overload.Value = true;
			Console.WriteLine("BooleanValue: " + overload.BooleanValue);

			mxwProgrammaticParameter mode;
			// An image index of -1 falls back to the type's image, so the enum type prints
			// ImageIndex 1 below.
			block.TryCreatePP(0, "Mode", "mode", null, Helpers.g_LVEnumType, Guid.NewGuid(), -1, out mode);
			// Listing the parameter here is what lets GetAllPPs count it, giving 1.
			block.Parameters.Add(mode);
			// Passing mode links both ways: mode.BoundData and modeData.BoundParameter name each
			// other.
			mxwData modeData = task.GetBoundData(0, "Mode data", Helpers.g_LVEnumType, Guid.NewGuid(), 0, mode);
			Console.WriteLine("BoundData: " + mode.BoundData);
			Console.WriteLine("BoundParameter: " + modeData.BoundParameter);

			mode.ValueChanged += delegate(object sender, EventArgs e) { Console.WriteLine("ValueChanged: " + mode.Value); };
			mode.Bind += delegate(object sender, EventArgs e) { Console.WriteLine("Bind raised by: " + sender); };
			// The value differs from the previous one, so ValueChanged fires once.
			mode.Value = "Continuous";
			mode.BindToData("panel", true, true);
			Console.WriteLine("IsBound: " + mode.IsBound + ", OIOwner: " + mode.OIOwner);
			Console.WriteLine("ImageIndex: " + mode.ImageIndex);
			Console.WriteLine("GetAllPPs().Count: " + task.GetAllPPs().Count);

			TaskManager.Manager.ReleaseTask(1);
			Console.WriteLine("task released");
		}
	}
}
