using System;
using System.Windows;
using System.Windows.Media;
using Melnotro.Controls.Wpf.Resources;
using VaultExplorer.Common.Managers;
using VaultExplorer.Common.Utils;

namespace Plugins.RevisionAspects.BaseDetails.Wpf.ItemLifeCycle.Helpers
{
	/// <summary>
	/// Helper class to support common methods.
	/// </summary>
	public static partial class Helper
	{
		#region FIELDS
		/// <summary>
		/// A single shared converter is reused for every colour conversion.
		/// </summary>
		private static readonly BrushConverter wpfBrushConverter = new BrushConverter();
		#endregion

		#region PROPERTIES

		/// <summary>
		/// This method return the resource key value. ("ControlDisabledOpacityKey") 
		/// </summary>
		public static double ControlOpacityKey => (double)Application.Current.FindResource(ResourceKeys.ControlDisabledOpacityKey);

		#endregion

		#region HELPER METHODS

		/// <summary>
		/// Support to get SolidColorBrush object from colorText string value.
		/// </summary>
		/// <param name="colorText"></param>
		/// <param name="defaultColor"></param>
		/// <param name="isDimmed"></param>
		/// <returns></returns>
		public static SolidColorBrush GetColorValue(string colorText, SolidColorBrush defaultColor, bool isDimmed = false)
		{
			try
			{
				return GetSolidColorBrushFromDxpColorText(colorText, isDimmed);
			}
			catch (Exception e)
			{
				Logger.Debug(e);
				return defaultColor;
			}
		}

		/// <summary>
		/// Get SolidColorBrush object from DXP color string value.
		/// </summary>
		/// <param name="dxpColorText"></param>
		/// <param name="isDimmed"></param>
		/// <returns></returns>
		public static SolidColorBrush GetSolidColorBrushFromDxpColorText(string dxpColorText, bool isDimmed)
		{
			string colorText = PaintHelper.GetRevisionStateTrueHtmlColor(dxpColorText);
			// A fresh brush is created on each call, which allows changing its opacity without
			// affecting other users.
			var colorSchemaTempBrush = wpfBrushConverter.ConvertFromString(colorText) as SolidColorBrush ?? Brushes.Black;
			if (isDimmed)
			{
				colorSchemaTempBrush.Opacity = ControlOpacityKey;
			}
			return colorSchemaTempBrush;
		}
		#endregion
	}
}
