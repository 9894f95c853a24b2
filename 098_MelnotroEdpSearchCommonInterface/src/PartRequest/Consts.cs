/*
 * Maps a part request mode to a fixed workflow tree name string. Only PartSearch and
 * ComponentSearch have a name; any other value, including an undefined cast, throws
 * ArgumentOutOfRangeException naming the mode parameter.
 */
using System;

using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using Melnotro.Data.Dimensional;

namespace Melnotro.Edp.Search.Common.Interfaces.PartRequest
{
	public class Consts
	{
        public static string PartRequestWorkflowRcsTreeName(PartRequestMode mode)
        {
            switch (mode)
            {
                case PartRequestMode.PartSearch:
                    return "MNEDesignDataSubmitRequest";
                case PartRequestMode.ComponentSearch:
                    return "MNEDesignDataSubmitRequestVaultExplorer";
                default:
                    throw new System.ArgumentOutOfRangeException("mode");
            }
        }
	}
}
