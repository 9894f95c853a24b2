/*
 * Returns the exception's message as produced by FlattenMessage, given the reflection-invocation,
 * HTTP-request and web exception types as its ignore list.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Reflection;
using Melnotro.Common.Wpf.Extensions;

namespace Melnotro.Edp.Search.Common.View.Utils
{
	public static class ErrorExtensions
	{
		public static string GetErrorMessage(this Exception exception)
		{
			var exceptionTypesToIgnore = new[]
			{
				typeof(TargetInvocationException),
				typeof(HttpRequestException),
				typeof(WebException),
			};

			return exception.FlattenMessage(exceptionTypesToIgnore);
		}
	}
}
