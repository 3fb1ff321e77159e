// Stand-in for the Unity engine namespaces that the scripts only import, and UnityEngine.Events'
// UnityAction delegates. A namespace of another assembly needs a type to be seen, hence the markers.
namespace UnityEngine.UI { internal static class NamespaceMarker { } }
namespace UnityEngine.SceneManagement { internal static class NamespaceMarker { } }
namespace UnityEngine.Animations { internal static class NamespaceMarker { } }
namespace UnityEngine.Assertions.Must { internal static class NamespaceMarker { } }
namespace TMPro { internal static class NamespaceMarker { } }

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}
