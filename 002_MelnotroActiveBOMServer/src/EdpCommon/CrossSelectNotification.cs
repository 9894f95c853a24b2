/*
 * Builds and broadcasts notifications that tell the host client which parts are selected,
 * bracketed by begin and end markers. BatchFor yields the opening marker, one part notification
 * per designator and the closing marker. SendSelected broadcasts that sequence in order.
 * SendSelectedDifferedOnMouseUp hands the send to a shared deferral helper, while a Handle counts
 * the sends still pending. The GetState_ methods expose the private properties that the factories
 * fill through object initializers.
 */
using System;
using System.Runtime.InteropServices;
using EDP.Common.Notifications;
using RT_ClientServerInterface;
using RT_Workspace;
using RT_Library;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Melnotro.ActiveBOM.Server.Common;
using Melnotro.BOM;

namespace Melnotro.ActiveBOM.Server.EdpCommon
{
    /// <summary>
    /// Cross select notification broadcast when parts are selected in the ActiveBom document.
    /// Selected designators are sent as a batch enclosed by begin and end notifications.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class CrossSelectNotification : DXP.BaseNotification, IFastCrossSelectNotification
    {
        /// <summary>
        /// This is an iterator, so nothing runs until it is enumerated. A null or empty designator
        /// throws only when the loop reaches it, after Begin has already been yielded.
        /// </summary>
        public static IEnumerable<IFastCrossSelectNotification> BatchFor(IEnumerable<string> physicalDesignator)
        {
            yield return ForBatchBound(BatchBound.Begin);

            foreach (string designator in physicalDesignator)
            {
                if (string.IsNullOrEmpty(designator) && string.IsNullOrEmpty(designator))
                {
                    throw new System.ArgumentException(
                        "Trying to send cross select notification: designator can't be empty or null.");
                }

                yield return ForPart(designator);
            }

            yield return ForBatchBound(BatchBound.End);
        }

        public static IFastCrossSelectNotification ForBatchBound(BatchBound tip)
        {
            // Begin maps to code 310, and End or any other value maps to 320. Marker notifications
            // carry empty object fields.
            return new CrossSelectNotification(tip == BatchBound.Begin ? 310 : 320)
            {
                ObjectType = "",
                ObjectDesignator = "",
                SourceKind = "ActiveBOM",
                SelectionState = true,
                ClearExisting = true,
                ParameterString = "",
                LibIdentifierKind = default(TLibIdentifierKind),
                LibIdentifier = "",
                DesignItemId = ""
            };
        }

        public static IFastCrossSelectNotification ForPart(string physicalDesignator)
        {
            // Part notifications use code 300, with object type "Part" and the designator as the
            // object designator.
            return new CrossSelectNotification(300)
            {
                ObjectType = "Part",
                ObjectDesignator = physicalDesignator,
                SourceKind = "ActiveBOM",
                SelectionState = true,
                ClearExisting = true,
                ParameterString = "",
                LibIdentifierKind = default(TLibIdentifierKind),
                LibIdentifier = "",
                DesignItemId = ""
            };
        }

        /// <summary>
        /// A single helper shared by every call of SendSelectedDifferedOnMouseUp.
        /// </summary>
        private static readonly MouseUpDeferred mouseUpDeferred = new MouseUpDeferred();

        public static void SendSelectedDifferedOnMouseUp(IClient client, IEnumerable<string> physicalDesignators, Handle handle = null)
        {
            // The handle is occupied before deferring and released in finally, so IsRunning stays
            // true until the deferred broadcast finishes or throws.
            handle?.Occupy();
            // The designators are copied now, so the deferred send uses them as they were at call
            // time instead of enumerating the source later.
            List<string> designators = physicalDesignators.ToList();
            mouseUpDeferred.Do(() =>
            {
                try
                {
                    SendSelected(client, designators);
                }
                finally
                {
                    handle?.Release();
                }
            });
        }

        public static void SendSelected(IClient client, IEnumerable<string> physicalDesignators)
        {
            foreach (CrossSelectNotification notification in BatchFor(physicalDesignators))
            {
                client.BroadcastNotification(notification);
            }
        }

        /// <summary>
        /// The base class identifies the notification by the GUID string of
        /// IFastCrossSelectNotification together with the given code.
        /// </summary>
        protected CrossSelectNotification(int code) : base(typeof(IFastCrossSelectNotification).GUID.ToString(), code, null)
        {
        }

        /// <summary>
        /// The GetState_ accessors expose to the notification interface the private properties,
        /// which are set only inside this class through the factory initializers.
        /// </summary>
        public bool GetState_ClearExisting()
        {
            return ClearExisting;
        }

        public string GetState_DesignItemId()
        {
            return DesignItemId;
        }

        public string GetState_LibIdentifier()
        {
            return LibIdentifier;
        }

        public TLibIdentifierKind GetState_LibIdentifierKind()
        {
            return LibIdentifierKind;
        }

        public string GetState_ObjectDesignator()
        {
            return ObjectDesignator;
        }

        public string GetState_ObjectType()
        {
            return ObjectType;
        }

        public string GetState_ParameterString()
        {
            return ParameterString;
        }

        public bool GetState_SelectionState()
        {
            return SelectionState;
        }

        public string GetState_SourceKind()
        {
            return SourceKind;
        }

        private bool ClearExisting { get; set; }
        private string DesignItemId { get; set; }
        private string LibIdentifier { get; set; }
        private TLibIdentifierKind LibIdentifierKind { get; set; }
        private string ObjectDesignator { get; set; }
        private string ObjectType { get; set; }
        private string ParameterString { get; set; }
        private bool SelectionState { get; set; }
        private string SourceKind { get; set; }

        public enum BatchBound
        {
            /// <summary>
            /// Begins the batch of subsequent <see cref="CrossSelectNotification"/>s.
            /// Must be followed by <see cref="End"/>.
            /// </summary>
            Begin = 0,

            /// <summary>
            /// Ends the batch of <see cref="CrossSelectNotification"/>s.
            /// Must be preceeded by <see cref="Begin"/>.
            /// </summary>
            End = 1
        }

        /// <summary>
        /// Counts outstanding deferred sends. Interlocked updates keep the count right when Occupy
        /// and Release run on different threads. With two pending sends the count is 2, and
        /// IsRunning stays true until both have released.
        /// </summary>
        public class Handle
        {
            private int occupyCount;

            public bool IsRunning
            {
                get { return Volatile.Read(ref occupyCount) > 0; }
            }

            internal void Release()
            {
                Interlocked.Decrement(ref occupyCount);
            }

            internal void Occupy()
            {
                Interlocked.Increment(ref occupyCount);
            }
        }
    }
}
