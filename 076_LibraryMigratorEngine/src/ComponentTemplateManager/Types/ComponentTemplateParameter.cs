/*
 * Holds a parameter's name and type GUID, both read-only; Clone returns a new instance carrying
 * the same two strings.
 */
using System;

namespace LibraryMigrator.Engine.ComponentTemplateManager.Types
{
    public class ComponentTemplateParameter : ICloneable
    {
        public string Name { get; }
        public string TypeGuid { get; }

        public ComponentTemplateParameter(string name, string typeGuid)
        {
            Name = name;
            TypeGuid = typeGuid;
        }

        public object Clone()
        {
            return new ComponentTemplateParameter(Name, TypeGuid);
        }
    }
}
