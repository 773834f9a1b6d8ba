// Stand-in for the SoftMask library's mask component: a UI behaviour that masks its children when enabled (no rendering here).
using UnityEngine.EventSystems;

namespace SoftMasking
{
    public class SoftMask : UIBehaviour
    {
    }
}
