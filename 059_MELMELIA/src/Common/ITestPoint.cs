namespace MELMELIA.Common
{
	/// <summary>
	/// PCB layout testpoint.
	/// </summary>
	public interface ITestPoint
	{
		/// <summary>
		/// X-coord.
		/// </summary>
		float xPos { get; }

		/// <summary>
		/// Y-coord.
		/// </summary>
		float yPos { get; }
	}
}
