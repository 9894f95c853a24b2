/*
 * Routes each message in a document context to invalidators chosen by the runtime type of the
 * message's sender and, for specified messages, its target. Initialize creates the fallback
 * invalidator and resolves one exported invalidator per listed item type, keyed by a contract
 * string built from that type. Subscribe attaches the listener and hands the context to every
 * invalidator, and Unsubscribe detaches it and sets their context to null. A message goes to the
 * fallback only when no participant's type has an invalidator. Initialize must run before
 * Subscribe, because Subscribe reads the fallback and the map it builds.
 */
using Melnotro.Designer.SystemDesign.Assistants.GraphicalAssistants.Invalidators;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Implementation.Assistants;
using Infrastructure.Messaging.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Melnotro.Designer.SystemDesign.Assistants.GraphicalAssistants
{
    public class GraphicalInvalidatorAssistants : DocumentContextAssistantBase
    {
        [Import]
        private IComponentCompositionService compositionService;

        private IGraphicalInvalidator defaultInvalidator;
        /// <summary>
        /// Lookups use the exact runtime type, not inheritance, so a subclass of a listed type goes
        /// to the fallback unless it is registered itself.
        /// </summary>
        private Dictionary<Type, IGraphicalInvalidator> itemTypeToInvalidator;

        public override void Initialize()
        {
            base.Initialize();

            defaultInvalidator = new UnhandledInvalidator();
            itemTypeToInvalidator = new Dictionary<Type, IGraphicalInvalidator>();

            // A type whose contract has no export is skipped without error, so its messages fall
            // to the fallback invalidator.
            RegisterInvalidator<ModuleDocumentItem>();
            RegisterInvalidator<ModuleEntryDocumentItem>();
            RegisterInvalidator<LinkedPropertyDocumentItem>();
            RegisterInvalidator<ConnectionGroupDrawingDocumentItem>();
            RegisterInvalidator<ConnectionDocumentItem>();
            RegisterInvalidator<ConnectionPointDocumentItem>();

            // This is the logical entry type, not a drawing item, so messages whose sender or
            // target is the logical entry reach the invalidator exported for it.
            RegisterInvalidator<ModuleEntry>();
        }

        public void RegisterInvalidator<T>()
        {
            Type type = typeof(T);
            // The contract is built the same way the export attribute builds it, so resolution
            // finds the class marked with this type.
            string contract = GraphicalInvalidatorAttribute.GetContractByType(type);

            // Registering the same type again keeps the first invalidator and resolves nothing
            // new.
            if (itemTypeToInvalidator.ContainsKey(type))
            {
                return;
            }

            IGraphicalInvalidator invalidator = compositionService.TryResolve<IGraphicalInvalidator>(contract);
            if (invalidator == null)
            {
                return;
            }

            // Gives the invalidator the current context at once; Subscribe sets it again on each
            // subscription.
            invalidator.Initialize(Context);
            compositionService.SatisfyImportsOnce(invalidator);
            itemTypeToInvalidator.Add(type, invalidator);
        }

        private void RouteInvalidationsMessage(IMessage message)
        {
            bool hasHandlers = false;
            // Both sender and target can match, so two invalidators may handle one message, or the
            // same one twice when both have the same type.
            List<object> participants = new List<object> { message.Sender };
            if (message is ISpecifiedMessage)
            {
                participants.Add(((ISpecifiedMessage)message).Target);
            }

            foreach (object participant in participants.Where(i => i != null))
            {
                Type senderType = participant.GetType();
                if (itemTypeToInvalidator.ContainsKey(senderType))
                {
                    itemTypeToInvalidator[senderType].ProcessMessage(message);
                    hasHandlers = true;
                }
            }

            // A matched invalidator counts as handling even if it has no action for this message
            // type, and then the fallback does not run.
            if (!hasHandlers)
            {
                defaultInvalidator.ProcessMessage(message);
            }
        }

        protected override void Subscribe()
        {
            Context.AddListener<IMessage>(this, true, RouteInvalidationsMessage);

            defaultInvalidator.Initialize(Context);
            foreach (KeyValuePair<Type, IGraphicalInvalidator> pair in itemTypeToInvalidator)
            {
                pair.Value.Initialize(Context);
            }
        }

        protected override void Unsubscribe()
        {
            Context.RemoveListener<IMessage>(this, RouteInvalidationsMessage);

            // Setting the context to null leaves the invalidators without a reference to the
            // document until the next Subscribe.
            defaultInvalidator.Initialize(null);
            foreach (KeyValuePair<Type, IGraphicalInvalidator> pair in itemTypeToInvalidator)
            {
                pair.Value.Initialize(null);
            }
        }
    }
}
