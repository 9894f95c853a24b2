namespace RT_SpaceBall
{
    /// <summary>
    /// SpaceBall key codes.
    /// </summary>
    public class Consts
    {
	    // Scroll to fit
	    public const int SVK_FIT = 31;
    }
}
