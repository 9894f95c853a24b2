/*
 * Holds one integer code fixed at construction and hands it back unchanged from GetState_Code.
 */
using SCHInterfaces;

namespace Melnotro.Sch.Core.Interactive
{
	public class AssistantNotification : IAssistantNotification
	{
		private readonly int code;

		public AssistantNotification(int code)
		{
			this.code = code;
		}

		public int GetState_Code()
		{
			return this.code;
		}
	}
}
