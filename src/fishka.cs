/*
 * Handles clicks and hover on a fishka and keeps the selection state it shares with centr:
 * fishka_aktive, vibor_fisks_sh, the stol flags and bitva. smena_fishks swaps this object's
 * position with fishka_aktive and makes it active. vibor_fishka_sh toggles selection by raising
 * the chosen object by 1 on y and lowering the previous one. It uses one scheme while
 * hod_kolokol.started_game is true, and another while it is false that also shows the move buttons
 * and this object's karts. Each of the eight *_hod_fishka handlers passes this object and a fixed
 * pair of offsets to script_sh.fishka_hod once its guards hold.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

//pk_fishka
public class fishka : MonoBehaviour
{
    public centr script_center;
    public int kol_karts;
    public GameObject[] karts;
    public GameObject[] buttons_hod_sh;
    public GameObject buton_vibor_fishks;
    public GameObject u_buton_vibor_fishks;
    public GameObject Button_smena;
    public Text mu_number;
    public int[] damage;
    public int[] stamina;
    public int[] hp;
    public bool vibor;
    // Start is called before the first frame update
    public void Start()
    {
        // centr is found by the "centr" tag, so exactly one object with that tag must exist when
        // Start runs. All selection state is read from it.
        script_center = GameObject.FindGameObjectWithTag("centr").GetComponent<centr>();
    }
    /// <summary>
    /// Runs only with stol[1] set and bool_look_dawn_stol_sh false. The hide/show of Button_smena
    /// moves that button from this object to the old fishka_aktive. If this object already is
    /// fishka_aktive, its button is hidden and then shown again, and both position writes leave it
    /// where it was.
    /// </summary>
    public void smena_fishks()
    {
        if((script_center.stol[1] == true) &&  (script_center.bool_look_dawn_stol_sh == false))
        {
            Button_smena.SetActive(false);
            script_center.fishka_aktive.GetComponent<fishka>().Button_smena.SetActive(true);
            // The old position must be saved in smena_fishks_vector before it is overwritten.
            // Otherwise fishka_aktive would be moved onto its own spot instead of this one.
            script_center.smena_fishks_vector = gameObject.transform.position;
            gameObject.transform.position = script_center.fishka_aktive.transform.position;
            script_center.fishka_aktive.transform.position = script_center.smena_fishks_vector;
            script_center.fishka_aktive = gameObject;
            script_center.off_karts_smena_fisks();
        }
    }
    /// <summary>
    /// The started_game true and false blocks are exclusive, because neither one changes
    /// started_game. In the true block a click toggles vibor_fisks_sh. Example: A selected at y 1
    /// and B at y 0; clicking B puts A at 0 and B at 1, and clicking B again puts it back at 0 with
    /// no selection.
    /// </summary>
    public void vibor_fishka_sh()
    {
        if(script_center.script_hod_kolokol.started_game == true)
        {
            if(script_center.vibor_fisks_sh != null)
            {
                if(script_center.script_hod_kolokol.started_game == true)
                {
                    if(script_center.vibor_fisks_sh != gameObject)
                    {
                        // The old selection drops by 1 and this piece rises by 1.
                        script_center.vibor_fisks_sh.transform.position = new Vector3(script_center.vibor_fisks_sh.transform.position.x,script_center.vibor_fisks_sh.transform.position.y - 1,script_center.vibor_fisks_sh.transform.position.z);
                        script_center.vibor_fisks_sh = null;
                        script_center.vibor_fisks_sh = gameObject;
                        transform.position = new Vector3(transform.position.x,transform.position.y + 1,transform.position.z);
                    }
                    else
                    {
                        // Clicking the object that is already selected lowers it and clears
                        // vibor_fisks_sh.
                        script_center.vibor_fisks_sh.transform.position = new Vector3(script_center.vibor_fisks_sh.transform.position.x,script_center.vibor_fisks_sh.transform.position.y - 1,script_center.vibor_fisks_sh.transform.position.z);
                        script_center.vibor_fisks_sh = null;
                    }
                }
            }
            else
            {
                if(script_center.script_hod_kolokol.started_game == true)
                {
                    // With nothing selected, this object becomes the selection and is raised by 1.
                    script_center.vibor_fisks_sh = gameObject;
                    transform.position = new Vector3(transform.position.x, transform.position.y + 1, transform.position.z);
                }
            }
        }
        if(script_center.script_hod_kolokol.started_game == false)
        {
            // Clicking while vibor is set lowers this object, clears vibor and hides every move
            // button. fishka_aktive still points here afterwards.
            if(vibor == true)
            {
                transform.position = new Vector3(transform.position.x, transform.position.y - 1, transform.position.z);
                vibor = false;
                for(int i = 0; i < buttons_hod_sh.Length; i++)
                {
                    buttons_hod_sh[i].SetActive(false);
                }
            }
            else
            {
                transform.position = new Vector3(transform.position.x, transform.position.y + 1, transform.position.z);
                // Before this object becomes fishka_aktive, the previous one is lowered and
                // unmarked, but only if its vibor is set. This keeps at most one raised object. If
                // fishka_aktive is this object with vibor false, nothing is lowered.
                if(script_center.fishka_aktive != null)
                {
                    if(script_center.fishka_aktive.GetComponent<fishka>().vibor == true)
                    {
                        script_center.fishka_aktive.transform.position = new Vector3(script_center.fishka_aktive.transform.position.x, script_center.fishka_aktive.transform.position.y - 1, script_center.fishka_aktive.transform.position.z);
                        script_center.fishka_aktive.GetComponent<fishka>().vibor = false;
                    }
                }
                vibor = true;
                script_center.fishka_aktive = gameObject;
                for(int i = 0; i < buttons_hod_sh.Length; i++)
                {
                    buttons_hod_sh[i].SetActive(true);
                }
            }
            // Every non-null fishka's non-null karts are hidden first, then this object's are
            // shown. Whether this call selected or deselected, only this object's karts remain
            // visible.
            for(int i = 0; i < script_center.fishks.Length; i++)
            {
                if(script_center.fishks[i] != null)
                {
                    for(int d = 0; d < script_center.fishks[i].GetComponent<fishka>().karts.Length; d++)
                    {
                        if(script_center.fishks[i].GetComponent<fishka>().karts[d] != null)
                        {
                            script_center.fishks[i].GetComponent<fishka>().karts[d].SetActive(false);
                        }
                    }
                }
            }
            for(int i = 0; i < karts.Length; i++)
            {
                if(karts[i] != null)
                {
                    karts[i].SetActive(true);
                }
            }
        }
    }
    /// <summary>
    /// mu_number is visible only while the pointer is over this object's collider.
    /// </summary>
    public void OnMouseEnter()
    {
        mu_number.gameObject.SetActive(true);
    }
    public void OnMouseExit()
    {
        mu_number.gameObject.SetActive(false);
    }
    /// <summary>
    /// Acts only if button is among the first eight buttons_hod_sh entries, so that array needs at
    /// least eight. It also needs stol[2] set, this object as fishka_aktive with vibor true, and
    /// bitva false. fishka_hod is called once for each script_sh.fishks entry equal to this object,
    /// with offsets 0 and -1.
    /// </summary>
    public void u_hod_fishka(GameObject button)
    {
        for(int i = 0; i < 8; i++)
        {
            if(buttons_hod_sh[i] == button)
            {
                if((script_center.stol[2] == true) && (script_center.fishka_aktive == gameObject) && (vibor == true) && (script_center.bitva == false))
                {
                    for(int d = 0; d < script_center.script_sh.fishks.Length; d++)
                    {
                        if(script_center.script_sh.fishks[d] == gameObject)
                        {
                            script_center.script_sh.fishka_hod(gameObject, 0, -1);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Same guards as u_hod_fishka; the offsets passed are 1 and -1.
    /// </summary>
    public void ur_hod_fishka(GameObject button)
    {
        for(int i = 0; i < 8; i++)
        {
            if(buttons_hod_sh[i] == button)
            {
                if((script_center.stol[2] == true) && (script_center.fishka_aktive == gameObject) && (vibor == true) && (script_center.bitva == false))
                {
                    for(int d = 0; d < script_center.script_sh.fishks.Length; d++)
                    {
                        if(script_center.script_sh.fishks[d] == gameObject)
                        {
                            script_center.script_sh.fishka_hod(gameObject, 1, -1);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Same guards as u_hod_fishka; the offsets passed are 1 and 0.
    /// </summary>
    public void r_hod_fishka(GameObject button)
    {
        for(int i = 0; i < 8; i++)
        {
            if(buttons_hod_sh[i] == button)
            {
                if((script_center.stol[2] == true) && (script_center.fishka_aktive == gameObject) && (vibor == true) && (script_center.bitva == false))
                {
                    for(int d = 0; d < script_center.script_sh.fishks.Length; d++)
                    {
                        if(script_center.script_sh.fishks[d] == gameObject)
                        {
                            script_center.script_sh.fishka_hod(gameObject, 1, 0);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Same guards as u_hod_fishka; the offsets passed are 1 and 1.
    /// </summary>
    public void dr_hod_fishka(GameObject button)
    {
        for(int i = 0; i < 8; i++)
        {
            if(buttons_hod_sh[i] == button)
            {
                if((script_center.stol[2] == true) && (script_center.fishka_aktive == gameObject) && (vibor == true) && (script_center.bitva == false))
                {
                    for(int d = 0; d < script_center.script_sh.fishks.Length; d++)
                    {
                        if(script_center.script_sh.fishks[d] == gameObject)
                        {
                            script_center.script_sh.fishka_hod(gameObject, 1, 1);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Same guards as u_hod_fishka; the offsets passed are 0 and 1.
    /// </summary>
    public void d_hod_fishka(GameObject button)
    {
        for(int i = 0; i < 8; i++)
        {
            if(buttons_hod_sh[i] == button)
            {
                if((script_center.stol[2] == true) && (script_center.fishka_aktive == gameObject) && (vibor == true) && (script_center.bitva == false))
                {
                    for(int d = 0; d < script_center.script_sh.fishks.Length; d++)
                    {
                        if(script_center.script_sh.fishks[d] == gameObject)
                        {
                            script_center.script_sh.fishka_hod(gameObject, 0, 1);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Same guards as u_hod_fishka; the offsets passed are -1 and 1.
    /// </summary>
    public void dl_hod_fishka(GameObject button)
    {
        for(int i = 0; i < 8; i++)
        {
            if(buttons_hod_sh[i] == button)
            {
                if((script_center.stol[2] == true) && (script_center.fishka_aktive == gameObject) && (vibor == true) && (script_center.bitva == false))
                {
                    for(int d = 0; d < script_center.script_sh.fishks.Length; d++)
                    {
                        if(script_center.script_sh.fishks[d] == gameObject)
                        {
                            script_center.script_sh.fishka_hod(gameObject, -1, 1);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Same guards as u_hod_fishka; the offsets passed are -1 and 0.
    /// </summary>
    public void l_hod_fishka(GameObject button)
    {
        for(int i = 0; i < 8; i++)
        {
            if(buttons_hod_sh[i] == button)
            {
                if((script_center.stol[2] == true) && (script_center.fishka_aktive == gameObject) && (vibor == true) && (script_center.bitva == false))
                {
                    for(int d = 0; d < script_center.script_sh.fishks.Length; d++)
                    {
                        if(script_center.script_sh.fishks[d] == gameObject)
                        {
                            script_center.script_sh.fishka_hod(gameObject, -1, 0);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Same guards as u_hod_fishka; the offsets passed are -1 and -1.
    /// </summary>
    public void ul_hod_fishka(GameObject button)
    {
        for(int i = 0; i < 8; i++)
        {
            if(buttons_hod_sh[i] == button)
            {
                if((script_center.stol[2] == true) && (script_center.fishka_aktive == gameObject) && (vibor == true) && (script_center.bitva == false))
                {
                    for(int d = 0; d < script_center.script_sh.fishks.Length; d++)
                    {
                        if(script_center.script_sh.fishks[d] == gameObject)
                        {
                            script_center.script_sh.fishka_hod(gameObject, -1, -1);
                        }
                    }
                }
            }
        }
    }
}
