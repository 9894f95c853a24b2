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

		/// <inheritdoc />
		public ICheckEngine GetCheckEngine()
		{
			// The validation library is expected in the same folder as the assembly holding
			// ProjectValidator.
			var schematicCoreFolderPath = Path.GetDirectoryName(typeof(ProjectValidator).Assembly.Location);
			var projectValidationFilePath = Path.Combine(schematicCoreFolderPath, "Melnotro.Sch.Validation.dll");

			try
			{
				Assembly assembly = Assembly.LoadFrom(projectValidationFilePath);
				var type = assembly.GetType("Melnotro.Sch.Validation.CheckEngine.Checker");
				if (type != null)
				{
					return Activator.CreateInstance(type) as ICheckEngine;
				}
			}
			catch (Exception e)
			{
				// Load failures are logged and rethrown; a missing type gives null instead.
				Logger.Fatal(e);
				throw;
			}

			return null;
		}
	}
}
