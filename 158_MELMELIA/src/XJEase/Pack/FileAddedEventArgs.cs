/*
 * Event arguments that carry the name of an added file; the constructor sets the name, and the
 * readonly field keeps it from changing afterwards.
 */
using System;
using System.IO.Compression;
using JetBrains.Annotations;
using JtagLib;
using Microsoft.Win32;
using ProtoBuf;
using MELMELIA.Hwif;
using MELMELIA.SVF;
using MELMELIA.Svf.Parser;
using MELMELIA.XJEase.Target;

namespace MELMELIA.XJEase.Pack
{
	public class FileAddedEventArgs : EventArgs
	{
		public readonly String FileName;
		public FileAddedEventArgs(String filename)
		{
			FileName = filename;
		}
	}
}
