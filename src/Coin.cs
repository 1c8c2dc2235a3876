/*
 * A pooled coin that bursts from a point, settles and can then be collected. MakeRandomCoin gives
 * it a random diagonal push. Half a second later, TouchOk parks it at HidePos if it drifted past
 * the play bounds, and otherwise makes it collectable. HideCoin adds one gold a single time, then
 * hides and deactivates the coin. IsDisplay marks the coin as in use when GameManager searches the
 * pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Coin : MonoBehaviour {
    Animator Anim;
    Rigidbody2D Rigi;

    public AudioClip CoinSound;
    public bool IsDisplay;
    public bool IsHit;

    void Awake() {
        transform.position = GameConst.HidePos;
        Anim = GetComponent<Animator>();
        Rigi = GetComponent<Rigidbody2D>();
    }

    public void MakeRandomCoin(Vector2 Pos) {



        // Each axis gets a magnitude of 1 to 2 and a random sign, so the push always falls in one
        // of the four diagonal quadrants.
        float Velx = Random.Range(1f, 2f);
        float Vely = Random.Range(1f, 2f);
        if (Random.Range(0, 2) == 0) {
            Velx *= (-1);
        }

        if (Random.Range(0, 2) == 0) {
            Vely *= (-1);
        }

        // After normalizing, the force magnitude is 6 to 10.5; for example, 0.3 times 30 gives 9.
        Vector2 Vec = new Vector2(Velx, Vely).normalized* Random.Range(0.2f, 0.35f) * 30f;

        transform.position = Pos;
        gameObject.SetActive(true);
        Rigi.AddForce(Vec);
        Anim.Play("Show");
        IsDisplay = true;
        // IsHit stays true until TouchOk runs, so a coin that was just sprayed can't be collected
        // straight away.
        IsHit = true;
        StartCoroutine("TouchOk");
    }

    IEnumerator TouchOk() {
        yield return new WaitForSeconds(0.5f);
        if (Mathf.Abs(transform.position.y) >= GameConst.FitLineY || Mathf.Abs(transform.position.x) >= GameConst.FitLineX) {
            transform.position = GameConst.HidePos;
            IsDisplay = false;
        }
        else {
            Anim.Play("Idle");
            IsHit = false;
        }
    }

    public void Reset() {
        transform.position = GameConst.HidePos;
        gameObject.SetActive(false);
        IsDisplay = false;
        IsHit = false;
    }


    public void HideCoin() {
        if (!IsHit) {
            IsHit = true;
            Anim.Play("Hide");
            if (GameConst.Audio) {
                AudioSource.PlayClipAtPoint(CoinSound, Vector3.zero, 0.2f);
            }
            MonoSingleton<ResourceManager>.instance.GameManagers.ComputeTheGold(1);
            StartCoroutine(HideCoinEnd());
        }
    }

    IEnumerator HideCoinEnd()
    {
        yield return new WaitForSeconds(0.4f);
        transform.position = GameConst.HidePos;
        IsDisplay = false;
        gameObject.SetActive(false);
    }

}
