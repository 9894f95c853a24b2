using System;
using MELMELIA.Settings;

namespace MELMELIA.DI
{
  /// <summary>
  /// This attribute is used to mark an object as needing to have its 
  /// FolderId property injected. This is typically used by classes that wish
  /// to access <see cref="ISettingsStore"/> items relative to a specific 
  /// <see cref="FolderId"/>.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class)]
  public sealed class SettingsFolderIdAttribute : Attribute
  {
    /// <summary>
    /// Read by injection to set the FolderId property on classes carrying this attribute.
    /// </summary>
    public FolderId FolderId { get; }
  
    public SettingsFolderIdAttribute( FolderId folderId )
    {
      FolderId = folderId;
    }
  }
}
