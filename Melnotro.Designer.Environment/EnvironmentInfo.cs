using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualBasic.Devices;

namespace Melnotro.Designer.Environment
{
  /// <summary>
  /// Facts about the machine the program runs on, as one-line texts for reports.
  /// </summary>
  public static class EnvironmentInfo
  {
    private const long MegaByte = 1024 * 1024;

    public static string GetUser()
    {
      return System.Environment.UserDomainName + "\\" + System.Environment.UserName;
    }

    public static string GetOperationSystem()
    {
      return System.Environment.OSVersion.VersionString + (System.Environment.Is64BitOperatingSystem ? " (64-bit)" : " (32-bit)");
    }

    public static string GetSystemUptime()
    {
      // TickCount counts milliseconds since start-up as an unsigned 32-bit value (wraps after 49.7 days).
      return FormatTimeSpan(TimeSpan.FromMilliseconds((uint)System.Environment.TickCount));
    }

    public static string GetProcessor()
    {
      var identifier = System.Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER");
      return $"#{System.Environment.ProcessorCount}" + (string.IsNullOrEmpty(identifier) ? "" : " " + identifier);
    }

    public static string GetPhysicalMemory()
    {
      var info = new ComputerInfo();
      return $"{info.AvailablePhysicalMemory / MegaByte} MB free of {info.TotalPhysicalMemory / MegaByte} MB";
    }

    public static string GetDiskSpace()
    {
      // The drive the program runs from.
      var drive = new DriveInfo(Path.GetPathRoot(AppDomain.CurrentDomain.BaseDirectory));
      return $"{drive.AvailableFreeSpace / MegaByte} MB free of {drive.TotalSize / MegaByte} MB ({drive.Name})";
    }

    public static string GetDisplay()
    {
      var screen = Screen.PrimaryScreen;
      return screen == null ? "" : $"{screen.Bounds.Width}x{screen.Bounds.Height}, {screen.BitsPerPixel} bit";
    }

    internal static string FormatTimeSpan(TimeSpan span)
    {
      return $"{(int)span.TotalDays} days {span.Hours:00}:{span.Minutes:00}:{span.Seconds:00}";
    }
  }
}
