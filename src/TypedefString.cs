/*
 * String wrapper that converts to and from string implicitly; a null wrapper converts to a null
 * string.
 */
namespace FenvaTra
{
    public class TypedefString
    {
       string Value = "";
        public static implicit operator string(TypedefString ts) => ts != null ? ts.Value : null;
        public static implicit operator TypedefString(string val) => new TypedefString { Value = val };
    }
}
