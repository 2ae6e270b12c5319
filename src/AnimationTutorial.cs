/*
 * Passes the Color value set in the Inspector to the Animator once, on Awake.
 */
using UnityEngine;

public class AnimationTutorial : MonoBehaviour
{
    public Animator anim;

    public int Color;

    private void Awake()
    {
        anim.SetInteger("Color", Color);
    }
}
