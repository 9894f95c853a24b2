/*
 * Wraps an MEF CompositionContainer, received through an Import field, behind
 * IComponentCompositionService. Callers can resolve exports, take disposable scoped exports,
 * register instances or types, and satisfy imports on objects they already hold. Registration and
 * ComposeParts lock on the container object itself, while lookups and SatisfyImportsOnce run
 * without that lock. ComposeCustomParts resolves every ICustomCompositionPart export and lets each
 * one add its own parts through this service.
 */
using Melnotro.Designer.MultiBoardAssembly.Contracts;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Diagnostics;

namespace Melnotro.Designer.MultiBoardAssembly.Server
{
	[Export(typeof(IComponentCompositionService))]
	public sealed class ComponentCompositionService : IComponentCompositionService
	{
		/// <summary>
		/// Set by MEF when this part is composed. Every member dereferences it, so a call made
		/// before composition throws NullReferenceException.
		/// </summary>
		[Import]
		private CompositionContainer compositionContainer;

		[DebuggerNonUserCode]
		public T Resolve<T>()
		{
			return this.compositionContainer.GetExportedValue<T>();
		}

		[DebuggerNonUserCode]
		public T Resolve<T>(string contractName)
		{
			return this.compositionContainer.GetExportedValue<T>(contractName);
		}

		/// <summary>
		/// When no export matches, this returns default(T) instead of throwing. MEF still throws
		/// when more than one export matches.
		/// </summary>
		public T TryResolve<T>()
		{
			return this.compositionContainer.GetExportedValueOrDefault<T>();
		}

		public T TryResolve<T>(string contractName)
		{
			return this.compositionContainer.GetExportedValueOrDefault<T>(contractName);
		}

		/// <summary>
		/// The export stays a Lazy and is not created until the scope's Value is read. Disposing
		/// the scope hands the export back to this container.
		/// </summary>
		public IComponentScope<T> Create<T>() where T : class
		{
			return new ComponentScope<T>(this.compositionContainer.GetExport<T>(), this.compositionContainer);
		}

		public void ComposeParts(object component)
		{
			lock (this.compositionContainer)
			{
				AttributedModelServices.ComposeParts(this.compositionContainer, new[] { component });
			}
		}

		public void SatisfyImportsOnce(object component)
		{
			AttributedModelServices.SatisfyImportsOnce(this.compositionContainer, component);
		}

		public T[] ResolveAll<T>()
		{
			return System.Linq.Enumerable.ToArray(this.compositionContainer.GetExportedValues<T>());
		}

		[DebuggerNonUserCode]
		public void RegisterComponent<T>(T instance)
		{
			lock (this.compositionContainer)
			{
				AttributedModelServices.ComposeExportedValue<T>(this.compositionContainer, instance);
			}
		}

		private void RegisterComponent(System.Type type)
		{
			var batch = new CompositionBatch();
			batch.AddPart(AttributedModelServices.CreatePartDefinition(type, (ICompositionElement)null, false).CreatePart());
			lock (this.compositionContainer)
			{
				this.compositionContainer.Compose(batch);
			}
		}

		public void RegisterComponent<T>()
		{
			this.RegisterComponent(typeof(T));
		}

		/// <summary>
		/// Each part receives this service and can register or compose further components through
		/// it.
		/// </summary>
		public void ComposeCustomParts()
		{
			foreach (var part in this.ResolveAll<ICustomCompositionPart>())
			{
				part.ComposeInto(this);
			}
		}
	}
}
