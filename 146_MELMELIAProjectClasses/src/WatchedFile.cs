/*
 * Pairs adding a file to a project's file collection with removing it again, and hands both
 * actions to ActionDisposable.
 */
using MELMELIA.Common;
using MELMELIA.IO;

namespace MELMELIA.ProjectClasses {
	internal class WatchedFile : ActionDisposable {
		public WatchedFile(MelmeliaFile file, ProjectFileCollection projectFiles) : base(
			() => projectFiles.Add(file),
			()=>projectFiles.Remove(file)
			) {
		}
	}
}
