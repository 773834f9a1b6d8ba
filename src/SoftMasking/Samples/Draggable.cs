/*
 * Moves a RectTransform by the pointer's drag delta on each drag event, using the transform cached
 * in Awake. The screen-pixel delta is added unscaled to the anchored position.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace SoftMasking.Samples
{
    [RequireComponent(typeof(RectTransform))]
    public class Draggable : UIBehaviour, IDragHandler
    {
        RectTransform _rectTransform;

        protected override void Awake()
        {
            base.Awake();
            _rectTransform = GetComponent<RectTransform>();
        }

        public void OnDrag(PointerEventData eventData)
        {
            _rectTransform.anchoredPosition += eventData.delta;
        }
    }
}
