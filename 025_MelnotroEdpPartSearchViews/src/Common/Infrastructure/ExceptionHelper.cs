/*
 * Reports exceptions to the user in an error message box titled "Error".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.Search.Common.View.Utils;

namespace Melnotro.Edp.PartSearch.Views.Common.Infrastructure
{
    public static class ExceptionHelper
    {
        public static void ShowException(Exception ex)
        {
            MessageBox.ShowError(ex.GetErrorMessage(), "Error");
        }

        public static void ShowExceptions(IReadOnlyCollection<Exception> exceptions)
        {
            // One line per exception message: two exceptions give two lines, and an empty
            // collection gives empty text.
            var headerText = string.Join(Environment.NewLine, exceptions.Select(ex => ex.Message));
            MessageBox.ShowError(headerText, "Error");
        }
    }
}
