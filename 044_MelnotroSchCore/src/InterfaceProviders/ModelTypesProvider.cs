/*
 * Lists the model types known to a shared model type manager as name and description pairs. Init
 * fills an instance list once under a lock, and GetModelTypes returns that list as filled so far.
 */
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Interfaces.Providers;
using NLog;
using System;
using System.Collections.Generic;
using RT_IntegratedLibrary;

namespace Melnotro.Sch.Core.InterfaceProviders
{
    public class ModelTypesProvider : IModelTypesProvider
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Loaded once when the class is first used and shared by every instance, while each
        /// instance keeps its own models list.
        /// </summary>
        private static readonly IModelTypeManager ModelTypeManager = EDP.Utils.LoadModelTypeManager();
        private readonly List<ValueTuple<string, string>> models = new List<ValueTuple<string, string>>();

        /// <summary>
        /// A non-empty list makes later calls return at once; if the manager reports zero types,
        /// each call asks it again.
        /// </summary>
        public void Init()
        {
            lock (syncObj)
            {
                if (models.Count > 0)
                    return;

                int cnt = ModelTypeManager.ModelTypeCount();
                for (int i = 0, n = cnt; i < n; ++i)
                {
                    // Each model type is wrapped together with its manager and released right
                    // after its name and description are read. A null model type gives a (null,
                    // null) pair.
                    using (var modelType = new ComWrapperExt<IModelType>(ModelTypeManager.ModelTypeAt(i), ModelTypeManager))
                    {
                        models.Add(new ValueTuple<string, string>(modelType.Value?.NameW(), modelType.Value?.DescriptionW()));
                    }
                }
                Logger.Info("Model types initialized");
            }
        }

        public IEnumerable<ValueTuple<string, string>> GetModelTypes()
        {
            return models;
        }

        private readonly object syncObj = new object();
    }
}
