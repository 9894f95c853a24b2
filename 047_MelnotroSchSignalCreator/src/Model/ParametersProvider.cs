/*
 * Collects a part's parameters in a name-keyed map and offers two ways to insert. AddOrUpdate
 * overwrites an existing name, while TryAdd keeps the first one seen. Names that ParameterUtils
 * reports as directives are stored under the name plus a fresh GUID, so repeated directives never
 * overwrite each other. The owner type and compilation type are fixed at construction; when a
 * project is given, the compilation type comes from the project's type.
 */
using System;
using System.Collections.Generic;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.SignalCreator.Utils;
using NLog;
using Rt_Schematic;

namespace Melnotro.Sch.SignalCreator.Model
{
    public class ParametersProvider
    {
        public IReadOnlyDictionary<string, ParameterInfo> Map => map;

        public TObjectId OwnerType { get; }

        public CompilationType CompilationType { get; }

        /// <summary>
        /// Keys ignore case, so 'Width' and 'WIDTH' share one entry and a later AddOrUpdate
        /// replaces the earlier parameter.
        /// </summary>
        private readonly Dictionary<string, ParameterInfo> map = new Dictionary<string, ParameterInfo>(StringComparer.OrdinalIgnoreCase);

        public ParametersProvider(TObjectId ownerType, ProjectData project) : this(ownerType, GetCompilationType(project))
        {
        }

        public ParametersProvider(TObjectId ownerType, CompilationType compilationType)
        {
            OwnerType = ownerType;
            CompilationType = compilationType;
        }

        public void AddOrUpdate(string parameterName, ParameterInfo parameter)
        {
            if (!string.IsNullOrEmpty(parameterName))
            {
                if (ParameterUtils.IsDirectiveParameterName(parameterName))
                {
                    // Each call produces a new key, so adding the same directive twice gives two
                    // entries instead of an overwrite.
                    map[$"{parameterName}_{Guid.NewGuid()}"] = parameter;
                }
                else
                {
                    map[parameterName] = parameter;
                }
            }
            else
            {
                Logger.Warn("ParametersProvider.AddOrUpdate - Empty-name parameters are not supported, addition denied.");
            }
        }
        
        public void TryAdd(string parameterName, ParameterInfo parameter)
        {
            if (!string.IsNullOrEmpty(parameterName))
            {
                if (ParameterUtils.IsDirectiveParameterName(parameterName))
                {
                    // Add throws on a repeated key, but the GUID suffix gives every directive its
                    // own key.
                    map.Add($"{parameterName}_{Guid.NewGuid()}", parameter);
                }
                else
                {
                    // The first parameter stored under a name wins; a later one with the same
                    // name, in any letter case, is dropped without a warning.
                    if (!map.ContainsKey(parameterName))
                    {
                        map.Add(parameterName, parameter);
                    }
                }
            }
            else
            {
                Logger.Warn("ParametersProvider.TryAdd - Empty-name parameters are not supported, addition denied.");
            }
        }

        private static CompilationType GetCompilationType(ProjectData project)
        {
            // Any project that is not ProjectDataLogical, null included, yields ePhysical.
            return project is ProjectDataLogical ? CompilationType.eLogical : CompilationType.ePhysical;
        }

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
    }
}
