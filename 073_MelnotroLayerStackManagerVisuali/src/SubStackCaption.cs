/*
 * Shows a sub-stack's name as a grey, black-bordered billboard label. It sits half the sub-stack
 * width across and a tenth of its Length along Z, and both that position and the text are taken
 * once, when the caption is created.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using HelixToolkit.Wpf;
using Melnotro.LayerStackManager.Abstractions;

namespace Melnotro.LayerStackManager.Visualization
{	
	internal class SubStackCaption : BillboardTextVisual3D
	{	
		public SubStackModel SubStackModel { get; }
		
		public SubStackCaption(SubStackModel subStackModel)
		{
			SubStackModel = subStackModel;
			Position = new Point3D(SubStackModel.Width * 0.5, 0, SubStackModel.Length * 0.1);
			HorizontalAlignment = HorizontalAlignment.Center;
			VerticalAlignment = VerticalAlignment.Center;
			Background = new SolidColorBrush(Colors.LightGray);
			BorderBrush = new SolidColorBrush(Colors.Black);
			Padding = new Thickness(2);
			Text = SubStackModel.SubStack.Name;
		}
		
	}
}
