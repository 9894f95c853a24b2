using System;
using System.Shapes3D;
using System.Runtime.InteropServices;

namespace CSharpPlugin.PCBLoad.ExportToCpp
{
    /// <summary>
    /// Marshaled to native code with Pack = 1. The field order and the types have to match the
    /// native struct exactly.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ExportedPCBBoard
    {
        public int InternalUID;//уникальный id

        /// <summary>
        /// Marshaled as a UTF-16 string pointer.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string DesignFileName;//имя файла

        [MarshalAs(UnmanagedType.LPWStr)]
        public string WorkingDirectory;//рабочая папка

        public int SizeUnits;

        public System.IntPtr Transform;//преобразование
        /// <summary>
        /// One-byte flags with 0 for false, so they match the native layout instead of a 4-byte
        /// Win32 BOOL.
        /// </summary>
        public byte IsVisible;//видимость
        public byte IsLocked;//заблокирован
        public byte IsSelected;//выделен
        public byte IsTransparent;//полупрозрачный

        /// <summary>
        /// Every count/IntPtr pair describes one native array. The count has to match the number of
        /// elements the pointer refers to.
        /// </summary>
        public int C3DGenericsCount;
        public IntPtr C3DGenerics;

        public int STEPGenericsCount;
        public IntPtr STEPGenerics;

        public int RegionsMatesCount;//количество сопряжений регионов
        public IntPtr RegionsMates;//сопряжения регионов

        public int BoardNetsCount;//количество цепей
        public IntPtr BoardNets;//цепи

        public int LayersCount; //количество слоев
        public IntPtr LayerStack;//стек слоев

        public int RegionsCount;//количество регионов
        public IntPtr Regions;//регионы

        public int BoardHolesCount; //количество отверстий
        public IntPtr BoardHoles; //отверстия

        public int Geometry2DItemsCount;//количество 2D объектов
        public IntPtr Geometry2DItems;//2D объекты

        public int BoardComponentsCount;//количество деталей
        public IntPtr BoardComponents;//детали

        public System.IntPtr Origin;

        public float ZTop;
        public float ZBottom;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ExportedPCBPoint2D
    {
        public int X;
        public int Y;
    };
}
