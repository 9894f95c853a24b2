using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Reflection;

namespace MELMELIA.Errors
{
	#region ErrorCategory

	/// <summary>
	/// Categorises errors into types relating to where the error appears.
	/// </summary>
	///
	/// <remarks>
	/// The DisplayPriority attribute isn't public, and is controlled by the code - so the rest of the MELMELIA
	/// software can't care about the specific values so can now be changed, although they should be in the
	/// original order.
	/// </remarks>
	public enum ErrorCategory
	{
		/// <summary>
		/// For Desktop code sections that have a tick in the onlyrefdes field
		/// </summary>
		[DisplayPriority( 10 )]
		XJEaseScreenMask,

		/// <summary>
		/// For cables
		/// </summary>
		[DisplayPriority( 11 )]
		IncompleteCable,

		/// <summary>
		/// Error came from a plugin
		/// </summary>
		[DisplayPriority( int.MaxValue )]
		FromPlugin,

		/// <summary>
		/// Test result, not raised during check process
		/// </summary>
		[DisplayPriority( 12 )]
		TestResult,

		/// <summary>
		/// Failed to interact with hardware, needs retesting.
		/// </summary>
		[DisplayPriority( 8 )]
		Retest,

		/// <summary>
		/// XJEasePreamble screen, or checks direct from .xjprj file
		/// </summary>
		[DisplayPriority( 2 )]
		XJEasePreamble,

		/// <summary>
		/// Failure not based on a particular part of the project, like missing interfaces
		/// </summary>
		[DisplayPriority( 4 )]
		Incompatible,

		/// <summary>
		/// For Printing Code screens that use ICE and have a tick in the onlyyes field
		/// </summary>
		[DisplayPriority( 1 )]
		XJEaseIce,

		/// <summary>
		/// For Printing Code screens that are not based in net class only
		/// </summary>
		[DisplayPriority( 14 )]
		XJEaseCircuitCode,

		/// <summary>
		/// For Printing Code screens that are based in net class only
		/// </summary>
		[DisplayPriority( 16 )]
		XJEaseTestDeviceCode,

		/// <summary>
		/// Not used, but required for compatibility.
		/// </summary>
		[DisplayPriority( 15 )]
		XJEaseTestList,

		/// <summary>
		/// Problem with a specific device
		/// </summary>
		[DisplayPriority( 18 )]
		Device,

		/// <summary>
		/// Error in net classes with a tick in the onlyyes field
		/// </summary>
		[DisplayPriority( 20 )]
		LinkerIce,

		/// <summary>
		/// Error in net classes with a tick in the onlyrefdes field
		/// </summary>
		[DisplayPriority( 22 )]
		LinkerOnlyRefDes,

		/// <summary>
		/// Error in net classes with a tick in the onlyref field
		/// </summary>
		[DisplayPriority( 24 )]
		LinkerOnlyRef,

		/// <summary>
		/// Error in net classes with a tick in the onlydes field
		/// </summary>
		[DisplayPriority( 26 )]
		LinkerOnlyDes,

		/// <summary>
		/// Error in net classes with a tick in the onlynet field
		/// </summary>
		[DisplayPriority( 28 )]
		LinkerOnlyNet,

		/// <summary>
		/// Error in net classes with a tick in the onlyprop field, in group1/2 table or in the use section
		/// </summary>
		[DisplayPriority( 30 )]
		LinkerOnlyProp,

		/// <summary>
		/// Error in net classes that isn't covered directly by one of the least options
		/// </summary>
		[DisplayPriority( 32 )]
		LinkerNoType,

		/// <summary>
		/// For headers
		/// </summary>
		[DisplayPriority( 34 )]
		HeaderOrFooter,

		/// <summary>
		/// For running external applications
		/// </summary>
		[DisplayPriority( 36 )]
		ExternalApplication,

		/// <summary>
		/// No classification information
		/// </summary>
		[DisplayPriority( 40 )]
		Unknown,

		/// <summary>
		/// Function call cannot be executed
		/// </summary>
		[DisplayPriority( 42 )]
		UnresolvedFunction,

		/// <summary>
		/// For Desktop code sections that have a tick in the onlynet field
		/// </summary>
		[DisplayPriority( 44 )]
		XJEaseNetMask,

		/// <summary>
		/// Drive section
		/// </summary>
		[DisplayPriority( 46 )]
		Drive,

		/// <summary>
		/// Bsdl parser
		/// </summary>
		[DisplayPriority( 48 )]
		BsdlParser,

		/// <summary>
		/// Bsdl parser (the name the parser's error collection uses)
		/// </summary>
		[DisplayPriority( 48 )]
		BsdlGeneral = BsdlParser,

		/// <summary>
		/// Unmatched link in a compact device component.
		/// </summary>
		[DisplayPriority( 44 )]
		CompactLibMismatch,

		/// <summary>
		/// Logic blocks that cannot be analysed
		/// </summary>
		[DisplayPriority( 38 )]
		Logic,

		[DisplayPriority( 0 )]
		FatalError,

		[DisplayPriority( 2 )]
		InvalidPreamble,

		[DisplayPriority( 40 )]
		ProjectStructure,

		[DisplayPriority( 40 )]
		Project,

		[DisplayPriority( 40 )]
		User,

