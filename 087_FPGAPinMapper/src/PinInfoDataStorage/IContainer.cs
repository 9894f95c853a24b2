/*
 * Container of IdentifiableObject items that hands out Int32 ids through GenId.
 */
using System;

namespace FPGA.PinMapper.PinInfoDataStorage
{
    public interface IContainer<TItem>
        where TItem : IdentifiableObject
    {
        Int32 GenId();
    }
}
