/*
 * Pairs a template name with its revision GUID. The name is fixed at construction, but the GUID
 * can be reassigned later.
 */
namespace Melnotro.Edp.Search.Common.AFS.ComponentTemplates
{
    public class ComponentTemplateDescriptor
    {
        public string Name { get; }

        public string RevisionGuid { get; set; }

        public ComponentTemplateDescriptor(string name, string revisionGuid)
        {
            Name = name;
            RevisionGuid = revisionGuid;
        }
    }
}
