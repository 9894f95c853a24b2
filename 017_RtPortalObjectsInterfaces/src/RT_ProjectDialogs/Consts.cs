namespace RT_ProjectDialogs
{
    /// <summary> Constants </summary>
    public class Consts
    {
    }
}
