/*
 * Base for work that takes items from an open variant scope: subclasses register targets in
 * m_collection and build the final result in PostResolveSetupAsync.
 */
using System.Threading.Tasks;
using MELMELIA.Common;
using MELMELIA.DI;

namespace MELMELIA.AppsCommon.BusinessLayer.Variants
{
	public abstract class ResolveFromVariantTask<T>
	{
		protected readonly ScopeCollection m_collection = new ScopeCollection();
		public string VariantName { get; }

		protected ResolveFromVariantTask(string variantName)
		{
			VariantName = variantName;
		}

		public Task<Result<T>> ResolveAsync(VariantProjectScopeManager manager)
		{
			// Fills m_collection first; this throws InvalidOperationException if the scope is
			// closed.
			manager.ResolveCollection(m_collection);
			return PostResolveSetupAsync();
		}

		protected abstract Task<Result<T>> PostResolveSetupAsync();
	}
}
