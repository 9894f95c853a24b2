/*
 * Autofac module that registers this assembly's components through RegisterAssembly.
 */
using Autofac;
using MELMELIA.DI;

namespace MELMELIA.BsdlLibrary
{
	public class BsdlLibraryModule : Module
	{
		protected override void Load(ContainerBuilder builder)
		{
			base.Load(builder);

			builder.RegisterAssembly(this);
		}
	}
}
