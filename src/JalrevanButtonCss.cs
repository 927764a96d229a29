/*
 * Maps button enums to the lowercase token strings used elsewhere by the button.
 */
namespace JALREVAN.UI;

internal static class JalrevanButtonCss
{
    public static string Variant(JalrevanButtonVariant variant)
    {
        // Any variant other than Soft or Outlined, including undefined enum values, falls back to
        // "filled".
        return variant switch
        {
            JalrevanButtonVariant.Soft      => "soft",
            JalrevanButtonVariant.Outlined  => "outlined",
            _                          => "filled",
        };
    }

    public static string Type(JalrevanButtonType type)
    {
        // Any type other than Submit or Reset, including undefined values, yields "button".
        return type switch
        {
            JalrevanButtonType.Submit => "submit",
            JalrevanButtonType.Reset  => "reset",
            _                    => "button",
        };
    }
}
