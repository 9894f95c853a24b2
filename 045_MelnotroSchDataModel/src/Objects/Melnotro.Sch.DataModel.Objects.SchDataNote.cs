/*
 * A text frame that also carries an author string and a collapsed flag. Both are copied by
 * CopyFieldsTo, and SetDefault gives new notes a bordered frame with note colours and a fixed text
 * margin.
 */
using Melnotro.Sch.DataModel.Preferences;
using RT_SchDataModel;
using Rt_Schematic;


namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataNote : SchDataTextFrame, ISchDataNote, ISchDataTextFrame, ISchDataRectangle,
        ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        /// <summary>
        /// Used by SetDefault when no author has been given.
        /// </summary>
        private const string DefaultAuthor = "Author";

        private string author;

        private bool collapsed;

        public SchDataNote(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
        {
        }

        public string GetAuthor()
        {
            return this.author;
        }

        public bool GetCollapsed()
        {
            return this.collapsed;
        }

        public void SetAuthor(string argValue)
        {
            this.author = argValue;
        }

        public void SetCollapsed(bool argValue)
        {
            this.collapsed = argValue;
        }

        /// <summary>
        /// The base class copies the text-frame fields first; author and collapsed are copied only
        /// when the destination is a note.
        /// </summary>
        public override void CopyFieldsTo(ISchDataObject argDataObject)
        {
            base.CopyFieldsTo(argDataObject);
            if (!(argDataObject is ISchDataNote schDataNote))
            {
                return;
            }

            schDataNote.SetAuthor(this.author);
            schDataNote.SetCollapsed(this.collapsed);
        }

        public override void SetDefault(TUnitSystem argUnit)
        {
            base.SetDefault(argUnit);
            this.author = DefaultAuthor;
            this.collapsed = false;
            this.SetShowBorder(true);
            this.SetColor(SchDataColorPreferences.Instance.GetNoteBorder());
            this.SetAreaColor(SchDataColorPreferences.Instance.GetNoteFill());
        }

        /// <summary>
        /// Replaces the base margin with a fixed value in the model's coordinate units.
        /// </summary>
        protected override int GetDefaultTextMargin()
        {
            return 500000;
        }
    }
}
