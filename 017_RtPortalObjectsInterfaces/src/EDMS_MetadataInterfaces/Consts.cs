/*
 * Declares a public Consts class here with no members defined.
 */
namespace EDMS_MetadataInterfaces
{
    public class Consts
    {
    }
}
