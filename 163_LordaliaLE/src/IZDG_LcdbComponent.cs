/*
 * Declares the COM interface of a library component. Through it, .NET code reads and edits the
 * component's name, type, function name, gate count and equivalence, manages its pins, and works
 * with positive and negative symbols by index. Pins can be tested by Id through the IsPinExist
 * indexer, fetched one at a time with get_Pin, listed through the Pins collection, and added or
 * removed by Id. GeneratePositiveSymbol and GenerateNegativeSymbol need an IZDG_LcdbSymbGenRsc,
 * and GetSymbGenRsc is the member here that returns one, so a caller can fetch it first and pass
 * it in. Every member forwards through the runtime's COM wrapper in declaration order.
 */
#pragma warning disable CS0108, CS1591

namespace Lordalia.LE
{
	
	[System.Runtime.InteropServices.ComImport()]
	[System.Runtime.InteropServices.Guid("86F66933-CECD-11D3-82C6-00E02932A7B8")]
	[System.Runtime.InteropServices.TypeLibType(((short)(4288)))]
	public interface IZDG_LcdbComponent : IZDG_LcdbObject
	{
		/// <summary>
		/// objectType and Owner come first because they repeat IZDG_LcdbObject's slots. Moving
		/// them, or any later member, would shift calls onto the wrong native methods.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610743808)]
		int objectType
		{
			[System.Runtime.InteropServices.DispId(1610743808)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			get;
		}

		[System.Runtime.InteropServices.DispId(1610743809)]
		object Owner
		{
			[System.Runtime.InteropServices.DispId(1610743809)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
			get;
		}

		/// <summary>
		/// Name is read-only here, unlike FunctionName and Equivalence below.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809344)]
		string Name
		{
			[System.Runtime.InteropServices.DispId(1610809344)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			get;
		}
		
		/// <summary>
		/// Type is a read-write raw int with no range check on the managed side. Its getter and
		/// setter share one DispId, which makes it a single property for IDispatch clients.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809345)]
		int Type
		{
			[System.Runtime.InteropServices.DispId(1610809345)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			get;
			[System.Runtime.InteropServices.DispId(1610809345)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[param: System.Runtime.InteropServices.In()]
			set;
		}

		/// <summary>
		/// TypeLabel is read-only text. These declarations do not link it to Type, so what it
		/// returns after a change to Type depends on the native object.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809347)]
		string TypeLabel
		{
			[System.Runtime.InteropServices.DispId(1610809347)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		/// The setter's MarshalAs matches the getter's return, so FunctionName text travels as a
		/// BSTR in both directions; Equivalence below follows the same pattern.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809348)]
		string FunctionName
		{
			[System.Runtime.InteropServices.DispId(1610809348)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			get;
			[System.Runtime.InteropServices.DispId(1610809348)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[param: System.Runtime.InteropServices.In()]
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// Setting GateCount is a call into the native object, which alone decides whether a value
		/// such as 0 or a negative number is accepted; a refusal returned as a failing HRESULT
		/// surfaces as a COMException.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809350)]
		int GateCount
		{
			[System.Runtime.InteropServices.DispId(1610809350)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			get;
			[System.Runtime.InteropServices.DispId(1610809350)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[param: System.Runtime.InteropServices.In()]
			set;
		}

		[System.Runtime.InteropServices.DispId(1610809352)]
		string Equivalence
		{
			[System.Runtime.InteropServices.DispId(1610809352)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			get;
			[System.Runtime.InteropServices.DispId(1610809352)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[param: System.Runtime.InteropServices.In()]
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// PinCount is read-only. AddPin and RemovePin are the members here that change which pins
		/// exist.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809354)]
		int PinCount
		{
			[System.Runtime.InteropServices.DispId(1610809354)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// IndexerName publishes this bool indexer as IsPinExist. Its argument is a pin Id rather
		/// than a position, so component[id] tests for a pin by Id, unlike the position-based
		/// indexer on the pins collection.
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("IsPinExist")]
		[System.Runtime.InteropServices.DispId(1610809355)]
		bool this[[System.Runtime.InteropServices.In()] int Id]
		{
			[System.Runtime.InteropServices.DispId(1610809355)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// Pin takes an Id argument, so it is declared as a SpecialName getter method that C# calls
		/// as get_Pin(id). Checking the IsPinExist indexer first avoids relying on how the native
		/// object answers an unknown Id.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809356)]
		[System.Runtime.CompilerServices.SpecialName()]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		IZDG_LcdbCompPin get_Pin([System.Runtime.InteropServices.In()] int Id);
		
		/// <summary>
		/// Pins returns the IZDG_LcdbCompPins collection, whose items arrive as IDispatch objects
		/// rather than typed pins.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809357)]
		IZDG_LcdbCompPins Pins
		{
			[System.Runtime.InteropServices.DispId(1610809357)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// AddPin returns the new pin as a typed IZDG_LcdbCompPin, so callers can set its
		/// properties without a further lookup. A failing HRESULT from the native call is raised as
		/// a COMException.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809358)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		IZDG_LcdbCompPin AddPin([System.Runtime.InteropServices.In()] int Id);
		
		/// <summary>
		/// RemovePin returns nothing, so a caller learns of a failure only through a COMException.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809359)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void RemovePin([System.Runtime.InteropServices.In()] int Id);
		
		/// <summary>
		/// SymbolPairCount is read-only. The PositiveSymbol and NegativeSymbol members below take
		/// an Index whose range is enforced by the native object, if at all, not by these
		/// declarations.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809360)]
		int SymbolPairCount
		{
			[System.Runtime.InteropServices.DispId(1610809360)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// PositiveSymbol is an indexed property, which C# cannot declare by name. It is therefore
		/// a SpecialName get_/set_ pair sharing one DispId, and C# code calls the two halves as
		/// methods with the index first.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809361)]
		[System.Runtime.CompilerServices.SpecialName()]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		string get_PositiveSymbol([System.Runtime.InteropServices.In()] int Index);
		
		[System.Runtime.InteropServices.DispId(1610809361)]
		[System.Runtime.CompilerServices.SpecialName()]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void set_PositiveSymbol(
			[System.Runtime.InteropServices.In()] int Index, 
			[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string pbstrName);

		/// <summary>
		/// NegativeSymbol mirrors PositiveSymbol but has its own DispId, so the two symbols at one
		/// index are read and written separately.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809363)]
		[System.Runtime.CompilerServices.SpecialName()]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
		string get_NegativeSymbol([System.Runtime.InteropServices.In()] int Index);
		
		[System.Runtime.InteropServices.DispId(1610809363)]
		[System.Runtime.CompilerServices.SpecialName()]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void set_NegativeSymbol(
			[System.Runtime.InteropServices.In()] int Index, 
			[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string pbstrName);

		/// <summary>
		/// GetSymbGenRsc returns a typed IZDG_LcdbSymbGenRsc. It is the member here that produces
		/// the argument both Generate methods require.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809365)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		IZDG_LcdbSymbGenRsc GetSymbGenRsc();
		
		/// <summary>
		/// Index selects the symbol position, as in get_PositiveSymbol. pSymbGenRsc is marshaled as
		/// an interface pointer, so a wrapper returned by GetSymbGenRsc can be passed back as is.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809366)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GeneratePositiveSymbol(
			[System.Runtime.InteropServices.In()] int Index, 
			[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IZDG_LcdbSymbGenRsc pSymbGenRsc);
		
		[System.Runtime.InteropServices.DispId(1610809367)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void GenerateNegativeSymbol(
			[System.Runtime.InteropServices.In()] int Index, 
			[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IZDG_LcdbSymbGenRsc pSymbGenRsc);
		
		/// <summary>
		/// The path crosses as a BSTR and is used by the native object. No managed code checks that
		/// it exists or can be written, so a failure there reaches the caller as a COMException
		/// when the native call returns a failing HRESULT.
		/// </summary>
		[System.Runtime.InteropServices.DispId(1610809368)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		void ExportCsvFile([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrCsvFilePath);
	}
}
