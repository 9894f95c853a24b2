namespace MELMELIA.NetList
{
	internal static class FileLocationExtensions
	{
		/// <summary>
		/// The same file with no line.
		/// </summary>
		public static FileLocation WithoutLineNumber(this FileLocation location) => new FileLocation(location.FileName);
	}
}
