// Stand-in for Doozy UI's button: SendButtonClick runs its click event as a tap would.
using UnityEngine;
using UnityEngine.Events;

namespace DoozyUI
{
    public class UIButton : MonoBehaviour
    {
        public UnityEvent OnClick = new UnityEvent();

        public void SendButtonClick()
        {
            OnClick.Invoke();
        }
    }
}
