/*
 * File copy that also records the copy's destination against an IO root, so that root's IO context
 * can later be pointed at it.
 */
using MELMELIA.IO;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
	internal class IoRootCopy : FileCopy
	{
		private readonly IIoRoot m_ioRoot;

		public static void TryCopy(MelmeliaFile file, IIoRoot ioRoot, string copyPath, CopyResultsCompiler resultsCompiler, bool copyXjease)
		{
			new IoRootCopy(file, ioRoot, copyPath, resultsCompiler, copyXjease).TryCopy();
		}

		private IoRootCopy(MelmeliaFile file, IIoRoot ioRoot, string copyPath, CopyResultsCompiler resultsCompiler, bool copyXjease) : base(file, copyPath, resultsCompiler, copyXjease)
		{
			m_ioRoot = ioRoot;
		}

		/// <summary>
		/// The base records the file mapping and undo step first; then the same destination is
		/// stored for the root.
		/// </summary>
		protected override void ProcessResult(CopyFileResult result)
		{
			base.ProcessResult(result);
			m_resultsCompiler.Add(m_ioRoot, result);
		}
	}
}
