/*
 * Progress reporting contract: Init with a total count, Update increments it, then Finish.
 */
namespace Melnotro.BOM
{
    public interface IProgressCallback
    {
        void Init(string initialString, int totalCount);
        void Update(int amountToIncrement = 1);
        void Finish();
    }
}
