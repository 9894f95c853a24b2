/*
 * Declares the contract for application help: moving to contents, topics, index, search, tutorial,
 * support form and layout viewer, and exposing the index name, default name and index path.
 */
using System.Windows.Forms;

using MELMELIA.Common.Help;

namespace MELMELIA.Controls.Help
{
    public interface IApplicationHelp
    {
        string IndexName { get; }

        string DefaultName { get; }

        string IndexPath { get; }

        void GotoTableOfContents();

        void GotoTopic(string topic);

        void GotoTopic(HelpTopic topic);

        void GotoIndex();

        void GotoSearch(string query);

        bool GotoTutorial();

        void OpenSupportForm();

        void GotoLayoutViewer(HelpNavigator location, string searchQuery);
    }
}
