/*
 * Builds a silkscreen layer as a plain box the size of the layer and, when Texture is set, paints
 * a component marking on one of its faces. Rebuild creates the box and sets its materials, name
 * and Content, then calls ApplyTextureToBox, which draws through the DrawTexture override.
 * DrawTexture finds the drawing area of the face chosen by TexturedSide. It draws a capacitor
 * symbol labelled C3 and a resistor symbol labelled R5 there with a half-transparent white pen,
 * all sized as fractions of that area.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using HelixToolkit.Wpf;
using Melnotro.LayerStackManager.Abstractions;

namespace Melnotro.LayerStackManager.Visualization
{	
	internal class SilkscreenLayerModel : LayerModel
	{	
		public bool Texture { get; set; }
		public TextureOrientation TexturedSide { get; set; }
		
		public SilkscreenLayerModel(ILayer baseLayer)
			:
			base(baseLayer)
		{
		}
		
		public override void Rebuild()
		{	
			GeometryModel3D boxGeometryModel = GetBoxWithCutsGeometry(Width, Length, Height, null);
			boxGeometryModel.Material = FrontMaterial;
			boxGeometryModel.BackMaterial = BackMaterial;
			AttachedProperties.SetName(boxGeometryModel, Layer.Name);
			Content = boxGeometryModel;
			
			if (Texture)
				ApplyTextureToBox(boxGeometryModel, Width, Length, Height, Outline, Hatch);
		}	
		
		protected override void DrawTexture(DrawingContext drawingContext, int imageWidth, int imageHeight, List<DrawInfo> drawList)
		{
			// Any value other than Top, including DownTextureFront, selects the bottom face.
			FaceOrientation faceSide = (TexturedSide == TextureOrientation.Top) ?
				FaceOrientation.Top : FaceOrientation.Bottom;

			DrawInfo drawInfo = drawList.FirstOrDefault(di => di.FaceSide == faceSide);
			// Nothing is drawn when the list holds no entry for the chosen face.
			if (drawInfo == null) return;
					
			// This moves the origin to the face's rectangle, so the marking coordinates below are
			// relative to it; the final Pop undoes it.
			drawingContext.PushTransform(new TranslateTransform(drawInfo.Rect.Left, drawInfo.Rect.Top));
			// The sizes are truncated to whole units, and every position below is a fraction of
			// them.
			int w = (int)drawInfo.Rect.Width;
			int h = (int)drawInfo.Rect.Height;
			Color textureColor = Colors.White;
			// An alpha of 128 out of 255 gives roughly half-transparent white.
			textureColor = Color.FromArgb(128, textureColor.R, textureColor.G, textureColor.B);
			Pen boldPen = new Pen(new SolidColorBrush(textureColor), 4);
			
			//C3
			
			double via1Radius = w * 0.02;
			System.Windows.Point via1Position = new System.Windows.Point(w * 0.2, h * 0.2);
			
			System.Windows.Point via2Position = new System.Windows.Point(w * 0.2, h * 0.7);
			
			// Each pad circle is centered one radius beyond its lead end, so the circle touches
			// the lead.
			drawingContext.DrawEllipse(null, boldPen, new System.Windows.Point(via1Position.X, via1Position.Y - via1Radius), via1Radius, via1Radius);
			drawingContext.DrawEllipse(null, boldPen, new System.Windows.Point(via2Position.X, via2Position.Y + via1Radius), via1Radius, via1Radius);
			
			// Each lead covers 45% of the pad distance, leaving a 10% gap between the plates. For
			// h 1000 the pads are 500 apart, the leads are 225 long and the plates sit at y 425
			// and 475.
			double c3InternalLength = (via2Position - via1Position).Length * 0.45;
			
			System.Windows.Point via1TermPoint = new System.Windows.Point(via1Position.X, via1Position.Y + c3InternalLength);
			System.Windows.Point via2TermPoint = new System.Windows.Point(via2Position.X, via2Position.Y - c3InternalLength);
			
			drawingContext.DrawLine(boldPen, via1Position, via1TermPoint);
			drawingContext.DrawLine(boldPen, via2Position, via2TermPoint);
			
			// The variable is reused as half the plate length, so each plate is 0.2 of w wide.
			c3InternalLength = w * 0.2 * 0.5;
			
			drawingContext.DrawLine(boldPen, new System.Windows.Point(via1TermPoint.X - c3InternalLength, via1TermPoint.Y), 
				new System.Windows.Point(via1TermPoint.X + c3InternalLength, via1TermPoint.Y));
				
			drawingContext.DrawLine(boldPen, new System.Windows.Point(via2TermPoint.X - c3InternalLength, via2TermPoint.Y), 
				new System.Windows.Point(via2TermPoint.X + c3InternalLength, via2TermPoint.Y));
			
			FormattedText formattedText = Utils.CreateText("C3", 40, textureColor, false, "Verdana, Arial");
			System.Windows.Point textPos = new System.Windows.Point(w * 0.05, h * 0.6);
			// The label is rotated about its own anchor so it reads upwards beside the part; the
			// transform is popped right after drawing.
			drawingContext.PushTransform(new RotateTransform(-90, textPos.X, textPos.Y));
			drawingContext.DrawText(formattedText, textPos);
			drawingContext.Pop();
			
			
			// R5			
			
			via1Position = new System.Windows.Point(w * 0.7, h * 0.35);
			
			via2Position = new System.Windows.Point(w * 0.7, h * 0.9);
			
			drawingContext.DrawEllipse(null, boldPen, new System.Windows.Point(via1Position.X, via1Position.Y - via1Radius), via1Radius, via1Radius);
			drawingContext.DrawEllipse(null, boldPen, new System.Windows.Point(via2Position.X, via2Position.Y + via1Radius), via1Radius, via1Radius);
			
			// Each lead covers 20% of the pad distance, and the body fills the middle 60%; for h
			// 1000 the leads end at y 460 and 790.
			double r5InternalLength = (via2Position - via1Position).Length * 0.2;
			
			via1TermPoint = new System.Windows.Point(via1Position.X, via1Position.Y + r5InternalLength);
			via2TermPoint = new System.Windows.Point(via2Position.X, via2Position.Y - r5InternalLength);
			
			drawingContext.DrawLine(boldPen, via1Position, via1TermPoint);
			drawingContext.DrawLine(boldPen, via2Position, via2TermPoint);
			
			double rectHeight = (via1TermPoint - via2TermPoint).Length;
			// The body width is 35% of its height; with the 330-high body above, that is 115.5.
			double rectWidth = rectHeight * 0.35;
			
			drawingContext.DrawRectangle(null, boldPen, new Rect(via1TermPoint.X - rectWidth * 0.5,
				via1TermPoint.Y, rectWidth, rectHeight));
			
			formattedText = Utils.CreateText("R5", 40, textureColor, false, "Verdana, Arial");
			textPos = new System.Windows.Point(w * 0.5, h * 0.6);
			drawingContext.PushTransform(new RotateTransform(-90, textPos.X, textPos.Y));
			drawingContext.DrawText(formattedText, textPos);
			drawingContext.Pop();
	
			drawingContext.Pop();
		}
		
		/// <summary>
		/// The aliases share the values of Top and Bottom, so they compare equal to them.
		/// </summary>
		public enum TextureOrientation
		{
			Top, Bottom,
			// The names the stack model gives the faces: the texture up (a top overlay) or down.
			UpTextureFront = Top,
			DownTextureFront = Bottom
		}
	}

}
