/*
 * Exposes the builtin runtime variables by reading and writing named globals on a RuntimeServer,
 * one global per property, keyed by the property's own name. Reads wrap AppDomain-unloaded and
 * remoting failures in an XJEaseException naming the variable. Writes drop those same failures
 * silently, so a setter never reports that the server is gone. Holds no values itself, so every
 * get makes a fresh server call.
 */
using System;
using System.Runtime.Remoting;
using MELMELIA.Common.XJInteger;

namespace MELMELIA.XJEase.Runtime.Isolation {
	internal class IsolatedBuiltinVariables : IBuiltinVariables {
		private readonly RuntimeServer m_server;

		public IsolatedBuiltinVariables(RuntimeServer server)
		{
			this.m_server = server;
		}

		/// <summary>
		/// Any exception other than the two caught here reaches the caller unchanged.
		/// </summary>
		private IntValue ReadIntValue(string name)
		{
			try {
				return this.m_server.ReadIntGlobal(new GlobalFieldKey(name));
			}
			catch (AppDomainUnloadedException ex) { throw new XJEaseException(string.Format("Failed to read value '{0}'", name), ex); }
			catch (RemotingException ex) { throw new XJEaseException(string.Format("Failed to read value '{0}'", name), ex); }
		}

		private StringValue ReadStringValue(string name)
		{
			try {
				return this.m_server.ReadStringGlobal(new GlobalFieldKey(name));
			}
			catch (AppDomainUnloadedException ex) { throw new XJEaseException(string.Format("Failed to read value '{0}'", name), ex); }
			catch (RemotingException ex) { throw new XJEaseException(string.Format("Failed to read value '{0}'", name), ex); }
		}

		/// <summary>
		/// Uses the WriteGlobal overload with the extra 0 argument, unlike the string writer below.
		/// </summary>
		private void WriteIntValue(string name, IntValue value)
		{
			try {
				this.m_server.WriteGlobal(new GlobalFieldKey(name), value, 0, true);
			}
			catch (AppDomainUnloadedException) {
				// Nothing for us to do
			}
			catch (RemotingException) {
			}
		}

		private void WriteStringValue(string name, StringValue value)
		{
			try {
				this.m_server.WriteGlobal(new GlobalFieldKey(name), value, true);
			}
			catch (AppDomainUnloadedException) {
				// Nothing for us to do
			}
			catch (RemotingException) {
			}
		}

		public IntValue ConntestParm {
			get { return this.ReadIntValue("ConntestParm"); }
			set { this.WriteIntValue("ConntestParm", value); }
		}

		public StringValue FormattedLogFilePath {
			get { return this.ReadStringValue("FormattedLogFilePath"); }
			set { this.WriteStringValue("FormattedLogFilePath", value); }
		}

		public StringValue LogFilePath {
			get { return this.ReadStringValue("LogFilePath"); }
			set { this.WriteStringValue("LogFilePath", value); }
		}

		/// <summary>
		/// SerialNumber is stored as a StringValue global, so both directions go through explicit
		/// conversions between StringValue and StringValueBuilder.
		/// </summary>
		public StringValueBuilder SerialNumber {
			get { return (StringValueBuilder)this.ReadStringValue("SerialNumber"); }
			set { this.WriteStringValue("SerialNumber", (StringValue)value); }
		}

		public StringValue XJPackProjectVersion {
			get { return this.ReadStringValue("XJPackProjectVersion"); }
			set { this.WriteStringValue("XJPackProjectVersion", value); }
		}

		public IntValue XJRunnerTestMode {
			get { return this.ReadIntValue("XJRunnerTestMode"); }
			set { this.WriteIntValue("XJRunnerTestMode", value); }
		}

		public StringValue XJRunnerUsername {
			get { return this.ReadStringValue("XJRunnerUsername"); }
			set { this.WriteStringValue("XJRunnerUsername", value); }
		}

		public StringValue VariantName {
			get { return this.ReadStringValue("VariantName"); }
			set { this.WriteStringValue("VariantName", value); }
		}
	}
}
