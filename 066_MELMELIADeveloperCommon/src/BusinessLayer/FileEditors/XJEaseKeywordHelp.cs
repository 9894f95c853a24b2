/*
 * Application help base class that adds XJEase topic navigation and keyword lookup. Lookups query
 * the XJEase help file, which is opened lazily on first use through the help view factory. No hits
 * open a not-found page, one hit opens that topic, and several hits show a dialog so the user can
 * choose. Help errors are shown in a message box instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using static MELMELIA.Help.ApplicationHelp;

namespace MELMELIA.DeveloperCommon.BusinessLayer.FileEditors
{
    public abstract class XJEaseKeywordHelp : Help.ApplicationHelp, IXJEaseKeywordHelp
    {
        protected XJEaseKeywordHelp(Dependencies dependencies, Func<Autofac.Features.OwnedInstances.Owned<PresentationLayer.Dialogs.IHelpKeywordDialog>> keywordDialogFactory)
            : base(dependencies)
        {
            m_mainFormFactory = dependencies.MainFormFactory;
            m_keywordDialogFactory = keywordDialogFactory;
            // The help view is created on first access and then reused by this instance.
            m_xjeaseHelp = new Lazy<Help.IHelpView>(() => dependencies.HelpViewFactory.Get(Help.HelpFileName.Find("XJEase.belritix")));
        }

        public void GotoXJEase(string topic)
        {
            GotoTopic(new Help.HelpTopic("XJEase.belritix", topic));
        }

        public void DisplayXJEaseKeyword(string keyword)
        {
            // The try also covers GotoXJEase and the dialog, so a HelpException raised while
            // opening a topic is reported the same way.
            try
            {
                var pages = m_xjeaseHelp.Value.LookupKeyword(keyword).ToList();

                switch (pages.Count)
                {
                    case 0:
                        GotoXJEase(KeywordFailurePage);
                        break;

                    case 1:
                        GotoXJEase(pages[0].Topic);
                        break;

                    default:
                        DisplayKeywordDialog(keyword, pages);
                        break;
                }
            }
            catch (Help.HelpException he)
            {
                Common.DialogBoxHelper.Show(
                    () => MessageBox.Show(
                        m_mainFormFactory(), "There was an error accessing the help: " + he.Message,
                        "XJEase Keyword",
                        MessageBoxButtons.OK, MessageBoxIcon.Error),
                    Common.PopupWindowType.Task);
            }
        }

        private void DisplayKeywordDialog(string keyword, List<Help.HelpTocEntry> pages)
        {
            // The owned dialog is disposed when this method returns.
            using var dialog = m_keywordDialogFactory();
            // A null topic means no choice was made, and nothing is opened.
            if (dialog.Value.GetTopic(m_mainFormFactory(), keyword, pages) is {} topic)
            {
                GotoXJEase(topic);
            }
        }

        private readonly Func<Controls.IMainForm> m_mainFormFactory;
        private readonly Func<Autofac.Features.OwnedInstances.Owned<PresentationLayer.Dialogs.IHelpKeywordDialog>> m_keywordDialogFactory;
        private readonly Lazy<Help.IHelpView> m_xjeaseHelp;
        private const string KeywordFailurePage = "/keyword404.html";
    }
}
