/*
 * Sits two levels below a Character in the hierarchy. When it touches a UFO that is not already
 * punched, it passes the character's velocity to UFO.Hits and plays the punch sound. It then calls
 * Kill if the hit succeeds, or NoKill, which reverses the character, if it does not.
 */
using UnityEngine;

public class Punch : MonoBehaviour
{
    public int Type;
    public AudioClip SoundPunch;
    Character CharCs;
    void Awake() {
        CharCs = transform.parent.parent.GetComponent<Character>();
    }

    void OnTriggerEnter2D(Collider2D col) {
        if (col.gameObject.CompareTag("UFO") ) {
            if (!col.GetComponent<UFO>().IsPunch)
            {
                if (col.GetComponent<UFO>().Hits(CharCs.Rigi.velocity)) {
                    if (GameConst.Audio)
                        AudioSource.PlayClipAtPoint(SoundPunch, Vector2.zero, 0.7f);
                    CharCs.Kill(Type);
                }
                else {
                    if (GameConst.Audio)
                        AudioSource.PlayClipAtPoint(SoundPunch, Vector2.zero, 0.7f);
                    CharCs.NoKill(Type);
                }
            }
        }
    }
}
