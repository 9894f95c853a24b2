using System;
using System.Linq;
using MELMELIA.Hwif;
using MELMELIA.XJEase;
using MELMELIA.XJEase.Symbols;

namespace MELMELIA.AppsCommon
{
	/// <summary>
	/// TRST compiler used when no project is open: there is no XJEase code to run, so the hardware
	/// keeps its default sequence runner and no runtime is made.
	/// </summary>
	[Lifetime(Lifetime.Singleton)]
	public class NullTrstCompiler : ITrstCompiler
	{
		public event EventHandler<RuntimeCreatedEventArgs> RuntimeCreated
		{
			add { }
			remove { }
		}

		public XJERuntime CurrentRuntime => null;

		public XJEaseUserInteraction CurrentUserInteraction => null;

		public IDisposable AssignSequenceRunner(HardwareHandle hwif, PersistedGlobalVariables globals = null)
		{
			if (hwif == null)
				throw new ArgumentNullException(nameof(hwif));

			hwif.TrstRunner = hwif.GetDefaultSequenceRunner();
			return ActionDisposable.CreateNull();
		}

		public IDisposable BeginOperation() => ActionDisposable.CreateNull();

		public PersistedGlobalVariables GetGlobalVariables() => new PersistedGlobalVariables(Enumerable.Empty<VariableSymbol>());
	}
}
