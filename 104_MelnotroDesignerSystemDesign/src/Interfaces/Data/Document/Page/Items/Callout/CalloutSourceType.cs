/*
 * Callout text sources with display descriptions: custom text or a note item.
 */
using System.ComponentModel;

namespace Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Callout
{
    public enum CalloutSourceType
    {
        [Description("Custom Text")]
        CustomText,

        [Description("Note Item")]
        NoteItem
    }
}
