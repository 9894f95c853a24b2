/*
 * Events that ask a text box to select all its text or take focus.
 */
using System;

namespace Melnotro.Edp.Search.Common.View.Controls
{
    public interface ITextBoxController
    {
        event Action SelectAllRequested;

        event Action FocusRequested;
    }
}
