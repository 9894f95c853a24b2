/*
 * Runs an SVF or STAPL file on the JTAG chain, limited to a device range parsed from a string.
 * Each run records the chain frequency and priority, sets headers and trailers from the range,
 * runs the engine, then clears them and resets the chain as the options require. HandleResetOption
 * then sets either the first-access flag or a forced next scan. Errors are reported against the
 * current XJEase script location.
 */
using System.Linq;
using System.Threading;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.Hwif;
using MELMELIA.Runtime.Circuit;
using MELMELIA.Runtime.Output;
using MELMELIA.Stapl;
using MELMELIA.Svf;

namespace MELMELIA.XJEase.Runtime
{
  internal class SvfStapl
  {
    private readonly IRuntimeIo m_io;
    private readonly IRuntimeJtag m_jtag;
    private readonly IRuntimeCircuitQuery m_circuitQuery;

    public SvfStapl(IRuntimeIo io, IRuntimeJtag jtag, IRuntimeCircuitQuery circuitQuery)
    {
      m_io = io;
      m_jtag = jtag;
      m_circuitQuery = circuitQuery;
    }

    /// <summary>
    /// Returns 0 on success, 2 for a parse error and 1 for a hardware, circuit or SVF error, each
    /// of which is printed rather than rethrown.
    /// </summary>
    public uint RunSvf(string filename, string devices, SvfStaplOptions options)
    {
      uint returnCode = 1;
      var hwif = m_jtag.Chain.Hwif;
      GetDeviceRange(devices, out int firstDevice, out int lastDevice);
      var isAutoSkew = options.IsSet(SvfStaplOptions.AutoSkew);
      using (var engine = new SvfEngine(m_io.IoContext, hwif))
      {
        // Cancelling the runtime token aborts the engine, and this registration is released before
        // the engine is disposed.
        using (CancellationTokenRegistration cancelCallback =
          m_io.Cancellation.Register(() => engine.Abort()))
        {
          engine.OutputHandler = m_io.Output;
          engine.LastDevice = m_jtag.Chain.ComponentScanOrder.First().DisplayName;
          var frequency = Frequency.Zero;
          var frequencyPriority = default(FreqPriority);
          try
          {
            // Frequency and priority are read before the run so that the finally block can restore
            // them when the Reset option is set.
            frequency = m_jtag.Chain.GetFrequency(false);
            frequencyPriority = m_jtag.Chain.GetFrequencyPriority();

            hwif.Reset();
            // Headers and trailers are set from the device range for this run and are cleared
            // again after the try.
            m_jtag.Chain.BypassHeadersTrailers(firstDevice, lastDevice);
            engine.Open(filename);
            engine.AutoSkew = isAutoSkew;
            engine.Run();
            returnCode = 0;
          }
          catch (ParseException ex)
          {
            if (ex.Location.IsEmpty)
            {
              ReportError(ex.Message, engine);
            }
            else
            {
              // The parse location is already in the message, so the SVF engine location is not
              // added again.
              ReportError($"{ex.Location}: {ex.Message}", engine, false);
            }
            returnCode = 2;
          }
          catch (HardwareException ex)
          {
            // The return code stays at its initial value of 1.
            ReportError(ex.Message, engine);
          }
          catch (CircuitException ex)
          {
            // Like the hardware exception above, this will be thrown if a net
            // cannot be resolved, in which case the SVF parser doesn't know about
            // net resolution
            ReportError(ex.Message, engine);
          }
          catch (SvfException ex)
          {
            ReportError(ex.Message, engine);
          }
          finally
          {
            if (options.IsSet(SvfStaplOptions.Reset))
            {
              m_jtag.Chain.InitialiseFrequency(frequency, frequencyPriority);
            }
          }
          m_jtag.Chain.ClearHeadersTrailers();
          m_jtag.Chain.Reset();
          HandleResetOption(options);
          return returnCode;
        }
      }
    }

