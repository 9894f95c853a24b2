using System;
using System.Runtime.InteropServices;
using Rt_EDMS;

namespace Melnotro.Comments.ServerModule.NotificationHandlers
{
    /// <summary>
    /// Exposed to COM with no generated class interface, so callers reach it only through
    /// IEDMS_TextMessageHandler.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    internal class CommentTextMessageHandler : IEDMS_TextMessageHandler
    {
        private readonly Func<string, bool> handler;

        /// <summary>
        /// Initializes a new instance of the <see cref="CommentTextMessageHandler"/> class.
        /// </summary>
        /// <param name="handler">The handler function.</param>
        public CommentTextMessageHandler(Func<string, bool> handler)
        {
            this.handler = handler;
        }

        /// <summary>
        /// Handles the given message.
        /// </summary>
        /// <param name="msg">The message to handle.</param>
        /// <returns>- <c><see langword="true" /></c> if the message has been handled
        ///  - <c><see langword="false" /></c> if the message has not been handled</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        public bool HandleMessage([In, MarshalAs(UnmanagedType.BStr)] string msg)
        {
            // Returns false when no handler was supplied, which reports the message as unhandled.
            // The return is marshalled as a one-byte bool.
            return this?.handler(msg) ?? false;
        }
    }
}
