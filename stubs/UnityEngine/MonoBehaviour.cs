// Stand-in for Unity's MonoBehaviour: the base of scripts, with Invoke and coroutines run by the Player loop.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            MethodInfo m = Player.FindMethod(GetType(), methodName, 0);
            if (m == null)
            {
                Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            Player.invokes.Add(new Player.Pending { owner = this, method = m, due = Time.timeExact + time });
        }

        public void CancelInvoke()
        {
            Player.invokes.RemoveAll(p => ReferenceEquals(p.owner, this));
        }

        public void CancelInvoke(string methodName)
        {
            Player.invokes.RemoveAll(p => ReferenceEquals(p.owner, this) && p.method.Name == methodName);
        }

        public bool IsInvoking()
        {
            return Player.invokes.Exists(p => ReferenceEquals(p.owner, this));
        }

        public bool IsInvoking(string methodName)
        {
            return Player.invokes.Exists(p => ReferenceEquals(p.owner, this) && p.method.Name == methodName);
        }

        // Runs the routine at once up to its first yield; an inactive object cannot start one (as in Unity).
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Begin(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Player.FindMethod(GetType(), methodName, 0);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine = Player.Call(this, m, null) as IEnumerator;
            return routine == null ? null : Begin(routine, methodName);
        }

        Coroutine Begin(IEnumerator routine, string methodName)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(this, routine, methodName);
            Player.coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in Player.coroutines)
            {
                if (ReferenceEquals(co.owner, this) && co.routine == routine) co.done = true;
            }
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in Player.coroutines)
            {
                if (ReferenceEquals(co.owner, this) && co.methodName == methodName) co.done = true;
            }
        }

        public void StopCoroutine(Coroutine routine)
        {
            if ((object)routine != null) routine.done = true;
        }
    }
}
