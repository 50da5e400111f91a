/*
 * Drives the card at stat index 4, the one spawnkarts names zaic, through hover, battle clicks and
 * labels. Start copies its stats from centr and sets its own labels and stamina costs of 1, 3 and
 * 2. While stol[1] is set, hovering lifts the card if the active fishka holds it. While stol[0] is
 * set, a click either hands the card to script_bitva's action menu or toggles centr's selected
 * battle card. On death, FixedUpdate clears this card's per-slot counters in script_bitva before
 * it destroys the object.
 */
using UnityEngine;
using TMPro;

public class zaicpokaz : MonoBehaviour
{
    public TextMeshPro Uronetext;
    public TextMeshPro Xptext;
    public TextMeshPro Speedtext;
    public centr script_centr; 
    public fishka script_fishka;

    public Vector3 position_aktiv_smot_a;
    public Vector3 position_aktiv_smot_b;
    public int stamine_use1;
    public int mu_stamine;
    public int mu_damage;
    public int mu_hp;
    public string text1_ult = "атакавать";
    public string text2_ult = "замена";
    public string text3_ult = "выжидать";
    public int stamine_use2 = 2;
    public int stamine_use3 = 2;
    void Start()
    {
        // The first object tagged centr is used; if none exists, GetComponent throws.
        script_centr = GameObject.FindGameObjectWithTag("centr").GetComponent<centr>();

        mu_stamine = script_centr.stamin_karts_prifab[4];
        mu_damage = script_centr.damag_karts_prifab[4];
        mu_hp = script_centr.hp_karts_prifab[4];
        // These values replace the field initializers and inspector values, so the second action
        // always costs 3 stamina.
        stamine_use1 = 1;
        stamine_use2 = 3;
        stamine_use3 = 2;

        text1_ult = "атакавать";
        text2_ult = "живучисть";
        text3_ult = "выжидать";


    }


    public void OnMouseEnter()
    {
        if (script_centr.stol[1])
        {
            script_fishka = script_centr.fishka_aktive.GetComponent<fishka>();
            // The loop assumes fishka.karts holds at least eight entries.
            for (int n = 0; n < 8; n++)
            {
                if (script_fishka.karts[n] == this.gameObject)
                {
                    // The resting and lifted positions are both kept so the exit handler can
                    // return the card exactly.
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
        // While the tutorial choice is open, a click on either table only clears the flag and
        // shows message 62.
        if (script_centr.vibor_obuchenie)
        {
            if (script_centr.stol[1] || script_centr.stol[0])
            {
                script_centr.vibor_obuchenie = false;
                script_centr.script_ra_sey.print_text_reakc(62, 0);
                return;
            }
        }
        if (script_centr.stol[0])
        {

            // The card is ignored when its player slot is locked or when it sits in the opponent's
            // row at the same index.
            for (int n = 0; n < script_centr.slot_bitva.Length; n++)
            {
                if ((!script_centr.pk_bitva_can_use_karts[n] && script_centr.karts_bitva_v_slot[n] == this.gameObject) ||
                    script_centr.ra_karts_bitva[n] == this.gameObject)
                    return;
            }



            for (int n = 0; n < script_centr.karts_bitva_v_slot.Length; n++)
            {
                // Actions open only when the slot is usable and hod_kol is nonzero. The card rises
                // 1 unit, and script_bitva gets the labels and the 1, 3, 2 costs.
                if (script_centr.karts_bitva_v_slot[n] == this.gameObject && script_centr.pk_bitva_can_use_karts[n] && script_centr.hod_kol != 0)
                {
                    this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 1, this.transform.position.z);
                    script_centr.script_bitva.kart_use_ults(this.gameObject, text1_ult, text2_ult, text3_ult, stamine_use1, stamine_use2, stamine_use3);
                    return;
                }
            }

            // The selected card stays raised 2 units, so each toggle lowers whichever card loses
            // the selection and raises the one that gains it.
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
                // The card returns only if it is still at the lifted position, within Vector3's
                // equality tolerance.
                if (script_fishka.karts[n] == this.gameObject && this.gameObject.transform.position == position_aktiv_smot_b)
                {
                    this.gameObject.transform.position = position_aktiv_smot_a;
                }
            }
        }
    }



    public void FixedUpdate()
    {
        // Stamina is shown as stored, with no clamping here.
        if (mu_hp <= 0)
        {
            for (int n = 0; n < script_centr.karts_bitva_v_slot.Length; n++)
            {
                if (script_centr.karts_bitva_v_slot[n] == this.gameObject)
                {
                    // A dead card in player slot n resets that slot's zaic and zaic_kol_use_ult
                    // entries to 0 before the object goes away.
                    script_centr.script_bitva.zaic_kol_use_ult[n] = 0;
                    script_centr.script_bitva.zaic[n] = 0;

                }
                // The same index also clears ra_zaic when the card sits in the opponent's row, so
                // ra_karts_bitva must be at least as long as karts_bitva_v_slot.
                if (script_centr.ra_karts_bitva[n] == this.gameObject)
                {
                    script_centr.script_bitva.ra_zaic[n] = 0;
                }
            }
            // Destruction happens after this frame, so the label update below still runs once.
            Destroy(this.gameObject);
        }

        // The labels are refreshed every physics step from the mu_ fields, which battle code can
        // change directly.
        Uronetext.text = System.Convert.ToString(mu_damage);
        Xptext.text = System.Convert.ToString(mu_hp);
        Speedtext.text = System.Convert.ToString(mu_stamine);

    }




}
