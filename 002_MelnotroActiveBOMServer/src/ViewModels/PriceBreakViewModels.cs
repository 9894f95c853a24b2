/*
 * Rows for a price break list: a base row with a title, a price row that adds a numeric value, and
 * a command row whose command runs a given action, used for toggles such as "Show more" and "Show
 * less".
 */
using System;
using System.Windows.Input;
using DevExpress.Mvvm;

namespace Melnotro.ActiveBOM.Server.ViewModels
{
    public class PriceBreakListItemViewModel
    {
        public PriceBreakListItemViewModel(string title)
        {
            Title = title;
        }

        public string Title { get; }
    }

    public class PriceBreakViewModel : PriceBreakListItemViewModel
    {
        public PriceBreakViewModel(string title, double value)
            : base(title)
        {
            Value = value;
        }

        public double Value { get; }
    }

    public class PriceBreakListCommandItemViewModel : PriceBreakListItemViewModel
    {
        public PriceBreakListCommandItemViewModel(string title, Action commandAction)
            : base(title)
        {
            Command = new DelegateCommand(commandAction);
        }

        public ICommand Command { get; private set; }
    }
}
