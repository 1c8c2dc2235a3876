/*
 * Drives the player character. Awake caches its animator, body and first child; PlayReady shrinks
 * it from selection size; ReStart launches it upward. When it hits a circle it bounces along the
 * contact normal and raises the shared force. A Propel coroutine keeps emitting exhaust through
 * ResourceManager, using the current velocity during play and a fixed upward push on the selection
 * display. Punch children call Kill or NoKill, and Stop zeroes the body's velocity after a short
 * delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Character : MonoBehaviour {

    /// <summary>
    /// This is false on the selection display, so Propel uses the fixed upward push there. ReStart
    /// sets it true, so Propel emits nothing outside play.
    /// </summary>
    bool IsMove;

    public GameManager GM;
    public Transform ChildObj;
    public AudioClip SoundBounce;

    Animator Anim;
    public Rigidbody2D Rigi;

    public CharType CharT;
    public int BuyGold;

    float TemTime;
    float TemSize;
	void Awake () {
        Anim = GetComponent<Animator>();
        Rigi = GetComponent<Rigidbody2D>();
        ChildObj = transform.GetChild(0);
	}

    public void PlayReady() {
        StartCoroutine("SizeDownAnim");
    }

    IEnumerator SizeDownAnim() {
        TemTime = 0;
        TemSize = 0;
        // Lerps the scale from 4.5 to 2.5 over about one second; after 0.5 s the scale is 3.5. The
        // loop ends once TemTime reaches 0.95, so the assignment after it snaps the scale to
        // exactly 2.5.
        do {
            yield return null;
            TemTime += Time.deltaTime;
            TemSize = Mathf.Lerp(4.5f, 2.5f, TemTime);
            transform.localScale = new Vector2(TemSize, TemSize);
        }
        while (TemTime < 0.95f);
        transform.localScale = new Vector2(2.5f, 2.5f);
    }

    public void ThisSelectDisplay() {
        IsMove = false;
        StartCoroutine("Propel");
        transform.position = new Vector3(0, 0, 5);
        ChildObj.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        transform.localScale = new Vector3(4.5f, 4.5f, 1);
        Anim.Play("Fly");
    }

    public void ReStart() {
        transform.position = new Vector3(0, 0, 5);
        transform.localScale = new Vector2(2.5f, 2.5f);
        Anim.Play("Idle");
        // The upward launch speed equals the current Gdata.Force, which GameManager.Reset sets to
        // 0.35 and Continue sets to 0.55 before calling this.
        Rigi.velocity = new Vector2(0, Gdata.Force);
        IsMove = true;
        // Ends any running SizeDownAnim, StopDelay or earlier Propel, so only the Propel started
        // next keeps emitting.
        StopAllCoroutines();
        StartCoroutine("Propel");
    }

    public void Stop() {
        StartCoroutine("StopDelay");
    }

    IEnumerator StopDelay() {
        yield return new WaitForSeconds(0.9f);
        Rigi.velocity = Vector2.zero;
        StopAllCoroutines();
    }


    IEnumerator Propel() {
        while (true) {
            yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
            if (Gdata.State == GameState.Play) {
                MonoSingleton<ResourceManager>.instance.Propel(transform.position, Rigi.velocity);
            }
            else if( !IsMove )
            {
                MonoSingleton<ResourceManager>.instance.Propel(transform.position, new Vector2(0, 0.7f));
            }
        }
    }


    void FixedUpdate() {
        if (Gdata.State == GameState.Play) {
            // Atan2(x, y) gives the heading measured from straight up, and negating it turns the
            // child toward the direction of travel. For example, velocity (1,1) gives 45, which
            // becomes a rotation of -45 degrees.
            float TemR = Mathf.Atan2(Rigi.velocity.normalized.x, Rigi.velocity.normalized.y) * (180 / Mathf.PI);
            ChildObj.localRotation = Quaternion.Euler(new Vector3(0, 0, -TemR));
        }

    }

    void OnCollisionEnter2D(Collision2D col) {
        if (col.gameObject.CompareTag("Circle")) {
            // Force grows by PlusForce on each bounce while it is below MaxForce. Starting from
            // 0.35 with a step of 0.015, it reaches 1.01 after 44 bounces and then stops growing.
            if (Gdata.Force < Gdata.MaxForce) {
                Gdata.Force += Gdata.PlusForce;
            }

            col.transform.parent.GetComponent<Animator>().Play("Hit");
            // Disabling the hit circle's collider stops the same circle from bouncing the
            // character again. GameManager re-enables it when it reuses that circle.
            col.transform.GetComponent<CircleCollider2D>().enabled = false;
            if (GameConst.Audio) {
                AudioSource.PlayClipAtPoint(SoundBounce, Vector2.zero, 0.3f);
            }

            Gdata.Combo = 0;
            Gdata.BounceCount++;
            // The new velocity points along the first contact normal, away from the circle, with
            // magnitude Force.
            Rigi.velocity = col.contacts[0].normal * Gdata.Force;
        }
    }

    void OnTriggerEnter2D(Collider2D col) {
        if (col.gameObject.CompareTag("Coin")) {
            col.GetComponent<Coin>().HideCoin();
        }
    }

    /// <summary>
    /// Both branches add one point; Type only selects the left or right attack animation.
    /// </summary>
    public void Kill(int Type) {
        if (Type == 1) {
            Anim.Play("Att_Left");
            GM.ScorePlus(1);
        }
        else {
            Anim.Play("Att_Right");
            GM.ScorePlus(1);
        }
    }

    public void NoKill(int Type) {
        // Reverses the velocity, so the character rebounds off a UFO that UFO.Hits did not defeat.
        Rigi.velocity *= -1;
    }
}
