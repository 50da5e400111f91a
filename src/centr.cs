/*
 * Central state and button handlers for the card and board game in the "play" scene; other scripts
 * reach it through the "centr" tag and read its arrays. The stol flags mark which of three tables
 * the camera rig glav_pk stands at. smena_mesta_r and smena_mesta_l step one table right or left,
 * setting out the active piece's hand, battle row or board pieces for the table reached. A spawned
 * card enters one of a piece's eight slots through karts_poloshit_v_slot. At stol[0],
 * sortirovka_karts_bitva lays the hand out and bitva_slot_pet moves a picked card into a battle
 * slot, copying its stats into the bitva arrays. ra_take_karts deals the ra pieces their cards
 * once, and look_dawn_stol_sh toggles a top view at stol[2].
 */
using UnityEngine;
using UnityEngine.SceneManagement;

//точка пуск 
public class centr : MonoBehaviour
{
    /// <summary>
    /// Static, so it survives a scene load: play_to_game sets it, exit clears it, and Start reads
    /// it to turn the tutorial on.
    /// </summary>
    public static bool play_sujet;
    //обьекты
    public GameObject glav_pk;
    public GameObject glav_ra;
    public GameObject glav_camera;
    /// <summary>
    /// Card currently raised for a battle slot, shared with brevnopokaz.karts_slot_bitva; null when
    /// none is picked.
    /// </summary>
    public GameObject kart_vibor_bitva;
    /// <summary>
    /// Piece whose cards are shown and used. Most methods call GetComponent&lt;fishka&gt; on it
    /// without a null check, so it must be set before a table change.
    /// </summary>
    public GameObject fishka_aktive;
    public GameObject light_lampa;
    public GameObject vibor_fisks_sh;
    public GameObject button_r;
    public GameObject button_l;
    public GameObject button_look;
    public GameObject ra_fishka_aktiv;
    public GameObject mish_use_ult;
    public GameObject button_help;
    public GameObject[] ra_karts_bitva_v_slot;
    public GameObject[] ra_slot_bitva;
    public GameObject[] karts_bitva; // для поля боя и позиции наверное тоже
    public GameObject[] slot_bitva;  // общий для ра и пк
    public GameObject[] karts_bitva_v_slot; //для боя слоты
    public GameObject[] ra_fishks;  // обьекты 5 рак
    public GameObject[] ra_karts_bitva; // для боя
    public GameObject[] ra_karts_bitva_inventar; // тока для свойств на поле
    public GameObject[] Button; //слоты
    public GameObject[] fishks;  // обьекты 5
    public GameObject[] pokaz_vozmojno;

    //скрипты
    public spawnkarts script_spawnkarts;
    public fishka script_fishka;
    public ra_fishka script_ra_fishka_aktiv;
    public ra script_ra;
    public shahmots_stol script_sh;
    public hod_kolokol script_hod_kolokol;
    public ra_sey script_ra_sey;
    public bitva script_bitva;
    public test_script script_test;

    //z
    public Vector3 smena_fishks_vector;
    /// <summary>
    /// Spot the active piece is moved to at stol[2]; its previous position is saved in
    /// vector_smena_fishks_aktiv so smena_mesta_l can put it back.
    /// </summary>
    public Vector3 vector_aktiv_fishka; //нужен т.к ищет бессконечно
    public Vector3 vector_smena_fishks_aktiv;
    public Vector3 vector_fishka_aktiv;
    public Vector3 vector_look_dawn_stol_sh; // поз камеры в виде сверху
    /// <summary>
    /// Camera rig position for each table, indexed the same way as stol.
    /// </summary>
    public Vector3[] stol_vector;

    //прочие
    public float pos_light_lampa_x;
    public float pos_light_lampa_y;
    public int hod_kol;
    public int[] bitva_damage;   // для поля боя сетить!
    public int[] bitva_stamina;   // для поля боя сетить
    public int[] bitva_hp;    // свои хп! при слодкивании

    public int[] damag_karts_prifab;
    public int[] hp_karts_prifab;
    public int[] stamin_karts_prifab;

    public int[] ra_bitva_hp;   // для поля боя сетить
    public int[] ra_bitva_damage;   // для поля боя сетить
    public int[] ra_bitva_stamine;   // для поля боя сетить

