using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace MELMELIA.Common
{
	public class Error : ErrorBase
	{
		public ErrorId Id { get; set; }

		public override bool HasLocationLink
		{
			get
			{
				// Only these ids point to a location that can be opened.
				return Id == ErrorId.XJEaseCode ||
					Id == ErrorId.XJEaseIce ||
					Id == ErrorId.UnresolvedFunction ||
					Id == ErrorId.BsdlParser;
			}
		}

		public Error(string msg)
			: this(ErrorId.Unknown, default(FileLocation), msg)
		{

		}

		public Error(string format, params object[] args)
			: this(ErrorId.Unknown, format, args)
		{

		}

		public Error(ErrorId id, string msg)
			: this(id, default(FileLocation), msg)
		{

		}

		public Error(ErrorId id, string format, params object[] args)
			: this(id, default(FileLocation), format, args)
		{

		}

		public Error(FileLocation loc, string msg)
			: this(ErrorId.Unknown, loc, msg)
		{

		}

		public Error(FileLocation loc, string format, params object[] args)
			: this(ErrorId.Unknown, loc, format, args)
		{

		}

		public Error(ErrorId id, FileLocation loc, string msg)
			: base(loc, msg)
		{
			this.Id = id;
		}

		public Error(ErrorId id, FileLocation loc, string format, params object[] args)
			: base(loc, format, args)
		{
			this.Id = id;
		}

		public static Error CreateErrorWithElementList(string format, object[] args)
		{
			// Default join is ", ", so a list of a, b reads "a, b".
			return CreateErrorWithElementList(format, args, ", ");
		}

		public static Error CreateErrorWithElementList(string format, object[] args, string joinString)
		{
			object[] newArgs = ExpandArguments(ref format, args, joinString);
			return new Error(format, newArgs);
		}

		/// <summary>
		/// Takes an format string with args, and where any args that implement IEnumerable 
		/// will be substituted with each of the enumerated items and a join string. 
		/// </summary>
		/// <param name="format">The format string contaning tokens.  This is passed by reference and modified.</param>
		/// <param name="args">The arguments.</param>
		/// <returns></returns>
		private static object[] ExpandArguments(ref string format, object[] args, string joinString)
		{
			// Each list argument is replaced in place by its items, and its placeholder becomes
			// one placeholder per item. Example: "{0} in {1}: {2}" with args a, [x,y,z], b gives
			// args a,x,y,z,b and "{0} in {1}, {2}, {3}: {4}". Strings are IEnumerable<char>, not
			// IEnumerable<object>, so they are never expanded.
			List<object> objects = args.ToList();

			int addedCount = 0;
			foreach (var arg in args.Where(a => a is IEnumerable<object>))
			{
				int insertIndex = args.IndexOf(arg) + addedCount;
				objects.RemoveAt(insertIndex);
				StringBuilder otherSb = new StringBuilder();

				int startOfItems = insertIndex;
				// Items are inserted in reverse at the same index, so they end up in their
				// original order.
				foreach (var item in ((IEnumerable<object>)arg).Reverse())
				{
					objects.Insert(insertIndex, item);
					if (startOfItems != insertIndex) otherSb.Append(joinString);
					otherSb.Append("{" + startOfItems + "}");
					startOfItems++;
				}

				// An empty list gives -1: its placeholder becomes empty text and later
				// placeholders shift down by one.
				int addedNow = ((IEnumerable<object>)arg).Count() - 1; // -1 because we removed the original

				// Put the actual placeholder back at the end
				// and update all the other placeholders
				Regex findAndReplaceRegex = new Regex(@"{(\d+)}");
				// Renumbering must run before the substitution below, or the newly inserted
				// {i+1}... placeholders would be shifted too.
				format = findAndReplaceRegex.Replace(format, (match) => IncrementPlaceHolder(match, insertIndex, addedNow));
				format = format.Replace("{" + insertIndex + "}", otherSb.ToString());
				addedCount += addedNow;
			}
			return objects.ToArray();
		}

		/// <summary>
		/// Takes a regex match which has something in the form {15} where 15 is any integer
		/// and replaces it with an incremented number as long as it is greater than the inset index.
		/// </summary>
		/// <param name="match"></param>
		/// <param name="insertIndex"></param>
		/// <param name="increment"></param>
		/// <returns></returns>
		private static string IncrementPlaceHolder(Match match, int insertIndex, int increment)
		{
			int groupIndex = int.Parse(match.Groups[1].Value);
			// Placeholders at or before the list position keep their number.
			if (groupIndex <= insertIndex) return match.Value;
			return "{" + (groupIndex + increment) + "}";
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as Error);
		}

		public bool Equals(Error other)
		{
			if (other == null) return false;

			if (this.Id != other.Id) return false;

			return base.Equals(other);
		}

		public override int GetHashCode()
		{
			// Id is left out of the hash. Equal errors still hash alike because Equals also
			// requires base equality.
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return Message;
		}
	}
}
