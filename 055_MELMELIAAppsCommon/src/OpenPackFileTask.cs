using MELMELIA.IO;
using MELMELIA.XJEase.Preamble;

namespace MELMELIA.AppsCommon
{
	/// <summary>
	/// Opens the project of a pack (.xjp) file, optionally as one of its variants. After Run,
	/// ProjectState is the opened project, or null when it could not be opened; Errors tells why.
	/// </summary>
	public class OpenPackFileTask : ProjectTask
	{
		public delegate OpenPackFileTask Factory(string packFilePath, OpenVariantParameters variant);

		private readonly OpenVariantParameters m_variant;
		private readonly IProjectOpener m_opener;

		public OpenPackFileTask(string packFilePath, OpenVariantParameters variant, IProjectOpener opener) : base(packFilePath)
		{
			m_variant = variant;
			m_opener = opener;
		}

		public override string ErrorTitle => "Open Pack File";

		protected override void RunCore()
		{
			var context = new PackFileIoContext(ProjectFilename);
			var (state, errors) = m_opener.OpenProjectFromPackFile(context, null, m_variant);
			AddErrors(errors);
			ProjectState = state;
			// The opened project reads its files through the context; without one it has no owner.
			if (state == null)
			{
				context.Dispose();
			}
		}
	}
}
