/*
 * Controller for editing initialisation functions that supports none of it: each edit method
 * throws NotSupportedException, and BoardInitTestChanged ignores subscriptions, so its handlers
 * are never called. The members are virtual and can be overridden.
 */
using System;
using System.Collections.Generic;
using Autofac;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.BusinessLayer.Running
{
	[Lifetime(Lifetime.Scope, LifetimeScope.Project)]
	public class FunctionsControlController : IFunctionsControlController
	{
		public virtual void EditInitialisationFunctions()
		{
			throw new NotSupportedException();
		}

		public virtual void ChangeBoardInitTest(RunnerTestGroup newFunction)
		{
			throw new NotSupportedException();
		}

		public virtual void RemoveFunctions(List<RunnerTestFunction> functions)
		{
			throw new NotSupportedException();
		}

		public virtual event EventHandler<BoardInitEventArgs> BoardInitTestChanged
		{
			add
			{
			}
			remove
			{
			}
		}
	}
}
