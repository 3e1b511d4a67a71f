// Stand-in for UnityEngine.UI.ScrollRect: the scripts only hold a reference to it (nothing scrolls).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
    }
}
