/*
 * On the first collision of any instance, records the contact point and moves the trigger out of
 * play. After 5 s it places the car's level end object at that point, and the static flag blocks
 * any later placement.
 */
using DG.Tweening;
using UnityEngine;

public class LevelEndTrigger : MonoBehaviour
{
    public static bool isPlaced = false;
    public static Vector2 endPoint = Vector2.zero;

    public Car car;

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (!isPlaced)
        {
            isPlaced = true;
            endPoint = other.contacts[0].point;
            CancelInvoke("Place_Level_End_Object");
            Invoke("Place_Level_End_Object", 5f);
            transform.position = new Vector3(-5000, 0, 0);
        }    
    }

    void Place_Level_End_Object()
    {
        car._levelEndObject.transform.position = endPoint;
    }
}
