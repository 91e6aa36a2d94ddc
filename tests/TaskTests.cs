/*
 * Exercises the shared task model through its public calls: per-key tasks, blocks and data keyed
 * by ID, parameters and their links to data, value and bind events, image fallback and the
 * de-duplicating parameter collection. All tests read the one TaskManager.Manager, so each uses
 * keys no other test uses and releases them when done. NewBlock lists its block on the task, which
 * task-wide lookups require. NewPP creates a parameter without adding it to any Parameters list.
 */
using System;
using System.Collections;
using NationalInstruments.SignalExpress.Shared;
using Xunit;

namespace Shared.Tests
{
	/// <summary>
	/// One test a job; each test takes its own task key and releases it at the end.
	/// </summary>
	public class TaskTests
	{
		/// <summary>
		/// GetBlock alone leaves task.Blocks empty, so the block is added here to make the
		/// task-level searches reach it.
		/// </summary>
		static mxwBlock NewBlock(mxwTask task)
		{
			mxwBlock block = task.GetBlock(0, "block", Guid.NewGuid(), Guid.NewGuid(), 0);
			task.Blocks.Add(block);
			return block;
		}

		/// <summary>
		/// Each call passes a fresh ID, so TryCreatePP always makes a new parameter and its bool
		/// result can be ignored.
		/// </summary>
		static mxwProgrammaticParameter NewPP(mxwBlock block, Guid type, int imageIndex)
		{
			mxwProgrammaticParameter param;
			block.TryCreatePP(0, "param", "param", null, type, Guid.NewGuid(), imageIndex, out param);
			return param;
		}

		[Fact]
		public void TaskManagerKeepsOneTaskPerKeyUntilReleased()
		{
			TaskManager manager = TaskManager.Manager;
			mxwTask task = manager.GetTask(101);
			mxwTask other = manager.GetTask(102);
			Assert.Same(task, manager.GetTask(101));
			Assert.NotSame(task, other);
			manager.ReleaseTask(101);
			// After release the same key yields a new task, not the old one.
			Assert.NotSame(task, manager.GetTask(101));
			// Releasing a key that was never handed out raises nothing and leaves key 102's task
			// in place.
			manager.ReleaseTask(-101);
			Assert.Same(other, manager.GetTask(102));
			manager.ReleaseTask(101);
			manager.ReleaseTask(102);
		}

		[Fact]
		public void ServiceContainerResolvesObserverAndTask()
		{
			mxwTask task = TaskManager.Manager.GetTask(201);
			Assert.NotNull(task.Observer);
			Assert.Same(task.Observer, task.ServiceContainer.GetService(typeof(DotNetObserver)));
			Assert.Same(task, task.ServiceContainer.GetService(typeof(mxwTask)));
			TaskManager.Manager.ReleaseTask(201);
		}

		[Fact]
		public void GetBlockCreatesOncePerIdAndOverwrites()
		{
			mxwTask task = TaskManager.Manager.GetTask(301);
			Guid id = Guid.NewGuid();
			Guid type = Guid.NewGuid();
			mxwBlock block = task.GetBlock(0, "first", Guid.NewGuid(), id, 1);
			// A repeat ID returns the first block and overwrites its name, type and image index,
			// so "first" with index 1 becomes "second" with index 2.
			Assert.Same(block, task.GetBlock(0, "second", type, id, 2));
			Assert.Equal("second", block.Name);
			Assert.Equal(type, block.Type);
			Assert.Equal(2, block.ImageIndex);
			Assert.Same(task, block.Task);
			// A new ID makes a new block even with an old name; blocks are keyed by ID only.
			Assert.NotSame(block, task.GetBlock(0, "first", type, Guid.NewGuid(), 1));
			Assert.Empty(task.Blocks);
			TaskManager.Manager.ReleaseTask(301);
		}

