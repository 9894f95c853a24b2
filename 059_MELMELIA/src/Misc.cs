using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Linq;

namespace MELMELIA.Common
{
    /// <summary>A program's Main, adapted to take the arguments and return the exit code.</summary>
    public delegate int EntryPoint(string[] args);

    /// <summary>
    /// A replacement standard input: text written to <see cref="Writer"/> is read by the program
    /// through <see cref="Reader"/> or the native <see cref="StdinHandle"/>.
    /// </summary>
    public sealed class RedirectedStdin : IDisposable
    {
        private readonly AnonymousPipeServerStream m_server = new AnonymousPipeServerStream(PipeDirection.Out, HandleInheritability.Inheritable);
        private readonly AnonymousPipeClientStream m_client;

        public RedirectedStdin()
        {
            m_client = new AnonymousPipeClientStream(PipeDirection.In, m_server.ClientSafePipeHandle);
            Writer = new StreamWriter(m_server) { AutoFlush = true };
            Reader = new StreamReader(m_client);
        }

        public TextWriter Writer { get; }
        public TextReader Reader { get; }
        public IntPtr StdinHandle => m_server.ClientSafePipeHandle.DangerousGetHandle();

        public void Dispose()
        {
            Writer.Dispose();
            Reader.Dispose();
            m_server.Dispose();
        }
    }

    /// <summary>Text already in RTF form.</summary>
    public sealed class RtfText
    {
        public RtfText(string rtf)
        {
            Rtf = rtf;
        }

        public string Rtf { get; }

        public override string ToString() => Rtf;
    }

    /// <summary>Connection between two elements (devices or pins) of the circuit.</summary>
    public interface IConnectionDescriptor
    {
    }

    /// <summary>A feature switched on or off in Features.conf, with its arguments.</summary>
    [Serializable]
    public sealed class SwitchableFeature
    {
        public SwitchableFeature(string name, bool enabled, ArgumentCollection arguments)
        {
            Name = name;
            Enabled = enabled;
            Arguments = arguments;
        }

        public string Name { get; }
        public bool Enabled { get; set; }
        public ArgumentCollection Arguments { get; }
    }

    [Serializable]
    public sealed class ArgumentPair
    {
        public ArgumentPair(string key, string value)
        {
            Key = key;
            Value = value;
        }

        public string Key { get; }
        public string Value { get; }
    }

    /// <summary>The arguments of a feature, in file order; looked up by name.</summary>
    [Serializable]
    public sealed class ArgumentCollection : IEnumerable<ArgumentPair>
    {
        private readonly List<ArgumentPair> m_pairs;

        public static ArgumentCollection Empty { get; } = new ArgumentCollection();

        public ArgumentCollection()
            : this(Enumerable.Empty<ArgumentPair>())
        {
        }

        public ArgumentCollection(IEnumerable<ArgumentPair> pairs)
        {
            m_pairs = pairs.ToList();
        }

        public int Count => m_pairs.Count;

        /// <summary>The value of the named argument, or null.</summary>
        public string this[string key] => m_pairs.FirstOrDefault(p => p.Key == key)?.Value;

        public IEnumerator<ArgumentPair> GetEnumerator() => m_pairs.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>An indexer made of a getter and a setter.</summary>
    public sealed class IndexedProperty<TKey, TValue>
    {
        private readonly Func<TKey, TValue> m_get;
        private readonly Action<TKey, TValue> m_set;

        public IndexedProperty(Func<TKey, TValue> get, Action<TKey, TValue> set)
        {
            m_get = get;
            m_set = set;
        }

        /// <summary>A setter that gives back the value it set, as an assignment does.</summary>
        public IndexedProperty(Func<TKey, TValue> get, Func<TKey, TValue, TValue> set)
            : this(get, new Action<TKey, TValue>((key, value) => set(key, value)))
        {
        }

        public TValue this[TKey key]
        {
            get => m_get(key);
            set => m_set(key, value);
        }
    }

    /// <summary>An enum value with the text a list control shows for it.</summary>
    public sealed class TypedControlItem<T>
    {
        public TypedControlItem(string displayName, T value)
        {
            DisplayName = displayName;
            Value = value;
        }

        public TypedControlItem(string displayName, T value, string toolTip)
            : this(displayName, value)
        {
            ToolTip = toolTip;
        }

        public string DisplayName { get; }
        public T Value { get; }
        /// <summary>The value, under the name the list controls read it by.</summary>
        public T Tag => Value;
        public string ToolTip { get; }

        public override string ToString() => DisplayName;
    }
}

namespace MELMELIA.Common.Container
{
    public class ActivatedEventArgs<T> : EventArgs
    {
        public ActivatedEventArgs(T instance)
        {
            Instance = instance;
        }

        public T Instance { get; }
    }
}

namespace MELMELIA.IO
{
    /// <summary>
    /// Writes to a temporary file beside the target. The target is replaced only if
    /// <see cref="Commit"/> was called before the stream is disposed; otherwise the temporary file
    /// is deleted and the target is left as it was.
    /// </summary>
    public sealed class SafeFileWriterStream : FileStream
    {
        private readonly string m_target;
        private bool m_committed;
        private bool m_disposed;

        public SafeFileWriterStream(string filename)
            : base(filename + ".tmp", FileMode.Create, FileAccess.Write)
        {
            m_target = filename;
        }

        /// <summary>Marks the content as complete, so that disposing moves it over the target.</summary>
        public void Commit()
        {
            Flush();
            m_committed = true;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing && !m_disposed)
            {
                m_disposed = true;
                if (m_committed)
                {
                    if (File.Exists(m_target))
                        File.Delete(m_target);
                    File.Move(m_target + ".tmp", m_target);
                }
                else
                {
                    File.Delete(m_target + ".tmp");
                }
            }
        }
    }
}
