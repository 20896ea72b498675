// Stand-in for Il2CppDummyDll, the IL2CPP dumper's marker attributes (metadata tokens and field offsets).
using System;

namespace Il2CppDummyDll
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
    public class TokenAttribute : Attribute { public string Token { get; set; } }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
    public class FieldOffsetAttribute : Attribute { public string Offset { get; set; } }
}
