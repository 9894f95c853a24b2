/*
 * Plain settable property bag describing one drawing item, with no validation or defaults beyond
 * those of its property types.
 */
using Melnotro.Comments.Engine;
using Melnotro.Dxp.Common.DataModels;
using System;
using System.Drawing;

namespace Melnotro.Comments.DataProvider.Serialization.JSONs.Drawing
{
    public class JSONDrawingItem
    {
        public string Color { get; set; }
        public int Type { get; set; }
        public int LineSize { get; set; }
        /// <summary>
        /// Holds the points in array order, and is null until assigned.
        /// </summary>
        public JSONPoint[] Vertices { get; set; }
        public int AreaTop { get; set; }
        public int AreaLeft { get; set; }
        public int AreaBottom { get; set; }
        public int AreaRight { get; set; }
    }
}
