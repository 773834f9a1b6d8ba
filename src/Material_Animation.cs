/*
 * Scrolls the texture of a shared material by stepping its offset each frame, so every renderer
 * using that material moves together.
 */
using UnityEngine;

public class Material_Animation : MonoBehaviour
{
    Material mat;
    Vector2 matOffSet = Vector2.zero;

    public float xSpeed = 0.1f;
    float xOffset = 0;
    public float ySpeed = 0.1f;
    float yOffSet = 0;

    void Awake()
    {
        xSpeed *= Random.Range(0.9f, 1.1f);
        mat = GetComponent<MeshRenderer>().sharedMaterial;
    }

    void Update()
    {
        matOffSet = Vector2.zero;
        // The offset moves per frame, not per second: xSpeed 0.1 adds 0.1/60 each frame and wraps
        // to 0 after about 600 frames.
        xOffset += xSpeed / 60.0f;
        yOffSet += ySpeed / 60.0f;

        if (xOffset >= 1.0f)
            xOffset = 0;

        if (yOffSet >= 1.0f)
            yOffSet = 0;

        matOffSet.x = xOffset;
        matOffSet.y = yOffSet;

        mat.mainTextureOffset = matOffSet;
    }
}
