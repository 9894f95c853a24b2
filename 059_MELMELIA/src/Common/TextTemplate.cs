/*
 * Expands a template string by replacing each placeholder, delimited by PlaceholderStart and
 * PlaceholderEnd (braces by default), with a value from a parameter table or with text written by
 * a method of the derived class. Instantiate merges the built-in "me" and "created" entries with
 * GetParameters, then runs one regex replacement over the template. A placeholder whose key starts
 * with "=" names a parameterless void instance method, which InvokeMethod calls. That method emits
 * text through Write and WriteLine, which add the current indent at the start of each line and
 * gather output in m_outputBuf.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace MELMELIA.Common
{
    /// <summary>
    /// Class for templating a text file
    /// </summary>
    public abstract class TextTemplate
    {
        readonly string m_text;

        StringBuilder m_outputBuf;

        /// <summary>
        /// Length of each pushed indent, so PopIndent can remove exactly that many characters from
        /// the end of IndentString.
        /// </summary>
        Stack<int> m_indentLengths;

        /// <summary>
        /// Set after each WriteLine and by ClearIndent, so the next Write starts the line with
        /// IndentString.
        /// </summary>
        bool m_needIndent;

        protected string IndentString { get; private set; } = "";

        string m_start = "{";

        string m_end = "}";

        protected TextTemplate(string templateText)
        {
            m_text = templateText;
            ClearIndent();
        }

        protected abstract Dictionary<string,string> GetParameters();

        public string PlaceholderStart
        {
            get { return m_start; }
            set
            {
                Guard.AgainstNullOrEmptyString(value, nameof(value));
                m_start = value;
            }
        }

        public string PlaceholderEnd
        {
            get { return m_end; }
            set
            {
                Guard.AgainstNullOrEmptyString(value, nameof(value));
                m_end = value;
            }
        }

        protected void Write(string text)
        {
            if (m_outputBuf == null)
            {
                m_outputBuf = new StringBuilder();
            }

            if (m_needIndent)
            {
                m_outputBuf.Append(IndentString);
                m_needIndent = false;
            }

            m_outputBuf.Append(text);
        }

        protected void Write(string format, params object[] args)
        {
            Write(string.Format(format, args));
        }

        /// <summary>
        /// Newlines inside text itself get no indent; only text written after a WriteLine starts
        /// with IndentString.
        /// </summary>
        protected void WriteLine(string text)
        {
            Write(text);
            Write(Environment.NewLine);
            m_needIndent = true;
        }

        protected void WriteLine(string format, params object[] args)
        {
            WriteLine(string.Format(format, args));
        }

        protected void PushIndent(string indent)
        {
            if (m_indentLengths == null)
            {
                m_indentLengths = new Stack<int>();
            }

            m_indentLengths.Push(indent.Length);
            IndentString += indent;
        }

        /// <summary>
        /// Example: pushing "  " then "\t" gives "  \t"; one pop removes the last 1 character,
        /// leaving "  ". Popping with nothing pushed throws.
        /// </summary>
        protected void PopIndent()
        {
            if (m_indentLengths == null || m_indentLengths.Count == 0)
            {
                throw new InvalidOperationException("Unbalanced PopIndent call");
            }

            var count = m_indentLengths.Pop();
            if (count > 0)
            {
                IndentString = IndentString.Remove(IndentString.Length - count);
            }
        }

        protected void ClearIndent()
        {
            IndentString = "";
            m_indentLengths = null;
            m_needIndent = true;
        }

        public virtual string Instantiate()
        {
            var me = $"{GetType().Name} in {GetType().Assembly.Location}";
            var parameters = new Dictionary<string, string>
                                 {
                                     { "me", me },
                                     { "created", DateTime.Now.ToString() }
                                 };

            // Add throws if GetParameters returns a key already present, including "me" or
            // "created".
            foreach (var kvp in GetParameters())
            {
                parameters.Add(kvp.Key, kvp.Value);
            }

            // The key must be non-whitespace and is matched lazily, so with default delimiters
            // "{name}" yields key "name", while "{a b}" matches nothing and stays as written.
            Regex re = new Regex($@"{Regex.Escape(PlaceholderStart)}(\S+?){Regex.Escape(PlaceholderEnd)}");
            return re.Replace(m_text, m => {
                                          var key = m.Groups[1].Value;
                                          if (key.StartsWith("="))
                                          {
                                              return InvokeMethod(key);
                                          }

                                          if (parameters.TryGetValue(key, out var val))
                                          {
                                              return val;
                                          }

                                          // Unknown keys leave the whole placeholder, delimiters
                                          // included, unchanged in the output.
                                          return m.Groups[0].Value;
                                      });
        }

        string InvokeMethod(string key)
        {
            var methodName = key.Substring(1).Trim();

            // Instance methods only that return nothing
            var method = GetType().GetMethod(methodName,
                                             BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);

            // GetMethod throws AmbiguousMatchException if the name is overloaded; a missing,
            // non-void or parameter-taking method becomes an ArgumentException.
            if (method == null)
            {
                throw MakeInvokeException(methodName, "Instance method not found");
            }

            if (method.ReturnType != typeof(void))
            {
                throw MakeInvokeException(methodName, "Method is invalid - it has a return value");
            }

            if (method.GetParameters().Length != 0)
            {
                throw MakeInvokeException(methodName, "Method is invalid - it has parameters");
            }

            try
            {
                method.Invoke(this, null);
            }
            catch (TargetInvocationException ex)
            {
                ex.InnerException.Rethrow();
            }

            // If nothing has ever been written, m_outputBuf is still null and the placeholder is
            // replaced by an empty string.
            if (m_outputBuf != null)
            {
                return m_outputBuf.Take();
            }

            return "";
        }

        static Exception MakeInvokeException(string methodName, string format, params object[] args)
            => new ArgumentException(
                $"Failed to expand method call '{methodName}': {string.Format(format, args)}");
    }
}
