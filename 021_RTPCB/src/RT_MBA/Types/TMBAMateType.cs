/*
 * Byte-sized mate types: mtAuto is 0, mtParallel is 1 and mtConcentric is 2.
 */
namespace RT_MBA.Types;

public enum TMBAMateType : byte
{
    mtAuto,
    mtParallel,
    mtConcentric,
}