		[Fact]
		public void DataIsTypedByTypeGuidAndReusedById()
		{
			mxwTask task = TaskManager.Manager.GetTask(401);
			mxwBlock block = NewBlock(task);
			// The type GUID picks the subclass for both block and bound data: double and U32 give
			// numeric data, enum gives string data, boolean gives boolean data, and any other GUID
			// gives the base mxwData.
			mxwNumericData number = Assert.IsType<mxwNumericData>(block.GetData(0, "d", Helpers.g_LVDoubleType, Guid.NewGuid(), 0));
			Assert.IsType<mxwNumericData>(task.GetBoundData(0, "u", Helpers.g_LVU32Type, Guid.NewGuid(), 0));
			mxwStringData text = Assert.IsType<mxwStringData>(task.GetBoundData(0, "e", Helpers.g_LVEnumType, Guid.NewGuid(), 0));
			mxwBooleanData flag = Assert.IsType<mxwBooleanData>(block.GetData(0, "b", Helpers.g_LVBooleanType, Guid.NewGuid(), 0));
			Assert.IsType<mxwData>(block.GetData(0, "o", Guid.NewGuid(), Guid.NewGuid(), 0));
			Assert.IsType<mxwData>(task.GetBoundData(0, "o", Guid.NewGuid(), Guid.NewGuid(), 0));

			Guid id = Guid.NewGuid();
			mxwData data = block.GetData(0, "d", Helpers.g_LVDoubleType, id, 0);
			// Reusing an ID with another type returns the same object and keeps its subclass but
			// overwrites Type, so numeric data can report the boolean GUID.
			Assert.Same(data, block.GetData(0, "d", Helpers.g_LVBooleanType, id, 0));
			Assert.IsType<mxwNumericData>(data);
			Assert.Equal(Helpers.g_LVBooleanType, data.Type);
			data = task.GetBoundData(0, "e", Helpers.g_LVEnumType, id, 0);
			Assert.Same(data, task.GetBoundData(0, "e", Helpers.g_LVDoubleType, id, 0));
			Assert.IsType<mxwStringData>(data);
			Assert.Equal(Helpers.g_LVDoubleType, data.Type);

			// Reading BooleanValue before any Value is assigned throws.
			Assert.Throws<NullReferenceException>(delegate { bool unset = flag.BooleanValue; });
			number.Value = 2.5;
			text.Value = "on";
			flag.Value = true;
			Assert.Equal(2.5, number.NumericValue);
			Assert.Equal("on", text.StringValue);
			Assert.True(flag.BooleanValue);
			TaskManager.Manager.ReleaseTask(401);
		}

		[Fact]
		public void DataIsFoundByIdWhereItIsRegistered()
		{
			mxwTask task = TaskManager.Manager.GetTask(501);
			mxwBlock block = NewBlock(task);
			mxwBlock loose = task.GetBlock(0, "loose", Guid.NewGuid(), Guid.NewGuid(), 0);
			Guid outputId = Guid.NewGuid();
			Guid looseId = Guid.NewGuid();
			Guid boundId = Guid.NewGuid();
			mxwData output = block.GetData(0, "out", Helpers.g_LVDoubleType, outputId, 0);
			loose.GetData(0, "loose", Helpers.g_LVDoubleType, looseId, 0);
			mxwData bound = task.GetBoundData(0, "bound", Helpers.g_LVDoubleType, boundId, 0);

			Assert.Same(output, block.GetDataFromID(outputId));
			// The listed block does not find the loose block's data, and the task misses it too
			// because loose is not in Blocks.
			Assert.Null(block.GetDataFromID(looseId));
			Assert.Same(output, task.GetDataFromID(outputId));
			Assert.Null(task.GetDataFromID(looseId));
			// Bound data is kept apart from block data: GetDataFromID misses it and only
			// TryGetBoundData finds it. For other IDs TryGetBoundData returns false and sets found
			// to null.
			Assert.Null(task.GetDataFromID(boundId));

			mxwData found;
			Assert.True(task.TryGetBoundData(boundId, out found));
			Assert.Same(bound, found);
			Assert.False(task.TryGetBoundData(outputId, out found));
			Assert.Null(found);
			TaskManager.Manager.ReleaseTask(501);
		}

