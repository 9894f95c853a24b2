using Basic;
using System;
using System.Runtime.InteropServices;

namespace CrossInfoInterfaces
{
    // Сведения об отдельном символе
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("98939574-A2BD-4343-A0D4-463F6F02EB76")]
    public interface IVariableInfo : ISymbolInfo
    {
        /// <summary>
        /// The order of methods is the COM vtable layout that native callers index by slot, so
        /// methods must not be reordered, inserted or removed without changing the GUID.
        /// </summary>
        TSymbolType GetType();

        /// <summary>
        /// BStr strings are allocated by the callee and freed by the caller; the marshaler does
        /// this for managed code.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetName();

        [return: MarshalAs(UnmanagedType.Interface)]
        IScopeInfo GetContext();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDefinition();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISymbolTypeInfo GetSymbolType();

        TPoint GetStartPosition();

        TPoint GetEndPosition();

        TPoint GetJumpPosition();

        /// <summary>
        /// I1 marshals the bool as one byte, not the four-byte default Win32 BOOL, so the native
        /// side must return a single byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsDeclaration();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDisplayName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDisplayDefinition();

        [return: MarshalAs(UnmanagedType.I1)]
        bool SameName([MarshalAs(UnmanagedType.BStr), In] string argName);

        /// <summary>
        /// The result follows the usual sign convention: negative, zero or positive.
        /// </summary>
        int CompareName([MarshalAs(UnmanagedType.BStr), In] string argName);

        [return: MarshalAs(UnmanagedType.I1)]
        bool SameSymbol([MarshalAs(UnmanagedType.Interface), In] ISymbolInfo argSymb);
    }

    /// <summary>
    /// Тип символа.
    /// </summary>
    public enum TSymbolType : byte
    {

        /// <summary>
        /// Неопознанный символ
        /// </summary>
        itUnknown = 0,

        /// <summary>
        /// Функция
        /// </summary>
        itFunction = 1,

        /// <summary>
        /// Процедура
        /// </summary>
        itProcedure = 2,

        /// <summary>
        /// Процедура или функция
        /// </summary>
        itRoutine = 3,

        /// <summary>
        /// Параметр функции или процедуры
        /// </summary>
        itParameter = 4,

        /// <summary>
        /// Переменная
        /// </summary>
        itVariable = 5,

        /// <summary>
        /// Метка
        /// </summary>
        itLabel = 6,

        /// <summary>
        /// Константа
        /// </summary>
        itConstant = 7,

        /// <summary>
        /// Свойство
        /// </summary>
        itProperty = 8,

        /// <summary>
        /// Класс
        /// </summary>
        itClass = 9,

        /// <summary>
        /// Структура
        /// </summary>
        itStructure = 10,

        /// <summary>
        /// Объединение
        /// </summary>
        itUnion = 11,

        /// <summary>
        /// Перечисление
        /// </summary>
        itCompound = 12,

        /// <summary>
        /// Значение типа перечисления
        /// </summary>
        itEnumeration = 13,

        /// <summary>
        /// Тег перечисления
        /// </summary>
        itEnumTag = 14,

        /// <summary>
        /// Определение
        /// </summary>
        itDefine = 15,

        /// <summary>
        /// Новый тип
        /// </summary>
        itTypedef = 16,

        /// <summary>
        /// Конструктор
        /// </summary>
        itConstructor,

        /// <summary>
        /// Деструктор
        /// </summary>
        itDestructor,

        /// <summary>
        /// Интерфейс
        /// </summary>
        itInterface,

        /// <summary>
        /// This has no explicit value and follows itInterface, so it equals 19. Adding a member
        /// before it shifts its value, which native code built with the old value would misread.
        /// </summary>
        itALLSYMBOLS
    }
}
