/*
 * Static entry points that let any control save or restore its properties without holding a
 * settings reference. Each call walks up the parent chain to the nearest IFormSettingsRoot and
 * delegates to it.
 */
using System.Windows.Forms;

namespace MELMELIA.Controls.Settings;

public static class FormSettings
{
	public static void SaveControlProperty(Control control, string propertyName, object value)
	{
		var root = FindRoot(control);
		// With no root above the control, saves do nothing and restores return false.
		root?.SaveControlProperty(control, propertyName, value);
	}

	public static void SaveSplitterDistance(SplitContainer splitContainer)
	{
		SaveControlProperty(splitContainer, nameof(SplitContainer.SplitterDistance), splitContainer.SplitterDistance);
	}

	public static void RestoreControlProperties(Control topControl)
	{
		var root = FindRoot(topControl);
		root?.RestoreControlProperties(topControl);
	}

	public static bool RestoreControlProperty(Control control, string propertyName)
	{
		var root = FindRoot(control);
		return root != null && root.RestoreControlProperty(control, propertyName);
	}

	public static bool RestoreSplitterDistance(SplitContainer splitContainer)
	{
		return RestoreControlProperty(splitContainer, nameof(SplitContainer.SplitterDistance));
	}

	private static IFormSettingsRoot? FindRoot(Control control)
	{
		Control? c = control;
		// The control itself is checked first, so a root can pass itself.
		while (c != null)
		{
			if (c is IFormSettingsRoot r)
			{
				return r;
			}

			c = c.Parent;
		}

		return null;
	}
}
