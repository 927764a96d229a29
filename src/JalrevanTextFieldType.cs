namespace JALREVAN.UI;

/// <summary>
/// HTML input type for a JALREVAN.UI text field.
/// </summary>
public enum JalrevanTextFieldType
{
    /// <summary>Generic single-line text. Default.</summary>
    Text,

    /// <summary>E-mail address input.</summary>
    Email,

    /// <summary>Password input.</summary>
    Password,

    /// <summary>Search input.</summary>
    Search,

    /// <summary>Telephone input.</summary>
    Tel,

    /// <summary>URL input.</summary>
    Url
}
