/*
 * Supplies application help from help files and, once per process, writes a per-executable browser
 * emulation value to the current user's registry for the embedded WebBrowser control. Subclasses
 * name the index file and an optional tutorial, and navigation methods open the index file lazily
 * through IndexHelpFile. Controls ask for help through the static DisplayHelp event, to which each
 * constructed instance stays subscribed until it is disposed.
 */
using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using MELMELIA.Common;
using MELMELIA.Common.Help;
using static MELMELIA.Common.OutputSource;

namespace MELMELIA.Controls.Help
{
	public abstract class ApplicationHelp : IApplicationHelp, IDisposable
	{
		/// <summary>
		/// Runs once, before the type is first used; any failure, a malformed version string
		/// included, is caught and logged with the executable name, which is still "?" if it was
		/// not yet read.
		/// </summary>
		static ApplicationHelp()
		{
		//We need to tell the embedded WebBrowser control whether it should act like IE8 or IE11.
		// If we don't set it, it acts like IE7, which doesn't appear to support all the features the Help uses.
			string appName = "?";
			try
			{
				//We need to convert what we see into things the registry understands
				int mv = GetMajorIEVersion();
				if(mv < 8) //Don't do it if IE8 isn't even available
				{
					return;
				}
				if(mv > 10)
				{
					mv = 10; //Max (unless MS can be enticed to lead us into the future without security patches)
				}
				
				//Get the exe name
				var ea = Assembly.GetEntryAssembly();
				if(ea == (Assembly)null)
				{
					return;
				}
				appName = Path.GetFileName(ea.Location);
				
				//Do the registry entry
				string keyName = @"Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION";

				using(var key = Registry.CurrentUser.CreateSubKey(keyName))
				{
					int current = 0;
					// A missing or non-integer value counts as 0, so it will differ from the
					// target and be overwritten.
					var value = key.GetValue(appName, null);
					if(value is int)
					{
						current = (int)value;
					}

					// Versions above 10 were capped, so an installed 11 is written as 10000, while
					// 9 gives 9000.
					int target = mv * 1000; //According to https://msdn.microsoft.com/en-us/library/ee330730.aspx#browser_emulation, this is how we specify the version
					if(target != current)
					{
						key.SetValue(appName, target, RegistryValueKind.DWord);
					}
				}
			}
			catch(Exception e)
			{
				Log.Write("Exception setting IE emulation for {0}:\n{1}\n", appName, e);
			}
		}
		
		/// <summary>
		/// Tries svcVersion, then Version, and returns 6 when neither exists, which makes the
		/// caller skip the registry write; only the major part of a string such as "9.11.1" is
		/// returned.
		/// </summary>
		private static int GetMajorIEVersion()
		{
			string verStr = Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Microsoft\Internet Explorer", "svcVersion", null) as string;
			if(verStr == null)
			{
				verStr = Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Microsoft\Internet Explorer", "Version", null) as string;
				if(verStr == null)
				{
					return 6;
				}
			}

			Version ver = new Version(verStr);
			return ver.Major;
		}
		
		private HelpFile m_indexFile;

		public abstract string IndexName { get; }

		private HelpFile m_tutorialFile;
		private readonly AppId m_curApp;
		private bool m_isDisposed;

		/// <summary>
		/// Returns the cached file while it reports open, otherwise builds a fresh one through
		/// CreateIndexHelpFile; the tutorial file below follows the same rule.
		/// </summary>
		protected HelpFile IndexHelpFile
		{
			get
			{
				if(m_indexFile == null || !m_indexFile.IsOpen)
				{
					m_indexFile = CreateIndexHelpFile();
				}
				return m_indexFile;
			}
		}

		protected virtual HelpFile CreateIndexHelpFile()
		{
			return new HelpFile(IndexPath);
		}

		protected HelpFile TutorialHelpFile
		{
			get
			{
				if(m_tutorialFile == null || !m_tutorialFile.IsOpen)
				{
					m_tutorialFile = new HelpFile(TutorialName) { WindowType = "bare" };
				}
				return m_tutorialFile;
			}
		}

		/// <see cref="IApplicationHelp.DefaultName"/>
		public virtual string DefaultName
		{
			get { return IndexName; }
		}

		public abstract void GotoTableOfContents();
		
		public string IndexPath
		{
			get { return HelpFile.FindHelpFile(IndexName); }
		}

		public abstract void OpenSupportForm();

		protected virtual string TutorialName
		{
			get { return null; }
		}

		public void GotoTopic(string topic)
		{
			GotoTopic(new HelpTopic(DefaultName, topic));
		}

		public void GotoTopic(HelpTopic topic)
		{
			IndexHelpFile.DisplayTopic(topic);
		}

		public void GotoIndex()
		{
			IndexHelpFile.DisplayIndex();
		}

		public void GotoSearch(string query)
		{
			IndexHelpFile.DisplayFind(query);
		}

		/// <summary>
		/// Returns false without opening anything when no tutorial name is supplied, which is the
		/// base default.
		/// </summary>
		public bool GotoTutorial()
		{
			if(TutorialName == null)
			{
				return false;
			}
			TutorialHelpFile.Open();
			return true;
		}

		public static event EventHandler<DisplayHelpEventArgs> DisplayHelp;
		
		/// <summary>
		/// The event is copied to a local so an unsubscribe on another thread cannot null it
		/// between check and call; the sender is null because the event is static, and the result
		/// is Handled after all handlers ran.
		/// </summary>
		public static bool RequestDisplay(System.Windows.Forms.Control ctrl)
		{
			var evt = DisplayHelp;
			if(evt != null)
			{
				var args = new DisplayHelpEventArgs(ctrl);
				evt(null, args);
				return args.Handled;
			}
			return false;
		}

		public ApplicationHelp(AppId curApp)
		{
			this.m_curApp = curApp;

			// The static event keeps this instance reachable until Dispose(true) removes the
			// handler.
			DisplayHelp += ApplicationHelp_DisplayHelp;
		}
		
		public void GotoLayoutViewer(System.Windows.Forms.HelpNavigator location, string searchQuery)
		{
			switch(location)
			{
				case System.Windows.Forms.HelpNavigator.Find:
					IndexHelpFile.DisplayFind(searchQuery);
					break;
				case System.Windows.Forms.HelpNavigator.Index:
					IndexHelpFile.DisplayIndex();
					break;
				// Table of contents and any other navigator value fall through to the layout
				// viewer contents topic.
				case System.Windows.Forms.HelpNavigator.TableOfContents:
				default:
					GotoTopic(HelpTopic.LayoutViewerContents);
					break;
			}
		}
		
		/// <summary>
		/// A control with no help attribute for this application is left unhandled, so another
		/// instance may still answer it.
		/// </summary>
		private void ApplicationHelp_DisplayHelp(object sender, DisplayHelpEventArgs e)
		{
			var ha = e.Control.GetHelpAttribute(m_curApp);
			if(ha != null)
			{
				GotoTopic(new HelpTopic(ha, DefaultName));
				e.Handled = true;
			}
		}

		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Repeated disposal does nothing, and the handler is removed only on the disposing path.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if(!m_isDisposed)
			{
				if(disposing)
				{
					DisplayHelp -= ApplicationHelp_DisplayHelp;
				}
				m_isDisposed = true;
			}
		}
	}
	
	public class DisplayHelpEventArgs : EventArgs
	{
		public readonly System.Windows.Forms.Control Control;
		
		public DisplayHelpEventArgs(System.Windows.Forms.Control control)
		{
			Control = control;
			Handled = false;
		}
		
		public bool Handled { get; set; }
	}
}
