/*
 * Forwards output to subscribed callbacks rather than writing it anywhere. Text goes to every
 * callback registered for its OutputTextType, and formatted output goes to every formatted
 * callback, each run synchronously in turn.
 */
using System;
using System.Collections.Generic;
using MELMELIA.Collections;

namespace MELMELIA.Runtime.Output
{
    public class NotificationOutputHandler : IOutputHandler
    {
        public delegate void Callback(OutputFormatSettings format, String text);

        public void Subscribe(OutputTextType type, Callback callback)
        {
            // One type can have several callbacks, kept per type in a MultiValueDictionary.
            m_callbacks.Add(type, callback);
        }

        public void SubscribeFormatted(Action<IHtmlFormatter> callback)
        {
            if (m_formattedCallbacks == null)
            {
                // The list is created on the first subscription; until then FormattedOutput does
                // nothing.
                m_formattedCallbacks = new List<Action<IHtmlFormatter>> { callback };
            }
            else
            {
                m_formattedCallbacks.Add(callback);
            }
        }

        public void TextOutput(OutputTextType type, OutputFormatSettings format, String text)
        {
            foreach (Callback callback in m_callbacks[type])
            {
                callback.Invoke(format, text);
            }
        }

        public void FormattedOutput(IHtmlFormatter formatter)
        {
            if (m_formattedCallbacks != null)
            {
                foreach (Action<IHtmlFormatter> callback in m_formattedCallbacks)
                {
                    callback.Invoke(formatter);
                }
            }
        }

        /// <summary>
        /// There is nothing to release, and subscriptions stay in place after Stop.
        /// </summary>
        public void Stop()
        {
        }

        private readonly MultiValueDictionary<OutputTextType, Callback> m_callbacks = new MultiValueDictionary<OutputTextType, Callback>();
        private List<Action<IHtmlFormatter>> m_formattedCallbacks;
    }
}
