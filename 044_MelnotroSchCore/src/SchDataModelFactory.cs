using Melnotro.Sch.DataModel.EngineObjects.BaseObjects;
using Melnotro.Sch.DataModel.EngineObjects.Utils.HotSpot;
using Melnotro.Sch.DataModel.Log;
using Melnotro.Sch.DataModel;
using Melnotro.Sch.Core.Utils;
using RT_SchDataModel;

namespace Melnotro.Sch.Core
{
	/// <summary>
	/// Data model factory that creates a data model, objects factory, hot spot array factory and feature tracker
	/// </summary>
	public class SchDataModelFactory : ISchDataModelFactory
	{
		/// <summary>
		/// Runs once, before the first use of this type, so logging and the model context are ready
		/// before any data model is created.
		/// </summary>
		static SchDataModelFactory()
		{
			LogManager.Init();
			ModelContext.Init();
		}
		public ISchDataModel CreateDataModel()
		{
			return SchDataModel2.Instance;
		}

		public IObjectsFactory CreateObjectFactory()
		{
			return ObjectsFactory.Instance;
		}

		public object CreateHotSpotArrayFactory()
		{
			return HotSpotArrayFactory.Instance;
		}

		public object CreateFeatureTracker()
		{
			// Unlike the other members, this returns a new tracker on every call.
			return new FeatureTracker();
		}
	}
}
