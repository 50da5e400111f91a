/*
 * Runs a two-sided card battle whose state lives in a shared centr component. Index i on the
 * player side faces index i on the opponent side, and hp, damage, stamina and a can-act flag sit
 * in parallel arrays per index. A player action starts in kart_use_ults, which stores the chosen
 * card and its costs and opens buttons; atak, stamin, ults and their follow-ups change the arrays,
 * push the numbers to the card's display component through sortirovka, and close the buttons
 * through exit. perehod_hod passes the turn and, when the opponent gets it, places and plays
 * opponent cards at random through ra_hod_karts, which calls perehod_hod again to hand the turn
 * back. Ults that last several turns are tracked by storing the half-turn counter hod_kol at which
 * they began.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

/// <summary>
/// Must sit on the same GameObject as centr, because Start looks it up there; every method reads
/// and writes the battle arrays held in that component.
/// </summary>
public class bitva : MonoBehaviour
{
    /// <summary>
    /// Shared battle state. Start replaces any Inspector value with the centr on this GameObject,
    /// so no other method here may run before Start.
    /// </summary>
    public centr script_centr;
    /// <summary>
    /// Panel shown while a card's action buttons or the slot picker are open; exit hides it.
    /// </summary>
    public GameObject panel_button;
    /// <summary>
    /// Player card whose actions are on screen. kart_use_ults sets it and exit clears it; methods
    /// compare it by reference with karts_bitva_v_slot to find its slot index.
    /// </summary>
    public GameObject kart_vibor;
    /// <summary>
    /// Action buttons of the selected card; they are hidden when a sub-picker (mish targets or
    /// opponent slots) opens in their place.
    /// </summary>
    public GameObject[] button_ults;
    /// <summary>
    /// One button per player slot: the index of the clicked button is the target slot in ult_mish.
    /// </summary>
    public GameObject[] buttons_mish;
    /// <summary>
    /// One button per opponent slot: the index of the clicked button is the slot that atak_slot
    /// hits.
    /// </summary>
    public GameObject[] buttons_slot;
    public Text atak_button_text;
    public Text ults_button_text;
    public Text stamine_button_text;
    /// <summary>
    /// Costs of the selected card's three actions, as passed to kart_use_ults. volk_ults overwrites
    /// use_stamine_atak, and the next kart_use_ults sets it again.
    /// </summary>
    public int use_stamine_atak;
    public int use_stamine_ult;
    public int use_stamine_stamin;

    /// <summary>
    /// Per player slot, the hod_kol at which a zaic ult began; 0 means none is running. perehod_hod
    /// repeats the ult while it is non-zero, and ult_mish refuses to move into a slot whose entry
    /// is non-zero.
    /// </summary>
    public int[] zaic = new int[4];
    /// <summary>
    /// Per player slot, the hod_kol at which the zaic ult last took effect; perehod_hod waits until
    /// hod_kol is at least 2 past it before repeating.
    /// </summary>
    public int[] zaic_kol_use_ult = new int[4];

    /// <summary>
    /// Opponent counterpart of zaic: the hod_kol at which an opponent zaic in slot i began its ult,
    /// 0 when none is running.
    /// </summary>
    public int[] ra_zaic = new int[4];

    /// <summary>
    /// Damage waiting for the player to pick an opponent slot. atak and volk_ults set it before
    /// opening the picker, and atak_slot spends it.
    /// </summary>
    public int atak_int_sosed_slot;

    void Start()
    {
        script_centr = GetComponent<centr>();
    }

    /// <summary>
    /// Ends the current side's turn: checks that both sides still have cards, restores can-act
    /// flags, swaps the turn flags, advances hod_kol, continues running player zaic ults and, on
    /// the opponent's turn, plays that side.
    /// </summary>
    public void perehod_hod()
    {
        // Nothing happens unless stol[0] is set.
        if (script_centr.stol[0])
        {
            // pk_kol becomes true when the player has any card in hand (script_fishka.karts) or in
            // a battle slot; ra_kol does the same below for the opponent's hand and battle slots.
            bool pk_kol = false;
            for (int i = 0; i < script_centr.script_fishka.karts.Length; ++i)
            {
                if (script_centr.script_fishka.karts[i])
                {
                    pk_kol = true;
                }
            }
            // The loop bound is slot_bitva.Length but it indexes karts_bitva_v_slot, so both
            // arrays need the same length.
            for (int i = 0; i < script_centr.slot_bitva.Length; ++i)
            {
                if (script_centr.karts_bitva_v_slot[i])
                {
                    pk_kol = true;
                }
            }
            bool ra_kol = false;
            for (int i = 0; i < script_centr.script_ra_fishka_aktiv.karts.Length; ++i)
            {
                if (script_centr.script_ra_fishka_aktiv.karts[i])
                {
                    ra_kol = true;
                }
            }
            for (int i = 0; i < script_centr.ra_karts_bitva.Length; ++i)
            {
                if (script_centr.ra_karts_bitva[i])
                {
                    ra_kol = true;
                }
            }
            // When either side has no cards left the turn does not pass and a reaction is printed:
            // 16 when both sides are out, 12 when only the opponent is, 22 when only the player
            // is.
            if (!ra_kol && !pk_kol)
            {
                script_centr.script_ra_sey.print_text_reakc(16);
                return;
            }
            if (!ra_kol)
            {
                if (pk_kol)
                {
                    script_centr.script_ra_sey.print_text_reakc(12);
                    return;
                }
            }
            if (ra_kol && !pk_kol)
            {
                script_centr.script_ra_sey.print_text_reakc(22);
                return;
            }
            // Even with cards in hand, the turn passes only when the player has at least one card
            // in a battle slot.
            bool kol = false;
            for (int i = 0; i < script_centr.slot_bitva.Length; ++i)
            {
                if (script_centr.karts_bitva_v_slot[i])
                {
                    kol = true;
                }
            }
            if (!kol)
            {
                return;
            }
            // Restores can-act flags with the turn flags as they stand before the toggle below. If
            // the opponent's turn is ending, the player's slotted cards get true; if the player's
            // turn is ending, the opponent's slotted cards do. Flags are only ever set to true
            // here.
            for (int i = 0; i < script_centr.karts_bitva_v_slot.Length; ++i)
            {
                if (script_centr.bitva_ra_can_hod && script_centr.karts_bitva_v_slot[i] != null)
                {
                    script_centr.pk_bitva_can_use_karts[i] = true;
                }
                if (script_centr.bitva_pk_can_hod && script_centr.ra_karts_bitva[i] != null)
                {
                    script_centr.ra_bitva_can_use_karts[i] = true;
                }
            }
            // Toggling both flags swaps whose turn it is. hod_kol rises once per call, so a full
            // round (player then opponent) adds 2.
            script_centr.bitva_ra_can_hod = !script_centr.bitva_ra_can_hod;
            script_centr.bitva_pk_can_hod = !script_centr.bitva_pk_can_hod;
            script_centr.hod_kol++;
            // Usable cards sit 2.2 above their slot and spent ones 1.2, so the height shows which
            // cards can still act; exit uses the same two heights.
            for (int i = 0; i < script_centr.slot_bitva.Length; i++)
            {
                if (script_centr.karts_bitva_v_slot[i])
                {
                    if (script_centr.pk_bitva_can_use_karts[i])
                    {
                        script_centr.karts_bitva_v_slot[i].transform.position = new Vector3(script_centr.slot_bitva[i].transform.position.x, script_centr.slot_bitva[i].transform.position.y + 2.2f, script_centr.slot_bitva[i].transform.position.z);
                    }
                    else
                    {
                        script_centr.karts_bitva_v_slot[i].transform.position = new Vector3(script_centr.slot_bitva[i].transform.position.x, script_centr.slot_bitva[i].transform.position.y + 1.2f, script_centr.slot_bitva[i].transform.position.z);
                    }
                }
            }
            // Continues player zaic ults. Example: started at hod_kol 10 (both arrays hold 10). At
            // 11, 11-10=1, so no repeat. At 12 it repeats and the last-use entry becomes 12. At 13
            // nothing happens. At 14 it repeats again, and 14-10=4 clears both entries.
            for (int i = 0; i < zaic.Length; ++i)
            {
                if (zaic[i] != 0)
                {
                    if (script_centr.karts_bitva_v_slot[i])
                    {
                        if (script_centr.bitva_stamina[i] > 0)
                        {
                            // If the slot no longer holds a zaic, or the zaic's stamina is spent,
                            // the ult ends and both entries are reset to 0.
                            if (script_centr.karts_bitva_v_slot[i].name == "zaic")
                            {
                                if (script_centr.hod_kol - zaic_kol_use_ult[i] >= 2)
                                {
                                    script_centr.bitva_hp[i] = 5;
                                    script_centr.bitva_stamina[i]--;
                                    // A repeat has the same effect as zaic_ult: hp is set to 5,
                                    // stamina drops by 1, the facing opponent loses mu_damage, and
                                    // the card counts as having acted this turn.
                                    script_centr.ra_bitva_hp[i] -= script_centr.karts_bitva_v_slot[i].GetComponent<zaicpokaz>().mu_damage;
                                    zaic_kol_use_ult[i] = script_centr.hod_kol;
                                    script_centr.pk_bitva_can_use_karts[i] = false;
                                    sortirovka(script_centr.karts_bitva_v_slot[i]);
                                    sortirovka(script_centr.ra_karts_bitva[i]);
                                    // exit closes any open buttons and re-places the player cards,
                                    // so this card drops to the spent height.
                                    exit();
                                }
                                // This check also runs right after a repeat, so the repeat that
                                // reaches 4 half-turns since the start is the last one.
                                if (script_centr.hod_kol - zaic[i] >= 4)
                                {
                                    zaic_kol_use_ult[i] = 0;
                                    zaic[i] = 0;
                                }
                            }
                            else
                            {
                                zaic_kol_use_ult[i] = 0;
                                zaic[i] = 0;
                            }
                                
                        }
                        else
                        {
                            zaic_kol_use_ult[i] = 0;
                            zaic[i] = 0;
                        }
                            
                    }
                }
            }
            // When this flag on script_ra_sey is set, print_sujet(84) runs once; the flag is then
            // cleared so it does not fire again.
            if (script_centr.script_ra_sey.obuchenie_bitva_slot)
            {
                script_centr.script_ra_sey.print_sujet(84);
                script_centr.script_ra_sey.obuchenie_bitva_slot = false;
            }
            // After the toggle, true means the opponent now moves: its empty slots are filled and
            // its cards played. ra_hod_karts ends by calling perehod_hod, and in that nested call
            // the flag flips back to false, so the recursion stops after one level.
            if (script_centr.bitva_ra_can_hod)
            {
                ra_put_karts_bitva();
                ra_hod_karts();
            }
        }
    }

    /// <summary>
    /// Plays each opponent battle card that may still act, picking an action at random by card
    /// name, and finally calls perehod_hod to return the turn to the player.
    /// </summary>
    public void ra_hod_karts()
    {
        for (int i = 0; i < script_centr.ra_karts_bitva.Length; i++)
        {
            // Only cards whose can-act flag is set take part; every action that goes through
            // clears the flag.
            if (script_centr.ra_karts_bitva[i] != null && script_centr.ra_bitva_can_use_karts[i])
            {
                // inache marks a rolled action that could not be taken; at the end of the slot it
                // makes the loop repeat the same index with a fresh roll.
                bool inache = false;
                Debug.Log(i);
                if (script_centr.ra_karts_bitva[i].name == "volk")
                {
                    // Range with int arguments excludes the maximum, so ra is 1, 2 or 3: 1 attacks
                    // for mu_damage at cost stamine_use1, 2 attacks for a fixed 4 at cost
                    // stamine_use2, 3 rests for stamine_use3.
                    int ra = UnityEngine.Random.Range(1, 4);
                    // With no player card opposite, attacks go through ra_atak_slot, which picks a
                    // random player slot. If stamina is too low here, nothing happens, inache
                    // stays false, the card keeps its flag and the loop moves on.
                    if (script_centr.karts_bitva_v_slot[i] == null)
                    {
                        if (ra == 1)
                        {
                            if (script_centr.ra_bitva_stamine[i] >= script_centr.ra_karts_bitva[i].GetComponent<volkpokaz>().stamine_use1)
                            ra_atak_slot(script_centr.ra_karts_bitva[i], script_centr.ra_karts_bitva[i].GetComponent<volkpokaz>().mu_damage, script_centr.ra_karts_bitva[i].GetComponent<volkpokaz>().stamine_use1);
                        }
                        if (ra == 2)
                        {
                            if (script_centr.ra_bitva_stamine[i] >= script_centr.ra_karts_bitva[i].GetComponent<volkpokaz>().stamine_use2)
                            ra_atak_slot(script_centr.ra_karts_bitva[i], 4, script_centr.ra_karts_bitva[i].GetComponent<volkpokaz>().stamine_use2);
                        }
                    }
                    Debug.Log(ra);
                    if (ra == 3)
                    {
                        // Resting is allowed only below 6 stamina. Example: 5 with stamine_use3 of
                        // 2 gives 7; at 6 or more the roll is rejected and redrawn.
                        if (script_centr.ra_bitva_stamine[i] < 6)
                        {
                            script_centr.ra_bitva_stamine[i] += script_centr.ra_karts_bitva[i].GetComponent<volkpokaz>().stamine_use3;
                            script_centr.ra_bitva_can_use_karts[i] = false;
                            sortirovka(script_centr.ra_karts_bitva[i]);
                        }
                        else
                        {
                            inache = true;
                        }
                    }
                    // Attack on the facing player card. When no card is opposite, this block is
                    // skipped because the slot is null, so an attack made through ra_atak_slot
                    // above is never applied twice.
                    if (ra == 1)
                    {
                        if (script_centr.karts_bitva_v_slot[i])
                        {
                            if (script_centr.ra_bitva_stamine[i] >= script_centr.ra_karts_bitva[i].GetComponent<volkpokaz>().stamine_use1)
                            {
                                script_centr.ra_bitva_stamine[i] -= script_centr.ra_karts_bitva[i].GetComponent<volkpokaz>().stamine_use1;
                                script_centr.bitva_hp[i] -= script_centr.ra_karts_bitva[i].GetComponent<volkpokaz>().mu_damage;
                                script_centr.ra_bitva_can_use_karts[i] = false;
                                sortirovka(script_centr.ra_karts_bitva[i]);
                                Debug.Log(i);
                                sortirovka(script_centr.karts_bitva_v_slot[i]);
                            }
                            else
                            {
                                inache = true;
                            }
                        }
                    }
                    if (ra == 2)
                    {
                        if (script_centr.karts_bitva_v_slot[i])
                        {
                            if (script_centr.ra_bitva_stamine[i] >= script_centr.ra_karts_bitva[i].GetComponent<volkpokaz>().stamine_use2)
                            {
                                script_centr.ra_bitva_stamine[i] -= script_centr.ra_karts_bitva[i].GetComponent<volkpokaz>().stamine_use2;
                                // This attack uses a fixed damage of 4 instead of a value from
                                // volkpokaz.
                                script_centr.bitva_hp[i] -= 4;
                                script_centr.ra_bitva_can_use_karts[i] = false;
                                sortirovka(script_centr.ra_karts_bitva[i]);
                                Debug.Log(i);
                                sortirovka(script_centr.karts_bitva_v_slot[i]);
                            }
                            else
                            {
                                inache = true;
                            }
                        }

                    }
                }
                if (script_centr.ra_karts_bitva[i].name == "zaic")
                {
                    // A zero entry means no ult is running. The roll is then 1 to 3: 1 attacks, 2
                    // starts the ult, 3 rests.
                    if (ra_zaic[i] == 0)
                    {
                        int ra = UnityEngine.Random.Range(1, 4);
                        Debug.Log(ra);
                        if (script_centr.karts_bitva_v_slot[i] == null)
                        {
                            if (ra == 1)
                            {
                                if (script_centr.ra_bitva_stamine[i] >= script_centr.ra_karts_bitva[i].GetComponent<zaicpokaz>().stamine_use1)
                                ra_atak_slot(script_centr.ra_karts_bitva[i], script_centr.ra_karts_bitva[i].GetComponent<zaicpokaz>().mu_damage, script_centr.ra_karts_bitva[i].GetComponent<zaicpokaz>().stamine_use1);
                            }
                        }
                        // Same resting rule as volk: only below 6 stamina; otherwise the roll is
                        // redrawn.
                        if (ra == 3)
                        {
                            if (script_centr.ra_bitva_stamine[i] < 6)
                            {
                                script_centr.ra_bitva_stamine[i] += script_centr.ra_karts_bitva[i].GetComponent<zaicpokaz>().stamine_use3;
                                script_centr.ra_bitva_can_use_karts[i] = false;
                                sortirovka(script_centr.ra_karts_bitva[i]);
                            }
                            else
                            {
                                inache = true;
                            }
                        }
                        if (ra == 1)
                        {
                            if (script_centr.karts_bitva_v_slot[i])
                            {
                                if (script_centr.ra_bitva_stamine[i] >= script_centr.ra_karts_bitva[i].GetComponent<zaicpokaz>().stamine_use1)
                                {
                                    script_centr.ra_bitva_stamine[i] -= script_centr.ra_karts_bitva[i].GetComponent<zaicpokaz>().stamine_use1;
                                    script_centr.bitva_hp[i] -= script_centr.ra_karts_bitva[i].GetComponent<zaicpokaz>().mu_damage;
                                    script_centr.ra_bitva_can_use_karts[i] = false;
                                    sortirovka(script_centr.ra_karts_bitva[i]);
                                    sortirovka(script_centr.karts_bitva_v_slot[i]);
                                    Debug.Log(i);
                                }
                                else
                                {
                                    inache = true;
                                }
                            }
                        }
                        // Starting the ult requires at least stamine_use2 stamina, but only 1 is
                        // deducted below.
                        if (ra == 2)
                        {
                            if (script_centr.ra_bitva_stamine[i] >= script_centr.ra_karts_bitva[i].GetComponent<zaicpokaz>().stamine_use2)
                            {
                                // Storing the current hod_kol marks the ult as running; the else
                                // branch below reads it on later opponent turns.
                                ra_zaic[i] = script_centr.hod_kol;
                                script_centr.ra_bitva_hp[i] = 5;
                                script_centr.bitva_hp[i] -= script_centr.ra_karts_bitva[i].GetComponent<zaicpokaz>().mu_damage; 
                                script_centr.ra_bitva_stamine[i]--;
                                script_centr.ra_bitva_can_use_karts[i] = false;
                                sortirovka(script_centr.karts_bitva_v_slot[i]);
                                sortirovka(script_centr.ra_karts_bitva[i]);
                            }
                            else
                            {
                                Debug.Log(script_centr.ra_karts_bitva[i].GetComponent<zaicpokaz>().stamine_use2);
                                inache = true;
                            }
                        }
                    }
                    else
                    {
                        // While the ult runs, the zaic repeats it on every opponent turn without a
                        // roll. Example: started at hod_kol 11, it repeats at 13 and 15; at 15,
                        // 15-11=4 clears ra_zaic. It also clears once stamina falls to 0 or below.
                        script_centr.ra_bitva_hp[i] = 5;
                        script_centr.ra_bitva_stamine[i]--;
                        script_centr.bitva_hp[i] -= script_centr.ra_karts_bitva[i].GetComponent<zaicpokaz>().mu_damage;
                        script_centr.ra_bitva_can_use_karts[i] = false;
                        sortirovka(script_centr.karts_bitva_v_slot[i]);
                        sortirovka(script_centr.ra_karts_bitva[i]);
                        if(script_centr.hod_kol - ra_zaic[i] >= 4 || script_centr.ra_bitva_stamine[i] <= 0)
                        {
                            ra_zaic[i] = 0;
                        }
                    }
                }
                if (script_centr.ra_karts_bitva[i].name == "mish")
                {
                    // Range(2, 4) gives only 2 or 3: 2 attacks for mu_damage at cost stamine_use1,
                    // 3 rests.
                    int ra = UnityEngine.Random.Range(2, 4);
                    if (script_centr.karts_bitva_v_slot[i] == null)
                    {
                        if (ra == 2)
                        {
                            if (script_centr.ra_bitva_stamine[i] >= script_centr.ra_karts_bitva[i].GetComponent<mishpokaz>().stamine_use1)
                            ra_atak_slot(script_centr.ra_karts_bitva[i], script_centr.ra_karts_bitva[i].GetComponent<mishpokaz>().mu_damage, script_centr.ra_karts_bitva[i].GetComponent<mishpokaz>().stamine_use1);
                        }
                    }
                    Debug.Log(ra);
                    if (ra == 3)
                    {
                        if (script_centr.ra_bitva_stamine[i] < 6)
                        {
                            script_centr.ra_bitva_stamine[i] += script_centr.ra_karts_bitva[i].GetComponent<mishpokaz>().stamine_use3;
                            script_centr.ra_bitva_can_use_karts[i] = false;
                            sortirovka(script_centr.ra_karts_bitva[i]);
                        }
                        else
                        {
                            inache = true;
                        }
                    }
                    if (ra == 2)
                    {
                        if (script_centr.karts_bitva_v_slot[i])
                        {
                            if (script_centr.ra_bitva_stamine[i] >= script_centr.ra_karts_bitva[i].GetComponent<mishpokaz>().stamine_use1)
                            {
                                script_centr.ra_bitva_stamine[i] -= script_centr.ra_karts_bitva[i].GetComponent<mishpokaz>().stamine_use1;
                                script_centr.bitva_hp[i] -= script_centr.ra_karts_bitva[i].GetComponent<mishpokaz>().mu_damage;
                                script_centr.ra_bitva_can_use_karts[i] = false;
                                sortirovka(script_centr.ra_karts_bitva[i]);
                                Debug.Log(i);
                                sortirovka(script_centr.karts_bitva_v_slot[i]);
                            }
                            else
                            {
                                Debug.Log(script_centr.ra_karts_bitva[i].GetComponent<mishpokaz>().stamine_use1);
                                inache = true;
                            }
                        }
                    }
                }
                // Decrementing i makes the for loop revisit this slot with a new roll. Cards whose
                // names match none of the branches above leave inache false and take no action.
                if (inache)
                {
                    i--;
                }
            }
        }
        // Returns the turn: in this call bitva_ra_can_hod is still true, so the player's cards get
        // their flags back before the toggle.
        perehod_hod();
    }
    /// <summary>
    /// Moves random cards from the opponent's hand into its empty battle slots.
    /// </summary>
    public void ra_put_karts_bitva()
    {
        for (int i = 0; i < script_centr.ra_karts_bitva.Length; i++)
        {
            // Placement happens only while script_ra.slojnost_random is set; otherwise the battle
            // slots are left as they are.
            if (script_centr.script_ra.slojnost_random)
            {
                // kol is recomputed for every slot, so once the hand runs empty the remaining
                // slots stay empty.
                bool kol = false;
                for (int f = 0; f < script_centr.script_ra_fishka_aktiv.karts.Length; f++)
                {
                    if (script_centr.script_ra_fishka_aktiv.karts[f])
                    {
                        kol = true;
                    }
                }
                if (script_centr.ra_karts_bitva[i] == null& kol)
                {
                    bool inache = true;
                    Debug.Log(i);
                    // Draws random hand indices until one holds a card; kol guarantees at least
                    // one exists, so a draw eventually succeeds.
                    while (inache)
                    {
                        int ra = UnityEngine.Random.Range(0, script_centr.script_ra_fishka_aktiv.karts.Length);

                        if (script_centr.script_ra_fishka_aktiv.karts[ra] != null)
                        {
                            // The card's hp, damage and stamina are copied from the hand arrays at
                            // the same index before that hand entry is cleared.
                            script_centr.ra_bitva_hp[i] = script_centr.script_ra_fishka_aktiv.hp[ra];
                            script_centr.ra_bitva_damage[i] = script_centr.script_ra_fishka_aktiv.damage[ra];
                            script_centr.ra_bitva_stamine[i] = script_centr.script_ra_fishka_aktiv.stamina[ra];
                            script_centr.ra_karts_bitva[i] = script_centr.script_ra_fishka_aktiv.karts[ra];
                            Debug.Log(ra);
                            // The card is placed 3 units above its opponent slot and tilted to
                            // (40, 180, 0). SetParent with one argument keeps the world position
                            // while detaching it from the hand.
                            script_centr.ra_karts_bitva[i].transform.position = script_centr.ra_slot_bitva[i].transform.position;
                            script_centr.ra_karts_bitva[i].transform.position = new Vector3(script_centr.ra_karts_bitva[i].transform.position.x, script_centr.ra_karts_bitva[i].transform.position.y + 3, script_centr.ra_karts_bitva[i].transform.position.z);
                            script_centr.ra_karts_bitva[i].transform.rotation = Quaternion.Euler(40, 180, 0);
                            script_centr.script_ra_fishka_aktiv.karts[ra] = null;
                            script_centr.ra_karts_bitva[i].transform.SetParent(null);
                            inache = false;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Opens the action buttons for a clicked player card: raises it, shows the three labels with
    /// their costs, and stores the card and costs for atak, ults and stamin.
    /// </summary>
    public void kart_use_ults(GameObject kart_use, string text_atak, string text_ults, string text_stamina, int use_damage, int use_ult, int use_stamin)
    {
        // The 2-unit lift is undone by exit, which lowers the selected card by the same amount.
        kart_use.transform.position = new Vector3(kart_use.transform.position.x, kart_use.transform.position.y + 2, kart_use.transform.position.z);
        for (int i = 0; i < button_ults.Length; i++)
        {
            button_ults[i].SetActive(true);
        }
        // Each label reads "text:value", for example "Attack:2" when text_atak is "Attack" and
        // use_damage is 2.
        atak_button_text.text = text_atak + ":" + use_damage;
        ults_button_text.text = text_ults + ":" + use_ult;
        stamine_button_text.text = text_stamina + ":" + use_stamin;
        panel_button.SetActive(true);
        kart_vibor = kart_use;
        // use_damage is stored as use_stamine_atak, which atak and atak_slot use as the attack's
        // stamina cost.
        use_stamine_atak = use_damage;
        use_stamine_ult = use_ult;
        use_stamine_stamin = use_stamin;
    }
    /// <summary>
    /// Starts a player zaic ult on the selected card: sets its hp to 5, takes 1 stamina, hits the
    /// facing opponent slot for mu_damage, and records hod_kol so perehod_hod can repeat the ult.
    /// </summary>
    public void zaic_ult()
    {
        for (int i = 0; i < zaic.Length; i++)
        {
            if (script_centr.karts_bitva_v_slot[i] == kart_vibor)
            {
                // The check uses use_stamine_ult, but only 1 stamina is deducted below.
                if (script_centr.bitva_stamina[i] >= use_stamine_ult)
                {
                    // Both entries get the current hod_kol: zaic marks the start for the
                    // 4-half-turn limit, and zaic_kol_use_ult the last use for the 2-half-turn
                    // gap.
                    zaic[i] = script_centr.hod_kol;
                    script_centr.bitva_hp[i] = 5;
                    script_centr.bitva_stamina[i]--;
                    script_centr.ra_bitva_hp[i] -= script_centr.karts_bitva_v_slot[i].GetComponent<zaicpokaz>().mu_damage;
                    zaic_kol_use_ult[i] = script_centr.hod_kol;
                    script_centr.pk_bitva_can_use_karts[i] = false;
                    sortirovka(script_centr.karts_bitva_v_slot[i]);
                    sortirovka(script_centr.ra_karts_bitva[i]);
                }
            }
        }
        // exit runs even when stamina was too low, so the buttons always close.
        exit();
    }
    /// <summary>
    /// Closes every action panel and picker and puts all player cards back at their slot heights.
    /// </summary>
    public void exit()
    {
        // Only a selected card gets the 2-unit lift from kart_use_ults removed; the card and the
        // mish target buttons are then cleared.
        if (kart_vibor != null)
        {
            for (int i = 0; i < button_ults.Length; i++)
            {
                button_ults[i].SetActive(false);
            }
            panel_button.SetActive(false);
            kart_vibor.transform.position = new Vector3(kart_vibor.transform.position.x, kart_vibor.transform.position.y - 2, kart_vibor.transform.position.z);
            kart_vibor = null;
            for (int i = 0; i < buttons_mish.Length; i++)
            {
                buttons_mish[i].SetActive(false);
            }
        }
        for (int i = 0; i < buttons_slot.Length; i++)
        {
            buttons_slot[i].SetActive(false);
        }
        // Every slotted player card is then set to 2.2 above its slot if it may act or 1.2 if not,
        // which overrides the lowering above.
        for (int i = 0; i < script_centr.slot_bitva.Length; i++)
        {
            if (script_centr.karts_bitva_v_slot[i])
            {
                if (script_centr.pk_bitva_can_use_karts[i])
                {
                    script_centr.karts_bitva_v_slot[i].transform.position = new Vector3(script_centr.slot_bitva[i].transform.position.x, script_centr.slot_bitva[i].transform.position.y + 2.2f, script_centr.slot_bitva[i].transform.position.z);
                }
                else
                {
                    script_centr.karts_bitva_v_slot[i].transform.position = new Vector3(script_centr.slot_bitva[i].transform.position.x, script_centr.slot_bitva[i].transform.position.y + 1.2f, script_centr.slot_bitva[i].transform.position.z);
                }
            }
        }
        panel_button.SetActive(false);
    }
    /// <summary>
    /// Copies a card's slot numbers (hp, damage, stamina) into the display component that matches
    /// its name, so the card shows the current battle values.
    /// </summary>
    public void sortirovka(GameObject kart)
    {
        // Each index is checked against both the player and the opponent arrays, so ra_karts_bitva
        // needs at least as many entries as karts_bitva_v_slot.
        for (int i = 0; i < script_centr.karts_bitva_v_slot.Length; i++)
        {
            // The match is by reference. A null argument matches empty slots, but the if (kart)
            // test then skips them, so passing null does nothing.
            if (script_centr.karts_bitva_v_slot[i] == kart)
            {
                if (kart)
                {
                    // The name selects the component; kapkan uses kopkanpokaz. Cards with any
                    // other name are left unchanged.
                    if (kart.name == "mish")
                    {
                        kart.GetComponent<mishpokaz>().mu_hp = script_centr.bitva_hp[i];
                        kart.GetComponent<mishpokaz>().mu_damage = script_centr.bitva_damage[i];
                        kart.GetComponent<mishpokaz>().mu_stamine = script_centr.bitva_stamina[i];
                    }
                    if (kart.name == "kapkan")
                    {
                        kart.GetComponent<kopkanpokaz>().mu_hp = script_centr.bitva_hp[i];
                        kart.GetComponent<kopkanpokaz>().mu_damage = script_centr.bitva_damage[i];
                        kart.GetComponent<kopkanpokaz>().mu_stamine = script_centr.bitva_stamina[i];
                    }
                    if (kart.name == "volk")
                    {
                        kart.GetComponent<volkpokaz>().mu_hp = script_centr.bitva_hp[i];
                        kart.GetComponent<volkpokaz>().mu_damage = script_centr.bitva_damage[i];
                        kart.GetComponent<volkpokaz>().mu_stamine = script_centr.bitva_stamina[i];
                    }
                    if (kart.name == "zaic")
                    {
                        kart.GetComponent<zaicpokaz>().mu_hp = script_centr.bitva_hp[i];
                        kart.GetComponent<zaicpokaz>().mu_damage = script_centr.bitva_damage[i];
                        kart.GetComponent<zaicpokaz>().mu_stamine = script_centr.bitva_stamina[i];
                    }
                    if (kart.name == "brevno")
                    {
                        kart.GetComponent<brevnopokaz>().mu_hp = script_centr.bitva_hp[i];
                        kart.GetComponent<brevnopokaz>().mu_damage = script_centr.bitva_damage[i];
                        kart.GetComponent<brevnopokaz>().mu_stamine = script_centr.bitva_stamina[i];
                    }
                }
            }
            // Same copy for an opponent card, using the opponent's arrays at the same index.
            if (script_centr.ra_karts_bitva[i] == kart)
            {
                if (kart)
                {
                    if (kart.name == "mish")
                    {
                        kart.GetComponent<mishpokaz>().mu_hp = script_centr.ra_bitva_hp[i];
                        kart.GetComponent<mishpokaz>().mu_damage = script_centr.ra_bitva_damage[i];
                        kart.GetComponent<mishpokaz>().mu_stamine = script_centr.ra_bitva_stamine[i];
                    }
                    if (kart.name == "kapkan")
                    {
                        kart.GetComponent<kopkanpokaz>().mu_hp = script_centr.ra_bitva_hp[i];
                        kart.GetComponent<kopkanpokaz>().mu_damage = script_centr.ra_bitva_damage[i];
                        kart.GetComponent<kopkanpokaz>().mu_stamine = script_centr.ra_bitva_stamine[i];
                    }
                    if (kart.name == "volk")
                    {
                        kart.GetComponent<volkpokaz>().mu_hp = script_centr.ra_bitva_hp[i];
                        kart.GetComponent<volkpokaz>().mu_damage = script_centr.ra_bitva_damage[i];
                        kart.GetComponent<volkpokaz>().mu_stamine = script_centr.ra_bitva_stamine[i];
                    }
                    if (kart.name == "zaic")
                    {
                        kart.GetComponent<zaicpokaz>().mu_hp = script_centr.ra_bitva_hp[i];
                        kart.GetComponent<zaicpokaz>().mu_damage = script_centr.ra_bitva_damage[i];
                        kart.GetComponent<zaicpokaz>().mu_stamine = script_centr.ra_bitva_stamine[i];
                    }
                    if (kart.name == "brevno")
                    {
                        kart.GetComponent<brevnopokaz>().mu_hp = script_centr.ra_bitva_hp[i];
                        kart.GetComponent<brevnopokaz>().mu_damage = script_centr.ra_bitva_damage[i];
                        kart.GetComponent<brevnopokaz>().mu_stamine = script_centr.ra_bitva_stamine[i];
                    }
                }
            }
        }
    }
    /// <summary>
    /// Player attack with the selected card. If its opposite slot is empty, it opens the
    /// opponent-slot picker; otherwise it hits the facing card directly.
    /// </summary>
    public void atak()
    {
        // When the facing slot is empty and stamina is enough, the damage is stored and the picker
        // opened. The hit and the stamina charge then happen in atak_slot, and the return skips
        // exit so the panel stays open.
        for (int i = 0; i < script_centr.karts_bitva_v_slot.Length; i++)
        {
            if (script_centr.karts_bitva_v_slot[i] == kart_vibor)
            {
                if (script_centr.ra_karts_bitva[i] == null)
                {
                    if (script_centr.bitva_stamina[i] >= use_stamine_atak)
                    {
                        atak_int_sosed_slot = script_centr.bitva_damage[i];
                        atak_slot_aktiv();
                        return;
                    }
                }
            }
        }
        // Direct hit. Example: damage 3, cost 2, stamina 5 leaves the opponent with 3 less hp and
        // the card with 3 stamina. If stamina is too low, nothing changes except the final refresh
        // and exit.
        for (int i = 0; i < script_centr.karts_bitva_v_slot.Length; i++)
        {
            if (script_centr.karts_bitva_v_slot[i] == kart_vibor)
            {
                if (script_centr.bitva_stamina[i] >= use_stamine_atak)
                {
                    script_centr.ra_bitva_hp[i] -= script_centr.bitva_damage[i];
                    script_centr.bitva_stamina[i] -= use_stamine_atak;
                    script_centr.pk_bitva_can_use_karts[i] = false;
                    sortirovka(script_centr.ra_karts_bitva[i]);
                }
            }
        }
        // Refreshes the attacker's display, then closes the buttons.
        sortirovka(kart_vibor);
        exit();
    }
    /// <summary>
    /// Rest action: adds the stored stamina gain to the selected card and marks it as having acted.
    /// </summary>
    public void stamin()
    {
        for (int i = 0; i < script_centr.karts_bitva_v_slot.Length; i++)
        {
            if (script_centr.karts_bitva_v_slot[i] == kart_vibor)
            {
                // The limit is checked before adding, so the total can pass 10. Example: 10 plus a
                // gain of 3 gives 13; at 11 the rest is refused.
                if (script_centr.bitva_stamina[i] <= 10)
                {
                    script_centr.bitva_stamina[i] += use_stamine_stamin;
                    script_centr.pk_bitva_can_use_karts[i] = false;
                }
            }
        }
        sortirovka(kart_vibor);
        exit();
    }
    /// <summary>
    /// Sends the ult button to the routine for the selected card's name. Other names do nothing,
    /// and the buttons stay open.
    /// </summary>
    public void ults()
    {
        // mish first needs a target: the action buttons are swapped for the per-slot target
        // buttons, and ult_mish runs when one is clicked.
        if (kart_vibor.name == "mish")
        {
            for (int i = 0; i < button_ults.Length; i++)
            {
                button_ults[i].SetActive(false);
            }
            for(int i = 0; i < buttons_mish.Length; i++)
            {
                buttons_mish[i].SetActive(true);
            }
            return;
        }
        if (kart_vibor.name == "volk")
        {
            volk_ults();
            return;
        }
        if (kart_vibor.name == "zaic")
        {
            zaic_ult();
            return;
        }
    }
    /// <summary>
    /// mish ult: moves the selected card into the player slot of the clicked target button, trading
    /// places with any card there, and charges the ult cost.
    /// </summary>
    public void ult_mish(GameObject slot)
    {
        for (int i = 0; i < script_centr.karts_bitva_v_slot.Length; i++)
        {
            if (script_centr.karts_bitva_v_slot[i] == kart_vibor)
            {
                if (script_centr.bitva_stamina[i] >= use_stamine_ult)
                {
                    
                    // j, the index of the clicked button in buttons_mish, is the target player
                    // slot.
                    for (int j = 0; j < buttons_mish.Length; j++)
                    {
                        if (buttons_mish[j] == slot)
                        {
                            // The target must hold a different card or be empty, and must have no
                            // zaic ult running.
                            if (script_centr.karts_bitva_v_slot[j] != script_centr.karts_bitva_v_slot[i] && zaic[j] == 0)
                            {
                                if (script_centr.karts_bitva_v_slot[j] != null)
                                {
                                    // Swaps the two cards in the array. exit, called below, then
                                    // places every player card at its slot by index, so the final
                                    // positions follow the array.
                                    Vector3 c = script_centr.karts_bitva_v_slot[j].transform.position;
                                    script_centr.karts_bitva_v_slot[i].transform.position = c;
                                    script_centr.karts_bitva_v_slot[j].transform.position = script_centr.karts_bitva_v_slot[i].transform.position;
                                    GameObject peremen = script_centr.karts_bitva_v_slot[j];
                                    script_centr.karts_bitva_v_slot[j] = script_centr.karts_bitva_v_slot[i];
                                    script_centr.karts_bitva_v_slot[i] = peremen;
                                }
                                else
                                {
                                    // With an empty target, the card moves 2 above Button[j] and
                                    // its old slot becomes empty.
                                    script_centr.karts_bitva_v_slot[i].transform.position = script_centr.Button[j].transform.position;
                                    script_centr.karts_bitva_v_slot[i].transform.position = new Vector3(script_centr.karts_bitva_v_slot[i].transform.position.x, script_centr.karts_bitva_v_slot[i].transform.position.y + 2, script_centr.karts_bitva_v_slot[i].transform.position.z);
                                    script_centr.karts_bitva_v_slot[j] = script_centr.karts_bitva_v_slot[i];
                                    script_centr.karts_bitva_v_slot[i] = null;
                                }
                                // The per-slot values are swapped too, so hp, damage, stamina and
                                // the can-act flag follow each card to its new index.
                                bool peremen1 = script_centr.pk_bitva_can_use_karts[j];
                                script_centr.pk_bitva_can_use_karts[j] = script_centr.pk_bitva_can_use_karts[i];
                                script_centr.pk_bitva_can_use_karts[i] = peremen1;
                                int peremen2 = script_centr.bitva_damage[j];
                                script_centr.bitva_damage[j] = script_centr.bitva_damage[i];
                                script_centr.bitva_damage[i] = peremen2;
                                int peremen3 = script_centr.bitva_hp[j];
                                script_centr.bitva_hp[j] = script_centr.bitva_hp[i];
                                script_centr.bitva_hp[i] = peremen3;
                                int peremen4 = script_centr.bitva_stamina[j];
                                script_centr.bitva_stamina[j] = script_centr.bitva_stamina[i];
                                script_centr.bitva_stamina[i] = peremen4;
                                // The mish now sits at j, so that index is marked as having acted
                                // and charged. Example: stamina 5, ult cost 3 leaves 2.
                                script_centr.pk_bitva_can_use_karts[j] = false;
                                script_centr.bitva_stamina[j] -= use_stamine_ult; 
                                exit();
                                sortirovka(script_centr.karts_bitva_v_slot[j]);
                                return;
                            }
                            // Picking the card's own slot just closes the picker, with no cost.
                            if (script_centr.karts_bitva_v_slot[j] == script_centr.karts_bitva_v_slot[i])
                            {
                                exit();
                                sortirovka(script_centr.karts_bitva_v_slot[j]);
                                return;
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// volk ult: hits for damage plus 1 at the ult's stamina cost, through the slot picker when no
    /// card faces it, otherwise directly.
    /// </summary>
    public void volk_ults()
    {
        for (int i = 0; i < script_centr.karts_bitva_v_slot.Length; i++)
        {
            if (script_centr.karts_bitva_v_slot[i] == kart_vibor)
            {
                if (script_centr.bitva_stamina[i] >= use_stamine_ult)
                {
                    if (script_centr.ra_karts_bitva[i] == null)
                    {
                        // Example: damage 3 gives 4, which atak_slot applies to the chosen
                        // opponent slot. The return skips exit so the picker stays open.
                        atak_int_sosed_slot = script_centr.bitva_damage[i]+1;
                        // atak_slot charges use_stamine_atak, so it takes the ult's cost here.
                        use_stamine_atak = use_stamine_ult;
                        atak_slot_aktiv();
                        return;
                    }
                    // Direct hit when a card faces the volk: stamina drops by the ult cost and the
                    // opponent loses damage plus 1.
                    script_centr.bitva_stamina[i] -= use_stamine_ult;
                    script_centr.ra_bitva_hp[i] -= script_centr.bitva_damage[i]+1;
                    script_centr.pk_bitva_can_use_karts[i] = false;
                    sortirovka(kart_vibor);
                    sortirovka(script_centr.ra_karts_bitva[i]);
                }
            }
        }
        // Reached on a direct hit or when stamina is too low; in both cases the buttons close.
        exit();
    }
    /// <summary>
    /// Hides the action buttons, then shows every opponent-slot button and the panel. With an empty
    /// buttons_slot nothing changes.
    /// </summary>
    public void atak_slot_aktiv()
    {
        for (int i = 0; i < buttons_slot.Length; i++)
        {
            for (int j = 0; j < button_ults.Length; j++)
            {
                button_ults[j].SetActive(false);
            }
            buttons_slot[i].SetActive(true);
            panel_button.SetActive(true);
        }
    }
    /// <summary>
    /// Applies a pending slot attack: the index of the clicked button picks the opponent slot that
    /// loses atak_int_sosed_slot hp.
    /// </summary>
    public void atak_slot(GameObject button_vibor)
    {
        for (int i = 0; i < buttons_slot.Length; i++)
        {
            if (buttons_slot[i] == button_vibor)
            {
                // The hp is reduced whether or not an opponent card stands in that slot.
                script_centr.ra_bitva_hp[i] -= atak_int_sosed_slot;
                sortirovka(script_centr.ra_karts_bitva[i]);
                for (int j = 0; j < script_centr.karts_bitva_v_slot.Length; j++)
                {
                    if(script_centr.karts_bitva_v_slot[j] == kart_vibor)
                    {
                        // The attacker pays use_stamine_atak, which is the attack cost, or the ult
                        // cost after volk_ults.
                        script_centr.bitva_stamina[j] -= use_stamine_atak;
                        script_centr.pk_bitva_can_use_karts[j] = false;
                        Debug.Log(j);
                        sortirovka(script_centr.karts_bitva_v_slot[j]);
                    }
                }
            }
        }
        exit();
    }
    /// <summary>
    /// Opponent attack on a random player slot. The parameter kart_vibor hides the field of the
    /// same name; the field is not touched.
    /// </summary>
    public void ra_atak_slot(GameObject kart_vibor, int atak, int stamin)
    {
        for (int i = 0; i < script_centr.ra_karts_bitva.Length; i++)
        {
            if (script_centr.ra_karts_bitva[i] == kart_vibor)
            {
                if (script_centr.ra_bitva_stamine[i] >= stamin)
                {
                    // The roll indexes karts_bitva_v_slot directly, so that array needs at least
                    // four entries.
                    int ra = UnityEngine.Random.Range(0, 4);
                    Debug.Log(ra);
                    bool kol = false;
                    for (int f = 0; f < script_centr.karts_bitva_v_slot.Length; f++)
                    {
                        if (script_centr.karts_bitva_v_slot[f] != null)
                        {
                            kol = true;
                        }
                    }
                    // With no player cards at all, the attack is skipped and no stamina is spent.
                    if (kol)
                    {
                        if (script_centr.karts_bitva_v_slot[ra])
                        {
                            script_centr.ra_bitva_stamine[i] -= stamin;
                            script_centr.bitva_hp[ra] -= atak;
                            script_centr.ra_bitva_can_use_karts[i] = false;
                            sortirovka(script_centr.ra_karts_bitva[i]);
                            sortirovka(script_centr.karts_bitva_v_slot[ra]);
                        }
                        else
                        {
                            // An empty target makes the loop revisit the same opponent slot with a
                            // new roll; kol guarantees a filled player slot exists for a roll to
                            // land on.
                            i--;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Rebuilds the opponent's hand from type codes: each hand card is destroyed and recreated, and
    /// empty hand positions are filled from the types of cards still in the opponent's battle
    /// slots.
    /// </summary>
    public void sortirovka_karts_ra()
    {
        // -1 marks an empty position. Codes 0 to 4 index game_karts and the damage, hp and stamina
        // prefab arrays.
        int[] kod_karts = new int[script_centr.script_ra_fishka_aktiv.karts.Length];
        for (int i = 0; i < script_centr.script_ra_fishka_aktiv.karts.Length; i++)
        {
            kod_karts[i] = -1;
        }
        for (int i = 0; i < script_centr.script_ra_fishka_aktiv.karts.Length; i++)
        {
            if (script_centr.script_ra_fishka_aktiv.karts[i])
            {
                if (script_centr.script_ra_fishka_aktiv.karts[i].name == "brevno")
                {
                    kod_karts[i] = 0;
                }
                if (script_centr.script_ra_fishka_aktiv.karts[i].name == "kapkan")
                {
                    kod_karts[i] = 1;
                }
                if (script_centr.script_ra_fishka_aktiv.karts[i].name == "mish")
                {
                    kod_karts[i] = 2;
                }
                if (script_centr.script_ra_fishka_aktiv.karts[i].name == "volk")
                {
                    kod_karts[i] = 3;
                }
                if (script_centr.script_ra_fishka_aktiv.karts[i].name == "zaic")
                {
                    kod_karts[i] = 4;
                }
                // The old hand card is destroyed; the second loop creates a fresh one of the same
                // type at this position.
                Destroy(script_centr.script_ra_fishka_aktiv.karts[i]);
            }
            else
            {
                // An empty hand position takes the type of the first opponent battle card still
                // present. Destroy waits for the end of the frame, so the slot is cleared now and
                // the next empty position takes the next card.
                for (int j = 0; j < script_centr.ra_karts_bitva.Length && kod_karts[i] == -1; j++)
                {
                    if (script_centr.ra_karts_bitva[j])
                    {
                        if (script_centr.ra_karts_bitva[j] && script_centr.ra_karts_bitva[j].name == "brevno")
                        {
                            kod_karts[i] = 0;
                            Destroy(script_centr.ra_karts_bitva[j]);
                        }
                        if (script_centr.ra_karts_bitva[j] && script_centr.ra_karts_bitva[j].name == "kapkan")
                        {
                            kod_karts[i] = 1;
                            Destroy(script_centr.ra_karts_bitva[j]);
                        }
                        if (script_centr.ra_karts_bitva[j] && script_centr.ra_karts_bitva[j].name == "mish")
                        {
                            kod_karts[i] = 2;
                            Destroy(script_centr.ra_karts_bitva[j]);
                        }
                        if (script_centr.ra_karts_bitva[j] && script_centr.ra_karts_bitva[j].name == "volk")
                        {
                            kod_karts[i] = 3;
                            Destroy(script_centr.ra_karts_bitva[j]);
                        }
                        if (script_centr.ra_karts_bitva[j] && script_centr.ra_karts_bitva[j].name == "zaic")
                        {
                            kod_karts[i] = 4;
                            Destroy(script_centr.ra_karts_bitva[j]);
                        }
                        // The battle slot's reference is cleared once it has been read, whether or
                        // not its name matched a type.
                        script_centr.ra_karts_bitva[j] = null;
                    }
                }
            }
        }
        // The name is set after Instantiate because Unity appends "(Clone)" to copies, and the
        // rest of the code compares exact names.
        for (int i = 0; i < script_centr.script_ra_fishka_aktiv.karts.Length; i++)
        {
            if (kod_karts[i] == 0)
            {
                // Stats come from the prefab arrays, not from the destroyed card, so each rebuilt
                // card starts with full values.
                script_centr.script_ra_fishka_aktiv.karts[i] = Instantiate(script_centr.script_spawnkarts.game_karts[kod_karts[i]], new Vector3(24, 2.5f, -9.5f), Quaternion.Euler(30, 180, 0));
                script_centr.script_ra_fishka_aktiv.karts[i].transform.SetParent(script_centr.glav_ra.transform, false);
                script_centr.script_ra_fishka_aktiv.damage[i] = script_centr.damag_karts_prifab[kod_karts[i]];
                script_centr.script_ra_fishka_aktiv.hp[i] = script_centr.hp_karts_prifab[kod_karts[i]];
                script_centr.script_ra_fishka_aktiv.stamina[i] = script_centr.stamin_karts_prifab[kod_karts[i]];
                script_centr.script_ra_fishka_aktiv.karts[i].name = "brevno";
                script_centr.script_ra_fishka_aktiv.karts[i].transform.localPosition = new Vector3(-21 + (2.8f * i), 2.5f, 12.5f);
                script_centr.script_ra_fishka_aktiv.karts[i].transform.rotation = Quaternion.Euler(85, 0, 0);
                // Local x works out to -21 + 2.8·i + Length·2.8/2. Example: with 5 positions, i =
                // 0 gives -14 and i = 1 gives -11.2. The y value 2.5 and z value 12.5 are relative
                // to glav_ra.
                script_centr.script_ra_fishka_aktiv.karts[i].transform.localPosition = new Vector3(script_centr.script_ra_fishka_aktiv.karts[i].transform.localPosition.x + script_centr.script_ra_fishka_aktiv.karts.Length * 2.8f / 2, script_centr.script_ra_fishka_aktiv.karts[i].transform.localPosition.y, script_centr.script_ra_fishka_aktiv.karts[i].transform.localPosition.z);
            }
            if (kod_karts[i] == 1)
            {
                // Same steps as code 0 with the kapkan prefab and name.
                script_centr.script_ra_fishka_aktiv.karts[i] = Instantiate(script_centr.script_spawnkarts.game_karts[kod_karts[i]], new Vector3(24, 2.5f, -9.5f), Quaternion.Euler(30, 180, 0));
                script_centr.script_ra_fishka_aktiv.karts[i].transform.SetParent(script_centr.glav_ra.transform, false);
                script_centr.script_ra_fishka_aktiv.damage[i] = script_centr.damag_karts_prifab[kod_karts[i]];
                script_centr.script_ra_fishka_aktiv.hp[i] = script_centr.hp_karts_prifab[kod_karts[i]];
                script_centr.script_ra_fishka_aktiv.stamina[i] = script_centr.stamin_karts_prifab[kod_karts[i]];
                script_centr.script_ra_fishka_aktiv.karts[i].name = "kapkan";
                script_centr.script_ra_fishka_aktiv.karts[i].transform.localPosition = new Vector3(-21 + (2.8f * i), 2.5f, 12.5f);
                script_centr.script_ra_fishka_aktiv.karts[i].transform.rotation = Quaternion.Euler(85, 0, 0);
                script_centr.script_ra_fishka_aktiv.karts[i].transform.localPosition = new Vector3(script_centr.script_ra_fishka_aktiv.karts[i].transform.localPosition.x + script_centr.script_ra_fishka_aktiv.karts.Length * 2.8f / 2, script_centr.script_ra_fishka_aktiv.karts[i].transform.localPosition.y, script_centr.script_ra_fishka_aktiv.karts[i].transform.localPosition.z);
            }
            if (kod_karts[i] == 2)
            {
                // Same steps as code 0 with the mish prefab and name.
                script_centr.script_ra_fishka_aktiv.karts[i] = Instantiate(script_centr.script_spawnkarts.game_karts[kod_karts[i]], new Vector3(24, 2.5f, -9.5f), Quaternion.Euler(30, 180, 0));
                script_centr.script_ra_fishka_aktiv.damage[i] = script_centr.damag_karts_prifab[kod_karts[i]];
                script_centr.script_ra_fishka_aktiv.karts[i].transform.SetParent(script_centr.glav_ra.transform, false);
                script_centr.script_ra_fishka_aktiv.hp[i] = script_centr.hp_karts_prifab[kod_karts[i]];
                script_centr.script_ra_fishka_aktiv.stamina[i] = script_centr.stamin_karts_prifab[kod_karts[i]];
                script_centr.script_ra_fishka_aktiv.karts[i].name = "mish";
                script_centr.script_ra_fishka_aktiv.karts[i].transform.localPosition = new Vector3(-21 + (2.8f * i), 2.5f, 12.5f);
                script_centr.script_ra_fishka_aktiv.karts[i].transform.rotation = Quaternion.Euler(85, 0, 0);
                script_centr.script_ra_fishka_aktiv.karts[i].transform.localPosition = new Vector3(script_centr.script_ra_fishka_aktiv.karts[i].transform.localPosition.x + script_centr.script_ra_fishka_aktiv.karts.Length * 2.8f / 2, script_centr.script_ra_fishka_aktiv.karts[i].transform.localPosition.y, script_centr.script_ra_fishka_aktiv.karts[i].transform.localPosition.z);
            }
            if (kod_karts[i] == 3)
            {
                // Same steps as code 0 with the volk prefab and name.
                script_centr.script_ra_fishka_aktiv.karts[i] = Instantiate(script_centr.script_spawnkarts.game_karts[kod_karts[i]], new Vector3(24, 2.5f, -9.5f), Quaternion.Euler(30, 180, 0));
                script_centr.script_ra_fishka_aktiv.damage[i] = script_centr.damag_karts_prifab[kod_karts[i]];
                script_centr.script_ra_fishka_aktiv.karts[i].transform.SetParent(script_centr.glav_ra.transform, false);
                script_centr.script_ra_fishka_aktiv.hp[i] = script_centr.hp_karts_prifab[kod_karts[i]];
                script_centr.script_ra_fishka_aktiv.stamina[i] = script_centr.stamin_karts_prifab[kod_karts[i]];
                script_centr.script_ra_fishka_aktiv.karts[i].name = "volk";
                script_centr.script_ra_fishka_aktiv.karts[i].transform.localPosition = new Vector3(-21 + (2.8f * i), 2.5f, 12.5f);
                script_centr.script_ra_fishka_aktiv.karts[i].transform.rotation = Quaternion.Euler(85, 0, 0);
                script_centr.script_ra_fishka_aktiv.karts[i].transform.localPosition = new Vector3(script_centr.script_ra_fishka_aktiv.karts[i].transform.localPosition.x + script_centr.script_ra_fishka_aktiv.karts.Length * 2.8f / 2, script_centr.script_ra_fishka_aktiv.karts[i].transform.localPosition.y, script_centr.script_ra_fishka_aktiv.karts[i].transform.localPosition.z);
            }
            if (kod_karts[i] == 4)
            {
                // Same steps as code 0 with the zaic prefab and name; the parent is set twice,
                // with no further effect.
                script_centr.script_ra_fishka_aktiv.karts[i] = Instantiate(script_centr.script_spawnkarts.game_karts[kod_karts[i]], new Vector3(24, 2.5f, -9.5f), Quaternion.Euler(30, 180, 0));
                script_centr.script_ra_fishka_aktiv.karts[i].transform.SetParent(script_centr.glav_ra.transform, false);
                script_centr.script_ra_fishka_aktiv.damage[i] = script_centr.damag_karts_prifab[kod_karts[i]];
                script_centr.script_ra_fishka_aktiv.hp[i] = script_centr.hp_karts_prifab[kod_karts[i]];
                script_centr.script_ra_fishka_aktiv.stamina[i] = script_centr.stamin_karts_prifab[kod_karts[i]];
                script_centr.script_ra_fishka_aktiv.karts[i].name = "zaic";
                script_centr.script_ra_fishka_aktiv.karts[i].transform.SetParent(script_centr.glav_ra.transform, false);
                script_centr.script_ra_fishka_aktiv.karts[i].transform.localPosition = new Vector3(-21 + (2.8f * i), 2.5f, 12.5f);
                script_centr.script_ra_fishka_aktiv.karts[i].transform.rotation = Quaternion.Euler(85, 0, 0);
                script_centr.script_ra_fishka_aktiv.karts[i].transform.localPosition = new Vector3(script_centr.script_ra_fishka_aktiv.karts[i].transform.localPosition.x + script_centr.script_ra_fishka_aktiv.karts.Length * 2.8f / 2, script_centr.script_ra_fishka_aktiv.karts[i].transform.localPosition.y, script_centr.script_ra_fishka_aktiv.karts[i].transform.localPosition.z);
            }
        }
    }
}
