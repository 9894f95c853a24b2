using System;

namespace MELMELIA.Common.TestCode
{
    /// <summary>
    /// Marker only: it carries no data, so applying it is the whole signal.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class TestMutateAttribute : Attribute
    {
        public TestMutateAttribute() { }
    }

    /// <summary>
    /// Unlike the other two markers, this one may also be placed on a whole class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
    public class TestNoMutateAttribute : Attribute
    {
        public TestNoMutateAttribute() { }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class TestNotNullAttribute : Attribute
    {
        public TestNotNullAttribute() { }
    }
}

namespace MELMELIA.Common
{
    /// <summary>
    /// This attribute allows a Property to be ignored by the built-in serialisers. All other serialisation standards should ignore this attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple=false, Inherited= true)]
    public class SwitchHiddenAttribute : Attribute { }
}
