using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.Preamble;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// A multicore device file: the cores of the device (each with its BSDL file) and the JTAG
    /// chains that join them inside the package.
    /// </summary>
    public class McdFile
    {
        public McdFile(MelmeliaFile filename, IEnumerable<JtagCore> cores, IEnumerable<McdChain> chains, McdCompatVersion compatVersion)
        {
            Filename = filename ?? throw new ArgumentNullException(nameof(filename));
            Cores = cores.ToList();
            Chains = chains.ToList();
            CompatVersion = compatVersion ?? McdCompatVersion.Base;
        }

        public MelmeliaFile Filename { get; }

        public List<JtagCore> Cores { get; }

        public List<McdChain> Chains { get; }

        public McdCompatVersion CompatVersion { get; }

        public IEnumerable<MelmeliaFile> AllBsdlFiles => Cores.SelectMany(c => c.AllBsdlFiles);

        /// <summary>
        /// The copy has its own cores, and its chains refer to those copies.
        /// </summary>
        public McdFile Clone()
        {
            var cores = Cores.Select(c => new JtagCore(c)).ToList();
            var chains = Chains.Select(ch => new McdChain(ch.Pins, ch.Cores.Select(c => cores.FirstOrDefault(n => n.Name == c.Name) ?? new JtagCore(c))));
            return new McdFile(Filename, cores, chains, CompatVersion);
        }

        public bool Attach(IErrorAndWarningObserver observer)
        {
            bool attached = false;
            foreach (JtagCore core in Cores)
            {
                attached |= core.Attach(observer);
            }
            return attached;
        }

        public bool DeepEquals(McdFile other)
        {
            if (other == null)
                return false;
            if (!Equals(Filename, other.Filename) || CompatVersion != other.CompatVersion)
                return false;
            if (Cores.Count != other.Cores.Count || Chains.Count != other.Chains.Count)
                return false;
            return Cores.Zip(other.Cores, (a, b) => a.DeepEquals(b)).All(x => x)
                   && Chains.Zip(other.Chains, (a, b) => a.DeepEquals(b)).All(x => x);
        }

        public override string ToString() => Filename.ToString();
    }
}
