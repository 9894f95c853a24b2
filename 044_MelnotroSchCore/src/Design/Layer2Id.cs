namespace Melnotro.Sch.Core.Design;

using System;
using System.Diagnostics;
using System.Globalization;

/// <summary>
/// Identifier referred by transaction log, mapped from <see cref="Guid.ToString()"/>.
/// </summary>
[DebuggerDisplay("{id,nq}")]
public readonly struct Layer2Id : IComparable, IComparable<Layer2Id>
{
    /// <summary>
    /// The default struct value has a null id, which every member treats as this same text, so
    /// default equals Empty.
    /// </summary>
    public static Layer2Id Empty { get; } = new Layer2Id("--------");

    private const string EmptyStr = "--------";
    private readonly string id;

    /// <summary>
    /// Null or empty text is refused in every build; the assertion only breaks into a debugger
    /// first.
    /// </summary>
    public Layer2Id(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            // Merely catches null / empty Ids in a debug build; evaluated out of a release build.
            Debug.Assert(false);

            // throw exception in both release and debug to ensure this never sneaks through to the dll
            throw new ArgumentException();
        }

        this.id = value;
    }

    public static Layer2Id Create()
    {
        return new Layer2Id(Guid.NewGuid().ToString());
    }

    public static bool operator ==(Layer2Id a, Layer2Id b) =>
        (a.id ?? EmptyStr) == (b.id ?? EmptyStr);

    public static bool operator !=(Layer2Id a, Layer2Id b) => !(a == b);

    public int CompareTo(object? obj)
    {
        if (obj is not Layer2Id other)
        {
            throw new ArgumentException("obj must be Layer2Id");
        }

        return this.CompareTo(other);
    }

    public int CompareTo(Layer2Id other)
    {
        // Ordinal compare, so ordering and equality are case-sensitive and independent of culture.
        return string.Compare(this.id ?? EmptyStr, other.id ?? EmptyStr, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
    }

    /// <summary>
    /// Comparing with anything that is not a Layer2Id throws rather than returning false.
    /// </summary>
    public override bool Equals(object? obj) => this.CompareTo(obj) == 0;

    public override string ToString() => this.id ?? EmptyStr;

    public override int GetHashCode() => (this.id ?? EmptyStr).GetHashCode();
}
