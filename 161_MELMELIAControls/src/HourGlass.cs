/*
 * Disposable scope that turns the application-wide wait cursor on when constructed and off when
 * disposed. Enabled is static, so disposing any instance turns it off even while others are still
 * in use.
 */
using System;
using System.Windows.Forms;
using MELMELIA.Win32;

namespace MELMELIA.Controls
{
	public sealed class HourGlass : IDisposable
	{
		public HourGlass()
		{
			Enabled = true;
		}

		public void Dispose()
		{
			Enabled = false;
		}

		public static bool Enabled
		{
			get
			{
				return Application.UseWaitCursor;
			}
			set
			{
				if (value != Application.UseWaitCursor)
				{
					Application.UseWaitCursor = value;
					Form activeForm = Form.ActiveForm;
                    if (activeForm?.IsHandleCreated == true)
					{
						// Sends WM_SETCURSOR to the active form so its cursor updates right away.
						User.SendMessage(activeForm.Handle, WindowsMessage.WM_SETCURSOR, activeForm.Handle, (IntPtr)1);
					}
				}
			}
		}
	}
}
