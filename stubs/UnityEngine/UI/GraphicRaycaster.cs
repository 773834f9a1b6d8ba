// Stand-in for Unity's GraphicRaycaster: while enabled, its canvas takes pointer input.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class GraphicRaycaster : UIBehaviour
    {
    }
}
