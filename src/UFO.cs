/*
 * A target that appears at a random spot away from the character, takes hits, and flies off when
 * its Hp runs out. ShowUFO places it, rolls its coin reward from Gdata.Count and raises
 * Gdata.DisplayUFO. Hits lowers Hp by Gdata.Damage and, on a kill, bumps Gdata.Combo and starts
 * Hide. Hide spawns coins, flings the target, then lowers DisplayUFO and calls Reset. While
 * IsPunch is set, every hit is ignored; it stays set until Reset after a kill, or for 0.3 s after
 * a hit the target survives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UFO : MonoBehaviour
{

    private Animator Anim;
    private Rigidbody2D Rigi;

    public bool IsDisplay;
    public bool IsPunch;

    private int GetCoin;
    public AudioClip Sound_Explosion;

    private int Hp;

    void Awake()
    {
        Anim = GetComponent<Animator>();
        Rigi = GetComponent<Rigidbody2D>();

        transform.position = GameConst.HidePos;
    }

    public void Reset ()
    {
        if(IsDisplay == true)
        {
            transform.position = GameConst.HidePos;
            IsDisplay = false;
            IsPunch = false;
        }
    }

    public void ShowUFO (Vector3 CharPos)
    {
        Vector2 MaxPos = new Vector2 (CharPos.x + 0.15f, CharPos.y + 0.15f);
        Vector2 MinPos = new Vector2 (CharPos.x - 0.15f, CharPos.y - 0.15f);
        Vector2 NextPos;

        // Rerolls while the spot lies strictly inside the 0.3 by 0.3 box centred on the character,
        // so the target never appears right on it.
        do
        {
            NextPos = ReturnPos();

        } while (NextPos.x < MaxPos.x && NextPos.y < MaxPos.y && NextPos.x > MinPos.x && NextPos.y > MinPos.y);
        
        transform.position = NextPos;

        GetCoin = 0;
        // At 120 or more, there is a 60% chance of 0, 1 or 2 coins (Random.Range with ints
        // excludes the top value), so a winning roll can still give none. From 60 to 119, there is
        // a 25% chance of 0 or 1. Below 60, there is a 10% chance of exactly 1.
        if (Gdata.Count >= 120)
        {
            if (Random.Range(0, 100) < 60)
                GetCoin = Random.Range(0, 3);
        }
        else if (Gdata.Count >= 60)
        {
            if (Random.Range(0, 100) < 25)
                GetCoin = Random.Range(0, 2);
        }
        else
        {
            if (Random.Range(0, 100) < 10)
                GetCoin = 1;
        }

        // With Hp 1, any Damage of 1 or more kills in one hit.
        Hp = 1;

        Gdata.DisplayUFO++;
        IsDisplay = true;

        Anim.Play("Show");
    }

    Vector2 ReturnPos ()
    {
        // Keeps a 0.2 margin inside the FitLine bounds on both axes.
        return new Vector2 (Random.Range (-(GameConst.FitLineX - 0.2f), GameConst.FitLineX - 0.2f), Random.Range (-(GameConst.FitLineY - 0.2f), GameConst.FitLineY - 0.2f));
    }

    public bool Hits( Vector2 Velocity)
    {
        if(IsPunch == false)
        {
            Hp -= Gdata.Damage;

            if(Hp <= 0)
            {
                IsPunch = true;
                Gdata.Combo++;

                // A counter appears only from the second consecutive kill, in the first free
                // pooled Combo. If none is free, nothing is shown.
                if (Gdata.Combo > 1)
                {
                    for (int i = 0; i < GameManager.MaxCombo; i++)
                    {
                        if (GameManager.Combos[i].IsDisplay == false)
                        {
                            GameManager.Combos[i].Make(Gdata.Combo, transform.position);
                            break;
                        }
                    }
                }

                StartCoroutine (Hide (Velocity));

                return true;
            }
            else
            {
                // A surviving target ignores further hits until TempPunchDelay clears the flag.
                IsPunch = true;
                StartCoroutine ("TempPunchDelay");

                return false;
            }
            
        }
        else
        {
            return false;
        }
    }

    IEnumerator Hide (Vector2 Velocity)
    {
        yield return new WaitForSeconds(0.1f);

        // Launches along the hit direction at three times the hit speed.
        Rigi.velocity = Velocity * 3f;
        Anim.Play("Hide");
        if(GameConst.Audio)
            AudioSource.PlayClipAtPoint(Sound_Explosion, Vector2.zero, 0.15f);

        //코인 얻기 ------------------
        for (int i = 0; i < GetCoin; i++)
        {
            // Checks only Coins[0] up to Coins[GetCoin-1]; a busy slot is skipped, not replaced.
            if(GameManager.Coins[i].IsDisplay == false)
            {
                GameManager.Coins[i].MakeRandomCoin (transform.position);
            }
        }

        yield return new WaitForSeconds(1.2f);

        // Counted down only after the 1.2 s fly-off, so DisplayUFO still includes this target
        // until it is hidden.
        Gdata.DisplayUFO--;
        Rigi.velocity = Vector2.zero;
        Reset();
    }

    //파티클 수가 많아진다면 화면에 방해가 되므로 일정시간 딜레이를 추가하였다.
    IEnumerator TempPunchDelay ()
    {
        Anim.Play("Hit");
        yield return new WaitForSeconds(0.3f);
        IsPunch = false;
    }

}
