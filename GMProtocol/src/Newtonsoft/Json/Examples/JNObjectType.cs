/*
 * Names two object kinds: a base class and a subclass.
 */
namespace Newtonsoft.Json.Examples
{
    public enum JNObjectType
    {
        BaseClass,
        SubClass
    }
}
