using System.Windows;

namespace ComponentSync.Server.Utility
{
  /// <summary>
  /// An attached property used to display errors in the UI.
  /// </summary>
  public class AttachedError : DependencyObject
  {
    /// <summary>
    /// The error text property.
    /// </summary>
    public static readonly DependencyProperty ErrorTextProperty =
      DependencyProperty.RegisterAttached("ErrorText", typeof(string), typeof(AttachedError), new PropertyMetadata(string.Empty));

    /// <summary>
    /// Sets the error text.
    /// </summary>
    /// <param name="element">The element.</param>
    /// <param name="value">The error text.</param>
    public static void SetErrorText(UIElement element, string value)
    {
      // The property is registered with an empty-string default.
      element.SetValue(ErrorTextProperty, value);
    }

    /// <summary>
    /// Gets the error text.
    /// </summary>
    /// <param name="element">The element.</param>
    public static string GetErrorText(UIElement element)
    {
      // An element that never had the value set returns the registered default, an empty string,
      // rather than null.
      return (string)element.GetValue(ErrorTextProperty);
    }
  }
}
