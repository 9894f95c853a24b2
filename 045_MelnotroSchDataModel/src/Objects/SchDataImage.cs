/*
 * Represents an image placed in a rectangle, holding the image bytes plus orientation, file name,
 * embedding and aspect flags. The bytes can be set and read either as a managed array or through
 * an unmanaged buffer. GetData with out parameters allocates a copy on the global heap that the
 * caller hands back to FinalizeData to free. SetDefault resets the image fields and the
 * rectangle's line, fill, color and corner.
 */
using System;
using _RT = RT_SchDataModel;
using Rt_Schem = Rt_Schematic;

namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataImage : SchDataRectangle, _RT.ISchDataImage, Melnotro.Sch.DataModel.Interfaces.ISchDataDataProvider
    {
        public SchDataImage(Rt_Schem.ISch_BasicContainer owner, Rt_Schem.TObjectId objectId)
            : base(owner, objectId)
        {
            // Data is never null after construction, which DataExists and the pointer-based
            // GetData rely on when they read its length.
            ClearData();
        }
        
        public void ClearData()
        {
            data = new byte[0];
        }

        /// <summary>
        /// Reports false for an empty array, which is the state after construction or ClearData.
        /// </summary>
        public bool DataExists()
        {
            return data.Length != 0;
        }

        /// <summary>
        /// Frees a buffer produced by the pointer-based GetData; a zero pointer, as returned for
        /// empty data, is skipped.
        /// </summary>
        public void FinalizeData(System.IntPtr argData)
        {
            if (argData != System.IntPtr.Zero)
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(argData);
            }
        }

        public byte[] GetData()
        {
            return data;
        }

        /// <summary>
        /// Copies the bytes into a newly allocated global-heap buffer that the caller owns and must
        /// release through FinalizeData. For 5 bytes, argSize is 5 and argData points to a 5-byte
        /// copy; for empty data, argSize is 0 and argData is zero with nothing allocated.
        /// </summary>
        public void GetData(out System.IntPtr argData, out int argSize)
        {
            argSize = data.Length;
            if (argSize == 0)
            {
                argData = System.IntPtr.Zero;
                return;
            }
            
            argData = System.Runtime.InteropServices.Marshal.AllocHGlobal(argSize);
            System.Runtime.InteropServices.Marshal.Copy(data, 0, argData, argSize);
        }

        public bool GetEmbedImage()
        {
            return embedImage;
        }

        public string GetFileName()
        {
            return fileName;
        }

        public bool GetKeepAspect()
        {
            return keepAspect;
        }

        public Rt_Schem.TRotationBy90 GetOrientation()
        {
            return orientation;
        }

        /// <summary>
        /// Stores the given array reference directly, so later changes to that array are seen here.
        /// </summary>
        public void SetData(byte[] data)
        {
            this.data = data;
        }
        
        /// <summary>
        /// Builds a new array of argSize bytes and copies that many from the pointer; with a size
        /// of 0 the pointer is not read and the result is an empty array. A negative size makes the
        /// array allocation throw.
        /// </summary>
        public void SetData(System.IntPtr argData, int argSize)
        {
            data = new byte[argSize];
            if (argSize != 0)
            {
                System.Runtime.InteropServices.Marshal.Copy(argData, data, 0, argSize);
            }
        }

        public void SetEmbedImage(bool argValue)
        {
            embedImage = argValue;
        }

        public void SetFileName(string argValue)
        {
            fileName = argValue;
        }

        public void SetKeepAspect(bool argValue)
        {
            keepAspect = argValue;
        }

        public void SetOrientation(Rt_Schem.TRotationBy90 argValue)
        {
            orientation = argValue;
        }
        
        /// <summary>
        /// After the base copy, copies orientation, embed flag, file name and keep-aspect flag to
        /// the target when it is an image.
        /// </summary>
        public override void CopyFieldsTo(_RT.ISchDataObject argDataObject)
        {
            base.CopyFieldsTo(argDataObject);
            _RT.ISchDataImage item = argDataObject as _RT.ISchDataImage;
            if (item == null) return;
            item.SetOrientation(orientation);
            item.SetEmbedImage(embedImage);
            item.SetFileName(fileName);
            item.SetKeepAspect(keepAspect);
        }

        /// <summary>
        /// Resets the image fields, then gives the rectangle a small unfilled outline in the box
        /// border color and a corner taken from the per-unit rectangle tables.
        /// </summary>
        public override void SetDefault(Rt_Schem.TUnitSystem argUnit)
        {
            base.SetDefault(argUnit);
            orientation = Rt_Schem.TRotationBy90.eRotate0;
            fileName = String.Empty;
            keepAspect = true;
            embedImage = false;
            SetLineWidth(Rt_Schem.TSize.eSmall);
            SetIsSolid(false);
            SetColor(Melnotro.Sch.DataModel.Preferences.SchDataColorPreferences.Instance.GetBoxBorder());
            rt_basic.TLocation corner; 
            corner.X = Rt_Schem.Consts.cDefaultRectangleCornerX[argUnit];
            corner.Y = Rt_Schem.Consts.cDefaultRectangleCornerY[argUnit];
            SetCorner(corner);
        }

        private byte[] data;
        private bool embedImage;
        private string fileName;
        private bool keepAspect;
        private Rt_Schem.TRotationBy90 orientation;
    }
}
