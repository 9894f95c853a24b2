/*
 * Draws a probe marker as two collinear segments: a thin line from the location, then a
 * 200000-wide segment further out, with a copy in a shadow colour drawn first and shifted 100000
 * in +X and -Y. Orientation sets the diagonal's direction, and the probe's kind sets its colour.
 * Nothing is drawn for non-probe objects, for metafile output when metafile probes are turned off,
 * or without an owner document.
 */
using System.Drawing;
using Melnotro.GeometryMaker;
using Melnotro.Sch.Painter.Extensions;
using SCHInterfaces;
using static Rt_Schematic.TRotationBy90;

namespace Melnotro.Sch.Painter.DrawGraphObject
{
    /// <summary>
    /// This drawing routine draws a probe with a shadow. The colour of the
    /// probe depends on whether it is a simulation probe, a probe without
    /// a value, or a directive.
    /// </summary>
    internal class ProbeDrawGraphObject : ParameterSetDrawGraphObject
    {
        public override void DoDraw(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            if (!(graphicalObject.DrawObj is IProbe probe)) return;
            if (context.Settings.IsMetaFile && !context.Preferences.Get_Metafile_Probes()) return;
            if (context.DrawProperties.OwnerDocument == null) return;
           
            Rt_Schematic.TRotationBy90 orientation = probe.GetState_Orientation();
            // Each orientation picks a sign for each axis, giving a diagonal in 100000 steps:
            // eRotate0 goes (+,+), eRotate90 goes (-,+), eRotate180 goes (-,-) and eRotate270 goes
            // (+,-).
            int probeOffsetX;
            if (orientation == eRotate0 || orientation == eRotate270)
            {
                probeOffsetX = 100000;
            }
            else
            {
                probeOffsetX = -100000;
            }
            int probeOffsetY;
            if (orientation == eRotate0 || orientation == eRotate90)
            {
                probeOffsetY = 100000;
            }
            else
            {
                probeOffsetY = -100000;
            }
            // Simulation probes use their own colour, probes with empty value text use the probe
            // colour, and the rest use the directive colour.
            Color centralProbeColor;
            if (probe.IsSimulationProbe())
            {
                centralProbeColor = ColorManager.FromDelphiColor(probe.GetState_Color());
            }
            else if (string.IsNullOrEmpty(probe.GetState_ValueDisplay().GetState_Text()))
            {
                centralProbeColor = ColorManager.Probe;
            }
            else
            {
                centralProbeColor = ColorManager.Directive;
            }
            Color documentAreaColor = context.DrawProperties.DocumentAreaColor;
            // The shadow colour is derived from the base colour before either colour is adjusted
            // for the object's drawing state, and both are then adjusted the same way.
            Color shadowProbeColor = ColorManager.ModifyColor(75, ColorManager.ColorSplit(centralProbeColor, ColorManager.ShadowBase, 0.2), documentAreaColor);
            centralProbeColor = DrawGraphObjectBase.GetDrawingColorForObject(graphicalObject, context, centralProbeColor);
            shadowProbeColor = DrawGraphObjectBase.GetDrawingColorForObject(graphicalObject, context, shadowProbeColor);
            Point location = probe.GetState_Location().ToPoint();
            PenInfo shadowPenInfo = GetPenInfo(context, shadowProbeColor, 0, default(DashStyleInfo), 1f);
            PenInfo shadowSecondPenInfo = GetPenInfo(context, shadowProbeColor, 200000, default(DashStyleInfo), 1f);
            int shadowShift = 100000;
            // The shadow's first segment starts at the unshifted location, so it joins the probe
            // tip. Its thick segment is shifted once at the start and twice at the far end, so the
            // shadow moves further out along the probe.
            DrawLine(context, shadowPenInfo, location.X, location.Y, location.X + probeOffsetX * 6 + shadowShift, location.Y + probeOffsetY * 6 - shadowShift);
            DrawLine(context, shadowSecondPenInfo, location.X + probeOffsetX * 5 + shadowShift, location.Y + probeOffsetY * 5 - shadowShift, location.X + probeOffsetX * 10 + shadowShift * 2, location.Y + probeOffsetY * 10 - shadowShift * 2);
            PenInfo centralPenInfo = GetPenInfo(context, centralProbeColor, 0, default(DashStyleInfo), 1f);
            PenInfo secondPenInfo = GetPenInfo(context, centralProbeColor, 200000, default(DashStyleInfo), 1f);
            // The probe segments are drawn after the shadow so they paint over it; the thin line
            // runs to step 6 and the thick one covers steps 5 to 10, so they overlap.
            DrawLine(context, centralPenInfo, location.X, location.Y, location.X + probeOffsetX * 6, location.Y + probeOffsetY * 6);
            DrawLine(context, secondPenInfo, location.X + probeOffsetX * 5, location.Y + probeOffsetY * 5, location.X + probeOffsetX * 10, location.Y + probeOffsetY * 10);
        }
    }
}
