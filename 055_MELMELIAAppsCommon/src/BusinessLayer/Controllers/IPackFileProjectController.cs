using System;
using System.Threading.Tasks;

namespace MELMELIA.AppsCommon.BusinessLayer.Controllers
{
	/// <summary>
	/// This interface handles opening an XJPACK format file, which requires quite a substantial amount of
	/// work in order to achieve.
	/// </summary>
	public interface IPackFileProjectController
	{
		/// <summary>
		/// Project members are only meaningful while ProjectOpen is true.
		/// </summary>
		IProjectState ProjectState { get; }
		IPackFileData PackFileData { get; }
		bool ProjectOpen { get; }
		string ProjectPath { get; }

		event EventHandler ProjectOpened;
		event EventHandler ProjectClosed;
		/// <summary>
		/// Open failures are reported through this event, not only through the returned task.
		/// </summary>
		event EventHandler<ErrorMessageEventArgs> Error;


		Task OpenProjectAsync(string filename);
	}
}
