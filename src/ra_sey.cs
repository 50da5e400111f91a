/*
 * Shows numbered dialogue texts one letter at a time in a UI Text and, when the player closes a
 * text, applies the game effects tied to that number. Reaction texts (reakc_text) and story or
 * tutorial texts (sujet_text) use the same path. print_text_reakc or print_sujet shows one more
 * character per call and arms vizov_timer, and FixedUpdate calls it again after a short wait until
 * the whole string is visible. exit_text is the close handler: the first press completes a text
 * still being typed, the next press clears it, runs the effects for that number, then moves on to
 * number + 1 if the have_next tables say so. use_button_r and use_button_l pick the next reaction
 * for two-choice texts, and the battle and piece state they change lives on the centr component
 * found in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class ra_sey : MonoBehaviour
{
    /// <summary>
    /// Start replaces this with the centr on the same GameObject, so a value set in the Inspector
    /// is overwritten. exit_text reads and changes battle, piece and card state through it.
    /// </summary>
    public centr script_centr;

    /// <summary>
    /// exit_text compares this text with the full string to tell whether typing has finished, so
    /// nothing else should write a partial string here.
    /// </summary>
    public Text text;
    /// <summary>
    /// use_button_aktiv fills both labels from button_r_bd_text and button_l_bd_text at index
    /// number_button. The choice handlers put entry 0 back when they close.
    /// </summary>
    public Text button_r_text;
    public Text button_l_text;
    public GameObject text_object;
    public GameObject button_r;
    public GameObject button_l;
    public GameObject panel;
    public GameObject button_exit;

    public GameObject karts_obuchenie;
    public int spawn_karts_obuchenie_n = 4;

    public string output;
    /// <summary>
    /// Indexed by sujet_number. sujet_have_next_text and sujet_have_next_button are read at the
    /// same index, so they need at least as many entries.
    /// </summary>
    public string[] sujet_text;
    /// <summary>
    /// Indexed by reakc_number. have_next_text and have_next_button are read at the same index.
    /// exit_text gives numbers 5, 11, 15, 21, 25, 33, 39, 47, 55 and 56 special effects, and it
    /// prints 26, 34, 40 and 54 directly, so the order of entries matters.
    /// </summary>
    public string[] reakc_text;
    /// <summary>
    /// Indexed by number_button. Entry 0 is written back as the label whenever a choice is closed.
    /// </summary>
    public string[] button_r_bd_text;
    public string[] button_l_bd_text;

    public int sujet_number = 0;
    public int reakc_number = 0;

    /// <summary>
    /// Number of characters of reakc_text[reakc_number] already shown. print_text_reakc resets it
    /// only when the text number changes, and exit_text resets it on close.
    /// </summary>
    public int reakc_number_text = 0;
    /// <summary>
    /// Kept so that FixedUpdate can call print_sujet again with the same button set on each typing
    /// step.
    /// </summary>
    public int sujet_number_button = 0;
    /// <summary>
    /// Characters of sujet_text[sujet_number] already shown. Unlike the reaction counter, it is not
    /// reset when the number changes, only by exit_text after a close.
    /// </summary>
    public int sujet_number_text = 0;

    //Далее - обучение
    public bool obuchenie_nachalo = false;
    public bool obuchenie_spawn_karts = false;
    /// <summary>
    /// These tutorial flags are set true by exit_text when given story texts close: this one at 40,
    /// obuchenie_verh at 47, obuchenie_sh at 52, obuchenie_sh_hod at 59, obuchenie_bitva at 74 and
    /// obuchenie_bitva_slot at 83.
    /// </summary>
    public bool can_use_obuchenie_put_kart = false;
    public bool obuchenie_verh = false;
    public bool obuchenie_sh = false;
    public bool obuchenie_sh_hod = false;
    public bool obuchenie_bitva = false;
    public bool obuchenie_bitva_slot = false;
    /// <summary>
    /// Starts true and is cleared the first time reaction 11 is closed, so the jump from reaction
    /// 11 to story text 0 happens only once.
    /// </summary>
    public bool obuchenie_boi_end = true;

    /// <summary>
    /// Choice set of the current reaction. 0 means only the close button is shown. use_button_r and
    /// use_button_l act on values 1 and 9.
    /// </summary>
    public int number_button;

    

    /// <summary>
    /// Indexed by reakc_number: whether closing that text goes on to reakc_number + 1.
    /// </summary>
    public bool[] have_next_text;
    /// <summary>
    /// Whether that next reaction gets choice buttons; if so, its button set is its own number.
    /// </summary>
    public bool[] have_next_button;

    /// <summary>
    /// Same pair of tables for story texts, indexed by sujet_number.
    /// </summary>
    public bool[] sujet_have_next_text;
    public bool[] sujet_have_next_button;

    public void Start()
    {
        script_centr = GetComponent<centr>();
    }

    /// <summary>
    /// Shared by the typing step and the tutorial start delay. FixedUpdate adds speed times
    /// Time.deltaTime to it.
    /// </summary>
    public float timer = 0;
    /// <summary>
    /// Set to 10 while typing, 0.08 once a text is complete, and 1 during the tutorial start delay.
    /// </summary>
    public float speed = 0;
    /// <summary>
    /// Tells which text set is on screen. If both reakc and sujet are true, one exit_text call
    /// handles the reaction first and then the story text.
    /// </summary>
    public bool reakc = false;
    public bool sujet = false;
    /// <summary>
    /// Armed by a print call that still has characters left. FixedUpdate clears it before printing
    /// again, and exit_text clears it to stop typing at once.
    /// </summary>
    public bool vizov_timer = false;


    /// <summary>
    /// Drives the typing effect: after each armed step it re-calls the print method of whichever
    /// set is active. While obuchenie_nachalo is true, it instead waits for the tutorial to begin.
    /// </summary>
    public void FixedUpdate()
    {
        if (obuchenie_nachalo == false)
        {
            if (vizov_timer)
            {
                // Example: with speed 10 and a fixed step of 0.02 s, the first step raises timer
                // from 0 to 0.2. The next step already fails the 0.01 check, so one character is
                // added every two fixed steps.
                if (timer < 0.01f)
                {
                    timer += speed * Time.deltaTime;
                }
                else
                {
                    // Cleared before the print call, which re-arms it if characters remain and so
                    // keeps the loop going.
                    vizov_timer = false;
                    if (reakc)
                    {
                        // Passes number_button back so the choice buttons keep the same labels on
                        // each step.
                        print_text_reakc(reakc_number, number_button);
                    }
                    if (sujet)
                    {
                        print_sujet(sujet_number, sujet_number_button);
                    }
                }
            }
        }
        else
        {
            // Tutorial delay: speed is forced to 1, so timer counts seconds. timer is not reset
            // here, so the wait is shorter if timer already held a value.
            speed = 1f;
            timer += speed * Time.deltaTime;
            if (timer >= 2)
            {
                // Must be cleared before print_sujet, which does nothing while obuchenie_nachalo
                // is true. Clearing it also sends the next FixedUpdate back to the typing branch.
                obuchenie_nachalo = false;
                print_sujet(19, 0);
            }
        }
    }

    /// <summary>
    /// Shows the panel and both choice buttons and labels them from the tables. Callers set
    /// number_button before calling, because it picks the labels.
    /// </summary>
    public void use_button_aktiv()
    {
        panel.SetActive(true);
        button_l.SetActive(true);
        button_r.SetActive(true);
        button_r_text.text = button_r_bd_text[number_button];
        button_l_text.text = button_l_bd_text[number_button];
    }


    /// <summary>
    /// Each call shows the first reakc_number_text characters, then adds one to the counter and
    /// arms the timer if the string is not complete yet. Example: for "Hi", successive calls show
    /// "", "H", "Hi". The third call finds equal lengths and takes the finished branch.
    /// </summary>
    public void print_text_reakc(int number, int number_button_use = 0)
    {
        // Starting a different text begins again from zero characters. Calling again with the same
        // number continues from the current count.
        if (number != reakc_number) { reakc_number_text = 0; }
        reakc_number = number;
        number_button = number_button_use;
        button_exit.SetActive(true);
        reakc = true;
        text_object.SetActive(true);
        // The counter only grows while the lengths differ, so it stops at the string length and
        // Substring stays within range.
        text.text = reakc_text[reakc_number].Substring(0,reakc_number_text);

        if (reakc_text[reakc_number].Length != text.text.Length)
        {
            speed = 10f;
            timer = 0;
            reakc_number_text++;
            vizov_timer = true;
        }
        else
        {
            // Complete text: the panel is hidden, and speed drops to 0.08 with no timer armed, so
            // typing stops.
            panel.SetActive(false);
            if (number_button_use == 0)
            {
                button_exit.SetActive(true);
            }
            else
            {
                use_button_aktiv();
            }

            speed = 0.08f;

        }
        // This runs on every call, so the close button or the choice buttons are visible from the
        // first character, not only once the text is complete.
        if (number_button_use == 0)
        {
            Debug.Log("sda");
            button_exit.SetActive(true);
        }
        else
        {
            use_button_aktiv();
        }

    }

    /// <summary>
    /// Same typing step as print_text_reakc, applied to sujet_text. It does nothing at all while
    /// obuchenie_nachalo is true. The counter is not reset here, so it relies on exit_text having
    /// zeroed it after the previous story text.
    /// </summary>
    public void print_sujet(int number, int number_button_use = 0)
    {
        if (obuchenie_nachalo == false)
        {
            sujet_number = number;
            sujet_number_button = number_button_use;
            button_exit.SetActive(true);
            sujet = true;
            text_object.SetActive(true);
            text.text = sujet_text[sujet_number].Substring(0, sujet_number_text);

            // One character is added per call until the shown text has the full length, exactly as
            // for reactions.
            if (sujet_text[sujet_number].Length != text.text.Length)
            {
                speed = 10f;
                timer = 0;
                sujet_number_text++;
                vizov_timer = true;
            }
            else
            {
                panel.SetActive(false);
                if (number_button_use == 0)
                {
                    button_exit.SetActive(true);
                }
                else
                {
                    use_button_aktiv();
                }

                speed = 0.08f;
            }

            if (number_button_use == 0)
            {
                button_exit.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Handler for the close button. The first press on a text still being typed shows it in full.
    /// The next press clears it, runs the effects tied to its number, and either goes on to the
    /// next text or hides the text box. Reactions are handled before story texts.
    /// </summary>
    public void exit_text()
    {
        if (reakc)
        {
            // Typing is not finished: show the whole string and stop the timer. The effects wait
            // for a second press.
            if (text.text != reakc_text[reakc_number])
            {
                text.text = reakc_text[reakc_number];
                vizov_timer = false;
            }
            else
            {
                reakc_number_text = 0;
                // The closing number is saved, because the effect blocks may print another
                // reaction. The check near the end compares against it.
                int number = reakc_number;
                text.text = "";

                // The first close of reaction 11 hands over to story text 0 and ends the reaction
                // set.
                if (reakc_number == 11)
                {
                    if (obuchenie_boi_end)
                    {
                        button_exit.SetActive(false);
                        reakc = false;
                        reakc_number = 0;
                        obuchenie_boi_end = false;
                        print_sujet(0, 0);
                        // Ends the call here, so the rest of this method does not act on story
                        // text 0 in the same press; otherwise its typing would be completed at
                        // once.
                        return;
                    }
                }

                // These four reactions leave the game: centr.exit runs, then the "menu" scene is
                // loaded. The effect and chaining code below is skipped; only the panel is hidden.
                if (reakc_number == 33 || reakc_number == 39 || reakc_number == 47 || reakc_number == 55)
                {
                    script_centr.exit();
                    SceneManager.LoadScene("menu");
                }
                else
                {

                    // Reaction 5 is reached through the left button on reaction 3. It gives cards
                    // via ra_take_karts only if started_game was set, then clears started_game and
                    // sets pk_say_yes and can_go.
                    if (reakc_number == 5 )
                    {
                        if (script_centr.script_hod_kolokol.started_game)
                        {
                            script_centr.ra_take_karts();
                        }

                        script_centr.script_hod_kolokol.pk_say_yes = true;
                        script_centr.script_hod_kolokol.started_game = false;
                        if (script_centr.fishka_aktive != null)
                        {
                            if(script_centr.vibor_fisks_sh != null)
                            {
                                // Lowers the selected piece by one unit on world y and clears its
                                // vibor flag. This happens only while a player piece is active.
                                script_centr.vibor_fisks_sh.transform.position = new Vector3(script_centr.vibor_fisks_sh.transform.position.x, script_centr.vibor_fisks_sh.transform.position.y - 1, script_centr.vibor_fisks_sh.transform.position.z);
                            }
                            if (script_centr.vibor_fisks_sh != null)
                            {
                                script_centr.vibor_fisks_sh.GetComponent<fishka>().vibor = false;
                            }
                        }
                        script_centr.script_hod_kolokol.can_go = true;
                    }

                    //сбой интерфейса боя
                    if (reakc_number == 15)
                    {
                        // Reaction 15 ends a battle in which the ra active piece is removed. Turn
                        // flags are reset and the ult buttons and button panel are hidden. The
                        // player's battle cards and their stats go back into the player piece's
                        // hand, and the ra battle cards go back to the ra piece's hand.
                        script_centr.script_ra.zashita = false;
                        script_centr.bitva_pk_can_hod = false;
                        script_centr.use_ults = false;
                        script_centr.bitva_ra_can_hod = true;

                        script_centr.bitva = false;


                        for (int i = 0; i < script_centr.script_bitva.button_ults.Length; i++)
                        {
                            script_centr.script_bitva.button_ults[i].SetActive(false);
                        }
                        script_centr.script_bitva.panel_button.SetActive(false);
                        script_centr.script_bitva.kart_vibor = null;

                        // перемещение карт из бодя в фишкерту
                        for (int i = 0; i < script_centr.karts_bitva_v_slot.Length; i++)
                        {
                            if (script_centr.karts_bitva_v_slot != null)
                            {
                                bool polojena = false;
                                // polojena makes sure each battle card fills only the first free
                                // hand slot. Without it, one card would be copied into every
                                // empty slot.
                                for (int j = 0; j < script_centr.script_fishka.karts.Length; j++)
                                {
                                    if (script_centr.script_fishka.karts[j] == null && polojena == false)
                                    {

                                        // The card's battle hp, damage and stamina go with it into
                                        // hand slot j. Its battle slot i and all of its per-slot
                                        // counters are then zeroed.
                                        script_centr.script_fishka.karts[j] = script_centr.karts_bitva_v_slot[i];

                                        script_centr.script_fishka.hp[j] = script_centr.bitva_hp[i];
                                        script_centr.script_fishka.damage[j] = script_centr.bitva_damage[i];
                                        script_centr.script_fishka.stamina[j] = script_centr.bitva_stamina[i];

                                        script_centr.karts_bitva_v_slot[i] = null;

                                        script_centr.script_bitva.zaic[i] = 0;
                                        script_centr.script_bitva.ra_zaic[i] = 0;
                                        script_centr.script_bitva.zaic_kol_use_ult[i] = 0;

                                        script_centr.bitva_hp[i] = 0;
                                        script_centr.bitva_damage[i] = 0;
                                        script_centr.bitva_stamina[i] = 0;

                                        polojena = true;
                                    }
                                }
                            }
                        }
                        // The ra side's battle stats are zeroed by slot, sized by
                        // ra_bitva_hp.Length.
                        for (int i=0; i < script_centr.ra_bitva_hp.Length; i++)
                        {
                            script_centr.ra_bitva_hp[i] = 0;
                            script_centr.ra_bitva_stamine[i] = 0;
                            script_centr.ra_bitva_damage[i] = 0;
                        }

                        // Each empty hand slot of the ra piece is refilled from the ra battle
                        // cards. The inner loop stops at the first match, so each slot takes one
                        // card and the next card goes to the next empty slot.
                        for (int i = 0; i < script_centr.script_ra_fishka_aktiv.karts.Length; i++)
                        {
                            if (script_centr.script_ra_fishka_aktiv.karts[i] == null) 
                            {
                                for(int j=0; j<script_centr.ra_karts_bitva.Length; j++)
                                {
                                    // Unity's object test is false for null and for destroyed
                                    // objects, so only live cards are moved.
                                    if (script_centr.ra_karts_bitva[j])
                                    {
                                        script_centr.script_ra_fishka_aktiv.karts[i] = script_centr.ra_karts_bitva[j];

                                        // Parented to glav_ra without keeping the world position,
                                        // so the coordinates set next are local to glav_ra.
                                        script_centr.ra_karts_bitva[j].transform.SetParent(script_centr.glav_ra.transform, false);

                                        script_centr.ra_karts_bitva[j] = null;

                                        script_centr.script_ra_fishka_aktiv.karts[i].transform.localPosition = new Vector3(-21 + 2.8f * i, 2.5f, 12.5f);
                                        script_centr.script_ra_fishka_aktiv.karts[i].transform.rotation = Quaternion.Euler(85, 0, 0);
                                        // Centres the row. Example: with 5 hand slots, x = -21 +
                                        // 2.8 * i + 7, so slot 0 lands at -14 and slot 2 at -8.4.
                                        script_centr.script_ra_fishka_aktiv.karts[i].transform.localPosition = new Vector3(script_centr.script_ra_fishka_aktiv.karts[i].transform.localPosition.x + script_centr.script_ra_fishka_aktiv.karts.Length * 2.8f / 2f, script_centr.script_ra_fishka_aktiv.karts[i].transform.localPosition.y, script_centr.script_ra_fishka_aktiv.karts[i].transform.localPosition.z);
                                        break;
                                    }
                                }
                            }
                        }
                        // Both can-use tables are indexed up to karts_bitva_v_slot.Length, so they
                        // need at least that many entries.
                        for (int i = 0; i < script_centr.karts_bitva_v_slot.Length; i++)
                        {
                            script_centr.pk_bitva_can_use_karts[i] = false;
                            script_centr.ra_bitva_can_use_karts[i] = false;
                        }

                        script_centr.smena_mesta_r();

                        // The ra piece is destroyed at the end of this frame, so it leaves
                        // ra_fishks now and the win checks below no longer count it.
                        Destroy(script_centr.ra_fishka_aktiv);
                        script_centr.ra_fishks[System.Array.IndexOf(script_centr.ra_fishks, script_centr.ra_fishka_aktiv)] = null;

                        // проверка на смерть всех рыбешек рая
                        bool one = false;
                        // Counts live ra pieces after the removal. An empty ra side prints
                        // reaction 26.
                        for (int i = 0; i < script_centr.ra_fishks.Length; i++)
                        {
                            if (script_centr.ra_fishks[i]) 
                            {
                                one = true;
                            }
                        }

                        if (!one)
                        {
                            // игрок сдох, конец игры
                            script_centr.smena_mesta_r();
                            // If more than one side is empty, 26, 34 and 40 can be printed in
                            // turn. Each new number resets the character counter, so the text last
                            // printed, 40 when nothing is left, is the one shown.
                            print_text_reakc(26, 0);
                        }


                        // проверка на смерть всех рыбешек пк
                        bool one_1 = false;
                        for (int i = 0; i < script_centr.fishks.Length; i++)
                        {
                            if (script_centr.fishks[i])
                            {
                                one_1 = true;
                            }
                        }

                        if (!one_1)
                        {
                            // противник сдох, конец игры
                            script_centr.smena_mesta_r();
                            print_text_reakc(34, 0);
                        }


                        // проверка на смерть всех рыбешек на карте
                        bool one_2 = false;
                        // Indexes ra_fishks with fishks.Length, so the ra array must be at least
                        // as long as the player array.
                        for (int i = 0; i < script_centr.fishks.Length; i++)
                        {
                            if (script_centr.ra_fishks[i] || script_centr.fishks[i])
                            {
                                one_2 = true;
                            }
                        }

                        if (!one_2)
                        {
                            // все сдохли, конец игры
                            script_centr.smena_mesta_r();
                            print_text_reakc(40, 0);
                        }

                    // обновление ссылок на фишки

                        for (int i = 0; i < script_centr.fishks.Length; i++)
                        {
                            // one_1 is true only if some player piece is left. The last non-null
                            // piece in the array becomes the active one.
                            if (script_centr.fishks[i] && one_1)
                            {
                                script_centr.fishka_aktive = script_centr.fishks[i];
                            }
                        }

                        // The ra reference likewise moves to the last live ra piece, but only when
                        // a player piece is left (one_1). Otherwise it keeps pointing at the
                        // destroyed piece.
                        for (int i = 0; i < script_centr.ra_fishks.Length; i++)
                        {
                            if (script_centr.ra_fishks[i] != null && one_1)
                            {
                                script_centr.ra_fishka_aktiv = script_centr.ra_fishks[i];
                                script_centr.script_ra_fishka_aktiv = script_centr.ra_fishks[i].GetComponent<ra_fishka>();
                            }
                        }

                    }

                    // сбой интерфейса боя
                    if (reakc_number == 21)
                    {
                        // Reaction 21 ends a battle in which both active pieces are removed. One
                        // loop, sized by ra_bitva_hp.Length, zeroes both sides' battle stats and
                        // the per-slot counters. Cards still in battle slots are not moved here.
                        script_centr.script_ra.zashita = false;
                        script_centr.bitva_pk_can_hod = false;
                        script_centr.use_ults = false;
                        script_centr.bitva_ra_can_hod = true;
                        script_centr.script_bitva.kart_vibor = null;

                        for (int i = 0; i < script_centr.script_bitva.button_ults.Length; i++)
                        {
                            script_centr.script_bitva.button_ults[i].SetActive(false);
                        }
                        script_centr.script_bitva.panel_button.SetActive(false);


                        script_centr.bitva = false;

                        for (int i = 0; i < script_centr.ra_bitva_hp.Length; i++)
                        {
                            script_centr.ra_bitva_hp[i] = 0;
                            script_centr.ra_bitva_stamine[i] = 0;
                            script_centr.ra_bitva_damage[i] = 0;

                            script_centr.bitva_hp[i] = 0;
                            script_centr.bitva_damage[i] = 0;
                            script_centr.bitva_stamina[i] = 0;

                            script_centr.script_bitva.zaic[i] = 0;
                            script_centr.script_bitva.ra_zaic[i] = 0;
                            script_centr.script_bitva.zaic_kol_use_ult[i] = 0;
                        }
                        for (int i = 0; i < script_centr.karts_bitva_v_slot.Length; i++)
                        {
                            script_centr.pk_bitva_can_use_karts[i] = false;
                            script_centr.ra_bitva_can_use_karts[i] = false;
                        }
                        script_centr.smena_mesta_r();

                        // Both pieces are taken out of their arrays straight after Destroy, for
                        // the same reason given for the ra piece in case 15.
                        Destroy(script_centr.fishka_aktive);
                        Destroy(script_centr.ra_fishka_aktiv);
                        script_centr.fishks[System.Array.IndexOf(script_centr.fishks, script_centr.fishka_aktive)] = null;
                        script_centr.ra_fishks[System.Array.IndexOf(script_centr.ra_fishks, script_centr.ra_fishka_aktiv)] = null;

                        // проверка на смерть всех рыбешек рая
                        bool one = false;
                        for (int i = 0; i < script_centr.ra_fishks.Length; i++)
                        {
                            if (script_centr.ra_fishks[i])
                            {
                                one = true;
                            }
                        }

                        if (!one)
                        {
                            // игрок сдох, конец игры
                            script_centr.smena_mesta_r();
                            print_text_reakc(26, 0);
                        }


                        // проверка на смерть всех рыбешек пк
                        bool one_1 = false;
                        for (int i = 0; i < script_centr.fishks.Length; i++)
                        {
                            if (script_centr.fishks[i])
                            {
                                one_1 = true;
                            }
                        }

                        if (!one_1)
                        {
                            // противник сдох, конец игры
                            script_centr.smena_mesta_r();
                            print_text_reakc(34, 0);
                        }


                        // проверка на смерть всех рыбешек на карте
                        bool one_2 = false;
                        for (int i = 0; i < script_centr.fishks.Length; i++)
                        {
                            if (script_centr.ra_fishks[i] || script_centr.fishks[i])
                            {
                                one_2 = true;
                            }
                        }

                        if (!one_2)
                        {
                            // все сдохли, конец игры
                            script_centr.smena_mesta_r();
                            print_text_reakc(40, 0);
                        }

                        // Unlike case 15 there is no one_1 condition, and script_fishka is
                        // refreshed as well. If an array has no live piece, its references keep
                        // pointing at the destroyed one.
                        for (int i = 0; i < script_centr.fishks.Length; i++)
                        {
                            if (script_centr.fishks[i] != null)
                            {
                                script_centr.fishka_aktive = script_centr.fishks[i];
                                script_centr.script_fishka = script_centr.fishks[i].GetComponent<fishka>();
                            }
                        }
                        for (int i = 0; i < script_centr.ra_fishks.Length; i++)
                        {
                            if (script_centr.ra_fishks[i] != null)
                            {
                                script_centr.ra_fishka_aktiv = script_centr.ra_fishks[i];
                                script_centr.script_ra_fishka_aktiv = script_centr.ra_fishks[i].GetComponent<ra_fishka>();
                            }
                        }
                    }
                    // Reaction 25 ends a battle in which only the player's active piece is
                    // removed. script_bitva.exit() runs once for each entry in button_ults, and
                    // the ra cards are reordered by sortirovka_karts_ra.
                    if (reakc_number == 25)
                    {
                        script_centr.script_ra.zashita = false;
                        script_centr.bitva_pk_can_hod = false;
                        script_centr.use_ults = false;
                        script_centr.bitva_ra_can_hod = true;
                        script_centr.script_bitva.kart_vibor = null;

                        script_centr.bitva = false;

                        for (int i = 0; i < script_centr.script_bitva.button_ults.Length; i++)
                        {
                            script_centr.script_bitva.exit();
                        }
                        script_centr.script_bitva.panel_button.SetActive(false);

                        // Only the player-side stats are zeroed; the loop is sized by
                        // ra_bitva_hp.Length.
                        for (int i = 0; i < script_centr.ra_bitva_hp.Length; i++)
                        {
                            script_centr.bitva_hp[i] = 0;
                            script_centr.bitva_damage[i] = 0;
                            script_centr.bitva_stamina[i] = 0;
                        }
                        for (int i = 0; i < script_centr.karts_bitva_v_slot.Length; i++)
                        {
                            script_centr.pk_bitva_can_use_karts[i] = false;
                            script_centr.ra_bitva_can_use_karts[i] = false;
                        }
                        script_centr.script_bitva.sortirovka_karts_ra();

                        script_centr.smena_mesta_r();

                        Destroy(script_centr.fishka_aktive);
                        script_centr.fishks[System.Array.IndexOf(script_centr.fishks, script_centr.fishka_aktive)] = null;

                        // проверка на смерть всех рыбешек рая
                        bool one = false;
                        for (int i = 0; i < script_centr.ra_fishks.Length; i++)
                        {
                            if (script_centr.ra_fishks[i])
                            {
                                one = true;
                            }
                        }

                        if (!one)
                        {
                            // игрок сдох, конец игры
                            script_centr.smena_mesta_r();
                            print_text_reakc(26, 0);
                        }


                        // проверка на смерть всех рыбешек пк
                        bool one_1 = false;
                        for (int i = 0; i < script_centr.fishks.Length; i++)
                        {
                            if (script_centr.fishks[i])
                            {
                                one_1 = true;
                            }
                        }

                        if (!one_1)
                        {
                            // противник сдох, конец игры
                            script_centr.smena_mesta_r();
                            print_text_reakc(34, 0);
                        }


                        // проверка на смерть всех рыбешек на карте
                        bool one_2 = false;
                        for (int i = 0; i < script_centr.fishks.Length; i++)
                        {
                            if (script_centr.ra_fishks[i] || script_centr.fishks[i])
                            {
                                one_2 = true;
                            }
                        }

                        if (!one_2)
                        {
                            // все сдохли, конец игры
                            script_centr.smena_mesta_r();
                            print_text_reakc(40, 0);
                        }

                        // Only the player references are refreshed, since the ra active piece
                        // stays on the board.
                        for (int i = 0; i < script_centr.fishks.Length; i++)
                        {
                            if (script_centr.fishks[i] != null)
                            {
                                script_centr.fishka_aktive = script_centr.fishks[i];
                                script_centr.script_fishka = script_centr.fishks[i].GetComponent<fishka>();

                            }
                        }
                    }

                    // Runs again after whichever of the three battle blocks ran, so an end text
                    // can be printed a second time. A repeat with the same number does not reset
                    // the character counter; typing simply continues.
                    if (reakc_number == 15 || reakc_number == 21 || reakc_number == 25)
                    {
                        // проверка на смерть всех рыбешек рая
                        bool one = false;
                        for (int i = 0; i < script_centr.ra_fishks.Length; i++)
                        {
                            if (script_centr.ra_fishks[i])
                            {
                                one = true;
                            }
                        }

                        if (!one)
                        {
                            // игрок сдох, конец игры
                            script_centr.smena_mesta_r();
                            print_text_reakc(26, 0);
                        }


                        // проверка на смерть всех рыбешек пк
                        bool one_1 = false;
                        for (int i = 0; i < script_centr.fishks.Length; i++)
                        {
                            if (script_centr.fishks[i])
                            {
                                one_1 = true;
                            }
                        }

                        if (!one_1)
                        {
                            // противник сдох, конец игры
                            script_centr.smena_mesta_r();
                            print_text_reakc(34, 0);
                        }


                        // проверка на смерть всех рыбешек на карте
                        bool one_2 = false;
                        for (int i = 0; i < script_centr.fishks.Length; i++)
                        {
                            if (script_centr.ra_fishks[i] || script_centr.fishks[i])
                            {
                                one_2 = true;
                            }
                        }

                        if (!one_2)
                        {
                            // все сдохли, конец игры
                            script_centr.smena_mesta_r();
                            print_text_reakc(40, 0);
                        }
                    }

                    if (reakc_number == 56)
                    {
                        // Hides every pokaz_vozmojno marker when reaction 56 closes.
                        for(int i=0;i < script_centr.pokaz_vozmojno.Length;i++)
                        {
                            script_centr.pokaz_vozmojno[i].SetActive(false);
                        }
                    }

                    // An end text printed above (26, 34, 40) stays on screen to be read.
                    if (reakc_number != number)
                    {
                        return;
                    }
                    // Goes on to the next reaction. Example: closing 8 with both flags set shows 9
                    // with number_button 9, which the choice handlers treat specially.
                    if (have_next_text[reakc_number])
                    {
                        if (have_next_button[reakc_number])
                        {
                            button_exit.SetActive(false);
                            print_text_reakc(reakc_number + 1, reakc_number + 1);
                        }
                        else
                        {
                            button_exit.SetActive(false);
                            print_text_reakc(reakc_number + 1, 0);
                        }
                    }
                    else
                    {
                        // Last text of a chain: hide the box and the close button and clear the
                        // reaction state.
                        text_object.SetActive(false);
                        button_exit.SetActive(false);
                        reakc = false;
                        reakc_number = 0;
                    }
                }
                // Reached after every close that did not return early, including the menu exit.
                panel.SetActive(false);
            }
            
        }

        if (sujet)
        {
            // Same two-press rule for story texts: the first press completes typing.
            if (text.text != sujet_text[sujet_number])
            {
                text.text = sujet_text[sujet_number];
                vizov_timer = false;
            }
            else
            {
                sujet_number_text = 0;
                text.text = "";

                //Далее - обучение
                if (sujet_number == 40)
                {
                    can_use_obuchenie_put_kart = true;
                }
                if (sujet_number == 43)
                {
                    script_centr.glav_pk.transform.position = script_centr.stol_vector[2];
                }
                if (sujet_number == 47)
                {
                    script_centr.glav_pk.transform.position = script_centr.stol_vector[1];
                    obuchenie_verh = true;
                }

                if (sujet_number == 52)
                {
                    for (int i = 0; i < script_centr.pokaz_vozmojno.Length; i++)
                    {
                        script_centr.pokaz_vozmojno[i].SetActive(false);
                    }
                    obuchenie_sh = true;
                }
                if (sujet_number == 59)
                {
                    obuchenie_sh_hod = true;
                }

                if (sujet_number == 69)
                {
                    // Before glav_pk moves to stol_vector[0], look_dawn_stol_sh is called, but
                    // only while bool_look_dawn_stol_sh is true.
                    if (script_centr.bool_look_dawn_stol_sh) { script_centr.look_dawn_stol_sh(); }
                    script_centr.glav_pk.transform.position = script_centr.stol_vector[0];
                }
                if (sujet_number == 74)
                {
                    script_centr.glav_pk.transform.position = script_centr.stol_vector[2];
                    obuchenie_bitva = true;
                }

                if (sujet_number == 83)
                {
                    obuchenie_bitva_slot = true;
                }


                if (sujet_have_next_text[sujet_number])
                {
                    // sujet_number is raised before printing. With buttons, the new number is also
                    // passed as the button set.
                    if (sujet_have_next_button[sujet_number])
                    {
                        button_exit.SetActive(false);
                        sujet_number++;
                        print_sujet(sujet_number, sujet_number);
                    }
                    else
                    {
                        sujet_number++;
                        button_exit.SetActive(false);
                        print_sujet(sujet_number, 0);
                    }
                }
                else
                {
                    // End of the story chain: hide the box and the close button and clear the
                    // story state.
                    text_object.SetActive(false);
                    button_exit.SetActive(false);
                    sujet = false;
                    sujet_number = 0;
                }
            }

        }
    }

    /// <summary>
    /// Right-hand choice; it only acts while a reaction is shown. On reaction 3 with set 1 it shows
    /// reaction 4, while the left button shows 5.
    /// </summary>
    public void use_button_r()
    {
        if (reakc)
        {
            if (number_button == 1)
            {
                if (reakc_number == 3)
                {
                    panel.SetActive(false);
                    button_l.SetActive(false);
                    button_r.SetActive(false);
                    text_object.SetActive(false);
                    // Labels go back to entry 0, and the counter and text are cleared, so the next
                    // reaction starts typing from nothing.
                    button_r_text.text = button_r_bd_text[0];
                    button_l_text.text = button_l_bd_text[0];
                    reakc_number_text = 0;
                    text.text = "";
                    print_text_reakc(4, 0);
                }
            }
            // With set 9 the right button only closes the choice; the left one also calls
            // perehod_hod and sets ra_predupredil_karts_slot.
            if(number_button == 9)
            {
                panel.SetActive(false);
                button_l.SetActive(false);
                button_r.SetActive(false);
                text_object.SetActive(false);
                button_r_text.text = button_r_bd_text[0];
                button_l_text.text = button_l_bd_text[0];
                reakc_number_text = 0;
                text.text = "";
            }
            // On reaction 53 the choice closes through exit_text, which goes on along the normal
            // chain. If the text was still typing, exit_text only completes it.
            if (reakc_number == 53)
            {
                panel.SetActive(false);
                button_l.SetActive(false);
                button_r.SetActive(false);
                text_object.SetActive(false);
                exit_text();
            }
        }
    }
    /// <summary>
    /// Left-hand choice, mirroring use_button_r.
    /// </summary>
    public void use_button_l()
    {
        if (reakc)
        {
            if (number_button == 1)
            {
                if (reakc_number == 3)
                {
                    panel.SetActive(false);
                    button_l.SetActive(false);
                    button_r.SetActive(false);
                    text_object.SetActive(false);
                    button_r_text.text = button_r_bd_text[0];
                    button_l_text.text = button_l_bd_text[0];
                    reakc_number_text = 0;
                    text.text = "";
                    // Reaction 5 runs the start-of-game block in exit_text once it is closed.
                    print_text_reakc(5, 0);
                }

            }
            if (number_button == 9)
            {
                panel.SetActive(false);
                button_l.SetActive(false);
                button_r.SetActive(false);
                text_object.SetActive(false);
                button_r_text.text = button_r_bd_text[0];
                button_l_text.text = button_l_bd_text[0];
                reakc_number_text = 0;
                text.text = "";
                // Only the left button on set 9 passes the turn on and sets
                // ra_predupredil_karts_slot.
                script_centr.script_bitva.perehod_hod();
                script_centr.ra_predupredil_karts_slot = true;
            }
            if (reakc_number == 53)
            {
                panel.SetActive(false);
                button_l.SetActive(false);
                button_r.SetActive(false);
                text_object.SetActive(false);
                exit_text();
                // Printed after exit_text returns, so reaction 54 replaces whatever text exit_text
                // went on to.
                print_text_reakc(54, 0);
            }
        }
    }
}
