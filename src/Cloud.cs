/*
 * Animates a decorative cloud on one of three depth layers chosen by Make. Each layer sets the
 * sorting order, animation, sprite scale and respawn interval. Respawn waits a random time, picks
 * one of the first five ResourceManager cloud sprites, and places the cloud at a random x at a
 * fixed height. It then replays the layer animation and schedules itself again, so the chain does
 * not end on its own.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Cloud : MonoBehaviour
{
    const float RandPosXMin = -0.15f;
    const float RandPosXMax = 0.15f;
    const float PosY = 0.27f;

    public int Type;

    Animator Anim;
    SpriteRenderer Sprit;

    string AnimName;
    float RandTimeMin;
    float RandTimeMax;

    void Awake() {
        Anim = GetComponent<Animator>();
        Sprit = transform.GetChild(0).GetComponent<SpriteRenderer>();
        transform.localScale = new Vector2(0.25f, 0.25f);
    }

    public void Make(int T) {
        Type = T;

        // Type 0 draws in front (order 30) at the largest scale and reappears most often. Types 1
        // and 2 draw behind (orders -19 and -18), are smaller and come back more slowly, which
        // reads as distance.
        switch (Type) {
            case 0:
                Sprit.sortingOrder = 30;
                AnimName = "Move0";
                RandTimeMin = 5.2f;
                RandTimeMax = 8f;
                Sprit.transform.localScale = new Vector2(0.8f, 0.8f);
                break;
            case 1:
                Sprit.sortingOrder = -19;
                AnimName = "Move1";

                RandTimeMin = 11.2f;
                RandTimeMax = 17f;
                Sprit.transform.localScale = new Vector2(0.4f, 0.4f);
                break;

            case 2:
                Sprit.sortingOrder = -18;
                AnimName = "Move2";
                RandTimeMin = 20.2f;
                RandTimeMax = 28f;
                Sprit.transform.localScale = new Vector2(0.25f, 0.25f);
                break;
        }

        // The first appearance uses a shared 0.5 to 12 second window, which spreads the clouds out
        // before each layer's own interval takes over.
        StartCoroutine(Respawn(0.5f,12f));
    }

    public void Restart() {
        // Ends the running chain, so only the one started below places the cloud again.
        StopAllCoroutines();
        Anim.Play("Idle");
        // Parks the cloud off-screen until its next Respawn places it again.
        transform.localPosition = new Vector2(50f, 50f);
        StartCoroutine(Respawn(0.5f, 12f));
    }

    IEnumerator Respawn(float St,float Et)
    {
        yield return new WaitForSeconds(Random.Range(St, Et));
        Sprit.sprite = MonoSingleton<ResourceManager>.instance.Clouds[Random.Range(0, 5)];
        transform.localPosition = new Vector2(Random.Range(RandPosXMin, RandPosXMax), PosY);
        // Layer -1 and normalized time 0 restart the animation from its beginning even if it is
        // already playing.
        Anim.Play(AnimName, -1, 0);
        StartCoroutine(Respawn(RandTimeMin, RandTimeMax));
    }

}
