using System;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Help;
using MELMELIA.Reflection;
using MELMELIA.Win32;

namespace MELMELIA.Controls
{
	public static class ControlExtensions
	{

		/// <summary>
		/// Shows help for the control
		/// <para>
		/// This is intended for a form that's the active control to be able to request help is displayed</para>
		/// </summary>
		/// <param name="control"></param>
		/// <returns>true if the help URL is known and it can be shown</returns>
		public static bool HandleHelp( this Control control )
		{
			return ApplicationHelp.RequestDisplay( control );
		}

		/// <summary>
		/// Gets help attribute for the control
		/// </summary>
		/// <param name="control"></param>
		/// <param name="id">application id</param>
		/// <returns>application specific attribute or <see langword="null" /> depending on Application id and
		/// which attribute is provided</returns>
		public static HelpTopicAttribute? GetHelpAttribute( this Control control, AppId id )
		{
			// Inherited attributes count as well, so a form can pick up help topics from its base
			// classes.
			var attrs = control.GetType().GetAttributes<HelpTopicAttribute>( true );
			if( !attrs.Any() )
			{
				return null;
			}

			// An attribute for the requested application wins. Otherwise the one with AppId.None
			// is the fallback, and null is returned if neither exists.
			var attr = attrs.FirstOrDefault( a => a.AppId == id );
			if( attr is not null )
			{
				return attr;

			}
			return attrs.FirstOrDefault( a => a.AppId == AppId.None );

		}

		/// <summary>
		/// Prevent updates to the drawing of the control until <see cref="ResumeDrawing( Control )"/> is called.
		/// </summary>
		/// <remarks>
		/// This is typically quicker that the 
		/// <see cref="UpdateSuspender"/> class for adding non-dispoable controls to a tab (which is
		/// otherwise slow because of the way .NET calculates the layout).
		/// </remarks>
		public static nint SuspendDrawing( this Control control ) => User.SendMessage( control.Handle, WindowsMessage.SETREDRAW, IntPtr.Zero, IntPtr.Zero );

		/// <summary>
		/// Resumes drawing and updates bounds after <see cref="SuspendDrawing(Control)"/>.
		/// </summary>
		/// <param name="control">Control whose drawing should resume.</param>
		public static nint ResumeDrawing( this Control control ) => User.SendMessage( control.Handle, WindowsMessage.SETREDRAW, new IntPtr( 1 ), IntPtr.Zero );
	}
}
