using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DXP {
    /// <summary>
    /// Initializer for HashSet of TShiftState to be able to use it in Delphi
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class TShiftStateSet : HashSet<TShiftState> {
        /// <summary>
        /// Duplicate values are dropped by the HashSet; an empty or missing argument list gives an
        /// empty set.
        /// </summary>
        public TShiftStateSet(params TShiftState[] values) {
            for (int i = 0; i < values.Length; i++)
                Add(values[i]);
        }

        public TShiftStateSet() { }
        /// <summary>
        /// Copies the elements, so later changes to the source set do not affect this one.
        /// </summary>
        public TShiftStateSet(HashSet<TShiftState> set) : base(set) { }
    }

    /// <summary>
    /// Initializer for HashSet of TFontStyle to be able to use it in Delphi
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class TFontStyleSet : HashSet<TFontStyle> {
        public TFontStyleSet(params TFontStyle[] values) {
            for (int i = 0; i < values.Length; i++)
                Add(values[i]);
        }

        public TFontStyleSet() { }
        public TFontStyleSet(HashSet<TFontStyle> set) : base(set) { }
    }

    /// <summary>
    /// Initializer for HashSet of TLoginOption to be able to use it in Delphi
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class TLoginOptionSet : HashSet<TLoginOption> {
        public TLoginOptionSet(params TLoginOption[] values) {
            for (int i = 0; i < values.Length; i++)
                Add(values[i]);
        }

        public TLoginOptionSet() { }
        public TLoginOptionSet(HashSet<TLoginOption> set) : base(set) { }
    }

    /// <summary>
    /// Initializer for HashSet of TSysCharSet to be able to use it in Delphi
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class TSysCharSet : HashSet<char> {
        public TSysCharSet(params char[] values) {
            for (int i = 0; i < values.Length; i++)
                Add(values[i]);
        }

        public TSysCharSet() { }
        public TSysCharSet(HashSet<char> set) : base(set) { }
    }

    /// <summary>
    /// Initializer for HashSet of TVCSStatus to be able to use it in Delphi
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class TVCSStatusSet : HashSet<TVCSStatus> {
        public TVCSStatusSet(params TVCSStatus[] values) {
            for (int i = 0; i < values.Length; i++)
                Add(values[i]);
        }

        public TVCSStatusSet() { }
        public TVCSStatusSet(HashSet<TVCSStatus> set) : base(set) { }
    }

    /// <summary>
    /// Initializer for HashSet of TEDM_ObjectClass to be able to use it in Delphi
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class TEDM_ObjectClassSet : HashSet<TEDM_ObjectClass> {
        public TEDM_ObjectClassSet(params TEDM_ObjectClass[] values) {
            for (int i = 0; i < values.Length; i++)
                Add(values[i]);
        }

        public TEDM_ObjectClassSet() { }
        public TEDM_ObjectClassSet(HashSet<TEDM_ObjectClass> set) : base(set) { }
    }

    /// <summary>
    /// Initializer for HashSet of TEDMS_VaultFlag to be able to use it in Delphi
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class TEDMS_VaultFlagSet : HashSet<TEDMS_VaultFlag> {
        public TEDMS_VaultFlagSet(params TEDMS_VaultFlag[] values) {
            for (int i = 0; i < values.Length; i++)
                Add(values[i]);
        }

        public TEDMS_VaultFlagSet() { }
        public TEDMS_VaultFlagSet(HashSet<TEDMS_VaultFlag> set) : base(set) { }

        /// <summary>The set as the host's vault calls take it (the flags matched by name).</summary>
        public static implicit operator Rt_EDMS.TEDMS_VaultFlags(TEDMS_VaultFlagSet set) {
            return new Rt_EDMS.TEDMS_VaultFlags(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(set, f => (Rt_EDMS.TEDMS_VaultFlag)System.Enum.Parse(typeof(Rt_EDMS.TEDMS_VaultFlag), f.ToString()))));
        }
    }

    /// <summary>
    /// Initializer for HashSet of TEDMS_GetOption to be able to use it in Delphi
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class TEDMS_GetOptionSet : HashSet<TEDMS_GetOption> {
        public TEDMS_GetOptionSet(params TEDMS_GetOption[] values) {
            for (int i = 0; i < values.Length; i++)
                Add(values[i]);
        }

        public TEDMS_GetOptionSet() { }
        public TEDMS_GetOptionSet(HashSet<TEDMS_GetOption> set) : base(set) { }
    }
}
