/*
 * Scrolls a text box so that the line where a named top-level model begins sits near the top of
 * the view. A change to ModelName or to the text sets a pending flag. The next layout pass that
 * has at least one line then scrolls once and clears the flag, so the scroll waits until the text
 * has been laid out. The line number comes from the native engine's TopLevelModelLine.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using Melnotro.Controls.Wpf;
using SimModel.Infrastructure;

namespace SimModel.Behaviors
{
    public class TextBoxScrollToModelBehavior : Behavior<Melnotro.Controls.Wpf.TextBox>
    {
        private ICommand detachCommand;
        /// <summary>
        /// Starts true so that the first layout pass after attaching scrolls. It stays false until
        /// the model name or the text changes again.
        /// </summary>
        private bool needToScroll = true;

        public static readonly DependencyProperty ModelNameProperty = DependencyProperty.Register(nameof(ModelName), typeof(string), typeof(TextBoxScrollToModelBehavior));

        public string ModelName
        {
            get { return (string) GetValue(ModelNameProperty); }
            set { SetValue(ModelNameProperty, value); }
        }

        /// <inheritdoc />
        protected override void OnAttached()
        {
            base.OnAttached();

            AssociatedObject.TextChanged += OnTextChanged;
            AssociatedObject.LayoutUpdated += OnLayoutUpdated;
        }

        /// <inheritdoc />
        protected override void OnDetaching()
        {
            AssociatedObject.TextChanged -= OnTextChanged;
            AssociatedObject.LayoutUpdated -= OnLayoutUpdated;

            base.OnDetaching();
        }

        /// <inheritdoc />
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.Property == ModelNameProperty)
            {
                needToScroll = true;
            }
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            needToScroll = true;
        }

        private void OnLayoutUpdated(object sender, System.EventArgs e)
        {
            // Requiring LineCount > 0 defers the scroll until lines exist. Clearing the flag after
            // one attempt stops later layout passes from repeatedly pulling the view back.
            if (needToScroll && AssociatedObject.LineCount > 0)
            {
                ScrollToModel();
                needToScroll = false;
            }
        }

        private void ScrollToModel()
        {
            // With a null or empty name nothing scrolls, and the caller still clears the flag.
            if (string.IsNullOrEmpty(ModelName))
                return;

            // The -1 model type is passed through unchanged, and the unsigned line index is cast
            // to int.
            var modelLine = SimDataEngineImports.TopLevelModelLine(AssociatedObject.Text, ModelName, -1);
            ScrollToLine((int)modelLine);
        }

        private void ScrollToLine(int line)
        {
            var index = AssociatedObject.GetCharacterIndexFromLineIndex(line);
            // An index of -1 falls back to character 0. rect.Y is relative to the current view, so
            // adding VerticalOffset gives a document position. For example, offset 100 and Y 250
            // give 346 after the 4-unit margin.
            var rect = AssociatedObject.GetRectFromCharacterIndex(index == -1 ? 0 : index);
            var docOffset = AssociatedObject.VerticalOffset + rect.Y - 4;
            AssociatedObject.ScrollToVerticalOffset(docOffset);
        }
    }
}
