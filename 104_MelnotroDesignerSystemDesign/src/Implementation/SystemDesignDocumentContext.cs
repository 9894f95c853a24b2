/*
 * Builds the system-design document context with its own Messenger and adds this module's message
 * factories and assistants after the ones the base context registers.
 */
using System.ComponentModel.Composition;
using Infrastructure.Messaging.Interfaces;
using Infrastructure.Messaging.Implementation;
using Melnotro.Infrastructure.Commands;
using Melnotro.Infrastructure.Implementation;
using Melnotro.Infrastructure.Composition;
using Melnotro.Designer.SystemDesign.Assistants.GraphicalAssistants;
using Melnotro.Designer.SystemDesign.Assistants.LogicalAssistants;
using Melnotro.Designer.SystemDesign.Commands.Messages;

namespace Melnotro.Designer.SystemDesign.Implementation
{
    public class SystemDesignDocumentContext : DocumentContext
    {
        /// <summary>
        /// A new Messenger is created for each context instance.
        /// </summary>
        public SystemDesignDocumentContext(IComponentCompositionService compositionService)
            : base(compositionService, new Messenger())
        {
        }

        protected override void RegisterMessageFactories()
        {
            // The base call comes first so the shared factories stay registered, and this override
            // only appends to them.
            base.RegisterMessageFactories();
            RegisterMessageFactory(new MessageFactoryLogical());
            RegisterMessageFactory(new MessageFactoryGraphical());
        }

        protected override void RegisterAssistants()
        {
            // As with the factories, the base assistants are registered before these three.
            base.RegisterAssistants();
            RegisterAssistant(new DesignatorAssistant());
            RegisterAssistant(new SourceProjectChangeAssistant());
            RegisterAssistant(new GraphicalInvalidatorAssistants());
        }
    }
}
