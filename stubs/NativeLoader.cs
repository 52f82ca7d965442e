// Stand-in for the hidden string table. The connector keeps its own texts out of the source and
// reads them through ResolveString(id); that table is not part of this source and is not decoded.
// This stand-in answers every id with "[id]", so ResolveString(610) gives "[610]".
namespace Bootstrap
{
    internal static class NativeLoader
    {
        internal static string ResolveString(int id)
        {
            return "[" + id + "]";
        }
    }
}
