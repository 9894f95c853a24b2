using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace MELMELIA.BsdlLibrary.Ui
{
	public abstract partial class BsdlDialogBase
	{
		/// <summary>Opens a file or address with the program the system has for it.</summary>
		private static readonly Action<string> DefaultEditor = link => Process.Start(link);

		/// <summary>A link of the info pane (the BSDL file, a category's address) is opened in the editor.</summary>
		private void m_listInfo_LinkClicked(object sender, LinkClickedEventArgs e)
		{
			try
			{
				Editor(e.LinkText);
			}
			catch (Exception ex) when (ex is FileNotFoundException || ex is System.ComponentModel.Win32Exception || ex is InvalidOperationException)
			{
				DialogBoxHelper.Show(() => MessageBox.Show(this, ex.Message, "Open", MessageBoxButtons.OK, MessageBoxIcon.Hand));
			}
		}
	}
}
