using System.Windows.Forms;
using MELMELIA.AppsCommon.PresentationLayer.MsgBox;

namespace MELMELIA.AppsCommon.PresentationLayer
{
    /// <summary>
    /// Shows the input box a script asked for (prompt, picture, default text) and gives the text entered to
    /// the state; a cancelled box gives null.
    /// </summary>
    public class InputBoxDisplay
    {
        public delegate InputBoxDisplay Factory(InputBoxState state, IWin32Window owner, TitleFormatter titleFormatter);

        private readonly InputBoxState m_state;
        private readonly IWin32Window m_owner;
        private readonly TitleFormatter m_titleFormatter;
        private readonly MsgBox.Image.Factory m_imageFactory;

        public InputBoxDisplay(InputBoxState state, IWin32Window owner, TitleFormatter titleFormatter, MsgBox.Image.Factory imageFactory)
        {
            m_state = state;
            m_owner = owner;
            m_titleFormatter = titleFormatter ?? TitleFormatter.Default;
            m_imageFactory = imageFactory;
        }

        public void Show()
        {
            var args = m_state.Args;
            var imageControl = new MessageBoxImageControl(m_imageFactory, args.Image, args.Prompt);
            using (var dialog = new MsgBox.InputBoxDialog(imageControl, m_titleFormatter.FormatTitle(args.Title)) { InputString = args.Default })
            {
                DialogResult result = Common.DialogBoxHelper.Show(() => dialog.ShowDialog(m_owner), Common.PopupWindowType.Dialog);
                m_state.SetResult(result == DialogResult.OK ? dialog.InputString : null);
            }
        }
    }
}
