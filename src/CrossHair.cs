/*
 * Plays crosshair animations by setting the Animator's "Fire" trigger and "isDisappear" bool; the
 * Animator is looked up in Start, so neither call works before then.
 */
using UnityEngine;

public class CrossHair : MonoBehaviour {

    private PlayerController playerController;
    private Animator anim;

	// Use this for initialization
	void Start () {
        anim = GetComponent<Animator>();
    }


    public void FireAnimation()
    {
        anim.SetTrigger("Fire");
    }

    public void CrossHairDisappear(bool flag)
    {
        anim.SetBool("isDisappear", flag);
    }
}
