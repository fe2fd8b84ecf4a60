/*
 * Picker modes; Unset has value 0, so default(ColorPickerMode) yields it.
 */
namespace SnagitCommonDotNet.Utilities
{
    public enum ColorPickerMode
    {
        Unset,
        Classic,
        MyColors,
        CustomColors,
        ThemeSettingColor,
        ThemeSelectingColor
    }
}
