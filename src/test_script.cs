using UnityEngine;

public class test_script : MonoBehaviour
{
    public centr script_centr;
    public int r;
    void Start()
    {
        script_centr = GetComponent<centr>();
    }


    public void FixedUpdate()
    {
        // Debug key: F7 makes the opponent piece move with the inspector value r; GetKeyDown
        // inside FixedUpdate can miss presses that fall between physics steps.
        if (Input.GetKeyDown(KeyCode.F7))
        {
            script_centr.script_sh.ra_fishk_hod(r);
        }
    }
}
