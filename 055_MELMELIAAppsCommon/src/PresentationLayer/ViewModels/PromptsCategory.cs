using System;
using System.Collections.Generic;

namespace MELMELIA.AppsCommon.PresentationLayer.ViewModels
{
    /// <summary>A heading of the prompts list and the prompts under it.</summary>
    public class PromptsCategory
    {
        public PromptsCategory(string name, IEnumerable<PromptCheckBox> checkBoxes)
        {
            Name = name;
            CheckBoxes = checkBoxes;
        }

        /// <summary>The heading; empty for prompts shown without one.</summary>
        public string Name { get; }

        public IEnumerable<PromptCheckBox> CheckBoxes { get; }
    }

    /// <summary>
    /// One dialog prompt of the list: its text and whether it is shown, read from and written to where
    /// the prompt keeps that choice.
    /// </summary>
    public class PromptCheckBox
    {
        private readonly Func<bool> m_getState;
        private readonly Action<bool> m_setState;

        public PromptCheckBox(string text, Func<bool> getState, Action<bool> setState)
        {
            Text = text;
            m_getState = getState;
            m_setState = setState;
        }

        public string Text { get; }

        public bool State
        {
            get => m_getState();
            set => m_setState(value);
        }
    }
}
