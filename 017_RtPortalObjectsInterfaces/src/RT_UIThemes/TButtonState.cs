/*
 * Byte-sized enum of six button states, tbsNormal 0 through tbsDefaultHot 5.
 */
namespace RT_UIThemes
{
    public enum TButtonState : byte { tbsNormal, tbsHot, tbsPressed, tbsDisabled, tbsDefault, tbsDefaultHot }
}
