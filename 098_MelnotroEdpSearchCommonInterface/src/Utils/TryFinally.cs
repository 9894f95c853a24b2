/*
 * Runs runBefore at construction and runAfter on Dispose, for a using block; Nothing() and default
 * instances do nothing.
 */
using System;

namespace Melnotro.Edp.Search.Common.Interfaces.Utils
{
	public struct TryFinally : IDisposable
	{
		private readonly Action runAfter;

		public static IDisposable Nothing()
		{
			return new TryFinally();
		}

		public TryFinally(Action runBefore, Action runAfter)
		{
			if (runBefore != null)
			{
				runBefore();
			}

			this.runAfter = runAfter;
		}

		void IDisposable.Dispose()
		{
			if (runAfter != null)
			{
				runAfter();
			}
		}
	}
}
