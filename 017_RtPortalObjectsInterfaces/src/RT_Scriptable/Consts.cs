namespace RT_Scriptable
{
    /// <summary> Constants </summary>
    public class Consts
    {
    }
}
