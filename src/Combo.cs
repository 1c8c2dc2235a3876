/*
 * Shows a one- or two-digit combo count at a world position, plays a show-and-hide animation, and
 * parks itself at GameConst.HidePos again after a delay. Make does nothing while IsDisplay is set,
 * so callers scan a pool for a free instance. The Hide coroutine clears the flag once the delay
 * has passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Combo : MonoBehaviour
{
    private Animator Anim;

    public SpriteRenderer Number0;
    public SpriteRenderer Number1;
    public SpriteRenderer Combos;

    public bool IsDisplay;
    private int TemInt;

    void Awake ()
    {
        Anim = GetComponent<Animator>();
        transform.position = GameConst.HidePos;
    }

    public void Make (int Num, Vector2 Pos)
    {
        if(IsDisplay == false)
        {
            IsDisplay = true;

            // A single digit is centred, and the second digit renderer is switched off.
            if (Num < 10 && Num >= 0)
            {
                Number0.sprite = ResourceManager.instance.Numbers[Num];
                Number0.transform.localPosition = new Vector2(0, 0.02f);
                Number1.gameObject.SetActive(false);
            }
            else if (Num < 100)
            {
                // Splits the count into tens and ones, e.g. 47 gives 4.7, truncated to 4, and 47 -
                // 40 = 7.
                TemInt = (int)(Num * 0.1f);
                Number0.sprite = ResourceManager.instance.Numbers[TemInt];
                Number1.sprite = ResourceManager.instance.Numbers[Num - (TemInt * 10)];
                Number0.transform.localPosition = new Vector2(-0.023f, 0.02f);
                Number1.transform.localPosition = new Vector2(0.023f, 0.02f);
                Number1.gameObject.SetActive(true);
            }

            transform.position = Pos;

            // Counts above 5 use the longer animation and stay 2 s instead of 1.5 s.
            if(Num > 5)
            {
                Anim.Play ("ShowHide2");
                StartCoroutine (Hide (2f));
            }
            else
            {
                Anim.Play ("ShowHide");
                StartCoroutine (Hide (1.5f));
            }
        }
    }

    IEnumerator Hide (float Delay)
    {
        yield return new WaitForSeconds(Delay);

        transform.position = GameConst.HidePos;
        IsDisplay = false;
    }

}
