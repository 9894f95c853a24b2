/*
 * Bridges the part catalog's callback interface to a Task: ForCompletion wraps a
 * TaskCompletionSource, and HandleCallback completes it with the result cast to the expected type
 * on success, or faults it with a PartCatalogException holding the error message.
 */
namespace Melnotro.BOM.Repository
{
	using System;
	using System.Threading.Tasks;
	using RT_Catalog2;

	internal sealed class PartCatalogAsyncCallback : IPartCatalog2AsyncCallback
	{
		private readonly Action<IPartCatalog2AsyncResult> callback;

		private PartCatalogAsyncCallback(Action<IPartCatalog2AsyncResult> callback)
		{
			this.callback = callback;
		}

		public static IPartCatalog2AsyncCallback ForCompletion<TAsyncResult>(TaskCompletionSource<TAsyncResult> completionSource)
			where TAsyncResult : IPartCatalog2AsyncResult
		{
			return new PartCatalogAsyncCallback(result =>
			{
				if (result.GetIsSuccess())
				{
					completionSource.TrySetResult((TAsyncResult)result);
				}
				else
				{
					completionSource.TrySetException(new PartCatalogException(result.GetErrorMessage()));
				}
			});
		}

		public void HandleCallback(IPartCatalog2AsyncResult argResult)
		{
			callback?.Invoke(argResult);
		}
	}
}
