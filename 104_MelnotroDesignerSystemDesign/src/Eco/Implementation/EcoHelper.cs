/*
 * Extension methods that read and write two string parameters, a source id and a parent source id,
 * on a ParametrizedObject through ParametrizedObjectHelper.
 */
using System;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using ParametrizedObject = Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.ParametrizedObject;

namespace Melnotro.Designer.SystemDesign.Eco.Implementation
{
	internal static class EcoHelper
	{
		/// <summary>
		/// These names are the parameter keys, so each getter finds only what its matching setter
		/// wrote.
		/// </summary>
		private const string SourceIdParameter = "SourceId";
		private const string ParentSourceIdParameter = "ParentSourceId";


		internal static string GetSourceId(this ParametrizedObject obj)
		{
			// The cast types the null fallback as string, which fixes the value type the helper
			// returns.
			return ParametrizedObjectHelper.GetParameterValue(obj, SourceIdParameter, (string)null);
		}

		internal static void SetSourceId(this ParametrizedObject obj, string value, Func<int> getId)
		{
			// getId is passed straight to AddParameter and is not called here.
			ParametrizedObjectHelper.AddParameter(obj, SourceIdParameter, value, getId);
		}

		internal static string GetParentSourceId(this ParametrizedObject obj)
		{
			return ParametrizedObjectHelper.GetParameterValue(obj, ParentSourceIdParameter, (string)null);
		}

		internal static void SetParentSourceId(this ParametrizedObject obj, string value, Func<int> getId)
		{
			ParametrizedObjectHelper.AddParameter(obj, ParentSourceIdParameter, value, getId);
		}
	}
}
