/*
 * Carries an input box's prompt, title, default input text and icon as serializable event
 * arguments.
 */
using System;

namespace MELMELIA.XJEase.Runtime
{
    [Serializable]
    public class InputBoxEventArgs : EventArgs
    {
        public string Prompt {get;}
        public string Title  {get;}
        public string Default  {get;}
        public MessageBoxImage Image  {get;}

        public InputBoxEventArgs(string prompt, string title, string defaultInput, MessageBoxImage image)
        {
            Prompt = prompt;
            Title = title;
            Default = defaultInput;
            Image = image;
        }
    }
}
