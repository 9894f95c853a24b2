using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace MELMELIA.Switches
{
    /// <summary>Declares a command-line switch on a property of a <see cref="SwitchesDefBase"/>.</summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class SwitchDefAttribute : Attribute
    {
        /// <summary>Short form, e.g. "-a".</summary>
        public string ShortSwitch { get; set; }

        /// <summary>Long form, e.g. "--appname"; a value may follow it as "--appname=value".</summary>
        public string LongSwitch { get; set; }

        public string Description { get; set; }
    }

    /// <summary>
    /// Command-line parsing into the [SwitchDef] properties of a derived class. A bool property is a
    /// flag; a list property takes one value per occurrence; any other property takes the next
    /// argument (or the text after '=') converted to its type. Arguments that are not switches are
    /// collected in <see cref="ExtraArguments"/>.
    /// </summary>
    public abstract class SwitchesDefBase
    {
        public IList<string> ExtraArguments { get; } = new List<string>();

        public virtual void Parse(string[] args)
        {
            var switches = GetType().GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .Select(p => (property: p, def: p.GetCustomAttribute<SwitchDefAttribute>(true)))
                .Where(s => s.def != null)
                .ToList();

            for (int i = 0; i < args.Length; ++i)
            {
                string arg = args[i];
                if (arg.Length < 2 || arg[0] != '-')
                {
                    ExtraArguments.Add(arg);
                    continue;
                }

                string name = arg;
                string value = null;
                int equals = arg.IndexOf('=');
                if (equals > 0)
                {
                    name = arg.Substring(0, equals);
                    value = arg.Substring(equals + 1);
                }

                var match = switches.FirstOrDefault(s => s.def.ShortSwitch == name || s.def.LongSwitch == name);
                if (match.property == null)
                    throw new CommandLineArgsException($"Unknown switch '{name}'.");

                var property = match.property;
                Type type = property.PropertyType;
                if (type == typeof(bool))
                {
                    property.SetValue(this, value == null || bool.Parse(value));
                    continue;
                }

                if (value == null)
                {
                    if (i + 1 >= args.Length)
                        throw new CommandLineArgsException($"The switch '{name}' needs a value.");
                    value = args[++i];
                }

                if (typeof(IList<string>).IsAssignableFrom(type) || type == typeof(IList<string>))
                {
                    var list = (IList<string>)property.GetValue(this);
                    if (list == null)
                    {
                        list = new List<string>();
                        property.SetValue(this, list);
                    }
                    list.Add(value);
                    continue;
                }

                try
                {
                    var converter = TypeDescriptor.GetConverter(type);
                    property.SetValue(this, converter.ConvertFromInvariantString(value));
                }
                catch (Exception ex) when (!(ex is CommandLineArgsException))
                {
                    throw new CommandLineArgsException($"Invalid value '{value}' for the switch '{name}'.", ex);
                }
            }

            Verify();
        }

        /// <summary>Checks the parsed switches together; throws <see cref="CommandLineArgsException"/>.</summary>
        public virtual void Verify()
        {
        }
    }
}
