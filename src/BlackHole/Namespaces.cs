// Namespaces of the game that files import while using no type from them.
namespace BlackHole.UI.Core { internal static class NamespaceAnchor { } }
namespace BlackHole.UI.Views { internal static class NamespaceAnchor { } }
namespace BlackHole.Weapon { internal static class NamespaceAnchor { } }
namespace BlackHole.GameData { internal static class NamespaceAnchor { } }
namespace BlackHole.Util { internal static class NamespaceAnchor { } }
namespace DalneNor.Utility { internal static class NamespaceAnchor { } }
