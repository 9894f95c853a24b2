/*
 * Turns a PinMapping into pinmap text. The constructor picks the mapping to write, preferring an
 * XJ-Link 1 form of an XJ-Link 2 mapping when conversion reports no errors, and every later method
 * reads that stored mapping. Write(string) opens a project file through WriteContext and writes an
 * optional compatibility line before the body. Write(WriteContext) emits the indented MAPPING
 * block of pin, SWD, signal generator, voltage and power assignments, then writes external pins
 * and sequences after its END.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Preamble;
using static MELMELIA.PinMap.PinMapping;

namespace MELMELIA.PinMap
{
    /// <summary>
    /// Writes a <see cref="PinMapping"/> to a pinmap file
    /// </summary>
    public class PinmapWriter
    {
        /// <summary>
        /// Gets the ordered list of pin usages supported by XJ-Link
        /// </summary>
        private static readonly PinUsage[] XJLink1PinTypes = new[]
        {
            PinUsage.TDI, PinUsage.TDO, PinUsage.TCK, PinUsage.TMS, PinUsage.RTCK, PinUsage.VCC, PinUsage.GND, PinUsage.PIO
        };

        /// <summary>
        /// Gets the ordered list of pin usages supported by XJ-Link 2
        /// </summary>
        private static readonly PinUsage[] XJLink2PinTypes = new[]
        {
            PinUsage.TDI, PinUsage.TDI2, PinUsage.TDI3, PinUsage.TDI4,
            PinUsage.TDO, PinUsage.TDO2, PinUsage.TDO3, PinUsage.TDO4,

            PinUsage.TCK, PinUsage.TCKb, PinUsage.TCKc, PinUsage.TCKd,
            PinUsage.TMS, PinUsage.TMSb, PinUsage.TMSc, PinUsage.TMSd,
            PinUsage.RTCK, PinUsage.SIG_GEN, PinUsage.VCC, PinUsage.GND, PinUsage.PIO,
            PinUsage.Input, PinUsage.VRef1, PinUsage.VRef2, PinUsage.VRef,
            PinUsage.RunButton, PinUsage.LedPass, PinUsage.LedFail, PinUsage.LedRunning,
            PinUsage.SoftGround
        };

        /// <summary>
        /// Fixed at construction; it may be the XJ-Link 1 conversion instead of the mapping passed
        /// in.
        /// </summary>
        private readonly PinMapping m_pinmap;

        public PinmapWriter(PinMapping pinmap)
        {
            m_pinmap = GetPinmapToWrite(pinmap);
        }

        public bool Write(string filename)
        {
            // The folder comes from the full path, but only the file name part of the argument is
            // passed on, so relative names resolve against the current directory.
            string filePath = System.IO.Path.GetFullPath(filename);
            string folder = Path.GetDirectoryName(filePath);
            WriteContext.WriteProjectFile(folder, Path.GetFileName(filename), context =>
            {
                WriteCompatVersion(context);
                Write(context);
            });

            // Returns true whenever WriteProjectFile returns without throwing.
            return true;
        }

        public void Write(WriteContext writer)
        {
            if (m_pinmap.IsXJLink2)
            {
                writer.WriteLine("MAPPING_XJLINK2");
            }
            else
            {
                writer.WriteLine("MAPPING");
            }

            writer.IncreaseIndent();
            WriteCustomPinAssignments(writer);
            WriteSwdPinAssignments(writer);
            WriteSigGen(writer);
            WriteBankVoltages(writer);
            WritePower(writer);
            writer.DecreaseIndent();
            writer.WriteLine("END;");
            // External pins and sequences sit outside the MAPPING block, after its END;.
            WriteExternalPins(writer);
            WriteSequences(writer);
        }

        private void WriteCompatVersion(WriteContext writer)
        {
            // Nothing is written at Base; higher versions are written as their unsigned numeric
            // value.
            if (m_pinmap.CompatVersion > PinmapCompatVersion.Base)
            {
                writer.WriteLine($"COMPAT_VERSION := {(uint)m_pinmap.CompatVersion};");
            }
        }

        private void WriteCustomPinAssignments(WriteContext writer)
        {
            // The array order fixes the output order, and usages outside the chosen array are not
            // written even when pins carry them.
            PinUsage[] pinTypes = m_pinmap.IsXJLink2 ? XJLink2PinTypes : XJLink1PinTypes;

            // Only write those pin types that are supported by XJ-Link
            foreach (PinUsage pinType in pinTypes)
            {
                // PIO pins are written one line per named pin instead of as a grouped list.
                if (pinType == PinUsage.PIO)
                {
                    WritePioPinList(writer);
                }
                else
                {
                    WritePinList(writer, GetPinsOfType(pinType), pinType.GetPreambleText());
                }
            }
        }

        private void WritePinList(WriteContext writer, IEnumerable<PinDescription> pins, string name)
        {
            string pinList = pins.Select(p => p.Format).StringJoin(", ");
            // An empty join means no pins of that usage, so the line is left out entirely.
            if (pinList.Length > 0)
            {
                writer.WriteLine(name + " := " + pinList + ";");
            }
        }

        private IEnumerable<PinDescription> GetPinsOfType(PinUsage usage)
        {
            // Pins are 0-based in the array but 1-based in the file, so index 0 becomes pin 1;
            // pins flagged as uncontrollable are skipped.
            for (uint i = 0; i < m_pinmap.Pins.LongLength; i++)
            {
                if (m_pinmap.Pins[i].Usage == usage && !m_pinmap.IsUncontrollablePin(i))
                {
                    yield return new PinDescription(i + 1, ref m_pinmap.Pins[i]);
                }
            }
        }

        private void WritePioPinList(WriteContext writer)
        {
            foreach (PioPin pio in m_pinmap.PioPins)
            {
                writer.WriteLine($"{pio.Name} := {pio.Pin};");
            }
        }

        private void WriteSwdPinAssignments(WriteContext writer)
        {
            if (!m_pinmap.IsXJLink2)
            {
                return;
            }

            // A negative index means unassigned; otherwise the index is written 1-based, e.g.
            // SwdIo 3 gives SWD_IO := 4;.
            if (m_pinmap.SwdIo >= 0)
            {
                writer.WriteLine($"SWD_IO := {m_pinmap.SwdIo + 1};");
            }

            if (m_pinmap.SwdClk >= 0)
            {
                writer.WriteLine($"SWD_CLK := {m_pinmap.SwdClk + 1};");
            }
        }

        private void WriteSigGen(WriteContext writer)
        {
            if (!m_pinmap.IsXJLink2)
            {
                return;
            }

            // The frequency is written only when a SIG_GEN pin exists and the frequency is
            // positive.
            if (m_pinmap.FindPinUsage(PinUsage.SIG_GEN).Any() && m_pinmap.InitialSigGenFrequency > 0)
            {
                writer.WriteLine($"SIG_GEN_INIT_FREQ := {m_pinmap.InitialSigGenFrequency};");
            }
        }

        private void WriteBankVoltages(WriteContext writer)
        {
            if (!m_pinmap.IsXJLink2)
            {
                return;
            }

            // Output logic levels are written for both banks in every XJ-Link 2 file.
            writer.WriteLine("V_OUT_BANK1_LOGIC := " + FormatVoltage(m_pinmap.OutputVoltageBank1) + ";");
            writer.WriteLine("V_OUT_BANK2_LOGIC := " + FormatVoltage(m_pinmap.OutputVoltageBank2) + ";");

            // -1 marks no input logic level, and in that case the threshold voltage is written
            // instead.
            if (m_pinmap.InputVoltageLogicBank1 != -1)
            {
                writer.WriteLine("V_IN_BANK1_LOGIC := " + FormatVoltage(m_pinmap.InputVoltageLogicBank1) + ";");
            }
            else
            {
                writer.WriteLine("V_IN_BANK1_THRESHOLD := " + FormatVoltage(m_pinmap.InputVoltageThresholdBank1) + ";");
            }

            if (m_pinmap.InputVoltageLogicBank2 != -1)
            {
                writer.WriteLine("V_IN_BANK2_LOGIC := " + FormatVoltage(m_pinmap.InputVoltageLogicBank2) + ";");
            }
            else
            {
                writer.WriteLine("V_IN_BANK2_THRESHOLD := " + FormatVoltage(m_pinmap.InputVoltageThresholdBank2) + ";");
            }
        }

        private static string FormatVoltage(int mV)
        {
            // Converts millivolts to volts with one decimal place, using the invariant culture so
            // the decimal point is a dot, e.g. 3300 gives 3.3.
            return ((double)mV / 1000).ToString("N1", CultureInfo.InvariantCulture);
        }

        private void WritePower(WriteContext writer)
        {
            // XJ-Link 2 writes both banks as ON or OFF; XJ-Link 1 has a single POWER line, written
            // only when it is on.
            if (m_pinmap.IsXJLink2)
            {
                writer.WriteLine("POWER_BANK1 := " + (m_pinmap.PowerPin1FromUSB ? "ON" : "OFF") + ";");
                writer.WriteLine("POWER_BANK2 := " + (m_pinmap.PowerPin11FromUSB ? "ON" : "OFF") + ";");
            }
            else
            {
                if (m_pinmap.PowerPin1FromUSB)
                {
                    writer.WriteLine("POWER := ON;");
                }
            }
        }

        private void WriteExternalPins(WriteContext writer)
        {
            // An empty collection leaves out the whole EXTERNAL_PINS block.
            if (m_pinmap.ExternalPins.Count == 0)
            {
                return;
            }

            writer.WriteLine("EXTERNAL_PINS");
            writer.IncreaseIndent();
            m_pinmap.ExternalPins.ForEach(p => p.Write(writer));
            writer.DecreaseIndent();
            writer.WriteLine("END;");
        }

        private void WriteSequences(WriteContext writer)
        {
            // A null sequence collection writes nothing.
            m_pinmap.Sequences?.Write(writer);
        }

        private PinMapping GetPinmapToWrite(PinMapping pinmap)
        {
            // If this is an XJ-Link2 pinmap then check whether it can be converted to XJLink1 and back without losing information
            if (pinmap.IsXJLink2)
            {
                // The conversion's error list decides: any error keeps the original XJ-Link 2
                // mapping.
                PinMapping xjLink1Conversion = pinmap.ConvertToXJLink1(out System.Collections.Generic.List<string> errors);
                if (errors.Count == 0)
                {
                    // It can be converted so write out the XJ-Link1 equivalent for backwards compatibility.
                    return xjLink1Conversion;
                }
            }

            return pinmap;
        }
    }
}
