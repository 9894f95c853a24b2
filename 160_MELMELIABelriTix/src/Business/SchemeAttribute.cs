/*
 * Tags a class with one or more scheme names, exposed as SchemeNames; it may be applied more than
 * once to the same class.
 */
using System;
using System.Collections.Generic;

namespace MELMELIA.BelriTix.Business
{
  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
  internal sealed class SchemeAttribute : Attribute
  {
    public IEnumerable<string> SchemeNames { get; }

    public SchemeAttribute(string name)
    {
      SchemeNames = new[] { name };
    }

    public SchemeAttribute(params string[] names)
    {
      SchemeNames = names;
    }
  }
}
