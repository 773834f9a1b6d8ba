/*
 * Moves a camera so it stays at a fixed offset from Player, in world space or local space
 * depending on isLocal. Awake and ResetCamera measure the offset on each followed axis. LateUpdate
 * eases toward the player's position plus that offset, and axes that are not followed stay at the
 * starting position. In local mode the camera also tilts with its height above the target.
 * initialCamPos is static, so all instances share it and the last one to run Awake sets it.
 */
using UnityEngine;

public class camFollow : MonoBehaviour
{


    public bool isLocal = false;
    public Transform Player;
    /// <summary>
    /// Holds the offset from camera to player on each axis, measured only for the axes that are
    /// followed.
    /// </summary>
    float Zdiff, Ydiff, Xdiff;
    public static Vector3 initialCamPos;
    [HideInInspector]
    public bool isFollowing = true;
    Transform localTranform;
    public bool XFollow;
    public bool YFollow;
    public bool ZFollow;
    [HideInInspector]
    public float PrevZ = 0;
    [HideInInspector]
    public float PrevY = 0;
    [HideInInspector]
    public float PrevX = 0;
    float diff;
    Vector3 localRot;
    public float posSmoothFactor = 1;
    public float rotSmoothFactor = 1;
    private void Awake()
    {
        localTranform = transform;
        localRot = localTranform.localRotation.eulerAngles;
        if (isLocal == false)
        {
            initialCamPos = localTranform.position;
        }
        else
            initialCamPos = localTranform.localPosition;
        // The offset is measured from wherever Player stands at Awake, so the camera keeps that
        // gap from then on.
        Calculate_Difference();
    }

    void Calculate_Difference()
    {
        if (isLocal == false)
        {
            if (XFollow)
            {
                Xdiff = transform.position.x - Player.transform.position.x;
                PrevX = localTranform.position.x;
            }
            if (YFollow)
            {
                Ydiff = transform.position.y - Player.transform.position.y;
                PrevY = localTranform.position.y;
            }
            if (ZFollow)
            {
                Zdiff = transform.position.z - Player.transform.position.z;
                PrevZ = localTranform.position.z;
            }
        }
        else
        {
            if (XFollow)
            {
                // Local mode keeps the offset between the two local positions, as LateUpdate
                // applies it.
                Xdiff = transform.localPosition.x - Player.transform.localPosition.x;
                PrevX = localTranform.localPosition.x;
            }
            if (YFollow)
            {
                Ydiff = transform.localPosition.y - Player.transform.localPosition.y;
                PrevY = localTranform.localPosition.y;
            }
            if (ZFollow)
            {
                Zdiff = transform.localPosition.z - Player.transform.localPosition.z;
                PrevZ = localTranform.localPosition.z;
            }
        }
    }


    /// <summary>
    /// Snaps back to the starting position and measures the offset again. Without the new
    /// measurement, the camera would keep the old offset from the player's new position.
    /// </summary>
    public void ResetCamera()
    {
        if (isLocal == false)
        {
            localTranform.position = initialCamPos;
        }
        else
            localTranform.localPosition = initialCamPos;
        Calculate_Difference();
    }
    float pos_Final_X;
    float pos_Final_Y;
    float pos_Final_Z;
    Vector3 finalPos;


    /// <summary>
    /// LateUpdate runs after every Update, so it sees the player's movement for this frame.
    /// </summary>
    void LateUpdate()
    {
        if (isFollowing == false)
        {
            return;
        }
        if (isLocal == false)
        {
            pos_Final_X = Player.transform.position.x + Xdiff;
            pos_Final_Y = Player.transform.position.y + Ydiff;
            pos_Final_Z = Player.transform.position.z + Zdiff;
        }
        else
        {
            pos_Final_X = Player.transform.localPosition.x + Xdiff;
            pos_Final_Y = Player.transform.localPosition.y + Ydiff;
            pos_Final_Z = Player.transform.localPosition.z + Zdiff;
        }

        if (XFollow == false)
        {
            pos_Final_X = initialCamPos.x;
        }
        if (YFollow == false)
        {
            pos_Final_Y = initialCamPos.y;
        }
        if (ZFollow == false)
        {
            pos_Final_Z = initialCamPos.z;

        }

        finalPos.x = pos_Final_X;
        finalPos.y = pos_Final_Y;
        finalPos.z = pos_Final_Z;

        // Pitch is 30° plus 0.88° per unit of height above the target, so 2 units above gives
        // about 31.8°. The rotation is applied only in local mode.
        float heightAboveTarget = (localTranform.localPosition.y - (finalPos.y));
        localRot.x = 30 + (heightAboveTarget * 0.88f);
        if (isLocal == false)
        {
            // At 60 fps with posSmoothFactor 1, the step is about 0.0167 × 3.5 ≈ 0.058. The camera
            // covers roughly 6% of the remaining gap each frame.
            localTranform.position = Vector3.Lerp(localTranform.position, finalPos, Time.smoothDeltaTime * 3.5f * posSmoothFactor);
        }
        else
        {
            localTranform.localPosition = Vector3.Lerp(localTranform.localPosition, finalPos, Time.smoothDeltaTime * 3.5f * posSmoothFactor);
            localTranform.localRotation = Quaternion.Slerp(localTranform.localRotation, Quaternion.Euler(localRot), (Time.smoothDeltaTime * (4.8f)));
        }


    }
}
