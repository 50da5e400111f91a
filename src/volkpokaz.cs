/*
 * Drives one card's hover lift, battle clicks and stat labels. Start reads damage, hp and stamina
 * from centr's prefab arrays at index 3, the index spawnkarts names volk, and sets this card's
 * action labels and costs. While stol[1] is set, hovering lifts the card if the active fishka
 * holds it. While stol[0] is set, a click either opens the action menu through script_bitva or
 * toggles the card as centr's selected battle card. FixedUpdate keeps the shown numbers current
 * and removes the card at zero hp.
 */
using UnityEngine;
using TMPro;

public class volkpokaz : MonoBehaviour
{
    public TextMeshPro Uronetext;
    public TextMeshPro Xptext;
    public TextMeshPro Speedtext;
    public centr script_centr;
    public fishka script_fishka;


    public Vector3 position_aktiv_smot_a;
    public Vector3 position_aktiv_smot_b;
    public int mu_stamine;
    public int mu_damage;
    public int mu_hp;
    public int stamine_use1;
    public string text1_ult = "атакавать";
    public string text2_ult = "замена";
    public string text3_ult = "выжидать";
    public int stamine_use2 = 2;
    public int stamine_use3 = 2;
    void Start()
    {
        // FindGameObjectWithTag returns null when nothing carries the tag, and then GetComponent
        // throws.
        script_centr = GameObject.FindGameObjectWithTag("centr").GetComponent<centr>();

        mu_stamine = script_centr.stamin_karts_prifab[3];
        mu_damage = script_centr.damag_karts_prifab[3];
        mu_hp = script_centr.hp_karts_prifab[3];
        // These assignments override the field initializers and any inspector values, so every
        // volk card gets costs 1, 2, 2 and the labels below.
        stamine_use1 = 1;
        stamine_use2 = 2;
        stamine_use3 = 2;

        text1_ult = "атакавать";
        text2_ult = "укус";
        text3_ult = "выжидать";

    }


    public void OnMouseEnter()
    {
        if (script_centr.stol[1])
        {
            script_fishka = script_centr.fishka_aktive.GetComponent<fishka>();
            // The fixed bound of 8 requires fishka.karts to have at least eight entries.
            for (int n = 0; n < 8; n++)
            {
                if (script_fishka.karts[n] == this.gameObject)
                {
                    // a keeps the resting spot and b the lifted one, so OnMouseExit can tell
                    // whether the card is still where the hover put it.
                    position_aktiv_smot_a = this.gameObject.transform.position;
                    position_aktiv_smot_b = position_aktiv_smot_a;
                    position_aktiv_smot_b.y += 1.7f;
                    this.gameObject.transform.position = position_aktiv_smot_b;
                }
            }
        }


    }

    public void karts_slot_bitva()
    {
        // During the tutorial choice, the first click on either table only clears the flag and
        // shows message 67; the card itself is not touched.
        if (script_centr.vibor_obuchenie)
        {
            if (script_centr.stol[1] || script_centr.stol[0])
            {
                script_centr.vibor_obuchenie = false;
                script_centr.script_ra_sey.print_text_reakc(67, 0);
                return;
            }
        }
        if (script_centr.stol[0])
        {

            // Leaves early if this card sits in a locked player slot or in the opponent's row.
            // slot_bitva's length also bounds the other arrays indexed here.
            for (int n = 0; n < script_centr.slot_bitva.Length; n++)
            {
                if ((!script_centr.pk_bitva_can_use_karts[n] && script_centr.karts_bitva_v_slot[n] == this.gameObject) ||
                  script_centr.ra_karts_bitva[n] == this.gameObject)
                    return;
            }



            for (int n = 0; n < script_centr.karts_bitva_v_slot.Length; n++)
            {
                // A usable slot with a nonzero hod_kol opens the actions. The card rises 1 unit,
                // and script_bitva receives the three labels and their stamina costs.
                if (script_centr.karts_bitva_v_slot[n] == this.gameObject && script_centr.pk_bitva_can_use_karts[n] && script_centr.hod_kol != 0)
                {
                    this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 1, this.transform.position.z);
                    script_centr.script_bitva.kart_use_ults(this.gameObject, text1_ult, text2_ult, text3_ult, stamine_use1, stamine_use2, stamine_use3);
                    return;
                }
            }

            // Otherwise the click toggles selection, and the selected card is the one raised 2
            // units. Clicking it again drops it back; clicking another card lowers the old one and
            // raises this one.
            if (script_centr.kart_vibor_bitva != null)
            {
                if (script_centr.kart_vibor_bitva == this.gameObject)
                {
                    this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y - 2, this.transform.position.z);
                    script_centr.kart_vibor_bitva = null;
                }
                else
                {
                    script_centr.kart_vibor_bitva.transform.position = new Vector3(script_centr.kart_vibor_bitva.transform.position.x, script_centr.kart_vibor_bitva.transform.position.y - 2, script_centr.kart_vibor_bitva.transform.position.z);
                    this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 2, this.transform.position.z);
                    script_centr.kart_vibor_bitva = this.gameObject;
                }
            }
            else
            {
                script_centr.kart_vibor_bitva = this.gameObject;
                this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 2, this.transform.position.z);
            }


        }
    }
    public void OnMouseExit()
    {
        if (script_centr.stol[1])
        {
            script_fishka = script_centr.fishka_aktive.GetComponent<fishka>();
            for (int n = 0; n < 8; n++)
            {
                // Unity's Vector3 == allows a tiny tolerance, so the card snaps back only if
                // nothing has moved it since the hover lift.
                if (script_fishka.karts[n] == this.gameObject && this.gameObject.transform.position == position_aktiv_smot_b)
                {
                    this.gameObject.transform.position = position_aktiv_smot_a;
                }
            }
        }
    }






    public void FixedUpdate()
    {
        // Negative stamina is set to 0 and copied into bitva_stamina at the slot where karts_bitva
        // holds this card.
        if (mu_stamine < 0)
        {
            mu_stamine = 0;
            for (int n = 0; n < script_centr.karts_bitva.Length; n++)
            {
                if (script_centr.karts_bitva[n] == this.gameObject)
                {
                    script_centr.bitva_stamina[n] = mu_stamine;
                }
            }
        }
        if (mu_hp <= 0)
        {

            // Destroy takes effect after the current frame, so the labels below are still written
            // once.
            Destroy(this.gameObject);
        }

        // The labels are rewritten every physics step, so changes other code makes to the mu_
        // fields appear without any further call.
        Uronetext.text = System.Convert.ToString(mu_damage);
        Xptext.text = System.Convert.ToString(mu_hp);
        Speedtext.text = System.Convert.ToString(mu_stamine);


    }

}
