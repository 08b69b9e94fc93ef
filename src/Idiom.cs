/*
 * Device form factors, with Unknown as the zero default.
 */
namespace FenvaTra
{
    public enum Idiom
    {
        Unknown,
        Car,
        Desktop,
        Phone,
        Tablet,
        TV,
        Watch,
    }
} // namespace
