// Stand-in: namespaces of the engine that the scripts name in `using` only.
namespace UnityEngine.SceneManagement { internal static class Marker { } }
namespace UnityEngine.Rendering { internal static class Marker { } }
namespace UnityEngine.Networking { internal static class Marker { } }
