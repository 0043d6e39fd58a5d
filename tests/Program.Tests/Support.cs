/*
 * Tests share static state, so they run one at a time. Start empties the message queue before
 * starting the application on the controller file beside the tests.
 */
using System;
using System.IO;
using Xunit;
using static Module1;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

internal static unsafe class Support
{
	internal static readonly string ControllerFile = Path.Combine(AppContext.BaseDirectory, "stubs", "controller.txt");

	internal static CWinRaidApp* Start()
	{
		messageQueue.Clear();
		return StartRaidApplication(ControllerFile);
	}

	internal static Window WindowAt(int handle)
	{
		return HandleObject<Window>(handle);
	}
}
