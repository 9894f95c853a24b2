/*
 * Lists the debugger's execution states; Running is set to zero, so it is the enum's default
 * value.
 */
using JetBrains.Annotations;
using Microsoft.Samples.Debugging.CorApi.NativeApi;

using MELMELIA.XJEase.Symbols;

namespace MELMELIA.XJEase.Debugger
{
	internal enum ExecutionState
	{
		Running = 0,
		Paused,
		Evaluating,
		Stopped,
		RunningBackground
	}
}
