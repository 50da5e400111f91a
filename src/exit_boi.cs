/*
 * Shows button only while centr's stol[0] flag is set. Its button_aktiv handler removes the
 * matching entry from the three parallel arrays on script_sh, sets bitva to false, destroys
 * ra_fishka_aktiv and prints a reaction.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class exit_boi : MonoBehaviour
{
    public centr script_centr;
    public GameObject button;
    public void Start()
    {
        // centr is read from this same GameObject, so the two components must sit together.
        script_centr = GetComponent<centr>();
    }
    public void FixedUpdate()
    {
        if (script_centr.stol[0] == true)
        {
            button.SetActive(true);
        }
        else 
        {
            button.SetActive(false);
        }
    }
    public void button_aktiv()
    {
        Debug.Log("sad");
        // The replacement arrays are one entry shorter than the originals and all three are filled
        // at the same count_mas index, which keeps ra_fishks and its x and z position arrays
        // aligned. The sizes only fit when the active object occurs exactly once in ra_fishks.
        GameObject[] new_ra_fishka_mass = new GameObject[(script_centr.script_sh.ra_fishks.Length - 1)];
        int[] new_ra_fishka_mass_position_x = new int[(script_centr.script_sh.ra_fishks_position_x.Length - 1)];
        int[] new_ra_fishka_mass_position_z = new int[(script_centr.script_sh.ra_fishks_position_z.Length - 1)];
        int count_mas = 0;
        for(int i = 0; i < script_centr.script_sh.ra_fishks.Length; i++)
        {
            // Every entry but the active piece is kept.
            if(script_centr.script_sh.ra_fishks[i] != script_centr.script_ra_fishka_aktiv.gameObject)
            {
                new_ra_fishka_mass[count_mas] = script_centr.script_sh.ra_fishks[i]; 
                new_ra_fishka_mass_position_x[count_mas] = script_centr.script_sh.ra_fishks_position_x[i]; 
                new_ra_fishka_mass_position_z[count_mas] = script_centr.script_sh.ra_fishks_position_z[i]; 
                count_mas += 1;
            }
        }
        script_centr.script_sh.ra_fishks_position_x = new_ra_fishka_mass_position_x;
        script_centr.script_sh.ra_fishks_position_z = new_ra_fishka_mass_position_z;
        script_centr.script_sh.ra_fishks = new_ra_fishka_mass;
        script_centr.bitva = false;
        Destroy(script_centr.ra_fishka_aktiv); 
        script_centr.script_ra_sey.print_text_reakc(10,0);      
    }
}
