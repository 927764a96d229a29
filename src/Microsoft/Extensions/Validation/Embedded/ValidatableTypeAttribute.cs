/*
 * Declares a marker attribute for classes that carries no data or behaviour itself.
 */
namespace Microsoft.Extensions.Validation.Embedded
{
    [System.AttributeUsage(System.AttributeTargets.Class)]
    internal sealed class ValidatableTypeAttribute : System.Attribute
    {
    }
}
