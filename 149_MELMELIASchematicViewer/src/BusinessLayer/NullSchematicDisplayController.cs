/*
 * Stands in when no schematic display exists: the availability, schematic and activation queries
 * all return false, and every display or update call does nothing. Most members are virtual, so a
 * subclass can override single behaviours and inherit the rest as no-ops.
 */
using System.Collections.Generic;
using System;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.ProjectClasses;

namespace MELMELIA.SchematicViewer.BusinessLayer
{
    [Lifetime(Lifetime.SingleInstance)]
    public class NullSchematicDisplayController : ISchematicDisplayController
    {
        /// <summary>
        /// The empty handler keeps Activated non-null, and this class never raises it.
        /// </summary>
        public event EventHandler Activated = delegate { };

        public virtual bool SchematicViewerAvailable()
        {
            return false;
        }

        public virtual bool SchematicViewerAvailable(string boardName)
        {
            return false;
        }

        public virtual void DisplayInSchematicViewer(string boardName)
        {

        }

        public virtual void DisplayInSchematicViewer(IDescriptor descriptor)  
        {

        }

        public virtual bool HasSchematic(string boardName)
        {
            return false;
        }

        public virtual void NetlistModified(string boardName)
        {

        }

        public virtual void SchematicPdfsModified(string boardName, IEnumerable<MelmeliaFile> newPaths)
        {

        }

        public virtual void ReloadSchematics(string boardName)
        {

        }

        public virtual bool ShowAndEnsureVisible()
        {
            return false;
        }

        public virtual void ShowDefaultSchematic() 
        {

        }

        public virtual void RenameBoard(string newName, string oldName)
        {

        }

        /// <summary>
        /// Not virtual, so a subclass cannot override this call or IsActivated, and they stay a
        /// no-op and false.
        /// </summary>
        public void DisplayNewFilesInSchematicViewer(string boardName, List<MelmeliaFile> schematicFiles, IEnumerable<string> devices)
        {
        
        }

        public bool IsActivated => false;
    }
}
