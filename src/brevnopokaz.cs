/*
 * A card on the table that shows its damage, hp and stamina on three text meshes, lifts when
 * hovered and can be picked for a battle slot. Start takes its stats from index 0 of the prefab
 * stat arrays on centr, which it finds through the object tagged "centr". The hover handlers lift
 * the card only if it is one of the active piece's eight cards, and lower it only if it still
 * stands where it was lifted. karts_slot_bitva shares centr.kart_vibor_bitva with
 * centr.bitva_slot_pet, so this method leaves at most one card raised at stol[0]. FixedUpdate
 * redraws the numbers and destroys the card once hp falls to zero.
 */
using UnityEngine;
using TMPro;

public class brevnopokaz : MonoBehaviour
{
    //обьекты
    public TextMeshPro Uronetext;
    public TextMeshPro Xptext;
    public TextMeshPro Speedtext;

    //скрипты
    public centr script_centr;
    public fishka script_fishka;

    //z
    public Vector3 position_aktiv_smot_a;
    public Vector3 position_aktiv_smot_b;

    //прочие
    public int mu_stamine;
    public int mu_damage;
    public int mu_hp;
    public int stamine_use1 = 0, stamine_use2 = 2, stamine_use3 = 2;
    public bool slot = false;

    void Start()
    {
        // The mouse and click handlers all read script_centr, so Start must run before any of
        // them.
        script_centr = GameObject.FindGameObjectWithTag("centr").GetComponent<centr>();

        //статы присвоение
        this.mu_stamine = script_centr.stamin_karts_prifab[0];
        this.mu_damage = script_centr.damag_karts_prifab[0];
        this.mu_hp = script_centr.hp_karts_prifab[0];
    }


    public void OnMouseEnter()
    {
        // Lifting only happens while stol[1] is set; at the other tables hovering does nothing.
        if (script_centr.stol[1])
        {
            script_fishka = script_centr.fishka_aktive.GetComponent<fishka>();
            // Scans all eight slots of the active piece, so cards of another piece or cards
            // already sent to battle are not lifted.
            for (int i = 0; i < 8; i++)
            {
                if (script_fishka.karts[i] == this.gameObject)
                {
                    // Stores the resting position in a and the lifted one in b, which OnMouseExit
                    // compares against; for example, a resting y of 2 lifts to 3.7.
                    position_aktiv_smot_a = this.gameObject.transform.position;
                    position_aktiv_smot_b = position_aktiv_smot_a;
                    position_aktiv_smot_b.y += 1.7f;
                    this.gameObject.transform.position = position_aktiv_smot_b;
                }
            }
        }
    }
    public void OnMouseExit()
    {
        if (script_centr.stol[1])// проверка камеры       
        {
            script_fishka = script_centr.fishka_aktive.GetComponent<fishka>();
            for (int i = 0; i < 8; i++)
            {
                if (script_fishka.karts[i] == this.gameObject && this.gameObject.transform.position == position_aktiv_smot_b)// проверка чей ход
                {
                    // Restores the stored pre-hover position, but only while the card still
                    // stands where the hover lifted it; a card never lifted stays put.
                    this.gameObject.transform.position = position_aktiv_smot_a;
                }
            }
        }


    }
    public void karts_slot_bitva()
    {
        // In tutorial choice mode, a click at stol[0] or stol[1] only leaves that mode and prints
        // reply 73, and the card is not selected.
        if(script_centr.vibor_obuchenie == true)
        {
            if (script_centr.stol[1] == true || script_centr.stol[0] == true)
            {
                script_centr.vibor_obuchenie = false;
                script_centr.script_ra_sey.print_text_reakc(73, 0);
                return;
            }
        }

        if (script_centr.stol[0] == true)
        {
            // A card already in a battle slot or listed in ra_karts_bitva can't be picked. Both
            // arrays are indexed up to slot_bitva.Length, so they must be at least that long.
            for (int i = 0; i < script_centr.slot_bitva.Length; i++)
            {
                if (script_centr.karts_bitva_v_slot[i] == this.gameObject || script_centr.ra_karts_bitva[i] == this.gameObject)
                {
                    return;
                }

            }
            if (script_centr.kart_vibor_bitva != null)
            {
                // A second click on the raised card lowers it by the same 2 units and clears the
                // selection.
                if (script_centr.kart_vibor_bitva == this.gameObject) //нажали тот же
                {
                    this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y - 2, this.transform.position.z);
                    script_centr.kart_vibor_bitva = null;
                }
                else //нажали на другого но уже 1 поднят
                {
                    // Switching the pick lowers the old card by 2 and raises this one by 2, so
                    // only one card stays up.
                    script_centr.kart_vibor_bitva.transform.position = new Vector3(
                        script_centr.kart_vibor_bitva.transform.position.x, script_centr.kart_vibor_bitva.transform.position.y - 2, script_centr.kart_vibor_bitva.transform.position.z);
                    this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 2, this.transform.position.z);
                    script_centr.kart_vibor_bitva = this.gameObject;
                }
            }
            else // 1 нажатие
            {
                script_centr.kart_vibor_bitva = this.gameObject;
                this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 2, this.transform.position.z);
            }
        }
    }

    public void FixedUpdate()
    {
        // Runs every physics step. The text is still set on the step where the card is destroyed,
        // because Unity carries out Destroy at the end of the frame.
        if (mu_hp <= 0)
        {
            Destroy(this.gameObject);
        }
        Uronetext.text = mu_damage.ToString();
        Xptext.text = mu_hp.ToString();
        Speedtext.text = mu_stamine.ToString();
    }

}
