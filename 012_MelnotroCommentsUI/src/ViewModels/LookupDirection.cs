/*
 * Internal two-valued direction, Forward or Backward, used for lookups within this assembly.
 */
using Melnotro.Comments.Contracts.Services;
using Melnotro.Comments.UI.Configuration;
using Melnotro.Comments.UI.Services;
using Melnotro.Controls.Wpf;

namespace Melnotro.Comments.UI.ViewModels
{
    internal enum LookupDirection
    {
        Forward,
        Backward
    }
}
