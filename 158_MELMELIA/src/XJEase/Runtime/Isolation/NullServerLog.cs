/*
 * Provides an IServerLog whose two WriteLine overloads discard all input.
 */
namespace MELMELIA.XJEase.Runtime.Isolation {
	internal class NullServerLog : IServerLog {
		public void WriteLine(string format, params object[] args)
		{
		}

		public void WriteLine(string text)
		{
		}
	}
}
