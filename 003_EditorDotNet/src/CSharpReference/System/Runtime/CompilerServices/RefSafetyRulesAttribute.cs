using System;

namespace System.Runtime.CompilerServices
{
    //
    // Summary:
    //     Indicates the ref safety rules that were used when compiling an assembly
    //     that contains by-reference fields or types.
    [AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
    internal sealed class RefSafetyRulesAttribute : Attribute
    {
        public readonly int Version;

        public RefSafetyRulesAttribute(int rules) => Version = rules;
    }
}
