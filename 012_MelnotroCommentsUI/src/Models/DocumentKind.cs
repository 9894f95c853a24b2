/*
 * Enumerates the two document kinds, Sch and Pcb, as plain enum values.
 */
using System.Windows;

using Melnotro.Comments.Contracts.Model;
using Melnotro.Comments.Contracts.DartsService;

using Melnotro.Comments.UI.Styles;

namespace Melnotro.Comments.UI.Models
{
    public enum DocumentKind
    {
        Sch,
        Pcb
    }
}
