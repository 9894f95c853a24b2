/*
 * Represents a warning whose message format and screens come from its XJEWarning code. It decides
 * whether to suppress itself from its details and from an optional suppressor. It also builds a
 * text key from the code name and the message arguments.
 */
using System;

namespace MELMELIA.Common
{
	public class Warning : ErrorBase
	{
		public XJEWarning Code { get; private set; }

		public override bool HasLocationLink { get { return Code.IsCode; } }

		public virtual bool Suppress
		{
			get
			{
				// Tracing the cases: with no details and no suppressor, the result is false. With
				// details that are all suppressed and no suppressor, it is true. With a
				// suppressor, SuppressWarnings must also be true.
				bool all = true;
				
				if (this.Details.Count == 0 && this.Suppressor == null)
				{
					all = false;
				}

				foreach (var detail in Details)
				{
					if (!detail.Suppressed)
					{
						all = false;
						break;
					}
				}

				if (this.Suppressor != null && !this.Suppressor.SuppressWarnings)
					all = false;

				return all;
			}
		}

		protected IWarningSuppressor Suppressor { get; set; }

		public Warning(XJEWarning code, params object[] args)
			: this(code, default(FileLocation), args)
		{

		}

		public Warning(XJEWarning code, FileLocation loc, params object[] args)
			: base(loc, code.Screens, code.MessageFormat, args)
		{
			this.Code = code;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as Warning);
		}

		public bool Equals(Warning other)
		{
			if (other == null) return false;

			// Codes are compared by reference, so both warnings must share the same XJEWarning
			// instance.
			if ((object)this.Code != (object)other.Code) return false;

			return base.Equals(other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode() ^ Code.GetHashCode();
		}

		public void SetMainWarningSuppressor(IWarningSuppressor s)
		{
			// Only the first suppressor set is kept. Later calls do nothing.
			if (this.Suppressor == null) this.Suppressor = s;
		}

		public override string ToString()
		{
			return Message;
		}

		public string GetUniqueIdentifier()
		{
			// For example, arguments 3 and "x" produce the code name followed by "|3|x".
			// Descriptor arguments use ToString(true) instead.
			string args = Code.Name;
			foreach (var item in MessageArgs)
			{
				IDescriptor d = item as IDescriptor;
				if (d == null)
				{
					args += "|" + item;
				}
				else
				{
					args += "|" + d.ToString(true);
				}
			}

			return args;
		}
	}
}
