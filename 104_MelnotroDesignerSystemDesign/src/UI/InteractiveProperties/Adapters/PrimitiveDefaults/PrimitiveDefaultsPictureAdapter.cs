using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters;
using Melnotro.Designer.SystemDesign.UI.Models;
using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;
using Rt_SystemDesign;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.PrimitiveDefaults
{
    /// <summary>
    /// Provides a adapter for the default primitives that are represented by pictures.
    /// </summary>
    public class PrimitiveDefaultsPictureAdapter : PrimitiveDefaultsAdapter<DocumentDefault>, IDrawingObjectPicture, IDrawingPrimitive
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PrimitiveDefaultsPictureAdapter" /> class.
        /// </summary>
        /// <param name="documentDefaults">The underlying document defaults.</param>
        /// <param name="optionPageParams">The options page param.</param>
        public PrimitiveDefaultsPictureAdapter(DocumentDefault documentDefaults, RT_ClientServerInterface.IDefaultPrimitivesOptionsPageParams optionPageParams)
            : base(documentDefaults, optionPageParams)
        {
        }

        #region IDrawingPrimitive

        /// <inheritdoc />
        public int GetIdentity()
        {
            // The picture defaults are not a placed item, so 0 is returned.
            return 0;
        }

        /// <inheritdoc />
        public ObjectType GetPrimitiveType()
        {
            return ObjectType.PICTURE;
        }

        /// <inheritdoc />
        public IDrawingDocument GetGraphicalDocument()
        {
            return null;
        }

        /// <inheritdoc />
        public bool GetSelectedState()
        {
            // Always reports itself as selected.
            return true;
        }

        #endregion IDrawingPrimitive

        #region IDrawingObjectPicture

        /// <inheritdoc />
        public double GetStartPointX()
        {
            // Position and size are not stored in the picture defaults, so the getters return 0
            // and the setters ignore their values.
            return 0;
        }

        /// <inheritdoc />
        public void SetStartPointX(double value)
        {
            // "x" not relevant here, default value is 0
        }

        /// <inheritdoc />
        public double GetStartPointY()
        {
            return 0;
        }

        /// <inheritdoc />
        public void SetStartPointY(double value)
        {
            // "y" not relevant here, default value is 0
        }

        /// <inheritdoc />
        public double GetWidth()
        {
            return 0;
        }

        /// <inheritdoc />
        public void SetWidth(double value)
        {
            // width not relevant here, default value is 0
        }

        /// <inheritdoc />
        public double GetHeight()
        {
            return 0;
        }

        /// <inheritdoc />
        public void SetHeight(double value)
        {
            // height not relevant here, default value is 0
        }

        /// <inheritdoc />
        public int GetRotation()
        {
            // Rotation is stored as given; no range check or normalizing is done here.
            return this.DocumentDefaults.Picture.Rotation;
        }

        /// <inheritdoc />
        public void SetRotation(int value)
        {
            this.DocumentDefaults.Picture.Rotation = value;
            // The change is flagged so the options page knows the defaults need saving.
            this.SetModified();
        }

        /// <inheritdoc />
        public bool GetMaintainAspectRatio()
        {
            // Stored as given and flagged as modified when set.
            return this.DocumentDefaults.Picture.MaintainAspectRatio;
        }

        /// <inheritdoc />
        public void SetMaintainAspectRatio(bool value)
        {
            this.DocumentDefaults.Picture.MaintainAspectRatio = value;
            this.SetModified();
        }

        #endregion IDrawingObjectPicture
    }
}
