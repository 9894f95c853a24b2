/*
 * Loads the validation assembly from the directory of the assembly that contains ProjectValidator
 * and creates its checker type by reflection. It returns null when the type is missing or does not
 * implement ICheckEngine. Any exception while loading is logged as fatal and rethrown.
 */
using Melnotro.Sch.Base;

using NLog;
using System;
using System.IO;
using System.Reflection;

using IoCProvider = Melnotro.Sch.Base.Utils.IoCProvider;

namespace Melnotro.Sch.Core.Verification
{
	/// <inheritdoc />
	public class ProjectValidatorProvider : IProjectValidatorProvider
	{
		private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

		public static string CheckEnginePath => Path.Combine(Path.GetDirectoryName(typeof(ProjectValidator).Assembly.Location), "Melnotro.Sch.Validation.dll");

		/// <inheritdoc />
		public ICheckEngine GetCheckEngine()
		{
			try
			{
				Assembly assembly = Assembly.LoadFrom(CheckEnginePath);
				var type = assembly.GetType("Melnotro.Sch.Validation.CheckEngine.Checker");
				if (type != null)
				{
					// The as cast yields null when the created type is not an ICheckEngine.
					return Activator.CreateInstance(type) as ICheckEngine;
				}
			}
			catch (Exception e)
			{
				Logger.Fatal(e);
				throw;
			}

			return null;
		}
	}
}
