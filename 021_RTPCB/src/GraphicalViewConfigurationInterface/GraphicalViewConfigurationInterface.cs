/*
 * Declares an empty Consts class and TConfigCompareFlags, a one-byte set of TConfigCompareFlag
 * values laid out for marshalling to unmanaged code. RawData holds the set's bytes; construction,
 * setting, reading and membership go through SetConverter, while equality compares the bytes
 * directly. A set whose RawData is null is unequal to every set, itself included, and hashes to 0.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Basic;
using OriginalDelphiTypes;
using PCBDataModel.Interfaces.Primitive;
using PCBNotifications;
using RT_PCB;

namespace GraphicalViewConfigurationInterface
{
    public class Consts
    {
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct TConfigCompareFlags
    {
        /// <summary>
        /// Embedded as one byte when marshalled; copies of the struct share this array reference.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public byte[] RawData;

        public TConfigCompareFlags(params TConfigCompareFlag[] values)
        {
            RawData = SetConverter<TConfigCompareFlag>.SetToByteArray(values);
        }

        public static implicit operator TConfigCompareFlags(SetWrapper<TConfigCompareFlag> source)
        {
            return new TConfigCompareFlags { RawData = source.RawData };
        }

        public static bool operator ==(TConfigCompareFlags left, TConfigCompareFlags right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(TConfigCompareFlags left, TConfigCompareFlags right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        /// RawData is passed by ref, so SetConverter may assign a new array, which then replaces
        /// the array only in this copy of the struct.
        /// </summary>
        public void Set(TConfigCompareFlag value)
        {
            SetConverter<TConfigCompareFlag>.SetValue(value, ref RawData);
        }

        public TConfigCompareFlag[] GetValues()
        {
            return SetConverter<TConfigCompareFlag>.ByteArrayToSet(RawData);
        }

        public bool ContainsValue(TConfigCompareFlag value)
        {
            return SetConverter<TConfigCompareFlag>.ContainsValue((byte)value, RawData);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            return obj is TConfigCompareFlags && Equals((TConfigCompareFlags)obj);
        }

        public bool Equals(TConfigCompareFlags value)
        {
            if (!Allocated || !value.Allocated)
                return false;

            return RawDataEquals(value.RawData);
        }

        public override int GetHashCode()
        {
            if (!Allocated)
                return 0;

            // Multiplies by 397 and XORs in each byte, starting from 495. A set whose single byte
            // is 0 hashes to 495 * 397 = 196515.
            return RawData.Aggregate(495, (current, item) => current * 397 ^ item);
        }

        public bool Allocated
        {
            get { return RawData != null; }
        }

        private bool RawDataEquals(byte[] value)
        {
            if (RawData.Length != value.Length)
                return false;

            return !RawData.Where((item, index) => item != value[index]).Any();
        }
    };
}
