/*
 * Holds an instance name, a name colour, a process string and a text on a graphical object. Plain
 * getters and setters manage them, and a copy passes all four to task-holder targets.
 */
using RT_SchDataModel;
using Rt_Schematic;

namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataTaskHolder : SchDataGraphicalObject, ISchDataTaskHolder
    {
        public SchDataTaskHolder(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
        {
            
        }

        public string GetInstanceName()
        {
            return instanceName;
        }
        
        public uint GetNameColor()
        {
            // The name colour is a raw unsigned integer; this class applies no colour format or
            // preference to it.
            return nameColor;
        }

        public string GetProcess()
        {
            return process;
        }

        public string GetText()
        {
            return text;
        }

        public void SetInstanceName(string argValue)
        {
            instanceName = argValue;
        }

        public void SetNameColor(uint argValue)
        {
            nameColor = argValue;
        }

        public void SetProcess(string argValue)
        {
            process = argValue;
        }

        public void SetText(string argValue)
        {
            text = argValue;
        }

        /// <summary>
        /// The name, name colour, process and text reach the target.
        /// </summary>
        public override void CopyFieldsTo(ISchDataObject argDataObject)
        {
            base.CopyFieldsTo(argDataObject);

            // Targets that are not task holders stop after the base copy.
            ISchDataTaskHolder target = argDataObject as ISchDataTaskHolder;
            if (target == null)
            {
                return;
            }

            target.SetInstanceName(instanceName);
            target.SetNameColor(nameColor);
            target.SetProcess(process);
            target.SetText(text);
        }

        /// <summary>
        /// This class does not override SetDefault, so the strings stay null and the colour stays
        /// zero until they are set.
        /// </summary>
        private string instanceName;
        private uint nameColor;
        private string process;
        private string text;
    }
}
