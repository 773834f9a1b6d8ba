/*
 * Shifts a background shape vertically by offset × speed × 0.6 in world space. When its local y
 * passes 1030, it jumps to -1030 and its local x and z are set to 0.
 */
using UnityEngine;

public class BG_Shapes : MonoBehaviour {

    Transform localTransferm;
    Vector3 initialPos;

    public int partsCount = 0;
    public float speed = 1;
	// Use this for initialization
	void Start () {
        localTransferm = transform;
        initialPos = localTransferm.localPosition;
	}

    public void ResetBefore()
    {
    }

    public void PefromOffset(float offset)
    {
        localTransferm.position += new Vector3(0, offset * speed * 0.6f, 0);
    }
	// Update is called once per frame
	void Update () {
        if (localTransferm.localPosition.y > 1030)
        {
            localTransferm.localPosition = new Vector3(0, -1030, 0);
        }
	}
}
