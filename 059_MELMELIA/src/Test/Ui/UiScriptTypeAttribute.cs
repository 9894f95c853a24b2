using System;

namespace MELMELIA.Test.Ui
{
    /// <summary>
    /// Any class, enum or interface deriving from <see cref="IObjectTypeDeserialisationHook{T}"/> may have this
    /// attribute applied to a class to control the key used by the deserialisation logic when finding potential
    /// implementations. It also applies to interfaces used as the deserialisation target, as some of the MELMELIA types
    /// usage of inheritance is inconsistent.
    /// <para>Using this attribute to control the key is useful as it allows for changes to internal type names whilst
    /// retaining compatibility with older releases, which wouldn't be possible otherwise - for instance renaming a class
    /// would mean previously serialised objects couldn't be deserialised, even if that's how the end user would expect
    /// the deserialiser to behave.</para>
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Enum, AllowMultiple = false)]
    public sealed class UiScriptTypeAttribute : Attribute
    {
        /// <summary>
        /// The override key to be used by the deserialisation logic (in place of the use of the class name for instance).
        /// </summary>
        public string TypeKey { get; }

        /// <param name="typeKey">The override key to be used by the deserialisation logic (in place of the use of the
        /// class name for instance).</param>
        public UiScriptTypeAttribute(string typeKey)
        {
            // The key is stored as given; null or empty is not checked here.
            this.TypeKey = typeKey;
        }
    }
}