		[Fact]
		public void ParametersAreCreatedOnceAndFoundThroughBlocks()
		{
			mxwTask task = TaskManager.Manager.GetTask(601);
			mxwBlock block = NewBlock(task);
			Guid id = Guid.NewGuid();
			mxwProgrammaticParameter param;
			mxwProgrammaticParameter again;
			Assert.True(block.TryCreatePP(0, "first", "p", null, Helpers.g_LVDoubleType, id, 0, out param));
			// A repeat ID returns false with the existing parameter; Name is overwritten but Type
			// keeps its first value, unlike GetBlock and GetData.
			Assert.False(block.TryCreatePP(0, "second", "p", null, Helpers.g_LVEnumType, id, 0, out again));
			Assert.Same(param, again);
			Assert.Equal("second", param.Name);
			Assert.Equal(Helpers.g_LVDoubleType, param.Type);

			mxwProgrammaticParameter found;
			Assert.True(block.TryGetPP(id, out found));
			Assert.Same(param, found);
			// The task finds param through its listed block even though param is not yet in any
			// Parameters list.
			Assert.True(task.TryGetPP(id, out found));
			Assert.Same(param, found);
			// A parameter created on an unlisted block is not found through the task.
			mxwProgrammaticParameter unlisted = NewPP(task.GetBlock(0, "loose", Guid.NewGuid(), Guid.NewGuid(), 0), Helpers.g_LVDoubleType, 0);
			Assert.False(task.TryGetPP(unlisted.ID, out found));
			Assert.Null(found);

			mxwBlock other = NewBlock(task);
			mxwProgrammaticParameter second = NewPP(other, Helpers.g_LVDoubleType, 0);
			block.Parameters.Add(param);
			other.Parameters.Add(param);
			other.Parameters.Add(second);
			// GetAllPPs walks the Parameters lists of the listed blocks in order and keeps each
			// parameter once, so param, listed twice, appears once before second.
			Assert.Equal(new mxwProgrammaticParameter[] { param, second }, task.GetAllPPs());
			TaskManager.Manager.ReleaseTask(601);
		}

		[Fact]
		public void DataAndParameterLinkBothWays()
		{
			mxwTask task = TaskManager.Manager.GetTask(701);
			mxwBlock block = NewBlock(task);
			mxwProgrammaticParameter param = NewPP(block, Helpers.g_LVDoubleType, 0);
			Guid dataId = Guid.NewGuid();
			// Passing the parameter links both sides, and GetPPFromID then maps the data ID to the
			// parameter.
			mxwData data = task.GetBoundData(0, "d", Helpers.g_LVDoubleType, dataId, 0, param);
			Assert.Same(data, param.BoundData);
			Assert.Same(param, data.BoundParameter);
			Assert.Same(param, task.GetPPFromID(dataId));
			Assert.Null(task.GetPPFromID(Guid.NewGuid()));

			mxwData other = task.GetBoundData(0, "o", Helpers.g_LVDoubleType, Guid.NewGuid(), 0);
			Guid linkedId = Guid.NewGuid();
			mxwProgrammaticParameter linked;
			// Passing data when creating the parameter links it the other way round.
			block.TryCreatePP(0, "l", "l", other, Helpers.g_LVDoubleType, linkedId, 0, out linked);
			Assert.Same(other, linked.BoundData);
			Assert.Same(linked, other.BoundParameter);
			// A repeat create with null data keeps the earlier link.
			block.TryCreatePP(0, "l", "l", null, Helpers.g_LVDoubleType, linkedId, 0, out linked);
			Assert.Same(other, linked.BoundData);
			TaskManager.Manager.ReleaseTask(701);
		}

		[Fact]
		public void ValueChangeRaisesItsEvents()
		{
			mxwTask task = TaskManager.Manager.GetTask(801);
			mxwProgrammaticParameter param = NewPP(NewBlock(task), Helpers.g_LVDoubleType, 0);
			int changes = 0;
			int begins = 0;
			int ends = 0;
			param.ValueChanged += delegate(object sender, EventArgs e) { Assert.Same(param, sender); changes++; };
			param.BeginValueChange += delegate(object sender, EventArgs e) { begins++; };
			param.EndValueChange += delegate(object sender, EventArgs e) { ends++; };
			param.Value = 1.5;
			// Assigning an equal value raises no event, so two assignments of 1.5 count one
			// change.
			param.Value = 1.5;
			Assert.Equal(1.5, param.Value);
			Assert.Equal(1, changes);
			// Setting Value raised neither begin nor end; only these explicit calls do, once each.
			param.DoBeginValueChange();
			param.DoEndValueChange();
			Assert.Equal(1, begins);
			Assert.Equal(1, ends);
			TaskManager.Manager.ReleaseTask(801);
		}

