/*
 * A background with one child cloud manager. Hide plays the hide animation and switches the child
 * off 0.9 s later. Show switches the child back on, restarts its clouds and returns to the idle
 * animation. Awake needs at least one child object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIBackground : MonoBehaviour
{

    private Animator Anim;
    private GameObject ChildObj;
    private Cloud_Manager ChildObjCS;

    void Awake ()
    {
        Anim = GetComponent<Animator>();
        ChildObj = transform.GetChild(0).gameObject;
        ChildObjCS = ChildObj.GetComponent<Cloud_Manager>();
    }

    public void Hide ()
    {
        Anim.Play ("Back_Hide");
        StartCoroutine (HideAnim());
    }

    IEnumerator HideAnim ()
    {
        yield return new WaitForSeconds(0.9f);
        ChildObj.SetActive(false);
    }

    public void Show ()
    {
        ChildObj.SetActive(true);
        ChildObjCS.Restart();

        Anim.Play("Back_Idle");
    }

}
