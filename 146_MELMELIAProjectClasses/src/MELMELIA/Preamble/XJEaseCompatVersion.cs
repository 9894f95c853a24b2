/*
 * Defines the fixed set of XJEase language versions as static instances of a compatibility-version
 * type, each pairing a numeric value with a System.Version, a name and a description. The
 * constructor is private, so these properties are the only instances, and each passes its value,
 * version, name and description on to the CompatVersion base. Entries without a description of
 * their own get one generated from their version. HasExplicitDescription records whether a
 * description was supplied.
 */
using JetBrains.Annotations;
namespace MELMELIA.Preamble {
	/// <summary>
	/// Version that describes some XJEase code version features.
	/// </summary>
	public sealed class XJEaseCompatVersion : CompatVersion<XJEaseCompatVersion> {
		/// <summary>
		/// True whenever a description argument was passed, even an empty one, so Base counts as
		/// explicit while v1_4 does not.
		/// </summary>
		public bool HasExplicitDescription { get; }

		XJEaseCompatVersion(uint value, [NotNull]System.Version version, [NotNull]string name, string description = null)
			: base(value, version, name, description ?? $"XJEase v{version}")
		{
			// Checked against the original argument, not the value handed to the base, because the
			// generated text would hide the null.
			HasExplicitDescription = description != null;
		}

		public static XJEaseCompatVersion v1_4 { get; } =
			new XJEaseCompatVersion(0u, new System.Version(1, 4, 0, 0), "v1_4");
		public static XJEaseCompatVersion Base { get; } =
			new XJEaseCompatVersion(0u, new System.Version(1, 4, 0, 0), "Base", "");

		// Major XJEase version changes

