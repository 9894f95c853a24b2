/*
 * Defines layer group names as slash-separated paths under five roots: Compatibility,
 * Conductivity, Layout, Usage and Visibility. Each constant name mirrors its path with underscores
 * for slashes, so Usage_Electric_Plane holds Usage/Electric/Plane. The values are written as
 * literals, since nameof could not yield a slash.
 */
using System;
using Melnotro.ExtensibleLibraries;
using static System.String;

namespace Melnotro.LayerStackManager.LayerSchema
{
    public static class LayerGroups
    {
        /// <summary>
        /// Root of nine compatibility groups, each adding one segment after Compatibility/.
        /// </summary>
        public const string Compatibility = "Compatibility";
        public const string Compatibility_BikiniCoverlay = "Compatibility/BikiniCoverlay";
        public const string Compatibility_Dielectric = "Compatibility/Dielectric";
        public const string Compatibility_Foil = "Compatibility/Foil";
        public const string Compatibility_Mechanical = "Compatibility/Mechanical";
        public const string Compatibility_Overlay = "Compatibility/Overlay";
        public const string Compatibility_PasteMask = "Compatibility/PasteMask";
        public const string Compatibility_PELayer = "Compatibility/PELayer";
        public const string Compatibility_SolderMask = "Compatibility/SolderMask";
        public const string Compatibility_SurfaceFinish = "Compatibility/SurfaceFinish";
        /// <summary>
        /// Root of a two-way split into Conductive and NonConductive.
        /// </summary>
        public const string Conductivity = "Conductivity";
        public const string Conductivity_Conductive = "Conductivity/Conductive";
        public const string Conductivity_NonConductive = "Conductivity/NonConductive";
        /// <summary>
        /// Root of the Main and Outer layout groups.
        /// </summary>
        public const string Layout = "Layout";
        public const string Layout_Main = "Layout/Main";
        public const string Layout_Outer = "Layout/Outer";
        /// <summary>
        /// Root of the largest family; only Electric and Impedance nest a third level below it.
        /// </summary>
        public const string Usage = "Usage";
        public const string Usage_Adhesive = "Usage/Adhesive";
        public const string Usage_BikiniCoverlay = "Usage/BikiniCoverlay";
        public const string Usage_Components = "Usage/Components";
        public const string Usage_Core = "Usage/Core";
        /// <summary>
        /// Parent of Plane and Signals; each child path begins with this exact string.
        /// </summary>
        public const string Usage_Electric = "Usage/Electric";
        public const string Usage_Electric_Plane = "Usage/Electric/Plane";
        public const string Usage_Electric_Signals = "Usage/Electric/Signals";
        /// <summary>
        /// Parent of five paths: Coating, Dielectric, Plane, Plating and Trace.
        /// </summary>
        public const string Usage_Impedance = "Usage/Impedance";
        public const string Usage_Impedance_Coating = "Usage/Impedance/Coating";
        public const string Usage_Impedance_Dielectric = "Usage/Impedance/Dielectric";
        public const string Usage_Impedance_Plane = "Usage/Impedance/Plane";
        /// <summary>
        /// Not equal to Usage_Plating: the extra Impedance segment keeps the two strings distinct.
        /// </summary>
        public const string Usage_Impedance_Plating = "Usage/Impedance/Plating";
        public const string Usage_Impedance_Trace = "Usage/Impedance/Trace";
        public const string Usage_Independent = "Usage/Independent";
        public const string Usage_Isolation = "Usage/Isolation";
        public const string Usage_LayerNumbering = "Usage/LayerNumbering";
        public const string Usage_Marking = "Usage/Marking";
        public const string Usage_Mechanical = "Usage/Mechanical";
        public const string Usage_Misc = "Usage/Misc";
        public const string Usage_Overlay = "Usage/Overlay";
        public const string Usage_PasteMask = "Usage/PasteMask";
        public const string Usage_Plating = "Usage/Plating";
        public const string Usage_Prepreg = "Usage/Prepreg";
        public const string Usage_SolderMask = "Usage/SolderMask";
        public const string Usage_Stiffener = "Usage/Stiffener";
        public const string Usage_SurfaceFinish = "Usage/SurfaceFinish";
        /// <summary>
        /// Root with a single child, Hidden.
        /// </summary>
        public const string Visibility = "Visibility";
        public const string Visibility_Hidden = "Visibility/Hidden";
    }
}
