/*
 * Splits STAPL arguments on whitespace into an action and variable assignments, so "PROGRAM A=1
 * B=2" gives PROGRAM and [A=1, B=2]. A blank string throws, as does an action containing '=' or
 * any later token that lacks a character on both sides of an '='.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using MELMELIA.Common;

namespace MELMELIA.XJEase.Runtime
{
  internal static class StaplInitListParser
  {
    public static List<string> Parse(string args, out string action)
    {
      var products = Regex.Split(args.Trim(), @"\s+");
      if (products.Length == 0 || products[0].Length == 0 || products[0].Contains('='))
      {
        throw new XJEaseRuntimeException($"Invalid STAPL action: '{args}'");
      }
      var initList = products.Skip(1).ToList();
      var badInit = initList.FirstOrDefault(p => !Regex.IsMatch(p, @"^\S+=\S+"));
      if (badInit != null)
      {
        throw new XJEaseRuntimeException($"Invalid STAPL variable assignment: {badInit}");
      }
      action = products[0];
      return initList;
    }
  }
}
