/*
 * Toggles the "chek" bool on two animators while the mouse hovers this entry's row; no click
 * action is defined here.
 */
using UnityEngine;

public class settings : MonoBehaviour
{
    public Animator anim;
    public Animator anim_text;


    // Start is called before the first frame update
    public void Start()
    {
        anim = GetComponent<Animator>();
    }


    public void FixedUpdate()
    {

        // Integer division: at a height of 1080 pixels the band is 90 pixels on each side of this
        // object's y.
        if (Input.mousePosition.x > Screen.width - Screen.width / 4 && transform.position.y - Input.mousePosition.y < Screen.height / 12 && Input.mousePosition.y - transform.position.y < Screen.height / 12)
        {
            anim.SetBool("chek", true);
            anim_text.SetBool("chek", true);
        }
        else
        {
            anim.SetBool("chek", false);
            anim_text.SetBool("chek", false);
        }
    }

}