		[DisplayPriority( 40 )]
		UnknownReference,

		[DisplayPriority( 40 )]
		MissingReferences,

		[DisplayPriority( 40 )]
		Connections,

		[DisplayPriority( 40 )]
		FaultDictionary,

		[DisplayPriority( 40 )]
		XJLink,

		[DisplayPriority( 40 )]
		TDIError,

		[DisplayPriority( 40 )]
		TDOError,

		[DisplayPriority( 40 )]
		NoTdiConnection,

		[DisplayPriority( 40 )]
		NoTdoConnection,

		[DisplayPriority( 40 )]
		PinmapModelIssue,

		[DisplayPriority( 40 )]
		FrequencyOutOfRange,

		[DisplayPriority( 40 )]
		DeviceInstantiation,

		[DisplayPriority( 40 )]
		DeviceCountMismatch,

		[DisplayPriority( 50 )]
		Info,

		/// <summary>
		/// The errors window's name for Info
		/// </summary>
		[DisplayPriority( 50 )]
		Informational = Info,

		[DisplayPriority( 50 )]
		Warning,


		/// <summary>
		/// Should always be last item in the enumeration
		/// </summary>
		Count
	}

	#endregion ErrorCategory

	/// <summary>
	/// Extension methods for classifying errors.
	/// </summary>
	public static class ErrorCategoryExtensions
	{
		static ErrorCategoryExtensions()
		{
			// The table holds one slot per category up to Count, so the enum values must stay
			// dense and start at zero.
			m_priorityLookup = new int[ (int)ErrorCategory.Count ];

			foreach( var value in EnumExtensions.GetValues<ErrorCategory>() )
			{
				// Count has no DisplayPriority attribute and no table slot, so it is skipped.
				if( value != ErrorCategory.Count )
				{
					// Every other member must carry DisplayPriority, or building the table fails
					// with a null attribute.
					m_priorityLookup[ (int)value ] = value.GetAttribute<DisplayPriorityAttribute>().Priority;
				}
			}
		}


		/// <summary>
		/// Returns the display priority value for an ErrorCategory enum.
		/// </summary>
		/// <param name="category">
		/// ErrorCategory to get the value for
		/// </param>
		/// <returns></returns>
		public static int PriorityValue( this ErrorCategory category )
		{
			// Passing Count or any value outside the enum throws IndexOutOfRangeException.
			return m_priorityLookup[ (int)category ];
		}

		/// <summary>
		/// Returns true if the category refers to an error in the parsing or validation of the .xjprj file.
		/// </summary>
		/// <param name="category">
		/// The category of error.
		/// </param>
		public static bool IsPreambleError( this ErrorCategory category )
		{
			return category == ErrorCategory.XJEasePreamble
				|| category == ErrorCategory.Incompatible;
		}

		/// <summary>
		/// Returns true if the category refers to an error in a CircuitCode screen (or ICE).
		/// </summary>
		/// <param name="category">
		/// The category of error.
		/// </param>
		public static bool IsCodeError( this ErrorCategory category )
		{
			// Must stay in step with Error.HasLocationLink, which treats all of these categories
			// as linkable.
			return category == ErrorCategory.XJEaseIce
				|| category == ErrorCategory.XJEaseCircuitCode
				|| category == ErrorCategory.XJEaseTestDeviceCode
				|| category == ErrorCategory.XJEaseTestList;
		}

		private static readonly int[] m_priorityLookup;
	}

	/// <summary>
	/// Sets the priority values of the ErrorCategories. The priority values are used to prioritise error SHOWING, lowest priority value is shown first.
	/// </summary>
	[AttributeUsage( AttributeTargets.Field )]
	internal class DisplayPriorityAttribute : Attribute
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="priority"></param>
		public DisplayPriorityAttribute( int priority )
		{
			// A lower value is shown earlier; equal values, as XJEaseNetMask and
			// CompactLibMismatch both at 44, sort as ties.
			Priority = priority;
		}


		public int Priority { get; }
	}


	#region ErrorComparer

	/// <summary>
	/// Comparer interface for comparing errors based on their display priority.
	/// </summary>
	public class ErrorComparer : IComparer<Error>
	{
		/// <summary>
		/// Singleton ErrorComparer instance.
		/// </summary>
		public static IComparer<Error> Instance { get; } = new ErrorComparer( );


		/// <summary>
		/// Default constructor for the ErrorComparer class
		/// </summary>
		public ErrorComparer()
		{
		}


		/// <summary>
		/// Compares two errors by the display priority of their categories.
		/// </summary>
		///
		/// <param name="x">
		/// First error to compare
		/// </param>
		///
		/// <param name="y">
		/// Second error to compare
		/// </param>
		///
		/// <returns>
		/// Returns -1 x has priority over y, 0 x equals y, 1 y has priority over x
		/// </returns>
		public int Compare( Error x, Error y )
		{
			// Only the category's priority is compared, so errors of one category compare as 0
			// whatever their messages.
			var pri1 = x.Category.PriorityValue( );
			var pri2 = y.Category.PriorityValue( );

			if( pri1 < pri2 )
			{
				return -1;
			}

			if( pri1 == pri2 )
			{
				return 0;
			}

			return 1;
		}

	}

	#endregion ErrorComparer
}
