/*
 * Selectable FPGA info modes. None is the first member, 0, and so the default for an unset field;
 * bank number, I/O pin and differential pair pin modes follow.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.POCO;
using FPGA.PinMapper.PinInfoDataStorage;
using FPGA.PinMapper.PinInfoDataStorage.Groups.DifferentialPairs;

namespace FPGA.PinMapper.ViewModel.FpgaInfo
{
    public enum FpgaInfoMode
    {
        None,
        BankNumber,
        IOPins,
        DiffPairPins
    }
}
