/*
 * Stores a rich text document as a raw byte buffer on a rectangle, together with a border flag,
 * and moves that buffer across the managed and unmanaged boundary. The array overloads hand the
 * array itself in and out. The pointer overloads copy into a newly allocated unmanaged block, or
 * copy out of caller memory into a fresh array.
 */
using System;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Melnotro.Sch.DataModel.Data;
using Melnotro.Sch.DataModel.Interfaces;
using Melnotro.Sch.DataModel.Preferences;
using RT_SchDataModel;
using rt_basic;
using Rt_Schematic;

namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataRichTextDocument : SchDataRectangle, ISchDataRichTextDocument, ISchDataDataProvider
    {
        private byte[] data;
        private bool showBorder;

        public SchDataRichTextDocument(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
        {
            // Starting with an empty array keeps Length valid for the pointer overload of GetData
            // before any data has been set.
            this.data = new byte[0];
        }

        public byte[] GetData()
        {
            return this.data;
        }

        public void GetData(out IntPtr argData, out int argSize)
        {
            argSize = this.data.Length;
            // The block comes from AllocHGlobal and belongs to the caller, who must release it
            // with Marshal.FreeHGlobal.
            argData = Marshal.AllocHGlobal(argSize);
            Marshal.Copy(this.data, 0, argData, (int) argSize);
        }

        public bool GetShowBorder()
        {
            return this.showBorder;
        }

        public void SetData(byte[] value)
        {
            // The array is kept by reference, so later changes the caller makes to it show up
            // here.
            this.data = value;
        }

        public void SetData(IntPtr argData, int argSize)
        {
            this.data = new byte[argSize];
            Marshal.Copy(argData, this.data, 0, (int) argSize);
        }

        public void SetShowBorder(bool argValue)
        {
            this.showBorder = argValue;
        }

        public override void CopyFieldsTo(ISchDataObject argDataObject)
        {
            base.CopyFieldsTo(argDataObject);

            ISchDataRichTextDocument target = argDataObject as ISchDataRichTextDocument;
            if (target == null)
            {
                return;
            }

            // Only the border flag is copied at this level; the byte buffer stays with each
            // object.
            target.SetShowBorder(this.showBorder);
        }

        public override void SetDefault(TUnitSystem argUnit)
        {
            base.SetDefault(argUnit);

            this.showBorder = true;
            this.SetIsSolid(true);
            this.SetTransparent(false);
            this.SetColor(SchDataColorPreferences.Instance.GetBoxBorder());
            this.SetAreaColor(SchDataColorPreferences.Instance.GetSheetArea());
        }
    }
}
