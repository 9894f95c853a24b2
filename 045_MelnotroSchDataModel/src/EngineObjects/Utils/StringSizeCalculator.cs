/*
 * Measures text extents with a painter obtained by reflection from a painter assembly in the same
 * directory as this one. Each width and height is cached per font and text, and the result is
 * returned as a rectangle anchored at the given location.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using Melnotro.Sch.Interfaces.Objects;
using Basic;
using DXP;
using rt_basic;

namespace Melnotro.Sch.DataModel.EngineObjects.Utils
{
    public class StringSizeCalculator : IStringSizeCalculator
    {
        /// <summary>
        /// Keyed by "fontId_text"; font 3 with "R1" gives "3_R1". Entries are only ever added in
        /// this class.
        /// </summary>
        private readonly ConcurrentDictionary<string, TLocation> cache;
        private SCHInterfaces.ISCHPainter painter;

        internal StringSizeCalculator()
        {
            cache = new ConcurrentDictionary<string, TLocation>();
            InitializePainter();
        }

        /// <summary>
        /// Throws when the factory type is missing or produces no painter, so a constructed
        /// calculator always has a painter.
        /// </summary>
        private void InitializePainter()
        {
            var dataModelFilename = typeof(StringSizeCalculator).Assembly.Location;
            var directory = Path.GetDirectoryName(dataModelFilename);
            var painterFilename = Path.Combine(directory, "Melnotro.Sch.Painter.dll");

            SCHInterfaces.ISCHPainterFactory painterFactory = null;
            var painterFactoryType = Assembly.LoadFrom(painterFilename).GetType("Melnotro.Sch.Painter.PainterFactory");
            if (painterFactoryType != null)
            {
                painterFactory = Activator.CreateInstance(painterFactoryType) as SCHInterfaces.ISCHPainterFactory;
            }
            painter = painterFactory?.CreatePainter(HotSpot.HotSpotArrayFactory.Instance, FontManager.SchDataFontManager.Instance);
            if (painter == null)
            {
                throw new AccessViolationException("StringSizeCalculator initialization failed");
            }
        }

        /// <summary>
        /// Measures only on a cache miss, then builds a rectangle with location as its bottom-left
        /// corner: right = X + width and top = Y + height.
        /// </summary>
        public TCoordRect GetStringBounds(TLocation location, string s, int fontId)
        {
            var cacheKey = $"{fontId}_{s}";
            if (!cache.TryGetValue(cacheKey, out var xy))
            {
                painter.GetStringWidthAndHeight(ref xy.X, ref xy.Y, s, fontId, false);
                cache.TryAdd(cacheKey, xy);
            }
            return new TCoordRect
            {
                Left = location.X,
                Bottom = location.Y,
                Right = location.X + xy.X,
                Top = location.Y + xy.Y
            };
        }
    }
}