    public bool bitva;
    public bool sbor_start;
    public bool bool_look_dawn_stol_sh;
    public bool can_spwn_karts_ra; // можно спаунить рак карты в руку
    public bool use_ults;
    public bool bitva_pk_can_hod;
    public bool bitva_ra_can_hod = true;
    public bool ra_predupredil_karts_slot; // раки могут спаунить сюда карты
    public bool spawn_karts_ra = true; // раки спаунятся или нет
    public bool beta_test = true;
    public bool obuchenie = true;
    public bool vibor_obuchenie;

    /// <summary>
    /// Table flags. The move methods clear one entry and set its neighbour, so a single true entry
    /// stays single.
    /// </summary>
    public bool[] stol;
    public bool[] pk_bitva_can_use_karts;
    public bool[] ra_bitva_can_use_karts;

    // Start is called before the first frame update
    void Start()
    {
        // Component lookups and the lamp setup run only in the scene named "play".
        if (SceneManager.GetActiveScene().name == "play")
        {
            script_test = this.GetComponent<test_script>();
            script_ra = glav_ra.GetComponent<ra>();
            script_sh = this.GetComponent<shahmots_stol>();
            script_hod_kolokol = this.GetComponent<hod_kolokol>();
            script_ra_sey = this.GetComponent<ra_sey>();

            pos_light_lampa_x = light_lampa.transform.position.x;
            pos_light_lampa_y = light_lampa.transform.position.y;
            light_lampa.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
        // When story mode was chosen before the load, the tutorial panel and every tutorial stage
        // flag are switched on.
        if (play_sujet == true)
        {
            script_ra_sey.panel.SetActive(true);
            obuchenie = true;
            script_ra_sey.obuchenie_boi_end = true;
            script_ra_sey.obuchenie_nachalo = true;
            script_ra_sey.obuchenie_spawn_karts = true;
        }
    }

    public void FixedUpdate()
    {
        if (SceneManager.GetActiveScene().name == "play")
        {
            // The mouse drives the lamp below, mapping the screen centre to 0 and each edge to ±10
            // on local x and z; on a 1920-wide screen, x 1440 gives (1440-960)/1920*20 = 5. Local
            // y is left untouched.
            Vector3 mousepos = Input.mousePosition;
            // Keeps script_fishka pointed at the active piece each step, and skips this while none
            // is set.
            if (fishka_aktive)
            {
                script_fishka = fishka_aktive.GetComponent<fishka>();
            }
            
            //освещение
            light_lampa.transform.localPosition = new Vector3(
            (((mousepos.x) - Screen.width / 2) / (Screen.width)) * 20, light_lampa.transform.localPosition.y, (((mousepos.y) - Screen.height / 2) / (Screen.height)) * 20);
        }
        // Escape prints reply 48 only while neither the exit button nor a text is showing, so a
        // press during a message is ignored.
        if (Input.GetKeyDown(KeyCode.Escape) && !script_ra_sey.button_exit.activeSelf && script_ra_sey.text_object.activeSelf == false)
        {
            script_ra_sey.print_text_reakc(48, 0);
        }
    }

    /// <summary>
    /// At stol[1], hides the cards of every other piece and shows the eight slots of the active
    /// one, so only one hand is visible after the active piece changes.
    /// </summary>
    public void off_karts_smena_fisks()
    {
        if (stol[1] == true)
        {
            for (int i = 0; i < fishks.Length; i++)
            {
                // A piece lost in battle has left fishks and has no cards to hide.
                if (fishks[i] && fishks[i] != fishka_aktive)
                {
                    script_fishka = fishks[i].GetComponent<fishka>();
                    for (int y = 0; y < 8; y++)
                    {
                        if (script_fishka.karts[y] != null)
                        {
                            script_fishka.karts[y].SetActive(false);
                        }
                    }
                }
            }
            script_fishka = fishka_aktive.GetComponent<fishka>();
            for (int z = 0; z < 8; z++)
            {
                if (script_fishka.karts[z] != null)
                {
                    script_fishka.karts[z].SetActive(true);
                }
            }
        }
    }
    /// <summary>
    /// Puts the card just spawned by spawnkarts into the active piece's slot whose index is the
    /// clicked slot's tag, so the tag must parse as an int from 0 to 7. Nothing happens away from
    /// stol[1], in top view, with no spawned card, or when that slot is already filled.
    /// </summary>
    public void karts_poloshit_v_slot(GameObject slot)
    {
        if (stol[1] == true)// проверка игрока! надо
        {
            if (script_spawnkarts.new_kart != null) //успех призыва
            {
                if (bool_look_dawn_stol_sh == false)
                {
                    if (fishka_aktive.GetComponent<fishka>().karts[int.Parse(slot.tag)] == null)// проверка есть ли karts[slot.tag]?
                    {
                        string i = slot.tag;
                        script_fishka = fishka_aktive.GetComponent<fishka>();
                        // The card and its damage, stamina and hp are stored at the same index,
                        // which later reads by slot index rely on.
                        script_fishka.karts[int.Parse(i)] = script_spawnkarts.new_kart;
                        script_fishka.kol_karts += 1;
                        GameObject a = script_spawnkarts.new_kart;
                        // The card sits 2 units above the matching slot button.
                        a.transform.position = Button[int.Parse(i)].transform.position;
                        a.transform.position = new Vector3(a.transform.position.x, a.transform.position.y + 2, a.transform.position.z);
                        a.transform.rotation = Quaternion.Euler(new Vector3(68, 180, 0));
                        script_fishka.damage[int.Parse(i)] = script_spawnkarts.damage;
                        script_fishka.stamina[int.Parse(i)] = script_spawnkarts.stamina;
                        script_fishka.hp[int.Parse(i)] = script_spawnkarts.hp;

                        // The first placement during the tutorial moves the story on once.
                        if(script_ra_sey.can_use_obuchenie_put_kart == true)
                        {
                            script_ra_sey.can_use_obuchenie_put_kart = false;
                            script_ra_sey.print_sujet(41, 0);
                        }
                        a = null;
                        // Clearing new_kart means one spawn fills at most one slot; the next
                        // placement needs a new spawn.
                        script_spawnkarts.new_kart = null;
                    }
                }
            }
        }


    }

    public void smena_mesta_r()
    {
        if (sbor_start)
        {
            // Replies 26, 34 and 40 report no ra pieces left, no player pieces left, and neither.
            // None of these checks returns.
            bool flag1 = false;
            for (int i = 0; i < ra_fishks.Length; i++)
            {
                if (ra_fishks[i])
                {
                    flag1 = true;
                }
            }
            if (flag1 == false)
            {
                script_ra_sey.print_text_reakc(26, 0);
            }

            bool flag = false;
            for (int i = 0; i < fishks.Length; i++)
            {
                if (fishks[i])
                {
                    flag = true;
                }
            }
            if (flag == false)
            {
                script_ra_sey.print_text_reakc(34, 0);
            }
            bool flag2 = false;

            // The combined check reads ra_fishks up to fishks.Length, so ra_fishks must be at
            // least as long.
            for (int i = 0; i < fishks.Length; i++)
            {
                if (ra_fishks[i] || fishks[i])
                {
                    flag2 = true;
                }
            }
            if (flag2 == false)
            {
                script_ra_sey.print_text_reakc(40, 0);
            }

            bool flag3 = false;
            for (int i = 0; i < fishks.Length; i++)
            {
                if (fishks[i])
                {
                    flag3 = true;
                }
            }
            // With no player piece left, the move stops after the replies.
            if (flag3 == false)//обучение  если нет стола больше то это
            {
                return;
            }
            else
            {
                // The right move is blocked at stol[1] while bitva is set.
                if (stol[1] == true && this.bitva == true)
                {
                    return;
                }
                else
                {
                    // Finds the first true entry among stol[0] and stol[1] and steps it right, and
                    // i = 2 ends the loop so only one step is taken. For example,
                    // {true,false,false} becomes {false,true,false} and glav_pk goes to
                    // stol_vector[1]. At stol[2] no step is taken.
                    for (int i = 0; i < 2; i++)
                    {
                        if (stol[i] == true)
                        {
                            if (stol[0] == true)// туда
                            {
                                // Leaving stol[0] brings glav_ra back from the x of -26.55 that
                                // smena_mesta_l gave it. Its x is then overwritten to follow
                                // glav_pk at the end of the method.
                                glav_ra.transform.position = new Vector3(0, 0, 0);
                            }
                            stol[i] = false;
                            stol[i + 1] = true;
                            glav_pk.transform.position = stol_vector[i + 1];

                            i = 2;
                        }
                    }
                    // On reaching stol[1], the active piece's cards go back from the battle row to
                    // their slot buttons, 2 units up. All eight karts_bitva entries are cleared.
                    if (stol[1] == true)
                    {
                        script_fishka = fishka_aktive.GetComponent<fishka>();
                        for (int i = 0; i < 8; i++)// карты активной фишки
                        {


                            if (script_fishka.karts[i] != null)
                            {
                                script_fishka.karts[i].transform.position = Button[i].transform.position;
                                script_fishka.karts[i].transform.rotation = (Quaternion.Euler(new Vector3(70, 180, 0)));
                                script_fishka.karts[i].transform.position = new Vector3(script_fishka.karts[i].transform.position.x, script_fishka.karts[i].transform.position.y + 2, script_fishka.karts[i].transform.position.z);
                            }

                            karts_bitva[i] = null;
                        }
                        if (kart_vibor_bitva != null)
                        {
                            for (int i = 0; i < slot_bitva.Length; i++)
                            {
                                if (karts_bitva[i] == kart_vibor_bitva)
                                {
                                    karts_bitva[i].transform.position = new Vector3(kart_vibor_bitva.transform.position.x, kart_vibor_bitva.transform.position.y - 1, kart_vibor_bitva.transform.position.z);
                                }
                            }
                        }
                        button_help.SetActive(true);
                    }
                    // On reaching stol[2], each piece gets its choice button and loses its swap
                    // button. The active piece's position is saved before it moves to
                    // vector_aktiv_fishka, and every piece records its current spot in
                    // nachalo_fishks_position before going to its square.
                    if (stol[2] == true)// сначала кнопки выбора ,потом кнопки смены фишки и белая в середину а потом выключить кнопки сборов
                    {
                        for (int y = 0; y < script_sh.fishks.Length; y++)
                        {
                            if (script_sh.fishks[y])
                            {
                                script_sh.fishks[y].GetComponent<fishka>().buton_vibor_fishks.SetActive(true);
                                script_sh.fishks[y].GetComponent<fishka>().Button_smena.SetActive(false);
                            }
                        }
                        if (fishka_aktive)
                        {
                            vector_smena_fishks_aktiv = fishka_aktive.transform.position;
                            fishka_aktive.transform.position = vector_aktiv_fishka;
                        }
                        for (int i = 0; i < script_sh.nachalo_fishks_position.Length; i++)
                        {
                            if (fishks[i])
                            {
                                script_sh.nachalo_fishks_position[i] = fishks[i].transform.position;
                                if (script_sh.fishks_stol_sh[i] == fishks[i])
                                {
                                    // A square's world x and z come from the piece's x and z
                                    // indices into the board coordinate arrays, at y 0.255.
                                    fishks[i].transform.position = new Vector3(script_sh.stol_position_x[script_sh.fishks_position_x[i]], 0.255f, script_sh.stol_position_z[script_sh.fishks_position_z[i]]);
                                }
                            }
                        }
                    }
                    // The second pass over the same table also switches on u_buton_vibor_fishks.
                    // It places every piece listed in fishks_stol_sh, reading fishks at the same
                    // index.
                    if (stol[2] == true)
                    {
                        for (int y = 0; y < fishks.Length; y++)
                        {
                            if (fishks[y])
                            {
                                script_sh.fishks[y].GetComponent<fishka>().buton_vibor_fishks.SetActive(true);
                                script_sh.fishks[y].GetComponent<fishka>().u_buton_vibor_fishks.SetActive(true);
                                script_sh.fishks[y].GetComponent<fishka>().Button_smena.SetActive(false);
                            }
                            if (script_sh.fishks_stol_sh[y])
                            {
                                fishks[y].transform.position = new Vector3(script_sh.stol_position_x[script_sh.fishks_position_x[y]], 0.255f, script_sh.stol_position_z[script_sh.fishks_position_z[y]]);//сетим позиции чтоб 8 не стало
                            }
                        }
                        button_help.SetActive(false);
                    }
                }
            }
        }
        else
        {
            // Before setup ends, the right button only counts pieces with all eight slots filled.
            // For example, 4 full pieces out of 5 leave sbor_start false. Every fishks entry is
            // read here without a null check.
            int polnye_fishki = 0;

            for (int i = 0; i < fishks.Length; i++)
            {
                int kolvo_karts = 0;
                for (int z = 0; z < 8; z++)
                {
                    if (fishks[i].GetComponent<fishka>().karts[z] != null)
                    {
                        kolvo_karts += 1;
                    }
                }
                if (kolvo_karts == 8)
                {
                    polnye_fishki += 1;
                }
            }
            if (polnye_fishki == fishks.Length)
            {
                sbor_start = true;
            }
        }
        // After any right press, glav_ra copies glav_pk's x and keeps its own y and z.
        glav_ra.transform.position = new Vector3(glav_pk.transform.position.x, glav_ra.transform.position.y, glav_ra.transform.position.z);
    }

    /// <summary>
    /// Steps one table left. The whole method does nothing until sbor_start is set.
    /// </summary>
    public void smena_mesta_l()
    {
        if (sbor_start == true)
        {
            // Leaving the board during a started game sends every piece except the active one back
            // to the spot saved on arrival. It also lowers the selected board piece by 1 and
            // clears the selection.
            if (stol[2] && script_hod_kolokol.started_game == true)
            {
                for (int i = 0; i < script_sh.fishks_stol_sh.Length; i++)
                {
                    if (script_sh.fishks_stol_sh[i] != null && script_sh.fishks_stol_sh[i] != fishka_aktive)
                    {
                        script_sh.fishks_stol_sh[i].transform.position = new Vector3(script_sh.nachalo_fishks_position[i].x, script_sh.nachalo_fishks_position[i].y, script_sh.nachalo_fishks_position[i].z);
                    }
                }
                if (vibor_fisks_sh)
                {
                    vibor_fisks_sh.transform.position = new Vector3(vibor_fisks_sh.transform.position.x, vibor_fisks_sh.transform.position.y - 1, vibor_fisks_sh.transform.position.z);
                }
                vibor_fisks_sh = null;
            }
            // Checks i = 1, then 2. From stol[2], the second branch steps to stol[1]. From
            // stol[1], a step to stol[0] happens only while bitva is set, and it moves glav_ra to
            // x -26.55. A single call takes at most one step, because the flag already moved is
            // false by the time the next index is checked.
            for (int i = 1; i < 3; i++)
            {
                if (stol[i] == true)
                {
                    if (stol[1] == true && this.bitva == true)
                    {
                        glav_ra.transform.position = new Vector3(-26.55f, 0, 0);
                        stol[i] = false;
                        stol[i - 1] = true;
                        glav_pk.transform.position = stol_vector[i - 1];
                    }
                    if (stol[2] == true)
                    {
                        stol[i] = false;
                        stol[i - 1] = true;
                        glav_pk.transform.position = stol_vector[i - 1];
                    }

                }//центр
            }
            // On reaching stol[0], the active piece's hand is laid out as the battle row.
            if (stol[0] == true)
            {
                sortirovka_karts_bitva();
                button_help.SetActive(true);
            }
            // During a started game, reaching stol[1] returns the active piece to the position
            // smena_mesta_r saved. This loop reads every script_sh.fishks entry without a null
            // check.
            if (stol[1] == true && script_hod_kolokol.started_game == true)// сначала кнопки выбора ,потом кнопки смены фишки и белая в середину а потом выключить кнопки сборов
            {
                for (int y = 0; y < script_sh.fishks.Length; y++)
                {
                    script_sh.fishks[y].GetComponent<fishka>().buton_vibor_fishks.SetActive(false);
                    script_sh.fishks[y].GetComponent<fishka>().u_buton_vibor_fishks.SetActive(false);
                    script_sh.fishks[y].GetComponent<fishka>().Button_smena.SetActive(true);
                }
                fishka_aktive.transform.position = vector_smena_fishks_aktiv;
            }
            // Before the game starts, the active piece returns to vector_fishka_aktiv and every
            // piece's vibor flag is cleared.
            if (stol[1] == true && script_hod_kolokol.started_game == false)// сначала кнопки выбора ,потом кнопки смены фишки и белая в середину а потом выключить кнопки сборов
            {
                for (int y = 0; y < script_sh.fishks.Length; y++)
                {
                    if (script_sh.fishks[y])
                    {
                        script_sh.fishks[y].GetComponent<fishka>().buton_vibor_fishks.SetActive(false);
                        script_sh.fishks[y].GetComponent<fishka>().Button_smena.SetActive(false);
                    }
                }
                if (fishka_aktive)
                {
                    fishka_aktive.transform.position = vector_fishka_aktiv;
                }

                for (int i = 0; i < this.fishks.Length; i++)
                {
                    if (fishks[i])
                    {
                        fishks[i].GetComponent<fishka>().vibor = false;
                    }
                }
            }
            glav_ra.transform.position = new Vector3(glav_pk.transform.position.x, glav_ra.transform.position.y, glav_ra.transform.position.z);
            // At stol[1], each remaining piece ends with its choice buttons off and its swap
            // button on, whether or not the game has started.
            if (stol[1] == true)
            {
                button_help.SetActive(true);

                for (int y = 0; y < fishks.Length; y++)
                {
                    if (fishks[y])
                    {
                        script_sh.fishks[y].GetComponent<fishka>().buton_vibor_fishks.SetActive(false);
                        script_sh.fishks[y].GetComponent<fishka>().u_buton_vibor_fishks.SetActive(false);
                        script_sh.fishks[y].GetComponent<fishka>().Button_smena.SetActive(true);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Packs the active piece's filled slots into karts_bitva from index 0, then places them in a
    /// row at y 2, z -9, 2.8 apart.
    /// </summary>
    public void sortirovka_karts_bitva()
    {
        int kol_karts = 0;
        int kol_slot = 0;
        script_fishka = fishka_aktive.GetComponent<fishka>();// активная фишка ходит
        for (int i = 0; i < 8; i++)// 
        {
            if (script_fishka.karts[i] != null)
            {
                kol_karts += 1;
                karts_bitva[kol_slot] = script_fishka.karts[i];// ставим на поле боя
                kol_slot += 1;
            }
        }

        // Lays the row out, then shifts it right by half its span. With 3 cards, a = -8.4 gives x
        // -8.4, -5.6, -2.8, and adding (3-1)*2.8/2 = 2.8 gives -5.6, -2.8, 0.
        float a = (0 - (2.8f * kol_karts));
        for (int i = 0; i < kol_karts; i++)
        {
            karts_bitva[i].transform.position = new Vector3(a + 2.8f * i, 2, -9f);// Ставим в первую позицию на поле боя (iя позиция)!
        }
        for (int i = 0; i < kol_karts; i++)// ставим в центр всех в зависимости что "есть"
        {
            karts_bitva[i].transform.position = new Vector3(karts_bitva[i].transform.position.x + ((kol_karts - 1) * 2.8f) / 2, karts_bitva[i].transform.position.y, karts_bitva[i].transform.position.z);
            karts_bitva[i].transform.rotation = Quaternion.Euler(karts_bitva[i].transform.rotation.x + 50, 180, karts_bitva[i].transform.rotation.y);
        }
    }
    public void ra_sortirovka_karts_bitva()
    {

        int kol_karts = 0;
        for (int i = 0; i < script_ra_fishka_aktiv.karts.Length; i++)// активная фишка ходит
        {
            if (script_ra_fishka_aktiv.karts[i] != null)
            {
                // Packs the opponent's cards without gaps. Later indices keep whatever entries
                // they had before, so only the first kol_karts are laid out below.
                ra_karts_bitva_inventar[kol_karts] = script_ra_fishka_aktiv.karts[i];//распологаем по порядку как у ра
                kol_karts += 1;
            }
        }
        //свойства
        for (int i = 0; i < kol_karts; i++)
        {
            if (ra_karts_bitva_inventar[i] != null)
            {
                ra_karts_bitva_inventar[i].transform.rotation = Quaternion.Euler(85, 0, 0);
                ra_karts_bitva_inventar[i].transform.position = new Vector3((-1.05f + 2.8f * i), 2.5f, 9.5f);// Ставим в первую позицию на поле боя (iя позиция)!
            }
        }
        // Shifts the row left by kol_karts*2.8/2. With 4 cards, x -1.05, 1.75, 4.55, 7.35 minus
        // 5.6 become -6.65, -3.85, -1.05, 1.75, at y 2.5 and z 9.5.
        for (int i = 0; i < kol_karts; i++)// ставим в центр всех в зависимости что "есть"
        {
            if (ra_karts_bitva_inventar[i] != null)
            {
                ra_karts_bitva_inventar[i].transform.position = new Vector3(ra_karts_bitva_inventar[i].transform.position.x - ((kol_karts) * 2.8f) / 2, ra_karts_bitva_inventar[i].transform.position.y, ra_karts_bitva_inventar[i].transform.position.z);
            }
        }


    }
    /// <summary>
    /// At stol[0], moves the raised card into the clicked battle slot if that slot is empty and the
    /// card is not already in any slot. The card leaves the active piece's deck, and its stats go
    /// to the bitva arrays at the slot's index.
    /// </summary>
    public void bitva_slot_pet(GameObject slot)
    {
        if (stol[0] == true)
        {
            if (kart_vibor_bitva != null)
            {
                bool flag = true;
                for (int i = 0; i < karts_bitva_v_slot.Length; i++)
                {
                    if (karts_bitva_v_slot[i] == kart_vibor_bitva)
                    {
                        flag = false;
                    }
                }
                if (flag == true)// карта уже в слоте
                {
                    for (int i = 0; i < slot_bitva.Length; i++)
                    {
                        if (slot_bitva[i] == slot && karts_bitva_v_slot[i] == null)
                        {
                            if (kart_vibor_bitva != karts_bitva_v_slot[i])//1 не имеет кариу 
                            {
                                karts_bitva_v_slot[i] = kart_vibor_bitva;
                                kart_vibor_bitva.transform.position = new Vector3(slot.transform.position.x, (slot.transform.position.y + 1.2f), slot.transform.position.z);
                                kart_vibor_bitva.transform.rotation = Quaternion.Euler(45, 180, 0);
                                // script_fishka is the active piece as refreshed by FixedUpdate.
                                // The card's deck index i1 maps to battle slot index i when the
                                // stats are copied.
                                for (int i1 = 0; i1 < 8; i1++)
                                {
                                    if (script_fishka.karts[i1] == kart_vibor_bitva)
                                    {
                                        script_fishka.karts[i1] = null;// нет карты в колоде!
                                        bitva_damage[i] = script_fishka.damage[i1];//
                                        bitva_hp[i] = script_fishka.hp[i1];//
                                        bitva_stamina[i] = script_fishka.stamina[i1];// хп наверное на поле ра боя!
                                    }
                                }
                                // Clearing the pick ends placement; the card stays 1.2 above its
                                // slot, turned to 45 degrees.
                                kart_vibor_bitva = null;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs only while spawn_karts_ra is set, then clears it. For each of the five ra pieces, it
    /// spawns eight cards through spawnkarts.kliK, hides them, and stores them with their stats.
    /// </summary>
    public void ra_take_karts()// ра добавление колды спавн слоты и часть в руку
    {
        if (spawn_karts_ra)
        {
            for (int i = 0; i < 5; i++)
            {
                for (int i1 = 0; i1 < 8; i1++)//спавн карт в руку + в колоды
                {
                    script_ra_fishka_aktiv = ra_fishks[0].GetComponent<ra_fishka>();// активная фишка
                    // can_spwn_karts_ra is true only for the duration of each kliK call.
                    can_spwn_karts_ra = true;
                    script_spawnkarts.kliK();
                    script_spawnkarts.new_kart.transform.SetParent(glav_ra.transform, false);
                    // Local x starts at -21 + 2.8*i1 and is then raised by karts.Length*2.8/2.
                    // With eight slots that adds 11.2, so i1 = 0 gives -9.8 and i1 = 7 gives 9.8.
                    script_spawnkarts.new_kart.transform.localPosition = new Vector3(-21f + 2.8f * i1, 2.5f, 12.5f);
                    script_spawnkarts.new_kart.transform.rotation = Quaternion.Euler(85, 0, 0);
                    ra_fishks[i].GetComponent<ra_fishka>().karts[i1] = script_spawnkarts.new_kart;
                    // new_kart is cleared before the stats are copied; the stats are read from
                    // spawnkarts.damage, hp and stamina, which stay as the spawn left them.
                    script_spawnkarts.new_kart = null;
                    ra_fishks[i].GetComponent<ra_fishka>().damage[i1] = script_spawnkarts.damage;
                    ra_fishks[i].GetComponent<ra_fishka>().hp[i1] = script_spawnkarts.hp;
                    ra_fishks[i].GetComponent<ra_fishka>().stamina[i1] = script_spawnkarts.stamina;
                    ra_fishks[i].GetComponent<ra_fishka>().karts[i1].transform.localPosition = new Vector3(ra_fishks[i].GetComponent<ra_fishka>().karts[i1].transform.localPosition.x + ra_fishks[i].GetComponent<ra_fishka>().karts.Length * 2.8f / 2, ra_fishks[i].GetComponent<ra_fishka>().karts[i1].transform.localPosition.y, ra_fishks[i].GetComponent<ra_fishka>().karts[i1].transform.localPosition.z);
                    ra_fishks[i].GetComponent<ra_fishka>().kol_karts += 1;
                    ra_fishks[i].GetComponent<ra_fishka>().karts[i1].SetActive(false);

                    can_spwn_karts_ra = false;
                }

            }
            // script_ra_fishka_aktiv is always ra_fishks[0] here, so only that piece's eight cards
            // end up visible.
            for (int i1 = 0; i1 < 8; i1++)
            {
                script_ra_fishka_aktiv.karts[i1].SetActive(true);
            }
            //можно раздать по 2-3 карты сразу!
            spawn_karts_ra = false;
        }
    }
    public void look_dawn_stol_sh()
    {
        if (stol[2] == true)
        {
            // The camera rig's position picks the direction: anywhere except the top-view spot
            // switches to top view, and being there returns to stol_vector[2].
            if (glav_pk.transform.position != vector_look_dawn_stol_sh)
            {
                button_l.SetActive(false);
                button_r.SetActive(false);
                for (int i = 0; i < fishks.Length; i++)
                {
                    if (script_sh.fishks[i])
                    {
                        script_sh.fishks[i].GetComponent<fishka>().u_buton_vibor_fishks.SetActive(true);
                        script_sh.fishks[i].GetComponent<fishka>().buton_vibor_fishks.SetActive(false);
                    }
                }
                bool_look_dawn_stol_sh = true;
                // Negating y mirrors the look button, so two toggles put it back.
                button_look.transform.localPosition = new Vector3(0, (button_look.transform.localPosition.y) * -1, 0);
                glav_camera.transform.rotation = Quaternion.Euler(82, 0, 0);
                glav_pk.transform.position = vector_look_dawn_stol_sh;
                for (int i = 0; i < fishks.Length; i++)
                {
                    if (fishks[i])
                    {
                        fishks[i].GetComponent<fishka>().mu_number.transform.localPosition = new Vector3(3, -2, 0);
                        fishks[i].GetComponent<fishka>().mu_number.transform.localRotation = Quaternion.Euler(0, -90, 180);
                    }
                }
                // The lamp drops 7.2 in top view and rises 7.2 on return. FixedUpdate sets only
                // its x and z, so this offset stays.
                light_lampa.transform.localPosition = new Vector3(light_lampa.transform.localPosition.x, (light_lampa.transform.localPosition.y) - 7.2f, light_lampa.transform.localPosition.z);
            }
            else
            {
                button_l.SetActive(true);
                button_r.SetActive(true);

                for (int i = 0; i < fishks.Length; i++)
                {
                    if (fishks[i])
                    {
                        script_sh.fishks[i].GetComponent<fishka>().u_buton_vibor_fishks.SetActive(true);
                        script_sh.fishks[i].GetComponent<fishka>().buton_vibor_fishks.SetActive(true);
                    }
                }
                bool_look_dawn_stol_sh = false;
                button_look.transform.localPosition = new Vector3(0, (button_look.transform.localPosition.y) * -1, 0);
                glav_camera.transform.rotation = Quaternion.Euler(28, 0, 0);
                glav_pk.transform.position = stol_vector[2];
                for (int i = 0; i < fishks.Length; i++)
                {
                    if (fishks[i])
                    {
                        fishks[i].GetComponent<fishka>().mu_number.transform.localPosition = new Vector3(4.5f, 0, 0);
                        fishks[i].GetComponent<fishka>().mu_number.transform.localRotation = Quaternion.Euler(90, 0, -90);
                    }
                }
                light_lampa.transform.localPosition = new Vector3(light_lampa.transform.localPosition.x, (light_lampa.transform.localPosition.y) + 7.2f, light_lampa.transform.localPosition.z);
            }

            // The tutorial hint is shown once. Its flag clears on the first pass through the loop,
            // and its text starts once, after the loop.
            if(script_ra_sey.obuchenie_verh == true)
            {
                for (int i = 0; i < pokaz_vozmojno.Length; i ++)
                {
                    pokaz_vozmojno[i].SetActive(true);
                    script_ra_sey.obuchenie_verh = false;
                }
                script_ra_sey.print_sujet(48, 0);
            }

        }
    }
    /// <summary>
    /// After the game starts, shows every square marker in pokaz_vozmojno and prints reply 56.
    /// </summary>
    public void pokaz_kletok()
    {
        if (script_hod_kolokol.started_game == true)
        {
            for (int i = 0; i < this.pokaz_vozmojno.Length; i++)
            {
                pokaz_vozmojno[i].SetActive(true);
            }
            script_ra_sey.print_text_reakc(56, 0);
        }
    }

    public void ra_hod()// ра совершает ход (0-3 действий) 
    {

    }
    /// <summary>
    /// exit and play_to_game only set the static flag that the next Start reads.
    /// </summary>
    public void exit()
    {
        play_sujet = false;
    }

    public void play_to_game()
    {
        play_sujet = true;
    }

    /// <summary>
    /// Enters the tutorial choice mode that brevnopokaz.karts_slot_bitva checks, prints reply 57
    /// and calls bitva.exit.
    /// </summary>
    public void help_karts()
    {
        vibor_obuchenie = true;
        script_ra_sey.print_text_reakc(57, 0);
        script_bitva.exit();
    }
}
