// Stand-in for Unity's UI Mask: clips nothing here; it can be enabled and disabled.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Mask : UIBehaviour
    {
    }
}
