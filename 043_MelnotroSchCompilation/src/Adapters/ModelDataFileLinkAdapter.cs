/*
 * Wraps an ISch_ModelDatafileLink and forwards every getter and setter to its state accessors.
 * Reads therefore reflect the linked schematic object as it currently is, and writes change that
 * object directly rather than a local copy.
 */
using RT_Library;
using Rt_Schematic;
using UpdateOptions.Interfaces;

namespace Melnotro.Sch.Compilation.Adapters
{
        public class ModelDataFileLinkAdapter:ModelDataFileLinkBaseAdapter
        {
            private readonly ISch_ModelDatafileLink dataFileLink;

            public ModelDataFileLinkAdapter(ISch_ModelDatafileLink dataFileLink)
            {
                // The wrapped link is stored as given and consulted on every call. Nothing is
                // cached, so changes made elsewhere to the same link show through.
                this.dataFileLink = dataFileLink;
            }

            public override string GetDatafileLocation()
            {
                return dataFileLink.GetState_Location();
            }

            public override string GetDatafileEntity()
            {
                return dataFileLink.GetState_EntityName();
            }

            public override string GetDatafileKind()
            {
                return dataFileLink.GetState_FileKind();
            }

            /// <summary>
            /// Setters write straight into the wrapped link's state, so the change is visible to
            /// anything else holding that link.
            /// </summary>
            public override void SetDatafileLocation(string value)
            {
                dataFileLink.SetState_Location(value);
            }

            public override void SetDatafileEntity(string value)
            {
                dataFileLink.SetState_EntityName(value);
            }

            public override void SetDatafileKind(string value)
            {
                dataFileLink.SetState_FileKind(value);
            }

            public override TLibIdentifierKind GetDatafileLibIdentifierKind()
            {
                return dataFileLink.GetState_LibIdentifierKind();
            }

            public override string GetDatafileLibraryIdentifier()
            {
                return dataFileLink.GetState_LibraryIdentifier();
            }
        }
}
