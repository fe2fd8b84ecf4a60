// Stand-in for the maker's CodeGeneration.Classification attributes (library not available).
using System;

namespace CodeGeneration.Classification
{
    /// <summary>
    /// Names a service type under which the dependency container resolves the marked class
    /// (the editor's registration, EditorDotNet.EditorDependencyInjection, reads it).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class DependencyResolutionAttribute : Attribute
    {
        public DependencyResolutionAttribute(Type resolvedAs)
        {
            ResolvedAs = resolvedAs;
        }

        public Type ResolvedAs { get; }
    }

    /// <summary>Who owns a class and how finished it is.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Struct, Inherited = false)]
    public sealed class CodeClassificationAttribute : Attribute
    {
        public CodeClassificationAttribute(string owner, string crapReasoning)
        {
            Owner = owner;
            CrapReasoning = crapReasoning;
        }

        public string Owner { get; }
        public string CrapReasoning { get; }
    }

    /// <summary>The values CodeClassificationAttribute takes.</summary>
    public static class CodeClassification
    {
        public const string SE = "SE";
        public const string Completed = "Completed";
    }
}
