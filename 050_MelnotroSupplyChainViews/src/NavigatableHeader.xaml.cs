/*
 * Header control that exposes display text, a title flag and two commands as dependency
 * properties. The navigate command comes from outside. The constructor fills CopyCommand with a
 * command that copies Text to the clipboard, reading Text when the command runs rather than when
 * it is built.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Melnotro.Controls.Wpf;

namespace Melnotro.SupplyChain.Views
{
  public partial class NavigatableHeader : UserControl
  {
    /// <summary>
    /// Null by default, which also makes the copy command do nothing until some text is set.
    /// </summary>
    public static readonly DependencyProperty TextProperty =
      DependencyProperty.Register("Text", typeof(string), typeof(NavigatableHeader), new PropertyMetadata(null));

    public static readonly DependencyProperty IsTitleProperty =
      DependencyProperty.Register("IsTitle", typeof(bool), typeof(NavigatableHeader), new PropertyMetadata(false));

    public static readonly DependencyProperty NavigateCommandProperty =
      DependencyProperty.Register("NavigateCommand", typeof(ICommand), typeof(NavigatableHeader), new PropertyMetadata(null));

    public static readonly DependencyProperty CopyCommandProperty =
      DependencyProperty.Register("CopyCommand", typeof(ICommand), typeof(NavigatableHeader), new PropertyMetadata(null));

    public NavigatableHeader()
    {
      InitializeComponent();
      // Set after InitializeComponent as a local value, so a later assignment or binding on
      // CopyCommand replaces this clipboard command.
      CopyCommand = new SimpleCommand(CopyToClipboard);
    }

    public string Text
    {
      get
      {
        return (string) GetValue(TextProperty);
      }
      set
      {
        SetValue(TextProperty, value);
      }
    }

    public bool IsTitle
    {
      get
      {
        return (bool) GetValue(IsTitleProperty);
      }
      set
      {
        SetValue(IsTitleProperty, value);
      }
    }

    public ICommand NavigateCommand
    {
      get
      {
        return (ICommand) GetValue(NavigateCommandProperty);
      }
      set
      {
        SetValue(NavigateCommandProperty, value);
      }
    }

    public ICommand CopyCommand
    {
      get
      {
        return (ICommand) GetValue(CopyCommandProperty);
      }
      set
      {
        SetValue(CopyCommandProperty, value);
      }
    }

    private void CopyToClipboard()
    {
      // A null Text is skipped, but an empty string is still placed on the clipboard.
      string text = Text;
      if (text == null)
        return;
      Clipboard.SetDataObject(text);
    }
  }
}