    public uint RunStapl(string filename, string args, string devices, SvfStaplOptions options)
    {
      var isFinished = false;
      var returnCode = 0;
      GetDeviceRange(devices, out int firstDevice, out int lastDevice);
      var isAutoSkew = options.IsSet(SvfStaplOptions.AutoSkew);
      var frequency = Frequency.Zero;
      var frequencyPriority = default(FreqPriority);
      try
      {
        frequency = m_jtag.Chain.GetFrequency(false);
        frequencyPriority = m_jtag.Chain.GetFrequencyPriority();
        try
        {
          // The arguments are parsed before the chain is touched, and if parsing fails the finally
          // block still clears and resets the chain.
          var initList = StaplInitListParser.Parse(args, out string action);

          m_jtag.Chain.Reset();
          m_jtag.Chain.BypassHeadersTrailers(firstDevice, lastDevice);

          var svf = new StaplEngine(m_io.IoContext, filename, m_jtag.Chain.Hwif)
          {
            InitList = initList,
            AutoSkew = isAutoSkew,
            ResetOnCompletion = false,
            Location = m_io.Stack.GetCurrentLocation(),
            OutputHandler = m_io.Output,
            LastDevice = m_jtag.Chain.ComponentScanOrder.First().DisplayName
          };

          // ResetOnCompletion is false, so any chain reset after the run is left to the finally
          // block.
          returnCode = svf.Run(action);

          HandleResetOption(options);
          // This is set only after a normal run, so the finally block skips the chain reset unless
          // Reset is requested.
          isFinished = true;
        }
        catch (StaplException ex)
        {
          // STAPL and parse errors are rethrown with the file name in front, keeping the original
          // as the inner exception.
          throw new XJEaseRuntimeException($"{filename}: {ex.Message}", ex);
        }
        catch (ParseException ex)
        {
          throw new XJEaseRuntimeException($"{filename}: {ex.Message}", ex);
        }
      }
      finally
      {
        m_jtag.Chain.ClearHeadersTrailers();
        if (options.IsSet(SvfStaplOptions.Reset))
        {
          m_jtag.Chain.InitialiseFrequency(frequency, frequencyPriority);
        }
        // A failed run always gets a chain reset, and a successful one gets it only when Reset is
        // set.
        if (!isFinished || options.IsSet(SvfStaplOptions.Reset))
        {
          m_jtag.Chain.Reset();
        }
      }
      return (uint)returnCode;
    }

    /// <summary>
    /// With Reset, sets the JTAG first-access flag, or emits a warning instead while InTrst is
    /// true. Without Reset, it forces the chain's next scan.
    /// </summary>
    private void HandleResetOption(SvfStaplOptions options)
    {
      if (options.IsSet(SvfStaplOptions.Reset))
      {
        if (m_jtag.InTrst)
        {
          var warning = new Warning(WarningId.SvfStaplResetInTrst, m_io.Stack.GetCurrentLocation());
          m_io.Output.EmitWarning(warning);
        }
        else
        {
          m_jtag.FirstAccess = true;
        }
      }
      else
      {
        m_jtag.Chain.ForceNextScan = true;
      }
    }

    /// <summary>
    /// Converts the device string into first and last chain-order positions and turns parse errors
    /// into runtime exceptions that keep the original.
    /// </summary>
    private void GetDeviceRange(string devices, out int first, out int last)
    {
      try
      {
        var parser = m_circuitQuery.CreateDeviceRangeParser();
        parser.Parse(devices);
        first = parser.FirstDeviceChainOrder;
        last = parser.LastDeviceChainOrder;
      }
      catch (ParseException ex)
      {
        throw new XJEaseRuntimeException(ex.Message, ex);
      }
    }

    private void ReportError(
      string message,
      SvfEngine svfEngine,
      bool addSvfLocation = true)
    {
      if (!(svfEngine.ExecutionComplete || !addSvfLocation))
      {
        if (svfEngine.CurrentLocation.LineNumber > 0)
        {
          message = $"{svfEngine.CurrentLocation}: {message}";
        }
      }
      var currentLoc = m_io.Stack.GetCurrentLocation();
      m_io.PrintError("{0}: {1}\n", currentLoc, message);
    }
  }
}
