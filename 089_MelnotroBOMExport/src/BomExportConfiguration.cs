/*
 * Holds the settings for one BOM export: output and template paths, parameters, page options, text
 * encoding and whether page options apply to templated output. Assign copies every setting from
 * another configuration into this one. The copy constructor and CopyFrom both go through it, and
 * CopyTo calls Assign on the destination, so a new setting must be added to Assign to survive
 * copying.
 */
namespace Melnotro.BOM.Export
{
  using System.Text;

  internal sealed class BomExportConfiguration : IBomExportConfiguration, ICopyable<IBomExportConfiguration>
  {
    private static readonly Encoding DefaultEncoding = Encoding.Default;
    /// <summary>
    /// A null assignment through the Encoding setter falls back to this shared default, so Encoding
    /// never returns null.
    /// </summary>
    private Encoding encoding = DefaultEncoding;

    public BomExportConfiguration()
    {
    }

    public BomExportConfiguration(IBomExportConfiguration other)
    {
      // Property initializers have already created Parameters and PageOptions before this body
      // runs, so Assign can write into them.
      Assign(other);
    }

    public IParameterList Parameters { get; } = new ParameterList();

    public IBomPageOptions PageOptions { get; private set; } = new PageOptions();

    public string OutputFile { get; set; }

    public string TemplateFilePath { get; set; }

    public bool ApplyPageOptionsForTemplatedOutput { get; set; }

    public Encoding Encoding
    {
      get { return encoding; }
      set { encoding = value ?? DefaultEncoding; }
    }

    public void Assign(IBomExportConfiguration other)
    {
      OutputFile = other.OutputFile;
      TemplateFilePath = other.TemplateFilePath;
      Parameters.SetParameters(other.Parameters, true);
      // Copies the values, so each configuration keeps its own page options instance.
      foreach (var property in typeof(IBomPageOptions).GetProperties())
        property.SetValue(PageOptions, property.GetValue(other.PageOptions));
      ApplyPageOptionsForTemplatedOutput = other.ApplyPageOptionsForTemplatedOutput;
      // Goes through the setter, so a null encoding on the source becomes the default here.
      Encoding = other.Encoding;
    }

    #region ICopyable<IBomExportConfiguration> Members

    public void CopyFrom(IBomExportConfiguration source)
    {
      Assign(source);
    }

    public void CopyTo(IBomExportConfiguration destination)
    {
      destination.AsCopyable().Assign(this);
    }

    #endregion
  }
}
