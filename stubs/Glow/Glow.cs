// Stand-in for the namespace Glow, which the project imports without using any of its types.
namespace Glow
{
    internal static class NamespaceAnchor
    {
    }
}
