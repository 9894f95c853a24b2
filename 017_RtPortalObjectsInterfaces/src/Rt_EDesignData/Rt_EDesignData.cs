/*
 * Gathers names and values for vault and project requests as constants, plus two set types that
 * store enum values as bytes for marshaling. Most constants are parameter names and values; one is
 * a static readonly array, because C# does not allow an array to be const.
 * TUserDefinedBrowseItemsOptionSet and TVaultExplorerPanelsSet share one pattern:
 * Basic.SetConverter turns values into RawData and back, and each struct adds equality and hashing
 * that require both sides to have RawData. Each set marshals as a single inline byte.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_EDesignData
{
	public class Consts
	{
		public const string cEDesignDataServerName = "EDesignData";

		public const string cVaultExplorerServerName = "VaultExplorer";

		public const string cIniSection = "ApprovalRequests";

		public const string cShowApprovedRequests = "ShowApprovedRequests";

		public const string cFileName_VaultApprovalRequests = "VaultApprovalRequests.ini";

		public const string cParamName_SingleItem = "SingleItem";

		public const string cParamNameAccessType = "AccessType";

		public const string cParamNameProjectFullPath = "ProjectFullPath";

		public const string cParamNameProjectName = "ProjectName";

		public const string cParamNameDescription = "Description";

		public const string cParamNameProjectRepositoryPath = "ProjectRepositoryPath";

		public const string cParamNameSkipProjectRepositoryPath = "SkipProjectRepositoryPath";

		public const string cParamNameRealProjectName = "RealProjectName";

		public const string cParamNameManagedRepositoryGUID = "ManagedRepositoryGUID";

		public const string cParamNameProjectType = "ProjectType";

		public const string cParamNameManagedProjectGUID = "ManagedProjectGUID";

		public const string cParamNameManagedProjectWebUIPage = "ManagedProjectWebUIPage";

		public const string cParamNameErrorMessage = "ErrorMessage";

		public const string cParamNameVaultGUID = "VaultGUID";

		public const string cParamNameVaultFolder = "VaultFolder";

		public const string cParamNameBaseVaultFolder = "BaseVaultFolder";

		public const string cParamNameRefreshOnSuccess = "RefreshOnSuccess";

		public const string cParamNameRepositoryName = "RepositoryName";

		/// <summary>
		/// These use C-style %d, not .NET {0} placeholders, so String.Format leaves "%d" unchanged;
		/// a C-style substitution of 1 gives "ParameterName1".
		/// </summary>
		public const string cFmtParamNameParameterName = "ParameterName%d";

		public const string cFmtParamNameParameterValue = "ParameterValue%d";

		/// <summary>
		/// This is the only value here that starts with "$$".
		/// </summary>
		public const string cParamNameProjectKind = "$$ProjectKind";

		public const string cParamNameRemoveVCSLinkOnApply = "RemoveVCSLinkOnApply";

		public const string cParamNameSaveToServer = "SaveToServer";

		public const string cParamValueProjectAccessTypePublic = "Public";

		public const string cParamValueProjectAccessTypePrivate = "Private";

		public const string cParamValueProjectKindConverted = "Converted";

		/// <summary>
		/// Every read returns the same array instance, so writing into an element changes it for
		/// every reader.
		/// </summary>
		public static readonly Rt_EDMS.TBrowseItemsOption[] cVaultBrowseItemsOption_AllowEditing = new Rt_EDMS.TBrowseItemsOption[]
		{
			Rt_EDMS.TBrowseItemsOption.eBrowseItemsOption_AllowEditing
		};
	}

	public struct TUserDefinedBrowseItemsOptionSet
	{
		/// <summary>
		/// Marshals inline as exactly one byte.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
		public byte[] RawData;

		public TUserDefinedBrowseItemsOptionSet(params TUserDefinedBrowseItemsOption[] values)
		{
			this.RawData = Basic.SetConverter<TUserDefinedBrowseItemsOption>.SetToByteArray(values);
		}

		public static implicit operator TUserDefinedBrowseItemsOptionSet(Basic.SetWrapper<TUserDefinedBrowseItemsOption> source)
		{
			return new TUserDefinedBrowseItemsOptionSet
			{
				RawData = source.RawData
			};
		}

		/// <summary>
		/// == is Equals, so two unallocated sets compare unequal and != returns true for them.
		/// </summary>
		public static bool operator ==(TUserDefinedBrowseItemsOptionSet left, TUserDefinedBrowseItemsOptionSet right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(TUserDefinedBrowseItemsOptionSet left, TUserDefinedBrowseItemsOptionSet right)
		{
			return !left.Equals(right);
		}

		/// <summary>
		/// RawData is passed by ref so the converter can replace the array. Calling Set on a copy
		/// of this struct, such as one returned by a property, changes only the copy.
		/// </summary>
		public void Set(TUserDefinedBrowseItemsOption value)
		{
			Basic.SetConverter<TUserDefinedBrowseItemsOption>.SetValue(value, ref this.RawData);
		}

		public TUserDefinedBrowseItemsOption[] GetValues()
		{
			return Basic.SetConverter<TUserDefinedBrowseItemsOption>.ByteArrayToSet(this.RawData);
		}

		public bool ContainsValue(TUserDefinedBrowseItemsOption value)
		{
			return Basic.SetConverter<TUserDefinedBrowseItemsOption>.ContainsValue((byte)value, this.RawData);
		}

		public override bool Equals(object obj)
		{
			// The null check and type test let any other object or a boxed value of another type
			// return false without an exception; a matching boxed value is unboxed and compared by
			// bytes.
			return !object.ReferenceEquals(obj, null) && obj is TUserDefinedBrowseItemsOptionSet && this.Equals((TUserDefinedBrowseItemsOptionSet)obj);
		}

		public bool Equals(TUserDefinedBrowseItemsOptionSet value)
		{
			return this.Allocated && value.Allocated && this.RawDataEquals(value.RawData);
		}

		public override int GetHashCode()
		{
			if (!this.Allocated)
			{
				return 0;
			}
			// Example for a one-byte set {0}: 495 * 397 = 196515, and ^ 0 leaves 196515.
			return System.Linq.Enumerable.Aggregate<byte, int>(this.RawData, 495, (int current, byte item) => current * 397 ^ (int)item);
		}

		public bool Allocated
		{
			get
			{
				return this.RawData != null;
			}
		}

		/// <summary>
		/// Only called after both sides pass Allocated. The length check comes first, so
		/// value[index] is read only when both arrays have the same length and stays in range.
		/// </summary>
		private bool RawDataEquals(byte[] value)
		{
			return this.RawData.Length == value.Length && !System.Linq.Enumerable.Any<byte>(System.Linq.Enumerable.Where<byte>(this.RawData, (byte item, int index) => item != value[index]));
		}
	}

	public struct TVaultExplorerPanelsSet
	{
		/// <summary>
		/// Same one-byte inline layout as TUserDefinedBrowseItemsOptionSet.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
		public byte[] RawData;

		public TVaultExplorerPanelsSet(params TVaultExplorerPanels[] values)
		{
			this.RawData = Basic.SetConverter<TVaultExplorerPanels>.SetToByteArray(values);
		}

		public static implicit operator TVaultExplorerPanelsSet(Basic.SetWrapper<TVaultExplorerPanels> source)
		{
			return new TVaultExplorerPanelsSet
			{
				RawData = source.RawData
			};
		}

		public static bool operator ==(TVaultExplorerPanelsSet left, TVaultExplorerPanelsSet right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(TVaultExplorerPanelsSet left, TVaultExplorerPanelsSet right)
		{
			return !left.Equals(right);
		}

		public void Set(TVaultExplorerPanels value)
		{
			// The same by-ref rule applies: call Set on the stored struct itself, not on a copy,
			// or the change is lost.
			Basic.SetConverter<TVaultExplorerPanels>.SetValue(value, ref this.RawData);
		}

		public TVaultExplorerPanels[] GetValues()
		{
			return Basic.SetConverter<TVaultExplorerPanels>.ByteArrayToSet(this.RawData);
		}

		public bool ContainsValue(TVaultExplorerPanels value)
		{
			// The (byte) cast keeps only the low eight bits of the enum value before the converter
			// looks it up.
			return Basic.SetConverter<TVaultExplorerPanels>.ContainsValue((byte)value, this.RawData);
		}

		public override bool Equals(object obj)
		{
			return !object.ReferenceEquals(obj, null) && obj is TVaultExplorerPanelsSet && this.Equals((TVaultExplorerPanelsSet)obj);
		}

		public bool Equals(TVaultExplorerPanelsSet value)
		{
			// Both sides must have RawData; a default-constructed set is never equal to anything.
			return this.Allocated && value.Allocated && this.RawDataEquals(value.RawData);
		}

		public override int GetHashCode()
		{
			if (!this.Allocated)
			{
				return 0;
			}
			// Example for a one-byte set {5}: 495 * 397 = 196515, and 196515 ^ 5 = 196518.
			return System.Linq.Enumerable.Aggregate<byte, int>(this.RawData, 495, (int current, byte item) => current * 397 ^ (int)item);
		}

		public bool Allocated
		{
			get
			{
				return this.RawData != null;
			}
		}

		private bool RawDataEquals(byte[] value)
		{
			// The index overload of Where pairs each byte with the byte at the same position in
			// value; Any stops at the first mismatch.
			return this.RawData.Length == value.Length && !System.Linq.Enumerable.Any<byte>(System.Linq.Enumerable.Where<byte>(this.RawData, (byte item, int index) => item != value[index]));
		}
	}
}
