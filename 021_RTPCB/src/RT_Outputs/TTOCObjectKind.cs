/*
 * Object kinds for TOC entries; tocUnknown is 0, so a default value is tocUnknown.
 */
namespace RT_Outputs
{
  public enum TTOCObjectKind
  {
    tocUnknown,
    tocSch,
    tocBom,
    tocPCB,
    tocPCB3D,
    tocGroup,
  }
}
