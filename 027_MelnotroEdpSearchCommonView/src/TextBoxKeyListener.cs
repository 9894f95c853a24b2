/*
 * Forwards typing from arbitrary elements into text boxes, using three static, name-keyed tables
 * shared by the whole application: text boxes as targets, other elements as sources, and the
 * source names that belong to each target name. Sources get KeyDown and TextInput handlers that
 * look up their target by name and edit its Text directly. Lookups go purely by Name, so elements
 * that share a name share a target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Melnotro.Controls.Wpf;

namespace Melnotro.Edp.Search.Common.View
{
    public static class TextBoxKeyListener
    {
        private static readonly Dictionary<string, FrameworkElement> listenedElementsCollection = new Dictionary<string, FrameworkElement>();

        /// <summary>
        /// Keyed by text box Name; the first text box registered under a name is kept and later
        /// ones are ignored.
        /// </summary>
        private static Dictionary<string, TextBox> listenerElementsCollection = new Dictionary<string, TextBox>();

        private static readonly Dictionary<string, List<string>> elementsRelationsCollection = new Dictionary<string, List<string>>();

        public static void AddNewElementForListening(FrameworkElement newElement, string affectedTextBoxName = null)
        {
            if (newElement is TextBox)
            {
                if (!listenerElementsCollection.ContainsKey((newElement as TextBox).Name))
                    listenerElementsCollection.Add((newElement as TextBox).Name, newElement as TextBox);
            }
            else
            {
                string elementName = newElement.Name;

                if (!listenedElementsCollection.ContainsKey(elementName))
                    listenedElementsCollection.Add(elementName, newElement);
            
                // A null target name is stored under the empty-string key.
                string textBoxName = affectedTextBoxName ?? string.Empty;
                if (elementsRelationsCollection.ContainsKey(textBoxName))
                    elementsRelationsCollection[textBoxName].Add(elementName);
                else
                    elementsRelationsCollection.Add(textBoxName, new List<string> { elementName });

                newElement.KeyDown += ListenToKeyDown;
                newElement.TextInput += ListenToKeyInput;
            }
        }

        private static void ListenToKeyInput(object sender, TextCompositionEventArgs e)
        {
            // Only single characters are forwarded: "a" or "7" is appended, while a
            // multi-character composition or a space (neither letter, digit nor punctuation) is
            // dropped.
            if (e.Text.Length > 1)
            {
                return;
            }

            if (e.Text.Length > 0)
            {
                if (char.IsLetterOrDigit(e.Text[0]) || char.IsPunctuation(e.Text[0]))
                {
                    var textBox = GetTextBoxAssociatedWithSender(sender);
                    if (textBox != null)
                    {
                        textBox.Text += e.Text;
                    }
                }
            }
        }

        private static void ListenToKeyDown(object sender, KeyEventArgs e)
        {
            // Backspace trims one character, so "abc" becomes "ab" and an empty box stays empty;
            // Escape clears the box. The event is not marked handled, so the source element still
            // sees the key.
            if (e.Key == Key.Back || e.Key == Key.Escape)
            {
                var textBox = GetTextBoxAssociatedWithSender(sender);
                if (textBox != null)
                {
                    if (e.Key == Key.Escape)
                        textBox.Text = string.Empty;
                    else
                    {
                        string previousText = textBox.Text;
                        textBox.Text = previousText.Length > 0 ? previousText.Substring(0, previousText.Length - 1) : string.Empty;
                    }
                }
            }
        }

        private static TextBox GetTextBoxAssociatedWithSender(object sender)
        {
            FrameworkElement knownElement = sender as FrameworkElement;
            if (knownElement != null)
            {
                // Picks the first target whose source list contains the sender's name; the key is
                // the text box name looked up below.
                string elementName = elementsRelationsCollection.FirstOrDefault(col => col.Value.Contains(knownElement.Name)).Key;

                if (listenerElementsCollection.ContainsKey(elementName))
                {
                    TextBox text = listenerElementsCollection[elementName];
                    if (text != null)
                        return text;
                }
            }

            return null;
        }
    }
}
