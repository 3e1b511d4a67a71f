// Stand-in for UnityEngine.EventSystems.EventSystem: the type that event data is built with.
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
    }
}
