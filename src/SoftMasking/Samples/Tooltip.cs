/*
 * Shows a tooltip while the pointer is over this object; enter and exit only toggle the tooltip
 * object. On each late update while the tooltip is active, it is placed 10 units right of and 20
 * below the mouse, in its parent's local space.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace SoftMasking.Samples
{
    public class Tooltip : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        public RectTransform tooltip;
        
        public void LateUpdate()
        {
            if (!tooltip.gameObject.activeInHierarchy)
            {
                return;
            }

            Vector2 newPosition;
            // The null camera is what a screen-space overlay canvas uses; on failure, the tooltip
            // keeps its last position.
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(
                tooltip.parent.GetComponent<RectTransform>(),
                Input.mousePosition,
                null,
                out newPosition))
            {
                tooltip.anchoredPosition = newPosition + new Vector2(10, -20);
            }
        }
        
        void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
        {
            tooltip.gameObject.SetActive(true);
        }

        void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
        {
            tooltip.gameObject.SetActive(false);
        }
    }
}
