// Namespaces of the game's own that its scripts import without using a type from them.
namespace NORNEREN.Main { internal static class NamespaceAnchor { } }
namespace NORNEREN.Script.Tile.mouse { internal static class NamespaceAnchor { } }
namespace NORNEREN.Script.Miaobi { internal static class NamespaceAnchor { } }
