using UnityEngine;

public class test_script : MonoBehaviour
{
    public centr script_centr;
    public int r;
    void Start()
    {
        script_centr = GetComponent<centr>();
    }


    public void Update()
    {
        // Debug key: F7 makes the opponent piece move with the inspector value r; GetKeyDown is
        // read once a frame, so no press falls between physics steps.
        if (Input.GetKeyDown(KeyCode.F7))
        {
            script_centr.script_sh.ra_fishk_hod(r);
        }
    }
}
