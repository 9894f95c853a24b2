namespace Melnotro.Sch.Base.Utils
{
    public static partial class BasicTypes
    {
        /// <summary>Fills the name and image tables once, when the type is first used.</summary>
        static BasicTypes()
        {
            FillWorkspaceObjectIdStringDictionary();
            FillImageIndicesForObjectsDictionary();
        }
    }
}
