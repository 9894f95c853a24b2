/*
 * Shared base for the category recognizers: each subclass decides whether a part belongs to its
 * category and which server component type fits it, using the helpers here to read parameters and
 * test text. The helpers treat null or empty input as no match instead of throwing, so subclasses
 * can chain them freely with || and &&.
 */
using LibraryMigrator.Engine.Interfaces;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace LibraryMigrator.Engine.CategoryRecognizer
{
	public abstract class CategoryRecognizerBase
	{
		protected IServerDataProvider ServerDataProvider { get; }

		public abstract bool TryRecognize(string designator, Dictionary<string, Parameter> parameterList);

		public virtual bool TryRecognizeExt(string name, Dictionary<string, Parameter> parameterList) => false;

		public abstract string Category();

		public CategoryRecognizerBase(IServerDataProvider serverDataProvider) => ServerDataProvider = serverDataProvider;

		public virtual string FindComponentType() => string.Empty;

		/// <summary>
		/// Yields an empty string when the key is absent, its Parameter is null or its Value is
		/// null, so callers never get null back.
		/// </summary>
		protected string GetParameterValueByName(Dictionary<string, Parameter> parameterList, string name) =>
			parameterList.ContainsKey(name) ? parameterList[name]?.Value ?? string.Empty : string.Empty;

		protected bool IsMatched(string value, string mask) => !string.IsNullOrEmpty(value) && !string.IsNullOrEmpty(mask)
		                                                      && Regex.IsMatch(value, mask);

		/// <summary>
		/// Uses the default string comparison, while IsStartsWithText below ignores case ordinally.
		/// </summary>
		protected bool IsStartsWithString(string value, string subString) => !string.IsNullOrEmpty(value) && !string.IsNullOrEmpty(subString)
		                                                                     && value.StartsWith(subString);

		protected bool IsStartsWithText(string value, string subString) =>
			!string.IsNullOrEmpty(value) && !string.IsNullOrEmpty(subString) && value.StartsWith(subString, StringComparison.OrdinalIgnoreCase);
	}
}