		public static XJEaseCompatVersion v2_1_10 { get; }
			= new XJEaseCompatVersion(1u, new System.Version(2, 1, 10, 0), "v2_1_10");
		public static XJEaseCompatVersion v2_1_104 { get; }
			= new XJEaseCompatVersion(2u, new System.Version(2, 1, 104, 0), "v2_1_104");
		public static XJEaseCompatVersion v2_1_107 { get; }
			= new XJEaseCompatVersion(3u, new System.Version(2, 1, 107, 0), "v2_1_107");
		public static XJEaseCompatVersion v2_2 { get; }
			= new XJEaseCompatVersion(4u, new System.Version(2, 2, 0, 0), "v2_2");
		public static XJEaseCompatVersion v2_2_101 { get; }
			= new XJEaseCompatVersion(5u, new System.Version(2, 2, 101, 0), "v2_2_101");
		public static XJEaseCompatVersion v2_2_109 { get; }
			= new XJEaseCompatVersion(6u, new System.Version(2, 2, 109, 0), "v2_2_109");
		public static XJEaseCompatVersion v2_3_10 { get; }
			= new XJEaseCompatVersion(7u, new System.Version(2, 3, 10, 0), "v2_3_10");
		public static XJEaseCompatVersion v2_3_102 { get; }
			= new XJEaseCompatVersion(8u, new System.Version(2, 3, 102, 0), "v2_3_102");
		public static XJEaseCompatVersion v2_4_10 { get; }
			= new XJEaseCompatVersion(9u, new System.Version(2, 4, 10, 0), "v2_4_10");
		public static XJEaseCompatVersion v2_5_101 { get; }
			= new XJEaseCompatVersion(10u, new System.Version(2, 5, 101, 0), "v2_5_101");
		/// <summary>
		/// Values rise by one in declaration order, so ordering by value can differ from ordering
		/// by Version. Here 2.5.3 gets 11 after 2.5.101 gets 10.
		/// </summary>
		public static XJEaseCompatVersion v2_5_3 { get; }
			= new XJEaseCompatVersion(11u, new System.Version(2, 5, 3, 0), "v2_5_3");
		public static XJEaseCompatVersion v2_6_1 { get; }
			= new XJEaseCompatVersion(12u, new System.Version(2, 6, 1, 0), "v2_6_1");
		public static XJEaseCompatVersion v2_6_2 { get; }
			= new XJEaseCompatVersion(13u, new System.Version(2, 6, 2, 0), "v2_6_2");
		public static XJEaseCompatVersion v2_6_103 { get; }
			= new XJEaseCompatVersion(14u, new System.Version(2, 6, 103, 0), "v2_6_103");
		public static XJEaseCompatVersion v2_7_3 { get; }
			= new XJEaseCompatVersion(15u, new System.Version(2, 7, 3, 0), "v2_7_3");
		public static XJEaseCompatVersion v3_0_2 { get; }
			= new XJEaseCompatVersion(16u, new System.Version(3, 0, 2, 0), "v3_0_2");
		public static XJEaseCompatVersion v3_0_101 { get; }
			= new XJEaseCompatVersion(17u, new System.Version(3, 0, 101, 0), "v3_0_101");
		public static XJEaseCompatVersion v3_0_102 { get; }
			= new XJEaseCompatVersion(18u, new System.Version(3, 0, 102, 0), "v3_0_102");
		public static XJEaseCompatVersion v3_0_104 { get; }
			= new XJEaseCompatVersion(19u, new System.Version(3, 0, 104, 0), "v3_0_104");
		public static XJEaseCompatVersion v3_1_9 { get; }
			= new XJEaseCompatVersion(20u, new System.Version(3, 1, 9, 0), "v3_1_9");
		public static XJEaseCompatVersion v3_2 { get; }
			= new XJEaseCompatVersion(21u, new System.Version(3, 2, 0, 0), "v3_2");
		public static XJEaseCompatVersion v3_2_2 { get; }
			= new XJEaseCompatVersion(22u, new System.Version(3, 2, 2, 0), "v3_2_2");
		public static XJEaseCompatVersion v3_2_100 { get; }
			= new XJEaseCompatVersion(23u, new System.Version(3, 2, 100, 0), "v3_2_100");
		public static XJEaseCompatVersion v3_3_12 { get; }
			= new XJEaseCompatVersion(24u, new System.Version(3, 3, 12, 0), "v3_3_12");
		public static XJEaseCompatVersion v3_3_100 { get; }
			= new XJEaseCompatVersion(25u, new System.Version(3, 3, 100, 0), "v3_3_100");
		public static XJEaseCompatVersion v3_3_103 { get; }
			= new XJEaseCompatVersion(26u, new System.Version(3, 3, 103, 0), "v3_3_103");
		public static XJEaseCompatVersion v3_4_9 { get; }
			= new XJEaseCompatVersion(27u, new System.Version(3, 4, 9, 0), "v3_4_9");
		public static XJEaseCompatVersion v3_4_103 { get; }
			= new XJEaseCompatVersion(28u, new System.Version(3, 4, 103, 0), "v3_4_103");
		public static XJEaseCompatVersion v3_5 { get; }
			= new XJEaseCompatVersion(29u, new System.Version(3, 5, 0, 0), "v3_5");
		/// <summary>
		/// Feature-named entries from here on mostly pass their own description, which makes
		/// HasExplicitDescription true for them.
		/// </summary>
		public static XJEaseCompatVersion Arrays { get; }
			= new XJEaseCompatVersion(30u, new System.Version(3, 6, 0, 0), "Arrays", "XJEase Arrays");
		public static XJEaseCompatVersion InitialisedArrays { get; }
			= new XJEaseCompatVersion(31u, new System.Version(3, 6, 3, 0), "InitialisedArrays", "XJEase initialised arrays");
		public static XJEaseCompatVersion ArrayElementOutParameter { get; }
			= new XJEaseCompatVersion(32u, new System.Version(3, 7, 0, 0), "ArrayElementOutParameter", "XJEase Array element out parameter");
		public static XJEaseCompatVersion PioSetInOut { get; }
			= new XJEaseCompatVersion(33u, new System.Version(3, 7, 102, 0), "PioSetInOut", "XJEase PIO :=* support");

		/// <summary>
		/// Its description names the WRITEABLE form that takes a proposed value, not a version
		/// number.
		/// </summary>
		public static XJEaseCompatVersion WriteableValueParameter { get; }
			= new XJEaseCompatVersion(34u, new System.Version(3, 8, 100, 0), "WriteableValueParameter", "The version of WRITEABLE that takes a proposed value has been used");

		public static XJEaseCompatVersion TestCounting { get; }
			= new XJEaseCompatVersion(35u, new System.Version(3, 10, 6, 0), "TestCounting", "XJEase TEST_PASS_COUNT and TEST_FAIL_COUNT built in variables");
		public static XJEaseCompatVersion XJRunnerTestMode { get; }
			= new XJEaseCompatVersion(36u, new System.Version(3, 10, 10, 0), "XJRunnerTestMode", "XJEase XJRUNNER_TEST_MODE constant");

		public static XJEaseCompatVersion v3_11 { get; }
			= new XJEaseCompatVersion(37u, new System.Version(3, 11, 0, 0), "v3_11");

		public static XJEaseCompatVersion ImprovedFreqFunctions { get; }
			= new XJEaseCompatVersion(38u, new System.Version(3, 12, 4, 0), "ImprovedFreqFunctions");

		/// <summary>
		/// Values run from 0 to 39 with no gaps. Only 0 is used twice, by v1_4 and Base.
		/// </summary>
		public static XJEaseCompatVersion v3_13 {get;}
			= new XJEaseCompatVersion(39u, new System.Version(3, 12, 100, 0), "v3_13");
	}

}
