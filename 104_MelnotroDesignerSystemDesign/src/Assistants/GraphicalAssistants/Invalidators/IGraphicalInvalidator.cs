// Interface of InvalidatorBase.
using Infrastructure.Messaging.Interfaces;
using Melnotro.Infrastructure.Commands.Messages;
using Melnotro.Infrastructure.Implementation;
using System.Collections.Generic;
using System.ComponentModel.Composition.Primitives;
using System;

namespace Melnotro.Designer.SystemDesign.Assistants.GraphicalAssistants.Invalidators
{
    public interface IGraphicalInvalidator
    {
        DocumentContext Context { get; }
        bool IsRegistered(IMessage message);
        void ProcessMessage(IMessage message);
        void Initialize(DocumentContext context);
    }
}
