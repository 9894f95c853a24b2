/*
 * Holds a starting location as one belritix URI, built from a file name and optional inner path or
 * given directly, and splits it again on each read.
 */
using System;
using MELMELIA.Help;

namespace MELMELIA.BelriTix.Business
{
  internal class InitialLocation
  {
    public string Filename => BelriTixUri.Split(Uri).filename;
    public string Path => BelriTixUri.Split(Uri).path;
    public Uri Uri { get; }

    public InitialLocation(string filename, string path = null)
    {
      // A null path is stored as empty, so ToString then shows only the file name.
      Uri = BelriTixUri.Make(filename, path ?? "");
    }

    public InitialLocation(Uri uri)
    {
      Uri = uri;
    }

    public override string ToString()
    {
      return Path.Length > 0 ? Filename + "::" + Path : Filename;
    }
  }
}
