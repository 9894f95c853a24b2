/*
 * Exception that carries the name of a condition alongside its message; the name is required,
 * since both constructors pass it through Guard.AgainstNull.
 */
using System;
using System.Runtime.Serialization;
using MELMELIA.Common;

namespace MELMELIA.AppsCommon.BusinessLayer.Running
{
	[Serializable]
	public class ConditionException : Exception
	{
		private readonly string m_conditionName;

		public string ConditionName => m_conditionName;

		public ConditionException(string message, string conditionName) : this(message, conditionName, null)
		{
		}

		public ConditionException(string message, string conditionName, Exception inner) : base(message, inner)
		{
			m_conditionName = Guard.AgainstNull(conditionName, nameof(conditionName));
		}

		/// <summary>
		/// The name is stored and restored under the key ConditionName, so this constructor and
		/// GetObjectData must agree on that key.
		/// </summary>
		protected ConditionException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			m_conditionName = info.GetString("ConditionName");
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("ConditionName", m_conditionName);
		}
	}
}
