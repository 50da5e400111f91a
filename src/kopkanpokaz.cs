/*
 * A kopkanpokaz takes its stats from index 1 of centr's prifab arrays and shows them on three
 * TextMeshPro labels every fixed step. While stol[1] is set, hovering over one of fishka_aktive's
 * karts lifts it by 1.7. While stol[0] is set, a click toggles it as centr's kart_vibor_bitva with
 * a 2-unit lift. The first click while vibor_obuchenie is set only prints a reaction. In
 * FixedUpdate a dead object updates the bitva slot arrays and hp.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

//pk_goblin
public class kopkanpokaz : MonoBehaviour
{
    [SerializeField]
    public TextMeshPro Uronetext;
    [SerializeField]
    public TextMeshPro Xptext;
    [SerializeField]
    public TextMeshPro Speedtext;
    public int atak = 3;

    public centr script_centr;
    public fishka script_fishka;
    public Vector3 position_aktiv_smot_a;
    public Vector3 position_aktiv_smot_b;
    public int mu_stamine;
    public int mu_damage;
    public int mu_hp;

    public GameObject[] buttons;

    // Start is called before the first frame update
    void Start()
    {
        script_centr = GameObject.FindGameObjectWithTag("centr").GetComponent<centr>();
        // Index 1 of each prifab array holds this type's starting values. atak is set to 3 here,
        // which overrides any inspector value.
        mu_stamine =  script_centr.stamin_karts_prifab[1];
        mu_damage = script_centr.damag_karts_prifab[1];
        mu_hp =  script_centr.hp_karts_prifab[1];
        atak = 3;
    }
    /// <summary>
    /// Only objects among the first eight karts of fishka_aktive react, so karts needs at least
    /// eight entries. position_aktiv_smot_a keeps the resting spot and position_aktiv_smot_b the
    /// lifted one.
    /// </summary>
    public void OnMouseEnter()
    {
        if(script_centr.stol[1] == true)
        {
            script_fishka = script_centr.fishka_aktive.GetComponent<fishka>();
            for(int i = 0; i < 8; i++)
            {    
                if(script_fishka.karts[i] == gameObject)
                {
                    position_aktiv_smot_a = gameObject.transform.position;
                    position_aktiv_smot_b = position_aktiv_smot_a;
                    position_aktiv_smot_b.y += 1.7f;
                    gameObject.transform.position = position_aktiv_smot_b;
                }
            }
        }
    }
    public void OnMouseExit()
    {
        if(script_centr.stol[1] == true)
        {
            script_fishka = script_centr.fishka_aktive.GetComponent<fishka>();
            for(int i = 0; i < 8; i++)
            {    
                // The object is restored only if it is still exactly at the lifted spot. If a
                // click moved it while the pointer was over it, exit leaves it where it is.
                if(script_fishka.karts[i] == gameObject && gameObject.transform.position == position_aktiv_smot_b)
                {
                    gameObject.transform.position = position_aktiv_smot_a;
                }
            }
        }   
    }
    public void karts_slot_bitva()
    {
        // While vibor_obuchenie is set, the first click in stol[0] or stol[1] just clears the flag
        // and prints reaction 70.
        if(script_centr.vibor_obuchenie == true)
        {
            if((script_centr.stol[1] == true) || (script_centr.stol[0] == true))
            {
                script_centr.vibor_obuchenie = false;
                script_centr.script_ra_sey.print_text_reakc(70, 0);
                return;
            }
        }
        if(script_centr.stol[0] == true)
        {
            // slot_bitva's length bounds the index into both slot arrays, so each must be at least
            // that long. An object already placed on either side ignores clicks.
            for(int i = 0; i < script_centr.slot_bitva.Length; i++)
            {
                if((script_centr.karts_bitva_v_slot[i] == gameObject) || (script_centr.ra_karts_bitva[i] == gameObject))
                {
                    return;
                }
            }
            // Example: A selected at y 2 and B at y 0; clicking B gives A 0 and B 2, and clicking
            // B again gives 0 with nothing selected.
            if(script_centr.kart_vibor_bitva != null)
            {
                if(script_centr.kart_vibor_bitva == gameObject)
                {
                    gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y - 2,gameObject.transform.position.z);
                    script_centr.kart_vibor_bitva = null;
                }
                else
                {
                    script_centr.kart_vibor_bitva.transform.position = new Vector3(script_centr.kart_vibor_bitva.transform.position.x, script_centr.kart_vibor_bitva.transform.position.y - 2,script_centr.kart_vibor_bitva.transform.position.z);
                    gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 2,gameObject.transform.position.z);
                    script_centr.kart_vibor_bitva = gameObject;
                }
            }
            else
            {
                script_centr.kart_vibor_bitva = gameObject;
                gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 2,gameObject.transform.position.z);
            }
        }
    }
    public void FixedUpdate()
    {
        // A dead card charges its atak to the other side's health in the same slot, re-sorts the
        // opponent's card, then destroys itself. Destroy waits for the end of the frame, so the
        // slot is cleared now and a second fixed step in that frame charges nothing more.
        if (mu_hp <= 0)
        {
            for (int i = 0; i < script_centr.karts_bitva_v_slot.Length; i++)
            {
                if (script_centr.karts_bitva_v_slot[i] == gameObject)
                {
                    // With atak 3 and ra_bitva_hp[i] at 10, the entry drops to 7.
                    script_centr.ra_bitva_hp[i] -= atak;
                    script_centr.script_bitva.sortirovka(script_centr.ra_karts_bitva[i]);
                    Destroy(gameObject);
                    script_centr.karts_bitva_v_slot[i] = null;
                }
                if (script_centr.ra_karts_bitva[i] == gameObject)
                {
                    script_centr.bitva_hp[i] -= atak;
                    script_centr.script_bitva.sortirovka(script_centr.karts_bitva_v_slot[i]);
                    Destroy(gameObject);
                    script_centr.ra_karts_bitva[i] = null;
                }
            }
        }
        // The labels are refreshed on every fixed step, including the one where the object is
        // scheduled for destruction.
        Uronetext.text = mu_damage.ToString();
        Xptext.text = mu_hp.ToString();
        Speedtext.text = mu_stamine.ToString();
    }
}
