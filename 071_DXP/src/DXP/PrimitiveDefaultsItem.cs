using RT_ClientServerInterface;

namespace DXP
{
    /// <summary>
    /// Example of IPrimitiveDefaultsItem implementation.
    /// </summary>
    public class PrimitiveDefaultsItem : IPrimitiveDefaultsItem
    {
        private readonly string caption;     //Displayed to the user.
        private readonly string imageSource; //A .ico or .svg file used to display the item within the editor. It is retrieved from the configured directory of the module this interface is obtained from.
        private readonly object primitive;
        private readonly string groupName;
        private readonly int unitSystem;




        /// <summary>
        /// Uses no image source and unit system 0.
        /// </summary>
        public PrimitiveDefaultsItem(string caption, string groupName, object primitive) : this(caption, "", groupName, primitive, 0) { }

        public PrimitiveDefaultsItem(string caption, string imageSource, string groupName, object primitive, int unitSystem)
        {
            this.caption = caption;
            this.imageSource = imageSource;
            this.primitive = primitive;
            this.groupName = groupName;
            this.unitSystem = unitSystem;
        }

        public string GetCaption()
        {
            return caption;
        }

        public string GetGroupName()
        {
            return groupName;
        }

        public string GetImageSource()
        {
            return imageSource;
        }

        public object GetPrimitive()
        {
            return primitive;
        }

        /// <summary>
        /// Uses the two values listed here: 0 converts to the current unit when the unit changes, 1
        /// keeps the unit.
        /// </summary>
        public int GetUnitSystem() // 0 = If Unit changes while document is opened it is converted to the respective unit.
                                   //1 = Unit stays the same.
        {
            return unitSystem;
        }
    }
}
