// The type the C# compiler marks init accessors with; .NET Framework 4.8 does not have it.
namespace System.Runtime.CompilerServices
{
    internal static class IsExternalInit { }
}
