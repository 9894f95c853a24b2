/*
 * Exposes an object's contents as a byte array that can be read or replaced as a whole.
 */
namespace Melnotro.Sch.DataModel.Interfaces
{
    public interface ISchDataDataProvider
    {
        byte[] GetData();
        void SetData(byte[] value);
    }
}
