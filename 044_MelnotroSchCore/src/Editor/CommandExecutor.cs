/*
 * Builds one ModelEditHandler from the given data provider, id generator and auto-connect
 * callback, and forwards every call to it. Commands passed to ExecuteCommand all run against that
 * shared handler. Finish returns the ids produced by its StoreChanges, and Cancel passes straight
 * through. The GetChanges overloads and the two provider getters expose the handler's pending
 * state, so a caller runs commands, inspects changes and then either finishes or cancels.
 */
using System;
using System.Collections.Generic;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.Core.Interfaces;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.Interfaces;

namespace Melnotro.Sch.Core.Editor
{
    public class CommandExecutor
    {
        private readonly ModelEditHandler editHandler;

        public CommandExecutor(IDataProvider dataProvider, IIdGenerator idGenerator, Func<Layer2Id, bool> registerAutoConnectObject)
        {
            editHandler = new ModelEditHandler(dataProvider, idGenerator, registerAutoConnectObject);
        }
        public void ExecuteCommand(Command command)
        {
            command.Execute(editHandler);
        }

        public List<Layer2Id> Finish()
        {
            return editHandler.StoreChanges();
        }

        public void Cancel()
        {
            editHandler.Cancel();
        }

        public IEnumerable<ChangeModel<SchematicObject>> GetChanges()
        {
            return editHandler.GetChanges();
        }

        public Func<Layer2Id, CoreObject> GetDataProviderMethod()
        {
            // The returned delegate is bound to this handler instance, so each later call reads
            // the handler's state at that moment.
            return editHandler.GetObjectR;
        }

        public IEnumerable<ChangeModel<T>> GetChanges<T>(Func<ChangeModel<SchematicObject>, bool> predicate) where T : SchematicObject
        {
            return editHandler.GetChanges<T>(predicate);
        }

        public IEnumerable<ChangeModel<T>> GetChanges<T>() where T : SchematicObject
        {
            return editHandler.GetChanges<T>();
        }

        public IDataChangeProvider GetDataProvider()
        {
            return editHandler;
        }

    }


}
