/*
 * Keeps one fixed set of named hot-spot arrays on the static Instance, so callers that go through
 * Instance read and fill the same whole-document, object, highlighted and main arrays.
 * CreateHotSpotArray instead hands out a separate array for scratch work.
 */
using SCHInterfaces;


namespace Melnotro.Sch.DataModel.EngineObjects.Utils.HotSpot {
    public class HotSpotArrayFactory : IHotSpotArrayFactory
    {
        private readonly HotSpotArray hsaWholeDocument = new HotSpotArray();
        private readonly HotSpotArray hsaObject = new HotSpotArray();
        private readonly HotSpotArray hsaHighlightedHotSpots = new HotSpotArray();
        private readonly HotSpotArray hsaHighlightedLineSpots = new HotSpotArray();
        private readonly HotSpotArray hsaHighlightedGridSpots = new HotSpotArray();
        private readonly HotSpotArray hsaMainHotSpots = new HotSpotArray();

        /// <summary>
        /// Built once when the type is first used; HotSpotUtils reads its whole-document array and
        /// takes its scratch arrays from it.
        /// </summary>
        public static HotSpotArrayFactory Instance { get; } = new HotSpotArrayFactory();
        public HotSpotArray Temporary { get; } = new HotSpotArray();

        /// <summary>
        /// Each call returns a new array, while the accessors below return the same stored array
        /// every time.
        /// </summary>
        public IHotSpotArray CreateHotSpotArray()
        {
            return new HotSpotArray();
        }

        /// <summary>
        /// HotSpotUtils scans this array's hot spots and hot-spot lines as targets when matching
        /// against the electrical grid.
        /// </summary>
        public IHotSpotArray HotSpotArray_WholeDocument()
        {
            return hsaWholeDocument;
        }

        public IHotSpotArray HotSpotArray_Object()
        {
            return hsaObject;
        }

        public IHotSpotArray HotSpotArray_HighlightedHotSpots()
        {
            return hsaHighlightedHotSpots;
        }

        public IHotSpotArray HotSpotArray_HighlightedLineSpots()
        {
            return hsaHighlightedLineSpots;
        }

        public IHotSpotArray HotSpotArray_HighlightedGridSpots()
        {
            return hsaHighlightedGridSpots;
        }

        public IHotSpotArray HotSpotArray_MainHotSpots()
        {
            return hsaMainHotSpots;
        }
    }
}
