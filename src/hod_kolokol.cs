/*
 * hod moves the turn on. While started_game and stol[2] are set, it checks that the first five
 * fishks_stol_sh entries are filled. If they are and pk_say_yes is set, it clears started_game;
 * otherwise it prints a reaction. In the same call, with stol[2] set, it can enable every
 * script_sh fishka to move and run ra_fishk_hod for the ra objects.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

//pk_hod_kolokol
public class hod_kolokol : MonoBehaviour
{
    public centr script_center;
    public shahmots_stol script_shahmots_stol;
    public bool started_game;
    public bool pk_say_yes;
    public bool can_go;
    // Start is called before the first frame update
    public void Start()
    {
        script_center = GetComponent<centr>();
        script_shahmots_stol = GetComponent<shahmots_stol>();
    }
    public void hod()
    {
        if((started_game == true) && (script_center.stol[2] == true))
        {
            bool vse_fishki_est = true;
            // Only indexes 0 to 4 are checked, so fishks_stol_sh needs at least five entries.
            for(int i = 0; i < 5; i++)
            {
                if(script_shahmots_stol.fishks_stol_sh[i] == null)
                {
                    vse_fishki_est = false;
                }
            }
            if(vse_fishki_est == true)
            {
                if(pk_say_yes == true)
                {
                    started_game = false;
                }
                else
                {
                    script_center.script_ra_sey.print_text_reakc(3, 1);
                }
            }
            else
            {
                script_center.script_ra_sey.print_text_reakc(6, 0);
            }
        }
        // This block runs even when started_game was just cleared above. Example: all five slots
        // filled and pk_say_yes true means one call ends setup and marks every fishka_can_hod
        // entry true. The ra loop returns as soon as bitva turns true, so later ra objects do not
        // act.
        if(script_center.stol[2] == true)
        {
            if(pk_say_yes == true)
            {
                for(int i = 0; i < script_center.script_sh.fishks.Length; i++)
                {
                    script_center.script_sh.fishka_can_hod[i] = true;
                }
                if(script_center.script_ra_sey.obuchenie_sh_hod == true)
                {
                    script_center.script_ra_sey.print_sujet(60,0);
                    script_center.script_ra_sey.obuchenie_sh_hod = false;
                }
            }
            if(can_go == true)
            {
                for(int i = 0; i < script_center.script_sh.ra_fishks.Length; i++)
                {
                    if(script_center.script_sh.ra_fishks[i] != null)
                    {
                        script_center.script_sh.ra_fishk_hod(i);
                        if(script_center.bitva == true)
                        {
                            return;
                        }
                    }
                }
            }
        }
    }
}
