namespace Melnotro.Sch.Base
{
  /// <summary>
  /// Sheet parameters names
  /// </summary>
  public static class SheetParametersNames
  {
    /// <summary>
    /// Address 1
    /// </summary>
    public const string Address1 = "Address1";

    /// <summary>
    /// Address 2
    /// </summary>
    public const string Address2 = "Address2";

    /// <summary>
    /// Address 3
    /// </summary>
    public const string Address3 = "Address3";

    /// <summary>
    /// Address 4
    /// </summary>
    public const string Address4 = "Address4";

    /// <summary>
    /// Application build number
    /// </summary>
    public const string ApplicationBuildNumber = "Application_BuildNumber";

    /// <summary>
    /// Approved by
    /// </summary>
    public const string ApprovedBy = "ApprovedBy";

    /// <summary>
    /// Author
    /// </summary>
    public const string Author = "Author";

    /// <summary>
    /// Checked by
    /// </summary>
    public const string CheckedBy = "CheckedBy";

    /// <summary>
    /// Company name
    /// </summary>
    public const string CompanyName = "CompanyName";

    /// <summary>
    /// Current date
    /// </summary>
    public const string CurrentDate = "CurrentDate";

    /// <summary>
    /// Current time
    /// </summary>
    public const string CurrentTime = "CurrentTime";

    /// <summary>
    /// Date
    /// </summary>
    public const string Date = "Date";

    /// <summary>
    /// Document full path and name
    /// </summary>
    public const string DocumentFullPathAndName = "DocumentFullPathAndName";

    /// <summary>
    /// Document name
    /// </summary>
    public const string DocumentName = "DocumentName";

    /// <summary>
    /// Document number
    /// </summary>
    public const string DocumentNumber = "DocumentNumber";

    /// <summary>
    /// Drawn by
    /// </summary>
    public const string DrawnBy = "DrawnBy";

    /// <summary>
    /// Engineer
    /// </summary>
    public const string Engineer = "Engineer";

    /// <summary>
    /// Image path
    /// </summary>
    public const string ImagePath = "ImagePath";

    /// <summary>
    /// Modified date
    /// </summary>
    public const string ModifiedDate = "ModifiedDate";

    /// <summary>
    /// Organization
    /// </summary>
    public const string Organization = "Organization";

    /// <summary>
    /// Project name
    /// </summary>
    public const string ProjectName = "ProjectName";

    /// <summary>
    /// Revision
    /// </summary>
    public const string Revision = "Revision";

    /// <summary>
    /// Rule
    /// </summary>
    public const string Rule = "Rule";

    /// <summary>
    /// Sheet number
    /// </summary>
    public const string SheetNumber = "SheetNumber";

    /// <summary>
    /// Sheet total
    /// </summary>
    public const string SheetTotal = "SheetTotal";

    /// <summary>
    /// Time
    /// </summary>
    public const string Time = "Time";

    /// <summary>
    /// Title
    /// </summary>
    public const string Title = "Title";
  }
}
