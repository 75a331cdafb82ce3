// Stand-in for the Unity engine: PlayerMovement names these namespaces and uses nothing in them.
namespace UnityEngine.UI
{
}

namespace UnityEngine.UIElements
{
}
