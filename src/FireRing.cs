/*
 * A ring whose cached particle system and 2D collider switch between two states: fading (collider
 * off, no looping, playback seven times faster) and restored and playing. AssignInsepctor must
 * fill both fields before either state is set.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FireRing : MonoBehaviour
{
    public ParticleSystem ps;
    public BoxCollider2D bc;

    public void AssignInsepctor()
    {
         ps = GetComponent<ParticleSystem>();
         bc = GetComponent<BoxCollider2D>();
    }

    
    public void FadeAway()
    {
        
        bc.enabled = false;
        ps.loop = false;
        ps.playbackSpeed = 7f;
    }

    public void Reset()
    {
        bc.enabled = true;
        ps.loop = true;
        ps.playbackSpeed = 1f;
        ps.Play();
    }
}
