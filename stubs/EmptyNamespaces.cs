// Stand-in for plugin namespaces the game names in usings but takes nothing from; C# needs a type in each.
namespace DG.Tweening.Core { internal static class NamespacePlaceholder { } }
namespace Doozy.Engine.UI { internal static class NamespacePlaceholder { } }
namespace Firebase.Analytics { internal static class NamespacePlaceholder { } }
namespace UnityEngine.Networking { internal static class NamespacePlaceholder { } }
namespace UnityEngine.SocialPlatforms { internal static class NamespacePlaceholder { } }
namespace UnityEngine.UI.Extensions { internal static class NamespacePlaceholder { } }
