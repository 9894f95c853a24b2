using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace MELMELIA.Help
{
    /// <summary>
    /// A compiled help file shown by the HTML Help viewer; <see cref="IsOpen"/> stays true while
    /// the viewer window it opened exists.
    /// </summary>
    public class HelpFile
    {
        private const uint HH_DISPLAY_TOPIC = 0x0000;
        private const uint HH_DISPLAY_INDEX = 0x0002;
        private const uint HH_DISPLAY_SEARCH = 0x0003;

        private IntPtr m_window;

        public HelpFile(string path)
        {
            Path = path;
        }

        public string Path { get; }

        /// <summary>Window type of the viewer (">name" after the file name), or null for the default.</summary>
        public string WindowType { get; set; }

        public bool IsOpen => m_window != IntPtr.Zero && IsWindow(m_window);

        /// <summary>The full path of the help file of that name next to the program or in its Help folder; null if there is none.</summary>
        public static string FindHelpFile(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            string dir = System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly()?.Location ?? typeof(HelpFile).Assembly.Location);
            foreach (var candidate in new[] { System.IO.Path.Combine(dir, name), System.IO.Path.Combine(dir, "Help", name) })
            {
                if (File.Exists(candidate))
                {
                    return candidate;
                }
            }
            return null;
        }

        public void Open() => Show(HH_DISPLAY_TOPIC, null);

        public void DisplayTopic(HelpTopic topic) => Show(HH_DISPLAY_TOPIC, topic.Topic);

        public void DisplayIndex() => Show(HH_DISPLAY_INDEX, null);

        public void DisplayFind(string query) => Show(HH_DISPLAY_SEARCH, query);

        private void Show(uint command, string data)
        {
            string file = WindowType == null ? Path : Path + ">" + WindowType;
            m_window = HtmlHelp(IntPtr.Zero, file, command, data);
        }

        [DllImport("hhctrl.ocx", EntryPoint = "HtmlHelpW", CharSet = CharSet.Unicode)]
        private static extern IntPtr HtmlHelp(IntPtr caller, string file, uint command, string data);

        [DllImport("user32.dll")]
        private static extern bool IsWindow(IntPtr hwnd);
    }
}
