/*
 * A mishpokaz takes its stats from index 2 of centr's prifab arrays and shows them on three labels
 * every fixed step. Hovering and placement selection work as in kopkanpokaz. In addition, a click
 * on it in its own bitva slot while it may act calls script_bitva.kart_use_ults with three text
 * labels and their stamine costs. When mu_hp falls to 0 or below, it destroys itself without
 * touching any slot or hp array.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

//pk_mish
public class mishpokaz : MonoBehaviour
{
    [SerializeField]
    public TextMeshPro Uronetext;
    [SerializeField]
    public TextMeshPro Xptext;
    [SerializeField]
    public TextMeshPro Speedtext;
    public string text1_ult = "атакавать";
    public string text2_ult = "замена";
    public string text3_ult = "выжидать";
    public int stamine_use2 = 2;
    public int stamine_use3 = 2;
    public int stamine_use1;

    public centr script_centr;
    public fishka script_fishka;
    public Vector3 position_aktiv_smot_a;
    public Vector3 position_aktiv_smot_b;
    public int mu_stamine;
    public int mu_damage;
    public int mu_hp;
    // Start is called before the first frame update
    void Start()
    {
        script_centr = GameObject.FindGameObjectWithTag("centr").GetComponent<centr>();
        // Index 2 of each prifab array holds this type's starting values.
        mu_damage = script_centr.damag_karts_prifab[2];
        mu_hp = script_centr.hp_karts_prifab[2];
        mu_stamine = script_centr.stamin_karts_prifab[2];
        // Start resets the three costs and labels, so inspector edits to them have no effect at
        // runtime. stamine_use1 is 0 and the other two are 2.
        stamine_use2 = 2;
        stamine_use1 = 0;
        stamine_use3 = 2;
        text1_ult = "атакавать";
        text2_ult = "замена";
        text3_ult = "выжидать";
    }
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
                if(script_fishka.karts[i] == gameObject && gameObject.transform.position == position_aktiv_smot_b)
                {
                    gameObject.transform.position = position_aktiv_smot_a;
                }
            }
        }   
    }
    public void karts_slot_bitva()
    {
        // While vibor_obuchenie is set, the first click in stol[0] or stol[1] only clears the flag
        // and prints reaction 58.
        if(script_centr.vibor_obuchenie == true)
        {
            if((script_centr.stol[1] == true) || (script_centr.stol[0] == true))
            {
                script_centr.vibor_obuchenie = false;
                script_centr.script_ra_sey.print_text_reakc(58, 0);
                return;
            }
        }
        if(script_centr.stol[0] == true)
        {
            for(int i = 0; i < script_centr.slot_bitva.Length; i++)
            {
                // Clicks are ignored when the object sits on the ra side, or in its own slot while
                // pk_bitva_can_use_karts for that slot is false.
                if(((script_centr.karts_bitva_v_slot[i] == gameObject) && (script_centr.pk_bitva_can_use_karts[i] == false)) || (script_centr.ra_karts_bitva[i] == gameObject))
                {
                    return;
                }
            }
            for (int i = 0; i < script_centr.karts_bitva_v_slot.Length; i++)
            {
                // In its own slot with the flag true and hod_kol non-zero, it rises by 1 and hands
                // its labels and costs to kart_use_ults. With hod_kol at 0 it falls through to the
                // selection toggle below.
                if((script_centr.karts_bitva_v_slot[i] == gameObject) && (script_centr.pk_bitva_can_use_karts[i] == true) && (script_centr.hod_kol != 0))
                {
                    gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 1,gameObject.transform.position.z);
                    script_centr.script_bitva.kart_use_ults(gameObject,text1_ult,text2_ult,text3_ult,stamine_use1,stamine_use2,stamine_use3);
                    return;
                }
            }
            // The toggle matches kopkanpokaz: a 2-unit lift, with the previous kart_vibor_bitva
            // lowered when another is chosen.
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
        // Destroy takes effect at the end of the frame, so the labels below are still written on
        // this step.
        if(mu_hp <= 0)
        {
            Destroy(gameObject);
        }
        Uronetext.text = mu_damage.ToString();
        Xptext.text = mu_hp.ToString();
        Speedtext.text = mu_stamine.ToString();
    }
}
