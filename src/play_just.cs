/*
 * Toggles "chek" on two animators while the mouse hovers this entry's row; just_play loads the
 * "play" scene directly.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class play_just : MonoBehaviour
{
    public centr script_centr;
    public Animator anim;
    public Animator anim_text;


    // Start is called before the first frame update
    public void Start()
    {
        // Replaces any Inspector value with this object's own Animator; anim_text is not set here
        // and comes from the Inspector.
        anim = GetComponent<Animator>();
    }


    public void FixedUpdate()
    {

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

    public void just_play()
    {
        SceneManager.LoadScene("play");
    }
}
