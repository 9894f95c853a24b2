using MELMELIA.PinMap;
using MELMELIA.PinMap.Sequences;
using MELMELIA.Common;

namespace MELMELIA.AppsCommon.PresentationLayer.Controls.PinMap
{
  /// <summary>
  /// Wraps a PinUsage so that it can be displayed in a combobox
  /// </summary>
  class PinUsageComboBoxEntry
  {
    /// <summary>
    /// Gets the wrapped PinUsage object
    /// </summary>
    public PinUsage Usage { get; private set; }

    /// <summary>
    /// Gets whether this entry is enabled for selection or not
    /// </summary>
    public bool Enabled { get; private set; }

    /// <summary>
    /// No constructor sets this, so it stays null until assigned.
    /// </summary>
    public PinUsageGroup Group { get; set; }

    /// <summary>
    /// Creates a new PinUsageComboBoxEntry
    /// </summary>
    /// <param name="usage">The PinUsage this entry will represent</param>
    public PinUsageComboBoxEntry(PinUsage usage) : this(usage, true)
    {
    }

    /// <summary>
    /// Empty means ToString uses the usage's formatted text.
    /// </summary>
    private readonly string m_name = "";

    /// <summary>
    /// Creates a new PinUsageComboBoxEntry
    /// </summary>
    /// <param name="usage">The PinUsage this entry will represent</param>
    /// <param name="enabled">Whether this entry is enabled</param>
    public PinUsageComboBoxEntry(PinUsage usage, bool enabled)
    {
      this.Usage = usage;
      this.Enabled = enabled;
    }

    /// <summary>
    /// Create a new PinUsageComboBoxEntry that will return the specified name as it's string representation
    /// </summary>
    /// <param name="usage">The PinUsage this entry will represent</param>
    /// <param name="name">The string that this entry will be represented by</param>
    public PinUsageComboBoxEntry(PinUsage usage, string name)
        : this(usage)
    {
      // Chains through this(usage), so a named entry is always enabled.
      m_name = name;
    }

    /// <summary>
    /// Gets the wrapped PinUsage's string representation
    /// </summary>
    /// <returns>Returns the name of the wrapped pinUsage</returns>
    public override string ToString()
    {
      // A null or empty name falls back to OutputFormatAttribute formatting of Usage.
      return (string.IsNullOrEmpty(m_name)) ? OutputFormatAttribute.ToString(Usage) : m_name;
    }
  }
}
