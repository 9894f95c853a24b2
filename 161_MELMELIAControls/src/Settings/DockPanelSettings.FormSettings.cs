/*
 * Records control property values as FormProperty entries keyed by a dotted control path and
 * applies them back to live controls. Saving goes through UpdateProperty, which keeps one entry
 * per control and property. It ignores calls in design mode, while disabled, or while
 * ControlUpdater.Updating is set. Restoring walks the stored entries inside a ControlUpdater
 * scope, finds each control under a top control by rebuilding paths, and applies the value; form
 * bounds are restored separately from the Left, Top, Width, Height and WindowState entries. Read
 * and Write swap the whole FormProperties set with a settings file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Autofac;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.ComponentModel;
using MELMELIA.Controls.Lists;
using MELMELIA.Controls.Styles;
using MELMELIA.Settings;
using MELMELIA.WinForms;

// ReSharper disable once CheckNamespace
namespace MELMELIA.Controls.Settings
{
	[Lifetime(Lifetime.InstancePerLifetimeScope, LifetimeScope.Project)]
	public class FormLayoutSettings: IFormLayoutSettings
	{
		private FormProperties m_formProperties = new FormProperties();

		public bool Enabled { get; set; } = true;

		public IndexedProperty<ScreenCategory, bool> ScreenCategoryExpanded { get; }

		public FormLayoutSettings()
		{
			// The indexer reads and writes through the m_formProperties field each time, so it
			// follows whatever object a later Read installs.
			ScreenCategoryExpanded = new IndexedProperty<ScreenCategory, bool>(
				cat => m_formProperties.ScreenCategoryExpandedStates[cat],
				(cat, expanded) => m_formProperties.ScreenCategoryExpandedStates[cat] = expanded);
		}

		public event EventHandler? PropertiesCleared;

		public void ClearProperties()
		{
			// Only the stored property entries are cleared; the screen category expanded states
			// are kept.
			m_formProperties.StoredData.Clear();
			PropertiesCleared?.Invoke(this, EventArgs.Empty);
		}

		public void SaveFormBounds(Form form)
		{
			if (!form.Visible)
			{
				return;
			}

			var controlId = GetControlId(form);
			var windowSettings = WindowManagement.SaveWindowPosition(form);

			if (windowSettings != SaveWindowSettings.Empty)
			{
				// Size is kept only for forms that IsSizable accepts; position and window state
				// are kept for every form, each marked to apply only on the first restore.
				if (IsSizable(form))
				{
					UpdateProperty(controlId, nameof(Form.Height), windowSettings.Size.Height, true);
					UpdateProperty(controlId, nameof(Form.Width), windowSettings.Size.Width, true);
				}

				UpdateProperty(controlId, nameof(Form.Left), windowSettings.Location.X, true);
				UpdateProperty(controlId, nameof(Form.Top), windowSettings.Location.Y, true);
				UpdateProperty(controlId, nameof(Form.WindowState), windowSettings.State, true);
			}
		}

		public void SaveControlProperty(Control control, string propertyName, object value)
		{
			UpdateProperty(GetControlId(control), propertyName, value);
		}

		public void RestoreFormProperties(Form form)
		{
			if (Melmelia.InDesignMode)
			{
				return;
			}

			RestoreControlProperties(form);

			RestoreFormPosition(form);
		}

		public void RestoreControlProperties(Control topControl)
		{
			if (Melmelia.InDesignMode)
			{
				return;
			}

			using (new ControlUpdater())
			{
				foreach (FormProperty storedData in m_formProperties.StoredData)
				{
					var ctrl = SearchForControl(storedData.ControlId, topControl);
					if (ctrl != null)
					{
						storedData.Apply(ctrl);
					}
				}

				// Entries whose property is missing or whose setter threw are dropped here;
				// entries that matched no control stay.
				m_formProperties.RemoveInvalidData();
			}
		}

		public bool RestoreControlProperty(Control control, string propertyName)
		{
			using (new ControlUpdater())
			{
				var controlId = GetControlId(control);

				var property = m_formProperties.StoredData
				                               .FirstOrDefault(p => p.ControlId == controlId && p.PropertyName == propertyName);

				if (property != null)
				{
					property.Apply(control);
					return true;
				}

				return false;
			}
		}

		public void Read(ISettingsFile<FormProperties> file)
		{
			m_formProperties = file.LoadSettings<FormProperties>();
		}

		public void Write(ISettingsFile<FormProperties> file)
		{
			file.Save(m_formProperties);
		}

		private void UpdateProperty(string control, string property, object value, bool suppressAfterFirstSet = false)
		{
			if (Melmelia.InDesignMode || ControlUpdater.Updating || !Enabled)
			{
				return;
			}

			// Only int, bool, FormWindowState and ListViewSortOrder values are stored, and other
			// value types are silently ignored. An existing entry for the same pair is removed
			// first, so the new one replaces it at the end of the list.
			var p = GetProperty(control, property, value, suppressAfterFirstSet);
			if (p != null)
			{
				var fp = m_formProperties.Find(control, property);
				if (fp != null)
				{
					m_formProperties.StoredData.Remove(fp);
				}

				m_formProperties.StoredData.Add(p);
			}
		}

		private static FormProperty? GetProperty(string control, string property, object value, bool suppressAfterFirstSet)
		{
			return value switch
			{
				int val      => new IntFormProperty(control, property, val, suppressAfterFirstSet),
				bool val     => new BoolFormProperty(control, property, val),
				FormWindowState val => new FormStateFormProperty(control, property, val, suppressAfterFirstSet),
				ListViewSortOrder val => new ListViewSorterFormProperty(control, property, val),
				_            => null
			};
		}

		/// <summary>
		/// Restores only when all needed values exist (size only for sizable forms), so a partial
		/// record never moves the window.
		/// </summary>
		private void RestoreFormPosition(Form ctrl)
		{
			// A form's control id is just its Name, because GetControlId stops at the form, so
			// these lookups match what SaveFormBounds stored.
			var width = (IntFormProperty?)m_formProperties.Find(ctrl.Name, nameof(Form.Width));
			var height = (IntFormProperty?)m_formProperties.Find(ctrl.Name, nameof(Form.Height));
			var top = (IntFormProperty?)m_formProperties.Find(ctrl.Name, nameof(Form.Top));
			var left = (IntFormProperty?)m_formProperties.Find(ctrl.Name, nameof(Form.Left));
			var windowState = (FormStateFormProperty?)m_formProperties.Find(ctrl.Name, nameof(Form.WindowState));

			if (top != null
			    && left != null
			    && (!IsSizable(ctrl) || (width != null && height != null))
			    && windowState != null)
			{
				// Non-sizable forms keep their current size and are only moved.
				Size size = IsSizable(ctrl) ? new Size(width.Value, height.Value) : ctrl.Size;

				var windowSettings = new SaveWindowSettings(windowState.Value, new Point(left.Value, top.Value), size);

				WindowManagement.RestoreWindowPosition(ctrl, windowSettings);
			}
		}

		private static string GetControlId(Control ctrl)
		{
			var result = new StringBuilder();

			// Walks up to and including the enclosing form, skipping unnamed controls, so the
			// control's own name comes first: a grid "grid" in panel "left" on form "Main" gives
			// "grid.left.Main".
			for (var c = ctrl; c != null; c = c.Parent)
			{
				if (c.Name != "")
				{
					if (result.Length > 0)
					{
						result.Append(".");
					}

					result.Append(c.Name);
				}

				if (c is Form)
				{
					break;
				}
			}

			return result.ToString();
		}

		private static Control? SearchForControl(string savedControlId, Control topControl)
		{
			// Quick filter: the saved id must contain the top control's name as a substring, not
			// necessarily as a whole path segment.
			if (!savedControlId.Contains(topControl.Name))
			{
				return null;
			}

			// An id equal to the top control's name targets the top control itself, as a form's
			// own entries do.
			if (topControl.Name == savedControlId)
			{
				return topControl;
			}

			foreach (Control ctrl in topControl.Controls)
			{
				var found = SearchForControlRecursive(savedControlId, ctrl, topControl.Name);
				if (found != null)
				{
					return found;
				}
			}

			return null;
		}

		private static Control? SearchForControlRecursive(string savedControlId, Control parent, string topControlName)
		{
			var controlId = GetControlId(parent);

			// Each descendant's full id is rebuilt and compared exactly, so the first control in
			// depth-first order with that path wins.
			if (controlId == savedControlId)
			{
				return parent;
			}

			foreach (Control ctrl in parent.Controls)
			{
				var found = SearchForControlRecursive(savedControlId, ctrl, topControlName);
				if (found != null)
				{
					return found;
				}
			}

			return null;
		}

		private static bool IsSizable(Form ctrl)
		{
			// Borderless forms count as sizable, like Sizable and SizableToolWindow; other border
			// styles keep their size on restore.
			return ctrl.FormBorderStyle is FormBorderStyle.None or FormBorderStyle.Sizable or FormBorderStyle.SizableToolWindow;
		}

		/// <summary>
		/// Calls to this method compile only when TESTING_ENABLED is defined; otherwise they
		/// vanish.
		/// </summary>
		[Conditional("TESTING_ENABLED")]
		internal static void EnsurePropertyExists(Control control, string propertyName)
		{
			var t = control.GetType();
			if (t.GetProperty(propertyName) == null)
			{
				throw new ArgumentException($"Property {propertyName} not found on control '{control}' of type {t}");
			}
		}
	}
}
