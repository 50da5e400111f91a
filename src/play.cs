/*
 * Drives the "chek" bool on two animators while the mouse hovers this entry's row; play_game then
 * starts the "play" scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class play : MonoBehaviour
{
    public centr script_centr;
    public Animator anim;
    public Animator anim_text;


    // Start is called before the first frame update
    public void Start()
    {
        anim = GetComponent<Animator>();
    }


    public void FixedUpdate()
    {
    
        // Hover band: mouse x in the right quarter of the screen, mouse y within Screen.height /
        // 12 of this object's y.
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



    public void play_game()
    {
        // Runs before LoadScene, while the current scene is still loaded.
        script_centr.play_to_game();
        SceneManager.LoadScene("play");
    }
}
