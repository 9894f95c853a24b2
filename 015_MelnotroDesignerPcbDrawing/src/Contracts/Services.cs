using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Media;

namespace Melnotro.Designer.PcbDrawing.Contracts
{
    public interface IComponentCompositionService
    {
        void SatisfyImportsOnce(object part);
    }

    public interface IMeasurementUnitsService
    {
        double MmsToPoints(double mms);
        double MilsToPoints(double mils);
        double PointsToMms(double points);
        double PointsToMils(double points);
    }

    /// <summary>Length conversions; a point is 1/96 inch.</summary>
    [Export(typeof(IMeasurementUnitsService))]
    public class MeasurementUnitsService : IMeasurementUnitsService
    {
        private const double PointsInInch = 96;
        private const double MmsInInch = 25.4;
        private const double MilsInInch = 1000;

        public static double PointsToInches(double points) => points / PointsInInch;

        public double MmsToPoints(double mms) => mms / MmsInInch * PointsInInch;
        public double MilsToPoints(double mils) => mils / MilsInInch * PointsInInch;
        public double PointsToMms(double points) => points / PointsInInch * MmsInInch;
        public double PointsToMils(double points) => points / PointsInInch * MilsInInch;
    }

    public class FormattedTextLine
    {
        public int TextStartIndex { get; set; }
        public int TextLength { get; set; }
        public Size Size { get; set; }
    }

    public class FormattedTextFragment
    {
        public double Height { get; set; }
        public IList<FormattedTextLine> FormattedLines { get; } = new List<FormattedTextLine>();
    }

    public interface ITextCachingService
    {
        FormattedTextFragment GetFormattedText(string text, FontStyle font, Color color, HorizontalAlignment horizontalAlignment, double? maxTextWidth);
    }

    /// <summary>State of a running job shown by a progress form.</summary>
    public class UiProgressData
    {
        public string Text { get; set; }
        public int Maximum { get; set; }
        public int Value { get; set; }
    }

    public interface IUiService
    {
        void ReportProgress(UiProgressData progressData, string text, int maximum, int value);
    }

    public interface IDocumentCommand
    {
        void Execute();
        void Undo();
    }

    public interface ICommandsService
    {
        void BeginMultiCommandTransaction();
        void Execute(IDocumentCommand command);
        void CommitMultiCommandTransaction(bool discardIfEmpty);
    }

    /// <summary>Adds an item to a page, or removes it; undo does the opposite.</summary>
    public class AddOrRemoveDocumentItemCommand : IDocumentCommand
    {
        public DrawingDocument Document { get; set; }
        public DrawingDocumentPage Page { get; set; }
        public DrawingDocumentItem Item { get; set; }
        public bool Add { get; set; }

        public void Execute() => Apply(Add);
        public void Undo() => Apply(!Add);

        private void Apply(bool add)
        {
            if (add) Page.Items.Add(Item);
            else Page.Items.Remove(Item);
        }
    }

    public interface IDrawingDocumentRenderer
    {
        DrawingDocument Document { get; }
        void RenderToWrapper(DrawingContextWrapper wrapper);
    }

    public abstract class StreamGeometryWrapper
    {
        public abstract void BeginFigure(Point startPoint, bool isFilled, bool isClosed);
        public abstract void LineTo(Point point, bool isStroked, bool isSmoothJoin);
        public abstract void ArcTo(Point point, double radius, bool isLargeArc, SweepDirection sweepDirection, bool isSmoothJoin);
        public abstract void AddEllipse(Point center, Size radius, bool isFilled);
        public abstract void Draw(LineStyle lineStyle, FillStyle fillStyle);
    }

    /// <summary>Drawing calls of a renderer, sent to a screen, printer or export target.</summary>
    public abstract class DrawingContextWrapper
    {
        public void PushTransform(Transform transform) => PushTransformInScope(transform);
        public void PushTranslateTransform(double x, double y) => PushTranslateTransformInScope(x, y);
        public void PushRotateTransform(double angleInDegrees, double centerX, double centerY) => PushRotateTransformInScope(angleInDegrees, centerX, centerY);
        public void PushScaleTransform(double x, double y) => PushScaleTransformInScope(x, y);
        public void PopTransform() => PopTransformInScope();

        protected abstract void PushTransformInScope(Transform transform);
        protected abstract void PushTranslateTransformInScope(double x, double y);
        protected abstract void PushRotateTransformInScope(double angleInDegrees, double centerX, double centerY);
        protected abstract void PushScaleTransformInScope(double x, double y);
        protected abstract void PopTransformInScope();

        public abstract void PushClip(StreamGeometryWrapper clip);
        public abstract void PopClip();
        public abstract void DrawArc(Rect rect, double startAngle, double sweepAngle, LineStyle lineStyle, FillStyle fillStyle);
        public abstract void DrawLine(Point p1, Point p2, LineStyle lineStyle, PenLineCap startLineCap = PenLineCap.Round, PenLineCap endLineCap = PenLineCap.Round);
        public abstract void DrawRectangle(Rect rect, LineStyle lineStyle, FillStyle fillStyle);
        public abstract void DrawRoundedRectangle(Rect rect, Size radius, LineStyle lineStyle, FillStyle fillStyle);
        public abstract void DrawBitmap(Rect rect, System.Drawing.Bitmap bitmap);
        public abstract void DrawText(string text, Point location, FontStyle font, Color color, HorizontalAlignment horizontalAlignment = HorizontalAlignment.Left,
            VerticalAlignment verticalAlignment = VerticalAlignment.Top, double? maxTextWidth = null, double? maxTextHeight = null);
        public abstract StreamGeometryWrapper CreateStreamGeometry();

        public abstract bool IsPdf { get; }
        public abstract bool IsExport { get; }
        public abstract bool IsDirectX { get; }
        public abstract bool IsWpf { get; }
        public abstract bool IsScreen { get; }
        public abstract bool IsSnap { get; }
    }
}
