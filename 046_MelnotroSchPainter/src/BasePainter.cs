/*
 * Connects a schematic host's painter interface to a group-based graphics store that lives in a
 * painter context. Setters and getters read and write context.Settings, and the coordinate helpers
 * convert between world coordinates and screen pixels using ZoomFactor and VirtualRect. Drawing
 * calls first rebuild per-paint draw properties from preferences and the owning document, then
 * record geometry into named groups such as "DocumentMainGroup" or "OverleyGroup". The Present
 * methods later replay those groups onto a window, a device context or an SVG file. The hasChanges
 * and backgroundChanged flags let Export_ToScreen_Show skip work, and the object notifications
 * clear the affected groups and set hasChanges.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using Melnotro.Sch.Painter.Debug;
using Melnotro.Sch.Painter.Extensions;
// using Melnotro.Sch.Painter.Rectangle; (a namespace of this name would hide System.Drawing.Rectangle in the painter)
using Rt_Schematic;
using Rt_Util;
using SchDrawingObjects;
using SchematicConstants = Melnotro.Sch.Painter.SchematicConstants;
using SCHInterfaces;
using SchPainter.Extensions;
using Basic;
using DXP.Nlog;
using Rt_GeoObjects;
using Melnotro.Sch.Painter.Exceptions;
using Color = System.Drawing.Color;
// using ObjDataBase = Rt_Schematic.ObjDataBase; (unused alias of an absent host type)

namespace Melnotro.Sch.Painter
{
    public partial class BasePainter : ISCHPainter, IDisposable
    {
        /// <summary>
        /// Set by change notifications and by a change in draw size. While it is true,
        /// Export_ToScreen_Show redraws even when the object's group already exists. It starts true
        /// so the first paint draws.
        /// </summary>
        private bool hasChanges = true;
        /// <summary>
        /// Set when the visible rectangle or the draw size changes. It starts true and is cleared
        /// together with hasChanges after a successful Export_ToScreen_Show.
        /// </summary>
        private bool backgroundChanged = true;
        /// <summary>
        /// Holds the settings, preferences, font manager, draw properties and group store that
        /// every method here reads. CloneWithNewGroup copies of it send drawing output into one
        /// chosen group.
        /// </summary>
        private ISchPainterContext context;
        /// <summary>
        /// Keeps the last draw size and window handle. SetVirtualRectOnRect and PresentToWnd
        /// compare against these to decide when cached graphics resources must be dropped.
        /// </summary>
        private GraphicsParams graphicsParams;
        private PaintingTimeLogger paintingTimeLogger;

        public BasePainter(IHotSpotArrayFactory hotSpotArrayFactory, bool isMetafile = false, ISch_FontManager fontManager = null)
        {
            // Init must run before any setting is touched, because the later lines and every other
            // member go through the context it prepares.
            context = new SchPainterContext();
            context.Init(hotSpotArrayFactory, fontManager);
           
            // A metafile painter skips the zoom-fitting loop in SetVirtualRectOnRect.
            context.Settings.IsMetaFile = isMetafile;
            // Anti-aliasing is off only when the options object exists, holds the key and reads
            // false. For example, null options gives true, a missing key gives true and a stored
            // false gives false. The value goes into GeometryMaker.RenderingSettings, not into
            // this painter's context.
            var intOptions = DXP.GlobalVars.Client.GetInternalOptions();
            GeometryMaker.RenderingSettings.UseAntiAliasing = (intOptions == null || !intOptions.OptionExists("Schematic.Drawing.UseAntiAliasing")) ||
                                                              intOptions.ReadBoolean("Schematic.Drawing.UseAntiAliasing");
            paintingTimeLogger = new PaintingTimeLogger();
        }

        ~BasePainter()
        {
            // Dispose sets the fields it frees to null, so a call from the finalizer after an
            // explicit Dispose only repeats the group clear.
            Dispose();
        }

        public void Dispose()
        {
            // This is the same empty-name clear that Export_ToSvg and
            // Export_ToScreen_Show_SelectedOnly use before a full redraw.
            context.Graphics.ClearGroup(string.Empty, string.Empty);
            (cachedGraphics as IDisposable)?.Dispose();
            cachedGraphics = null;
            paintingTimeLogger?.Dispose();
            paintingTimeLogger = null;
        }


        #region ISCHPainter Members

        public uint GetState_SurfaceColor()
        {
            // The surface colour is stored as a System.Drawing.Color and converted back to the
            // host's uint form on every read.
            return ColorManager.ToDelphiColor(context.Settings.SurfaceColor);
        }

        public TMyRect GetState_VirtualRect()
        {
            return context.Settings.VirtualRect;
        }

        public TMyRect GetState_VirtualWorld()
        {
            return context.Settings.VirtualWorld;
        }


        public int GetState_HorizontalSysFontId()
        {
            return context.Settings.HorizontalSysFontId;
        }


        public int GetState_VerticalSysFontId()
        {
            return context.Settings.VerticalSysFontId;
        }


        public double GetState_ZoomFactor()
        {
            return context.Settings.ZoomFactor;
        }


        public int GetState_FilteredObjectsBlend()
        {
            return context.Settings.FilteredObjectsBlend;
        }


        public double GetState_MinZoomFactor()
        {
            return context.Settings.MinZoomFactor;
        }


        public double GetState_MaxZoomFactor()
        {
            return context.Settings.MaxZoomFactor;
        }

        public TCoordRect GetState_ClipRectangle()
        {
            return context.Settings.ClipRectangle;
        }


        public void SetState_DisplaySelections(bool argValue)
        {
            context.Settings.DisplaySelections = argValue;
        }

        public void SetState_PaintWaterMark(bool argValue)
        {
            context.Settings.PaintWaterMark = argValue;
        }

        public void SetState_Optimized(bool argValue)
        {
            context.Settings.Optimized = argValue;
        }

        public void SetState_HorizontalSysFontId(int argValue)
        {
            context.Settings.HorizontalSysFontId = argValue;
        }

        public void SetState_VerticalSysFontId(int argValue)
        {
            context.Settings.VerticalSysFontId = argValue;
        }

        public void SetState_FilteredObjectsBlend(int argValue)
        {
            context.Settings.FilteredObjectsBlend = argValue;
        }

        public void SetState_VirtualRect(TMyRect argRect)
        {
            // Only the four edges are compared. Width and Height in argRect are stored but do not
            // by themselves count as a change.
            if (context.Settings.VirtualRect.Left != argRect.Left ||
                context.Settings.VirtualRect.Right != argRect.Right ||
                context.Settings.VirtualRect.Top != argRect.Top ||
                context.Settings.VirtualRect.Bottom != argRect.Bottom) {
                // The background group is cleared only if it already exists. backgroundChanged is
                // raised only in that case, so the next Export_ToScreen_Show rebuilds the
                // background even when no object changed.
                if (context.Graphics.HasGroup("DocumentMainGroup", "BackgroundGroup", true)) {
                    context.Graphics.ClearGroup("DocumentMainGroup", "BackgroundGroup");
                    backgroundChanged = true;
                }
                // The new rectangle is stored whether or not a background group existed.
                context.Settings.VirtualRect = argRect;
            }
        }

        /// <summary>
        /// Every zoom helper below reads ZoomFactor, so a new value here immediately changes the
        /// results of ReverseZoomCorrect, as SetVirtualRectOnRect relies on.
        /// </summary>
        private void InternalSetZoom(double zoom)
        {
            context.Settings.ZoomFactor = zoom;
        }

        public void SetState_ZoomFactor(double argZoom)
        {
            InternalSetZoom(argZoom);
        }

        /// <summary>
        /// The edges are copied unchanged with no zoom conversion, unlike SetClipRectangle, which
        /// converts screen pixels to world coordinates.
        /// </summary>
        public void SetState_ClipRectangle(rt_basic.TRect argRect)
        {
            var clipRect = new TCoordRect
            {
                Top = argRect.Top,
                Left = argRect.Left,
                Bottom = argRect.Bottom,
                Right = argRect.Right
            };
            context.Settings.ClipRectangle = clipRect;
        }

        public void SetState_DrawFullDetail(bool argValue)
        {
            context.Settings.DrawFullDetail = argValue;
        }

        public void SetState_DisplayErrors(bool argValue)
        {
            context.Settings.DisplayErrors = argValue;
        }

        public void SetState_PaintColorMode(TPaintColorMode argValue)
        {
            context.Settings.PaintColorMode = argValue;
        }

        /// <summary>
        /// The offset is accepted and dropped. The view position comes only from VirtualRect.
        /// </summary>
        public void SetState_ViewPortOffset(rt_basic.TLocation argValue)
        {
        }

        public void SetState_SurfaceColor(uint argValue)
        {
            context.Settings.SurfaceColor = ColorManager.FromDelphiColor(argValue);
        }

        /// <summary>
        /// Height is top minus bottom, so world y grows upward. For example, T=1000 and B=200 give
        /// Height 800, and L=0 and R=500 give Width 500.
        /// </summary>
        public void SetVirtualWorld(int argL, int argR, int argT, int argB)
        {
            var world = new TMyRect
            {
                Left = argL,
                Right = argR,
                Top = argT,
                Bottom = argB,
                Width = argR - argL,
                Height = argT - argB
            };
            context.Settings.VirtualWorld = world;
        }

        /// <summary>
        /// The call is accepted and nothing is drawn.
        /// </summary>
        public void FillScreenRect([In] rt_basic.TRect argRect, uint argStartColor, uint argEndColor)
        {
        }

        /// <summary>
        /// Checks whether rect contains the box with x1 as its left, x2 as its right, y1 as its
        /// bottom and y2 as its top. Equal edges count as enclosed. For example, L0 R100 B0 T100
        /// encloses (10,20)-(90,80) because 0&lt;=10, 100&gt;=90, 100&gt;=80 and 0&lt;=20.
        /// </summary>
        private bool MyRectEnclosingCoordRect(TMyRect rect, int x1, int y1, int x2, int y2)
        {
            if (rect.Left > x1)
                return false;
            if (rect.Right < x2)
                return false;
            if (rect.Top < y2)
                return false;
            if (rect.Bottom > y1)
                return false;

            return true;
        }

        /// <summary>
        /// Picks a zoom and a centred VirtualRect so that the world box (argX1,argY1)-(argX2,argY2)
        /// fits into the painter's pixel rectangle. It returns false only when the pixel rectangle
        /// has no area.
        /// </summary>
        public bool SetVirtualRectOnRect(rt_basic.TRect argPainterRect, int argX1, int argY1, int argX2, int argY2)
        {
            var newRect = context.Settings.VirtualRect;
            var cachedRect = argPainterRect;

            var cachedRectWidth = cachedRect.Right - cachedRect.Left;
            var cachedRectHeight = cachedRect.Bottom - cachedRect.Top;
            // A new pixel size drops cached resources and the graphics target, and marks both
            // flags, so the next show and present start from scratch.
            if (graphicsParams.DrawRect.Width != cachedRectWidth ||
                graphicsParams.DrawRect.Height != cachedRectHeight) {
                graphicsParams.DrawRect = new System.Drawing.Rectangle(0, 0, (int)cachedRectWidth, (int)cachedRectHeight);
                context.Graphics.ClearCache();
                (cachedGraphics as IDisposable)?.Dispose();
                cachedGraphics = null;
                hasChanges = true;
                backgroundChanged = true;
            }

            // DrawRect has already been updated to the empty size before this early return.
            if ((cachedRectWidth <= 0) || (cachedRectHeight <= 0)) {
                return false;
            }

            var virtWidth = Utils.MathAbs(argX2 - argX1);
            var virtHeight = Utils.MathAbs(argY2 - argY1);

            // A degenerate box returns true and leaves the zoom and VirtualRect unchanged.
            if ((virtWidth == 0) || (virtHeight == 0)) return true;

            // The smaller of the two axis ratios is used so the whole box fits. For example,
            // 800x600 pixels and a 1600x600 box give min(0.5, 1.0) = 0.5.
            this.InternalSetZoom(Math.Min((double)(1 * cachedRectWidth) / (double)((1.0 * virtWidth)),
                (double)(1 * cachedRectHeight) / (double)((1.0 * virtHeight))));
            // Continuing the example, Width = round(800/0.5) = 1600 and Height = 1200. Left = x1 +
            // 800 - 800 = x1 and Bottom = y1 + 300 - 600 = y1 - 300, so the box sits in the middle
            // vertically. The divisions by 2 are integer divisions.
            newRect.Width = ReverseZoomCorrect(cachedRectWidth);
            newRect.Height = ReverseZoomCorrect(cachedRectHeight);
            newRect.Left = argX1 + virtWidth / 2 - newRect.Width / 2;
            newRect.Bottom = argY1 + virtHeight / 2 - newRect.Height / 2;
            newRect.Right = newRect.Left + newRect.Width;
            newRect.Top = newRect.Bottom + newRect.Height;

            // Runs at most 100 times and never for metafiles. Each pass lowers zoom by 0.1 and
            // rebuilds the rectangle around the same centre. It stops early once zoom would fall
            // below the floor, or once the rectangle encloses the target box.
            for (var i = 0; (!context.Settings.IsMetaFile && (i < 100)) && !this.MyRectEnclosingCoordRect(newRect, argX1, argY1, argX2, argY2); )
            {
                i++;
                double newZoom = context.Settings.ZoomFactor - 0.1;
                // The comparison is against a float literal used as the lowest allowed zoom. The
                // loop exits before that floor would be crossed and keeps the last zoom above it.
                if (newZoom < 0.0000012f) {
                    break;
                }
                this.InternalSetZoom(newZoom);
                newRect.Width = ReverseZoomCorrect(cachedRectWidth);
                newRect.Height = ReverseZoomCorrect((cachedRect.Bottom - cachedRect.Top));
                newRect.Left = argX1 + virtWidth / 2 - newRect.Width / 2;
                newRect.Bottom = argY1 + virtHeight / 2 - newRect.Height / 2;
                newRect.Right = newRect.Left + newRect.Width;
                newRect.Top = newRect.Bottom + newRect.Height;
            }

            // The rectangle is rebuilt from whatever zoom is now current. This gives the same
            // result whether the loop ran zero times, as for metafiles, or stopped early.
            newRect.Width = ReverseZoomCorrect(cachedRectWidth);
            newRect.Height = ReverseZoomCorrect(cachedRectHeight);
            newRect.Left = argX1 + virtWidth / 2 - newRect.Width / 2;
            newRect.Bottom = argY1 + virtHeight / 2 - newRect.Height / 2;
            newRect.Right = newRect.Left + newRect.Width;
            newRect.Top = newRect.Bottom + newRect.Height;

            // Storing through SetState_VirtualRect rather than directly clears the background
            // group when the rectangle moved.
            SetState_VirtualRect(newRect);
            return true;
        }

        /// <summary>
        /// Rebuilds the per-paint state from preferences and from the document that owns
        /// argGrafObject. Every entry point that draws or hit-tests calls it first, so preference
        /// changes take effect on the next such call.
        /// </summary>
        private void InitDrawProperties(SCHInterfaces.IGraphicalObject argGrafObject)
        {
            context.DrawProperties.DrawObjectsCache.Clear();
            context.DrawProperties.FontCache.Clear();

            // Reset before the document lookup so that a non-sheet document does not keep the
            // previous sheet's connection lists.
            context.DrawProperties.WireConnections = null;
            context.DrawProperties.BusConnections = null;

            context.DrawProperties.WireDisplay = context.Preferences.Get_WireAutoJunctionsDisplay();
            context.DrawProperties.BusDisplay = context.Preferences.Get_BusAutoJunctionsDisplay();

            context.DrawProperties.WireAutoJunctionsColor = ColorManager.FromDelphiColor(context.Preferences.Get_WireAutoJunctionsColor());
            context.DrawProperties.BusAutoJunctionsColor = ColorManager.FromDelphiColor(context.Preferences.Get_BusAutoJunctionsColor());
            // The preference sizes are used as indexes into JunctionSize, so they must lie inside
            // that table.
            context.DrawProperties.RadiusJunctionWire = SchematicConstants.JunctionSize[context.Preferences.Get_WireAutoJunctionsSize()];
            context.DrawProperties.RadiusJunctionBus = SchematicConstants.JunctionSize[context.Preferences.Get_BusAutoJunctionsSize()];
            context.DrawProperties.SelectionColor = ColorManager.FromDelphiColor(context.Preferences.Get_SelectionColor());

            context.DrawProperties.DisplayStringsAsRotated = context.Preferences.Get_DisplayStringsAsRotated();
            context.DrawProperties.AFDimLevel = context.Preferences.Get_AF_DimLevel();

            context.DrawProperties.PhysicalViewDimLevel = context.Preferences.Get_PhysicalViewDimLevel();

            context.DrawProperties.MarkManualParameters = context.Preferences.Get_MarkManualParameters();

            context.DrawProperties.ShowPinDesignator = context.Preferences.Get_ShowPinDesignator();

            // A document passed in is used as it is. Any other object resolves to its owner
            // document, and a null object gives null.
            ISchDocument argDocument = argGrafObject as ISchDocument ?? argGrafObject?.GetOwnerDocumentExt();

            context.DrawProperties.OwnerDocument = argDocument;
            // Without a document, the document-dependent fields below keep whatever values the
            // previous call left in them.
            if (context.DrawProperties.OwnerDocument == null)
                return;

            context.DrawProperties.DocumentAreaColor = ColorManager.FromDelphiColor(argDocument.GetState_AreaColor());
            context.DrawProperties.DocumentOwnBoundingRectangle = argDocument.GetState_OwnBoundingRectangle().ToRectangle();

            // When nothing is selected, FirstSelectedObj is not reset and keeps its earlier value.
            if (argDocument.GetState_SelectedObjects().Count() > 0)
                context.DrawProperties.FirstSelectedObj = argDocument.GetState_SelectedObjects().At(0);

            context.DrawProperties.IsInEditorView = argDocument.IsInEditorView();
            context.DrawProperties.DocumentIsMasked = argDocument.GetState_IsMasked();
            context.DrawProperties.DocumentIsDimmed = argDocument.GetState_Dimmed();

            // The junction colours are passed through the same per-object colour rule that drawing
            // uses, with the document as the object and the document area colour as the extra
            // argument.
            var docObjInfo = DrawObjectInfo.GetObjectInfo(null, argDocument);
            var color = context.DrawProperties.DocumentAreaColor;
            context.DrawProperties.WireAutoJunctionsColor = DrawGraphObjectBase.GetDrawingColorForObject(docObjInfo, context,
                context.DrawProperties.WireAutoJunctionsColor, color);
            context.DrawProperties.BusAutoJunctionsColor = DrawGraphObjectBase.GetDrawingColorForObject(docObjInfo, context,
                context.DrawProperties.BusAutoJunctionsColor, color);


            // Only a sheet supplies connection lists. Other documents leave them null.
            var sheet = context.DrawProperties.OwnerDocument as ISheet;
            if (sheet != null) {
                context.DrawProperties.WireConnections = sheet.GetState_WireConnections();
                context.DrawProperties.BusConnections = sheet.GetState_BusConnections();
            }

        }

        public void Export_ToScreen_Show(SCHInterfaces.IGraphicalObject argGrafObject, Rt_Schematic.TDrawQuality argDrawQuality, 
            bool argAllowHandles, bool argAllowGuideLines, bool argIgnoreEnableDraw)
        {
            var drawObjectInfo = DrawObjectInfo.GetObjectInfo(null, argGrafObject);
         
            // With no pending change, a redraw happens only when this object's group is missing
            // under the root group, for example after ObjectUpdated cleared it.
            bool changed = hasChanges;
            if (!changed) {
                var uniqueId = drawObjectInfo.GetUniqueIdentifier(context);
                changed = !context.Graphics.HasGroup("DocumentMainGroup", uniqueId, false);
            }
            if (changed || backgroundChanged) {
                // Measuring performance
                Stopwatch paintTimer = null;
                // Only sheets drawn from scratch, meaning their group is absent, are timed. Cheap
                // background-only repaints therefore do not skew the log.
                bool logTime = argGrafObject is ISheet && !context.Graphics.HasGroup("DocumentMainGroup", drawObjectInfo.GetUniqueIdentifier(context), false);
                if (logTime) {
                    paintTimer = new Stopwatch();
                    paintTimer.Start();
                }

                InitDrawProperties(argGrafObject);
                
                var group = context.Graphics.CreateOrFindGroup(null, "DocumentMainGroup"); // Root group
                // The last argument is true only when the background changed and nothing else did.
                DrawGraphObjectBase.Export_ToScreen_Show(context.CloneWithNewGroup(group), drawObjectInfo, argAllowHandles, argAllowGuideLines, argIgnoreEnableDraw, backgroundChanged && !changed);
                // The flags are cleared only after drawing returns. If drawing throws, they stay
                // set and the next call retries.
                hasChanges = false;
                backgroundChanged = false;

                if (logTime) {
                    paintingTimeLogger.RegisterMeasurement(paintTimer.ElapsedTicks);
                }
            }
        }

        /// <summary>
        /// Clears every group and draws only the selection. hasChanges is then set so the next
        /// normal show rebuilds the full document.
        /// </summary>
        public void Export_ToScreen_Show_SelectedOnly(SCHInterfaces.ISchDocument argDocument)
        {
            InitDrawProperties(argDocument);
            context.Graphics.ClearGroup(string.Empty, string.Empty);
            var group = context.Graphics.CreateOrFindGroup(null, "DocumentMainGroup"); // Root group
            DrawGraphObjectBase.Export_ToScreen_SelectedOnly(context.CloneWithNewGroup(group), argDocument);
            hasChanges = true;
        }

        private GeometryMaker.FontInfo GetFontInfo(int fontId)
        {
            int height = 0, width = 0;
            bool bold = false, italic = false, underline = false, strikeOut = false;
            var name = "Tahoma";
            // A font id of 0 means the horizontal system font. "Tahoma" is only the starting value
            // of the ref name, which GetFontSpec may overwrite.
            context.FontManager.GetFontSpec(fontId == 0 ? context.Settings.HorizontalSysFontId : fontId, 
                ref height, ref width, ref bold, ref italic, ref underline, ref strikeOut, ref name);

            // The height is scaled by 100000 before it goes into FontInfo, and the width argument
            // is passed as 0.
            return new GeometryMaker.FontInfo(height * 100000, 0, bold, italic, underline, strikeOut,
                name);
        }

        /// <summary>
        /// argUseCurrentZoom is not read. The measured size is rounded to whole units, and the
        /// FontInfo is disposed when the using block ends.
        /// </summary>
        public void GetStringWidthAndHeight(ref int argWidth, ref int argHeight, string argS, int argFontId,
            bool argUseCurrentZoom)
        {
            using (var fontInfo = GetFontInfo(argFontId)) {
                var res = context.Graphics.MeasureString(argS, fontInfo, false);
                argWidth = (int)Math.Round(res.X);
                argHeight = (int)Math.Round(res.Y);
            }
        }


        /// <summary>
        /// Converts world x to a pixel column. For example, zoom 0.5, Left 1000 and x 1200 give
        /// round(0.5*200) = 100.
        /// </summary>
        public int ZoomCorrectCoordX(int argX)
        {
            return (int) Math.Round(context.Settings.ZoomFactor*(argX - context.Settings.VirtualRect.Left));
        }

        /// <summary>
        /// Y is flipped because world y grows upward and pixel y grows downward. For example, zoom
        /// 0.5, Top 2000 and y 1800 give 100 pixels below the top edge.
        /// </summary>
        public int ZoomCorrectCoordY(int argY)
        {
            return (int) Math.Round(context.Settings.ZoomFactor*(context.Settings.VirtualRect.Top - argY));
        }

        /// <summary>
        /// A zoom of zero or below returns the input unchanged instead of scaling it.
        /// </summary>
        public int ZoomCorrect(int argX)
        {
            if (context.Settings.ZoomFactor > 0) {
                return (int)Math.Round(context.Settings.ZoomFactor * argX);
            }
            return argX;
        }

        /// <summary>
        /// Converts a pixel length to world units. For example, 100 pixels at zoom 0.5 gives 200. A
        /// zoom of zero or below returns the input unchanged.
        /// </summary>
        public int ReverseZoomCorrect(int argX)
        {
            if (context.Settings.ZoomFactor > 0) {
                return (int)Math.Round(1.0 / context.Settings.ZoomFactor * argX);
            }
            return argX;
        }

        /// <summary>
        /// Converts a pixel rectangle to world coordinates. A smaller pixel Top becomes a larger
        /// world Top, because the y conversion subtracts from VirtualRect.Top.
        /// </summary>
        public void SetClipRectangle(rt_basic.TRect argR)
        {
            var clipRect = new TCoordRect
            {
                Left = ReverseZoomCorrectCoordX(argR.Left),
                Right = ReverseZoomCorrectCoordX(argR.Right),
                Bottom = ReverseZoomCorrectCoordY(argR.Bottom),
                Top = ReverseZoomCorrectCoordY(argR.Top)
            };
            context.Settings.ClipRectangle = clipRect;
        }

        /// <summary>
        /// This is the inverse of ZoomCorrectCoordX. For example, pixel 100 at zoom 0.5 with Left
        /// 1000 gives 1200.
        /// </summary>
        public int ReverseZoomCorrectCoordX(int argX)
        {
            if (context.Settings.ZoomFactor > 0) {
                return (int)Math.Round(1.0 / context.Settings.ZoomFactor * argX) + context.Settings.VirtualRect.Left;
            }
            return argX;
        }

        public int ReverseZoomCorrectCoordY(int argY)
        {
            if (context.Settings.ZoomFactor > 0) {
                return context.Settings.VirtualRect.Top - (int)Math.Round(1.0 / context.Settings.ZoomFactor * argY);
            }
            return argY;
        }

        /// <summary>
        /// Same conversion as the integer version but without rounding, so fractional pixel
        /// positions survive.
        /// </summary>
        public float ReverseZoomCorrectCoordXSingle(float argX)
        {
            if (context.Settings.ZoomFactor > 0) {
                return (float)(1.0 / context.Settings.ZoomFactor * argX) +
                       context.Settings.VirtualRect.Left;
            }
            return argX;
        }

        public float ReverseZoomCorrectCoordYSingle(float argY)
        {
            if (context.Settings.ZoomFactor > 0) {
                return context.Settings.VirtualRect.Top -
                       (float)(1.0 / context.Settings.ZoomFactor * argY);
            }
            return argY;
        }

        /// <summary>
        /// Converts the rectangle in place from world to pixel coordinates.
        /// </summary>
        public void ZoomCorrectRectangle(ref rt_basic.TRect argRect)
        {
            argRect.Left = ZoomCorrectCoordX(argRect.Left);
            argRect.Top = ZoomCorrectCoordY(argRect.Top);
            argRect.Right = ZoomCorrectCoordX(argRect.Right);
            argRect.Bottom = ZoomCorrectCoordY(argRect.Bottom);
        }

        public bool IsPointOnHandle(int argHandleX, int argHandleY, rt_basic.TLocation argPoint)
        {
            return context.Settings.IsPointOnHandle(argHandleX, argHandleY, argPoint.X, argPoint.Y);
        }

        public void Export_ToScreen_MiniView(SCHInterfaces.IGraphicalObject argDocument)
        {
        }

        /// <summary>
        /// The hit test uses the shared context directly, not a clone bound to a group.
        /// </summary>
        public THitTestResult GetState_HitTestResult(SCHInterfaces.IGraphicalObject argGrafObject, 
            SCHInterfaces.ISCHHitTester hitTester, int argX, int argY)
        {
            InitDrawProperties(argGrafObject);
            return DrawGraphObjectBase.GetState_HitTestResult(context, argGrafObject, hitTester, argX, argY);
        }

        public void StartDraw(IntPtr argDC)
        {
        }
        
        /// <summary>
        /// Only the named temporary groups are cleared. The document groups stay cached.
        /// </summary>
        private void InternalClearTempGroups(bool inverted, bool cursor, bool overlay)
        {
            if (inverted) {
                context.Graphics.ClearGroup(string.Empty, "InvertedObjects");
            }
            if (cursor) {
                context.Graphics.ClearGroup(string.Empty, "CursorGroup");
            }
            if (overlay) {
                context.Graphics.ClearGroup(string.Empty, "OverleyGroup");
            }
        }

        /// <summary>
        /// Maps VirtualRect through the default draw transform to get the source rectangle, then
        /// replays every stored group onto the given target.
        /// </summary>
        private void PresentToGraphics(GeometryMaker.I2DGraphics graphics)
        {
            double virtRectFrom = context.Settings.VirtualRect.Left;
            double virtRectTo = context.Settings.VirtualRect.Right;
            double virtRectFromY = context.Settings.VirtualRect.Top;
            double virtRectToY = context.Settings.VirtualRect.Bottom;
            context.Settings.DefaultDrawTransform.ApplyCoordXY(ref virtRectFrom, ref virtRectFromY);
            context.Settings.DefaultDrawTransform.ApplyCoordXY(ref virtRectTo, ref virtRectToY);
            // Min and max pick the upper and lower y values, so the rectangle is valid whichever
            // way the transform turns y.
            var rect = new SharpDX.Mathematics.Interop.RawRectangleF((float)virtRectFrom, (float)Math.Min(virtRectFromY, virtRectToY), (float)virtRectTo, (float)Math.Max(virtRectFromY, virtRectToY));
            var reverseZoom = context.Settings.DefaultDrawTransform.ReverseZoom(context.Settings.ZoomFactor);
            var scale = System.Numerics.Matrix3x2.CreateScale((float)reverseZoom);
            var translation = System.Numerics.Matrix3x2.CreateTranslation((float)(-rect.Left), (float)(-rect.Top));
            // System.Numerics multiplies row vectors, so translation*scale shifts first and scales
            // second. For example, with Left 200, Top 50 and reverseZoom 2, the point (200,50)
            // lands at (0,0) and (210,50) lands at (20,0).
            scale = translation * scale;


            // The transform is popped when the using block ends, even if Present throws.
            using (graphics.PushTransform(scale)) {
                context.Graphics.Present(graphics, rect, (float)reverseZoom);
            }
        }

        /// <summary>
        /// Cached resources belong to the old target, so they are cleared before the old target is
        /// disposed and a new Direct2D target is made for wnd.
        /// </summary>
        private void UpdateDirect2DGraphics(IntPtr wnd)
        {
            graphicsParams.Window = wnd;
            graphicsParams.HDC = IntPtr.Zero;
            context.Graphics.ClearCache();
            (cachedGraphics as IDisposable)?.Dispose();
            cachedGraphics = new GeometryMaker.Direct2DGraphics(wnd);
        }

        public void PresentToWnd(IntPtr wnd)
        {
            // A new window, or a target dropped by an earlier failure or size change, leads to a
            // fresh target before presenting.
            if (graphicsParams.Window != wnd || (cachedGraphics == null)) {
                UpdateDirect2DGraphics(wnd);
            }

            // The inverted-object overlay is made partly transparent (alpha 125) on each present
            // in which it exists.
            if (context.Graphics.HasGroup("InvertedObjects", "", false)) {
                context.Graphics.MakeGroupTransparent("InvertedObjects", 125);
            }

            try {
                PresentToGraphics(cachedGraphics);
            }
            catch (SharpDX.SharpDXException exception) {
                // For these two result codes, the cache and target are dropped without throwing
                // and nothing is shown this time. The null target is rebuilt on the next call
                // through the check above. Any other code is rethrown.
                if (exception.ResultCode.Code == -2005270523 || exception.ResultCode.Code == -2003238900) {
                    context.Graphics.ClearCache();
                    (cachedGraphics as IDisposable)?.Dispose();
                    cachedGraphics = null;
                }
                else {
                    throw;
                }
            }
        }

        public void PresentToDC(IntPtr dc)
        {
            context.Graphics.ClearCache(); ; // to ensure we have no Direct2D objects left 
            // A GDI target is created for this one call and disposed afterwards. cachedGraphics is
            // not touched.
            using(var graphics = new SchGdiGraphics(dc)) {
                PresentToGraphics(graphics);
                context.Graphics.ClearCache(); // to ensure we have no GDI+ objects left
            }
        }

        /// <summary>
        /// The call is accepted and nothing is drawn.
        /// </summary>
        public void DrawFixedWidthBox(int argX1, int argY1, int argX2, int argY2, rt_basic.TPenStyle argPenStyle,
            uint argPenColor)
        {
        }

        public void SetState_InvertMode(bool argValue)
        {
        }

        /// <summary>
        /// Draws the object into the "InvertedObjects" group, which PresentToWnd shows with
        /// transparency.
        /// </summary>
        public void Export_ToScreen_Invert(SCHInterfaces.IGraphicalObject argGrafObject)
        {
            InitDrawProperties(argGrafObject);
            var group = context.Graphics.CreateOrFindGroup(null, "InvertedObjects");
            // Inverted is raised only for this draw. The finally block lowers it even if drawing
            // throws, so later paints are not affected.
            context.Settings.Inverted = true;
            try {
                DrawGraphObjectBase.Export_ToScreen_Show(context.CloneWithNewGroup(group),
                    DrawObjectInfo.GetObjectInfo(context, argGrafObject), false, false, true, false);
            }
            finally {
                context.Settings.Inverted = false;
            }
        }

        /// <summary>
        /// Replaces the previous cursor drawing with a new one in "CursorGroup". The arm length is
        /// 50 pixels converted to world units, so the cursor keeps its size on screen at any zoom.
        /// </summary>
        public void InvertCursor(int argLastCursorX, int argLastCursorY, uint argColor, TCursorShape argCursorShape)
        {
            if (context.Graphics.HasGroup("CursorGroup", "", false)) {
                context.Graphics.ClearGroup(string.Empty, "CursorGroup");
            }

            var len = ReverseZoomCorrect(50);
            var pen = new GeometryMaker.PenInfo(Color.FromArgb(125, ColorManager.FromDelphiColor(argColor)), 0);
            var group = context.Graphics.CreateOrFindGroup(null, "CursorGroup");
            switch (argCursorShape) {
                case TCursorShape.csCrossHair:
                    group.DrawLine(pen, argLastCursorX - len, argLastCursorY, argLastCursorX + len, argLastCursorY);
                    group.DrawLine(pen, argLastCursorX, argLastCursorY - len, argLastCursorX, argLastCursorY + len);
                    return;

                // The full cross is limited to the overlap of the visible rectangle and the world,
                // so its lines end at the world edge when the view extends past it.
                case TCursorShape.csFullCross: {
                    var virtRect = context.Settings.VirtualRect;
                    virtRect.Left = Math.Max(virtRect.Left, context.Settings.VirtualWorld.Left);
                    virtRect.Right = Math.Min(virtRect.Right, context.Settings.VirtualWorld.Right);
                    virtRect.Bottom = Math.Max(virtRect.Bottom, context.Settings.VirtualWorld.Bottom);
                    virtRect.Top = Math.Min(virtRect.Top, context.Settings.VirtualWorld.Top);
                    virtRect.Width = virtRect.Right - virtRect.Left;
                    virtRect.Height = (virtRect.Top - virtRect.Bottom);

                    group.DrawLine(pen, virtRect.Left, argLastCursorY, virtRect.Right, argLastCursorY);
                    group.DrawLine(pen, argLastCursorX, virtRect.Top, argLastCursorX, virtRect.Bottom);
                    return;
                }

                case TCursorShape.csTiltedCross:
                    group.DrawLine(pen, argLastCursorX - len, argLastCursorY - len, argLastCursorX + len, argLastCursorY + len);
                    group.DrawLine(pen, argLastCursorX - len, argLastCursorY + len, argLastCursorX + len, argLastCursorY - len);
                    return;

                // The arm shrinks by integer division. For example, at zoom 1, 50/7 gives 7.
                case TCursorShape.csSmallTiltedCross:
                    len /= 7;
                    group.DrawLine(pen, argLastCursorX - len, argLastCursorY - len, argLastCursorX + len, argLastCursorY + len);
                    group.DrawLine(pen, argLastCursorX - len, argLastCursorY + len, argLastCursorX + len, argLastCursorY - len);
                    return;
            }
        }

        /// <summary>
        /// Always reports false. SetState_InvertMode stores nothing.
        /// </summary>
        public bool GetState_InvertMode()
        {
            return false;
        }

        public void Export_ToScreen_InvertedCutoutSegment(SCHInterfaces.IGraphicalObject argGrafObject,
            int argSegmentIndex, rt_basic.TLocation argStart, rt_basic.TLocation argStop, bool argDrawBox,
            bool argDrawMarkers)
        {
            InitDrawProperties(argGrafObject);

            // The bus drawing object handles the segment for any argGrafObject. If the factory
            // returns null, the ?. makes the call do nothing.
            GraphicsFactory.GetGraphicalObjectDrawing(TObjectId.eBus)
                ?.Export_ToScreen_InvertedCutoutSegment(context, argGrafObject, argSegmentIndex, argStart.ToPoint(),
                    argStop.ToPoint(), argDrawBox, argDrawMarkers);
        }

        /// <summary>
        /// Measures the letter "W" in the given font and scales the measured height by the current
        /// zoom.
        /// </summary>
        public int GetScreenFontHeight(int argFontId)
        {
            int width = 0, height = 0;
            GetStringWidthAndHeight(ref width, ref height, "W", argFontId, false);
            return ZoomCorrect(height);
        }

        public void DrawGraphic_CenteredAboutLocation(int argX, int argY, uint argGraphic)
        {
            var group = context.Graphics.CreateOrFindGroup(null, "OverleyGroup");
            using (var bitmap = System.Drawing.Image.FromHbitmap((IntPtr)argGraphic)) {
                // The half sizes are world units, so the bitmap keeps its pixel size on screen.
                int halfWidth = ReverseZoomCorrect(bitmap.Width)/2;
                int halfHeight = ReverseZoomCorrect(bitmap.Height)/2;
                var image = (System.Drawing.Bitmap) bitmap.Clone();
                // The colour of the top-left pixel of the copy becomes transparent.
                image.MakeTransparent(image.GetPixel(0, 0));
                group.DrawImage(image, argX - halfWidth, argY - halfHeight, argX + halfWidth, argY + halfHeight, 1, true);
            }

        }

        public void ResetClipRectangle()
        {
        }

        /// <summary>
        /// Draws an X whose arms reach 8 pixels, converted to world units, in the overlay group.
        /// </summary>
        public void DrawHighlightedGridSpot(int argX, int argY)
        {
            var num = ReverseZoomCorrect(8);
            var pen = new GeometryMaker.PenInfo(ColorManager.GridSpot);
            var group = context.Graphics.CreateOrFindGroup(null, "OverleyGroup");
            group.DrawLine(pen, argX - num, argY - num, argX + num, argY + num);
            group.DrawLine(pen, argX + num, argY - num, argX - num, argY + num);
        }

        public void DrawHighlightedLineSpot(int argX, int argY)
        {
            var num = ReverseZoomCorrect(8);
            var pen = new GeometryMaker.PenInfo(ColorManager.HotSpot);
            var group = context.Graphics.CreateOrFindGroup(null, "OverleyGroup");
            group.DrawLine(pen, argX - num, argY - num, argX + num, argY + num);
            group.DrawLine(pen, argX + num, argY - num, argX - num, argY + num);
        }

        /// <summary>
        /// Draws an X plus a vertical and a horizontal stroke, each reaching 12 pixels, converted
        /// to world units, in the overlay group.
        /// </summary>
        public void DrawHighlightedHotSpot(int argX, int argY)
        {
            var num = ReverseZoomCorrect(12);
            var pen = new GeometryMaker.PenInfo(ColorManager.HotSpot);
            var group = context.Graphics.CreateOrFindGroup(null, "OverleyGroup");
            group.DrawLine(pen, argX - num, argY - num, argX + num, argY + num);
            group.DrawLine(pen, argX + num, argY - num, argX - num, argY + num);
            group.DrawLine(pen, argX, argY - num, argX, argY + num);
            group.DrawLine(pen, argX + num, argY, argX - num, argY);
        }

        public void DrawFocusRect(rt_basic.TRect argRect)
        {
            var pen = new GeometryMaker.PenInfo(Color.Black, dash: GeometryMaker.DashStyleInfo.Dash);
            var group = context.Graphics.CreateOrFindGroup(null, "OverleyGroup");
            // The rectangle edges are passed on exactly as given.
            group.DrawRectangle(pen, argRect.Left, argRect.Top, argRect.Right, argRect.Bottom);
        }

        public void DrawLine(int argX1, int argY1, int argX2, int argY2, rt_basic.TPenStyle argPenStyle, int argPenWidth,
            uint argPenColor)
        {
            var pen = new GeometryMaker.PenInfo(ColorManager.FromDelphiColor(argPenColor), argPenWidth, argPenStyle.ToDashStyle());
            var group = context.Graphics.CreateOrFindGroup(null, "OverleyGroup");
            group.DrawLine(pen, argX1, argY1, argX2, argY2);
        }

        /// <summary>
        /// The call is accepted and nothing is drawn.
        /// </summary>
        public void DrawColoredBox(int argX1, int argY1, int argX2, int argY2, rt_basic.TPenStyle argPenStyle,
            int argBrushStyle, uint argPenColor, uint argBrushColor, int argPenWidth, IStyleEffect argStyleEffect)
        {
                
        }

        public void DrawColoredCircle(int argX, int argY, int argRadius, rt_basic.TPenStyle argPenStyle,
            int argBrushStyle, uint argPenColor, uint argBrushColor, int argPenWidth)
        {
            var group = context.Graphics.CreateOrFindGroup(null, "OverleyGroup");
            // With brush style 0, the circle is filled with the pen colour, not argBrushColor,
            // before the outline is drawn. Width and height are passed as the diameter.
            if (argBrushStyle == 0) {
                var brush = new GeometryMaker.BrushInfo(ColorManager.FromDelphiColor(argPenColor));
                group.FillEllipse(brush, argX, argY, argRadius*2, argRadius*2);
            }

            var pen = new GeometryMaker.PenInfo(ColorManager.FromDelphiColor(argPenColor), argPenWidth,
                argPenStyle.ToDashStyle());
            group.DrawEllipse(pen, argX, argY, argRadius*2, argRadius*2);
        }

        public void DrawWorkSpace(SCHInterfaces.IGraphicalObject argSheet)
        {
            // A non-document sheet argument reaches the workspace drawing as null because of the
            // as cast.
            InitDrawProperties(argSheet);

            var group = context.Graphics.CreateOrFindGroup(null, "WorkSpaceGroup"); // Root group
            DrawGraphObjectBase.Export_ToScreen_Workspace(context.CloneWithNewGroup(group), argSheet as ISchDocument);
        }

        public void DrawTemplate(SCHInterfaces.IGraphicalObject argTemplate)
        {
            InitDrawProperties(argTemplate);

            var group = context.Graphics.CreateOrFindGroup(null, "TemplateGroup"); // Root group
            // The template is redrawn on every call. It is not gated by hasChanges.
            DrawGraphObjectBase.Export_ToScreen_Show(context.CloneWithNewGroup(group), DrawObjectInfo.GetObjectInfo(context, argTemplate), false, false, true, false);

        }

        public SCHInterfaces.IGeometryData2D GetGeometryData(SCHInterfaces.IGraphicalObject argGrafObject)
        {
            // Always returns null.
            return null;
        }

        /// <summary>
        /// Lists the object kinds whose transparent background is also stored in
        /// "TransparentBackGroup", so updates and deletes must clear that entry too.
        /// </summary>
        private bool CanHaveTransparentBack(DrawObjectInfo obj)
        {
            var id = obj.ObjectId;
            return id == TObjectId.eTextFrame || id == TObjectId.eTextFrameMappingData ||
                   id == TObjectId.eTextFrameRenderData || id == TObjectId.eImage || id == TObjectId.eNoERC ||
                   id == TObjectId.eSchHarness;
        }

        public void ObjectUpdated(SCHInterfaces.IGraphicalObject argGrafObject, string argGroup)
        {
            // A null object means everything changed. The root group, all temporary groups and the
            // selection are cleared.
            if (argGrafObject == null) {
                context.Graphics.ClearGroup(string.Empty, "DocumentMainGroup");
                ClearTempGroups(true, true, true);
                context.Graphics.ClearGroup("DocumentMainGroup", "SelectionGroup");
            }
            else {
                var drawObject = DrawObjectInfo.GetObjectInfo(null, argGrafObject);
                var uniqueId = drawObject.GetUniqueIdentifier(context);
                context.Graphics.ClearGroup("DocumentMainGroup", uniqueId);

                // The container is cleared as well, unless it is unknown or the document itself,
                // so that a parent whose cached drawing includes this object is redrawn.
                var gc = DrawObjectInfo.GetObjectInfo(null, argGrafObject.GetState_GraphicalContainer());
                var objId = gc?.ObjectId ?? TObjectId.eUnknown;

                if (objId != TObjectId.eUnknown && objId != TObjectId.eDocument) 
                {
                    uniqueId = gc.GetUniqueIdentifier(context);
                    context.Graphics.ClearGroup("DocumentMainGroup", uniqueId);
                }
                if (context.Graphics.HasGroup("DocumentMainGroup", "SelectionGroup", false))
                {
                    context.Graphics.ClearGroup("DocumentMainGroup", "SelectionGroup");
                }
                if (CanHaveTransparentBack(drawObject))
                {
                    context.Graphics.ClearGroup("TransparentBackGroup", drawObject.GetTransparentBackId(context));
                }
            }
            // Set in both branches, so the next Export_ToScreen_Show redraws.
            hasChanges = true;
        }

        /// <summary>
        /// Only the container group is cleared. The new object has no group yet and is drawn on the
        /// next show because hasChanges is set.
        /// </summary>
        public void ObjectAdded(SCHInterfaces.IGraphicalObject argObj)
        {
            var gc = DrawObjectInfo.GetObjectInfo(null, argObj.GetState_GraphicalContainer());
            var objId = gc?.ObjectId ?? TObjectId.eUnknown;

            if (objId != TObjectId.eUnknown && objId != TObjectId.eDocument) {
                var uniqueId = gc.GetUniqueIdentifier(context);
                context.Graphics.ClearGroup("DocumentMainGroup", uniqueId);
            }
            hasChanges = true;
        }

        /// <summary>
        /// The deleted object's group is removed from "DocumentItemsGroup". This method does not
        /// set hasChanges.
        /// </summary>
        public void ObjectDeleted(SCHInterfaces.IGraphicalObject argObj)
        {
            var deleted = DrawObjectInfo.GetObjectInfo(null, argObj);
            var uniqueId = deleted.GetUniqueIdentifier(context);

            context.Graphics.DeleteGroup("DocumentItemsGroup", uniqueId);
            if (CanHaveTransparentBack(deleted)) {
                context.Graphics.ClearGroup("TransparentBackGroup", deleted.GetTransparentBackId(context));
            }
            if (context.Graphics.HasGroup("DocumentMainGroup", "SelectionGroup", false)) {
                context.Graphics.ClearGroup("DocumentMainGroup", "SelectionGroup");
            }
        }

        /// <summary>
        /// Draws a marker only when every check passes: the object is a junction, the
        /// manual-junction display preference is on, the owner is a sheet, a connection exists at
        /// the junction, that connection joins at least three objects, and it is a manual junction.
        /// </summary>
        public void DrawSelectedManualJunctionConnectionStatus(SCHInterfaces.IGraphicalObject argObj)
        {
            var junction = argObj as IJunction;
            if (junction == null) return;

            if (!context.Preferences.Get_ManualJunctionsDisplay()) return;

            var sheet = argObj.GetOwnerDocumentExt() as ISheet;
            if (sheet == null) return;

            var loc = junction.GetState_Location();
            var wireConnections = sheet.GetState_WireConnections();


            var conn = wireConnections.GetConnectionAt(loc) ;
            if (conn == null) return;

            if (conn.GetState_ObjectsCount() < 3) return;

            if (conn.GetState_IsManualJunction() == false) return;


            // The radius is the preference size from JunctionSize plus 1. Brush style 0 makes
            // DrawColoredCircle fill the circle, and it lands in the overlay group.
            var s = SchematicConstants.JunctionSize[context.Preferences.Get_ManualJunctionsSize()] + 1;
            var color = context.Preferences.Get_ManualJunctionsColor();
            DrawColoredCircle(loc.X, loc.Y, s, 0, 0, color, color, 0);
        }

        public void ClearTempGroups(bool argInverted, bool argCursor, bool argOverlay)
        {
            InternalClearTempGroups(argInverted, argCursor, argOverlay);
        }

        public void Export_ToSvg(SCHInterfaces.IGraphicalObject argGrafObject, string argFileName)
        {
            // Clearing every group and forcing hasChanges makes the show below rebuild the whole
            // drawing at best quality before it is written out.
            context.Graphics.ClearGroup(string.Empty, string.Empty);
            hasChanges = true; // Force
            Export_ToScreen_Show(argGrafObject, TDrawQuality.dqBestQuality, false, false, false);

            // The output size is the visible rectangle's world size scaled by the default
            // transform's zoom.
            double width = Utils.MathAbs(context.Settings.VirtualRect.Right - context.Settings.VirtualRect.Left);
            double height = Utils.MathAbs(context.Settings.VirtualRect.Top - context.Settings.VirtualRect.Bottom);
            width = context.Settings.DefaultDrawTransform.ApplyZoom(width);
            height = context.Settings.DefaultDrawTransform.ApplyZoom(height);

            var svg = new GeometryMaker.SVG.SvgGraphics(argFileName, (float)width, (float)height, argGrafObject.GetState_UniqueId());
            PresentToGraphics(svg);
            // The groups are cleared again and hasChanges is raised, so the next screen paint
            // rebuilds from scratch.
            context.Graphics.ClearGroup(string.Empty, string.Empty);
            hasChanges = true;
        }
       
        #endregion
    }
}
