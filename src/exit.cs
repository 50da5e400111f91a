/*
 * Sets the "chek" bool on two animators while the mouse hovers this entry's row, and quits the
 * application through Exit_the_game.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class exit : MonoBehaviour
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

        // Example at 1920x1080: hover needs mouse x > 1440 and mouse y strictly within 90 pixels
        // of this object's y.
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



    public void Exit_the_game()
    {
        Application.Quit();
    }

}
