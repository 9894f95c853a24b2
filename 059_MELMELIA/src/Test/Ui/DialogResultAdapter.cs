using System;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace MELMELIA.Test.Ui
{
  /// <summary>
  /// Used to provide conversion between implicit types. This allows a specified
  /// <see cref="PopupWindowError"/> object to be assigned automatically to either
  /// strings or system DialogResults, depending on the type of prompt originating.
  /// </summary>
  public class DialogResultAdapter
  {
    private string              Result       { get; }
    private DialogResult?       m_dialogResult;
    /// <summary>
    /// Looks up the enum member by name ignoring case and caches it. Throws
    /// InvalidOperationException for an unknown name, including an empty result from a null string.
    /// </summary>
    private DialogResult DialogResult
    {
      get
      {
        if ( !m_dialogResult.HasValue )
        {
          var type = typeof(DialogResult);
          FieldInfo field = null;

          foreach ( FieldInfo f in type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Static | BindingFlags.Public) )
          {
            if (f.IsLiteral && string.Equals(f.Name, Result, StringComparison.OrdinalIgnoreCase) )
            {
              field = f;
              break;
            }
          }

          if (field == null)
          {
            throw new InvalidOperationException( "Invalid DialogResult: " + Result );
          }

          m_dialogResult = (DialogResult)field.GetValue(null);
        }

        return m_dialogResult.Value;
      }
    }

    public DialogResultAdapter( string result )
    {
      Result = result ?? "";
    }

    public DialogResultAdapter( DialogResult dialogResult ) 
    {
      m_dialogResult = dialogResult;
      Result         = dialogResult.ToString();
    }

    public static implicit     operator DialogResultAdapter   (DialogResult       dialogResult)  => new DialogResultAdapter( dialogResult  );
    public static implicit     operator DialogResultAdapter   (string             result      )  => new DialogResultAdapter( result       );

    public static implicit     operator DialogResult          (DialogResultAdapter adapter    )  => adapter.DialogResult;
    public static implicit     operator string                (DialogResultAdapter adapter    )  => adapter.Result;

    /// <summary>
    /// Check to see if a result matches a specified string.
    /// 
    /// If the specified string takes the form /PATTERN/, then a regex
    /// match is performed, otherwise an exact match is performed.
    /// </summary>
    /// <param name="buttonText"></param>
    /// <returns>True if a match, otherwise false.</returns>
    public bool IsMatch( string buttonText )
    {
      var match = NormaliseControlText( buttonText ).ToLowerInvariant();

      // Requires more than two characters, so "//" is compared as plain text rather than as an
      // empty pattern.
      if ( Result.Length > 2  &&
           Result[0] == '/'   && 
           Result[Result.Length-1] == '/' )
      {
        // The pattern is the text between the slashes, e.g. "/ok|yes/" matches "OK" or "&Yes".
        return Regex.IsMatch(match, Result.Substring( 1, Result.Length - 1 - 1 ), RegexOptions.IgnoreCase | RegexOptions.Singleline );
      }
      else
      {
        // Plain matches ignore case on both sides after hotkey markers are stripped.
        return ( match == Result.ToLowerInvariant() );
      }
    }

    public static string NormaliseControlText( string text )
    {
      // MessageBox hotkeys are indicated by a & character, e.g. Cancel =>  C&ancel
      // This regex replaces any sequence of a & not preceded by a &.
      return Regex.Replace( text, "(?<!&)&", "");
    }

    public override string ToString()
    {
      return Result;
    }
  }
}