		[Fact]
		public void BindToDataBindsAndStoresTheOwner()
		{
			mxwTask task = TaskManager.Manager.GetTask(901);
			mxwProgrammaticParameter param = NewPP(NewBlock(task), Helpers.g_LVDoubleType, 0);
			// Binding works with a null owner; Unbind resets the state before the counted part.
			param.BindToData(null, true, false);
			Assert.True(param.IsBound);
			param.Unbind();

			int binds = 0;
			param.Bind += delegate(object sender, EventArgs e) { Assert.Same(param, sender); binds++; };
			param.BindToData("first", true, true);
			Assert.Equal(1, binds);
			Assert.True(param.IsBound);
			Assert.Equal("first", param.OIOwner);
			// Binding again while bound, here with the second argument false, leaves the count at
			// 1 yet replaces the owner.
			param.BindToData("second", false, true);
			Assert.Equal(1, binds);
			Assert.Equal("second", param.OIOwner);
			param.Unbind();
			Assert.False(param.IsBound);
			Assert.Null(param.OIOwner);
			TaskManager.Manager.ReleaseTask(901);
		}

		[Fact]
		public void ImageIndexFallsBackToTheType()
		{
			mxwTask task = TaskManager.Manager.GetTask(1001);
			mxwBlock block = NewBlock(task);
			// An explicit image index wins over the type's image.
			Assert.Equal(7, NewPP(block, Helpers.g_LVDoubleType, 7).ImageIndex);
			Guid[] types = new Guid[] { Helpers.g_LVDoubleType, Helpers.g_LVEnumType, Helpers.g_LVU32Type, Helpers.g_LVBooleanType };
			for (int i = 0; i < types.Length; i++)
			{
				// With -1 the index comes from SharedImageList: 0 to 3 in the order double, enum,
				// U32, boolean.
				Assert.Equal(i, NewPP(block, types[i], -1).ImageIndex);
			}
			// An unknown type has no image, so -1 stays.
			Assert.Equal(-1, NewPP(block, Guid.NewGuid(), -1).ImageIndex);
			TaskManager.Manager.ReleaseTask(1001);
		}

		[Fact]
		public void CollectionKeepsEachParameterOnce()
		{
			mxwTask task = TaskManager.Manager.GetTask(1101);
			mxwBlock block = NewBlock(task);
			mxwProgrammaticParameter a = NewPP(block, Helpers.g_LVDoubleType, 0);
			mxwProgrammaticParameter b = NewPP(block, Helpers.g_LVDoubleType, 0);
			// The constructor drops the duplicate a.
			mxwPPCollection list = new mxwPPCollection(new mxwProgrammaticParameter[] { a, a });
			list.Add(a);
			list.Insert(0, a);
			list.Insert(0, b);
			IList ilist = list;
			ilist.Add(b);
			mxwPPCollection copy = new mxwPPCollection(list);
			copy.AddRange(list);
			// Add, Insert, IList.Add, the copying constructor and AddRange all skip parameters
			// already present. Insert(0, b) still puts b first, giving b, a.
			Assert.Equal(new mxwProgrammaticParameter[] { b, a }, list);
			Assert.Equal(new mxwProgrammaticParameter[] { b, a }, copy);
			// A null array gives an empty collection rather than a failure.
			Assert.Empty(new mxwPPCollection((mxwProgrammaticParameter[])null));

			ilist.Remove(b);
			Assert.Equal(new mxwProgrammaticParameter[] { a }, list);
			// Setting by index and CopyTo through IList both throw a plain Exception.
			Assert.Throws<Exception>(delegate { ilist[0] = b; });
			Assert.Throws<Exception>(delegate { ilist.CopyTo(new object[1], 0); });
			TaskManager.Manager.ReleaseTask(1101);
		}
	}
}
