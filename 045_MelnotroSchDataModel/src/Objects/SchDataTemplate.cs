/*
 * Keeps a template file name on a graphical object, copies it to template targets, and resets it
 * with the object marked not accessible.
 */
using RT_SchDataModel;
using Rt_Schematic;

namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataTemplate : SchDataGraphicalObject, ISchDataTemplate
    {
        public SchDataTemplate(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
        {
            
        }

        public string GetFileName()
        {
            return fileName;
        }

        public void SetFileName(string argValue)
        {
            fileName = argValue;
        }

        public override void CopyFieldsTo(ISchDataObject argDataObject)
        {
            base.CopyFieldsTo(argDataObject);

            ISchDataTemplate target = argDataObject as ISchDataTemplate;
            if (target == null)
            {
                return;
            }

            target.SetFileName(fileName);
        }
        
        /// <summary>
        /// Null until SetDefault or SetFileName runs.
        /// </summary>
        private string fileName;

        public override void SetDefault(TUnitSystem argUnit)
        {
            base.SetDefault(argUnit);
            // Defaults make the template not accessible and set the file name to the wildcard
            // pattern below rather than to an empty string.
            SetIsAccessible(false);
            fileName = "*.dot";
        }
    }
}
