/*
 * Adapts a factory of export implementations to the exporter interface, carrying its name,
 * description, extensions and system flag. Every operation asks the factory for a new
 * implementation and disposes it when done. Export and ExportAsync initialize it with the manager,
 * configuration and progress callback first. IsAvailable and SupportsTemplate query one that was
 * never initialized, so those members of an implementation must work before Initialize.
 */
namespace Melnotro.BOM.Export
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using System.Threading.Tasks;

  internal class BomExporter<TImplementation> : IBomExporter where TImplementation : BomExporterImpl
  {
    private readonly Func<TImplementation> implementationFactory;
    private readonly List<string> outputFileExtensions = new List<string>();

    public BomExporter(string name, string description, IEnumerable<string> outputFileExtensions, bool isSystem, Func<TImplementation> implementationFactory)
    {
      Name = name;
      Description = description;
      this.outputFileExtensions.AddRange(outputFileExtensions);
      IsSystem = isSystem;
      this.implementationFactory = implementationFactory;
    }

    public string Name { get; }

    public string Description { get; }

    public IEnumerable<string> OutputFileExtensions => outputFileExtensions;

    public bool IsSystem { get; }

    public virtual IEnumerable<string> GetOutputFileNames(IBomExportConfiguration configuration)
    {
      // Path.ChangeExtension swaps the output file's extension, so "out\board.txt" with ".csv"
      // gives "out\board.csv". An empty extension list yields a null extension, which strips the
      // extension altogether.
      return new[] { Path.ChangeExtension(configuration.OutputFile, GetOutputFileExtension(configuration)) };
    }

    public virtual string GetOutputFileExtension(IBomExportConfiguration configuration)
    {
      return OutputFileExtensions.FirstOrDefault();
    }

    public string[] Export(IBomManager manager, IBomExportConfiguration configuration, IProgressCallback progress)
    {
      using (var impl = GetImplementation(manager, configuration, progress))
      {
        return impl.Export();
      }
    }

    public async Task<string[]> ExportAsync(IBomManager manager, IBomExportConfiguration configuration, IProgressCallback progress)
    {
      // The using block disposes the implementation only after the awaited export finishes.
      using (var impl = GetImplementation(manager, configuration, progress))
      {
        return await impl.ExportAsync().ConfigureAwait(false);
      }
    }

    public virtual bool IsAvailable(out string unavailabilityReason)
    {
      using (var impl = GetImplementation())
      {
        return impl.IsExportAvailable(out unavailabilityReason);
      }
    }

    public bool SupportsTemplate
    {
      get
      {
        using (var impl = GetImplementation())
        {
          return impl.SupportsTemplate;
        }
      }
    }

    protected TImplementation GetImplementation()
    {
      return implementationFactory();
    }

    protected TImplementation GetImplementation(IBomManager manager, IBomExportConfiguration configuration, IProgressCallback progress)
    {
      var impl = GetImplementation();

      // The implementation is initialized before it is returned, so Export and ExportAsync receive
      // it ready to run.
      impl.Initialize(manager, configuration, progress);

      return impl;
    }
  }
}
