/*
 * A pooled debris sprite. StartParticle scatters it near a point with random scale, spin and
 * animation speed, and pushes it against the given velocity. Two seconds later, Hide stops it and
 * parks it at (50, 50, 10) for reuse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParticleCS : MonoBehaviour
{

    private Rigidbody2D Rigi;
    private Animator Anim;

    void Awake ()
    {
        Rigi = GetComponent<Rigidbody2D>();
        Anim = GetComponent<Animator>();
    }

    public void StartParticle (Vector3 PointPos, Vector3 PointVelocity)
    {
        transform.localScale = new Vector2 (Random.Range (0.8f, 1.1f), Random.Range (0.8f, 1.1f));
        transform.position = new Vector3(Random.Range(PointPos.x-0.025f, PointPos.x+0.025f), Random.Range(PointPos.y - 0.025f, PointPos.y + 0.025f), 10f);
        // Moves opposite to the hit, e.g. a velocity of (1, 0) gives between (-0.6, 0) and (-1.1,
        // 0).
        Rigi.velocity = - PointVelocity * Random.Range(0.6f, 1.1f);
        Rigi.angularVelocity = Random.Range (-360f, 360f);
        Anim.speed = Random.Range(0.5f, 2f);
        Anim.Play("Hide");

        // Starts the coroutine by name, so it can be found by the string "Hide".
        StartCoroutine ("Hide");
    }

    IEnumerator Hide ()
    {
        yield return new WaitForSeconds (2f);

        Rigi.velocity = Vector2.zero;
        Rigi.angularVelocity = 0f;
        transform.position = new Vector3 (50f,50f,10f);
        Anim.Play ("Idle");
    }

}
