/*
 * Sets up a board with cells indexed 0 to 7 on x and z, and runs the moves on it. Start fills the
 * world coordinates for each index and spawns the two base objects and the player pieces. It then
 * adds five opponent pieces in the first two rows and seven attempted block clusters. The rest
 * handles play: putting a selected player piece on row 6 or 7 from a button, stepping a player
 * piece, and stepping an opponent piece toward the nearest player piece. Grid cells live in int
 * arrays that share an index with the object arrays. A move onto the other side's piece starts a
 * battle by writing shared state on the centr component. Start must run first, because every other
 * method reads the coordinates and component references it sets.
 */
using System;
using UnityEngine;

public class shahmots_stol : MonoBehaviour
{
    /// <summary>
    /// Map a board index to a world coordinate. Start overwrites whatever the inspector held, so
    /// only the array lengths matter. Code below indexes up to 7, so both arrays need at least
    /// eight entries; only then does the nested loop in Start reach (7,7).
    /// </summary>
    public float[] stol_position_z;
    public float[] stol_position_x;

    /// <summary>
    /// Scratch draw from random(). In put_blok_1x1 it is also the cursor of the growing chain: each
    /// placed block writes its cell back here, so the next step extends from it. The parameters of
    /// generated_ra_fishks hide these fields inside that method.
    /// </summary>
    public int random_x;
    public int random_z;
    /// <summary>
    /// Grid cells of the opponent pieces, filled in creation order by generated_ra_fishks. Slots
    /// not yet filled read (0,0), and the scans that walk every slot also see these zeros.
    /// </summary>
    public int[] ra_fishks_position_x = new int[5];
    public int[] ra_fishks_position_z = new int[5];

    /// <summary>
    /// Grid cells of the player pieces, at the same index as fishks. put_fishka_stol_sh writes the
    /// first cell (row 6 or 7) and fishka_hod advances it. ra_fishk_hod compares against these
    /// cells to detect an attack. Entries for pieces not yet placed read (0,0).
    /// </summary>
    public int[] fishks_position_x = new int[5];
    public int[] fishks_position_z = new int[5];

    /// <summary>
    /// Number of blocks placed so far, which is also the next free slot in the block arrays. Start
    /// calls put_blok_1x1 seven times, and one call places a seed plus at most three chain blocks,
    /// so at most 28 of the 36 slots get used. Scans that loop to Length instead of this count also
    /// visit unused (0,0) slots.
    /// </summary>
    public int blok_1x1_kol;
    public int[] blok_1x1_position_x = new int[36];
    public int[] blok_1x1_position_z = new int[36];

    /// <summary>
    /// Count of opponent pieces created, and the slot the next one goes into. generated_ra_fishks
    /// stops creating at 5.
    /// </summary>
    public int ra_kol_fishks;

    /// <summary>
    /// Per-piece permission checked by fishka_hod. Start reallocates it with every entry false.
    /// This class only ever sets entries false, and a completed step clears the entry again.
    /// </summary>
    public bool[] fishka_can_hod = new bool[5];

    /// <summary>
    /// Player pieces put on the board through put_fishka_stol_sh, at the same index as fishks.
    /// </summary>
    public GameObject[] fishks_stol_sh = new GameObject[5];
    /// <summary>
    /// Scene objects at the same index as the position arrays. Start stores each clone here and in
    /// the matching script_centr array, so both views hold the same objects.
    /// </summary>
    public GameObject[] ra_fishks;
    public GameObject[] fishks;

    public GameObject[] blok_1x1 = new GameObject[36];
    public GameObject prefab_blok;

    public GameObject prifab_fishk;
    public GameObject ra_prifab_fishk;

    /// <summary>
    /// These start as the prefab references. Start replaces each one with its scene clone.
    /// </summary>
    public GameObject ra_base_fishks;
    public GameObject base_fishks;

    public Vector3[] nachalo_fishks_position = new Vector3[5];
    /// <summary>
    /// Spawn points for player pieces; Start skips slot 0. The array length also sets how many
    /// opponent slots generated_ra_fishks compares a candidate against.
    /// </summary>
    public Vector3[] start_fishks_position;

    /// <summary>
    /// Fetched in Start with GetComponent, so these come from the same GameObject as this script.
    /// Every other method here dereferences them.
    /// </summary>
    public centr script_centr;
    public hod_kolokol script_hod_kolokol;

    public int position_slot_vibor_x;
    public int position_slot_vibor_y;

    /// <summary>
    /// Builds the board in a fixed order. Coordinates come first, since every placement below reads
    /// them. Then come the bases, the player pieces and the five opponent pieces. The blocks come
    /// last, because put_blok_1x1 avoids opponent cells and stops its chains at them.
    /// </summary>
    public void Start() //start
    {
        script_centr = GetComponent<centr>();
        script_hod_kolokol = GetComponent<hod_kolokol>();

        for (int  i = 0; i < stol_position_x.Length; i++)
        {
            // Columns step +2.5 in x and rows −2.5 in z from a fixed origin. For index 3 this
            // gives x = 39.139 + 7.5 = 46.639 and z = 10.182 − 7.5 = 2.682.
            stol_position_x[i] = 39.139f + 2.5f * i;
            stol_position_z[i] = 10.182f - 2.5f * i;
        }
        //generation pole

        //start fishjs 
        for (int i = 0; i < stol_position_x.Length; i++)
        {
            // The double loop visits every cell but acts only at (0,0) and (7,7), the two cells
            // put_blok_1x1 refuses as seed cells.
            for (int a = 0; a < stol_position_z.Length; a++)
            {
                if (i == 0 && a == 0)
                {
                    // Instantiate returns the clone and the field is overwritten with it. After
                    // Start the field refers to the scene copy, not the prefab.
                    ra_base_fishks = Instantiate(ra_base_fishks);
                    ra_base_fishks.transform.position = new Vector3(stol_position_x[i], 0.2542001f, stol_position_z[a]);
                }
                if (i == 7 && a == 7)
                {
                    base_fishks = Instantiate(base_fishks);
                    base_fishks.transform.position = new Vector3(stol_position_x[i], 0.2542001f, stol_position_z[a]);
                }
            }
        }
        //generation fishks
        for (int a = 1; a < start_fishks_position.Length; a++)
        {
            // Slot 0 is skipped, so pieces are created from index 1 up, and fishks[0] is not
            // filled here. Each clone goes into both arrays so the two stay index-aligned.
            script_centr.fishks[a] = Instantiate(prifab_fishk);
            script_centr.fishks[a].transform.position = start_fishks_position[a];
            fishks[a] = script_centr.fishks[a];
            fishks[a].name = "fishka_" + a;
            // The shown number is one more than the index: fishka_1 shows 2.
            fishks[a].GetComponent<fishka>().mu_number.text = (a + 1).ToString();
        }
        // Reallocated after spawning so its length follows script_centr.fishks. The new array
        // starts with every entry false.
        fishka_can_hod = new bool[script_centr.fishks.Length];
        //start fishks

        for (int i = 0; i < 5; i++)
        {
            // Each call with (0,0) makes generated_ra_fishks draw a random cell and place one
            // piece, so five calls fill the five opponent slots.
            generated_ra_fishks(0, 0);
        }
        //generation random_fishks

        for(int i = 0; i < 7; i++)
        {
            // Seven attempts, but an attempt can end without a block, so fewer than seven clusters
            // may appear.
            put_blok_1x1();
        }
        //generation blocks 1x1
    }
    /// <summary>
    /// Places one opponent piece at (random_x, random_z) if that cell is usable. Otherwise it draws
    /// a new cell through random_generated, which calls back here, and this repeats until a usable
    /// cell comes up. (0,0) is never placed: it acts as the request for a fresh draw. A candidate
    /// is usable when it differs from every compared opponent cell. After a redraw, the calling
    /// frame broke out of its loop with cou_prov_pos short of the length, so only the innermost
    /// call places the piece.
    /// </summary>
    public void generated_ra_fishks(int random_x, int random_z)
    {
        
        if (ra_kol_fishks < 5)
        {
            int cou_prov_pos = 0;
            for (int i = 0; i < start_fishks_position.Length; i++)
            {
                if(random_x == 0 && random_z == 0)
                {
                    random_generated();
                    break;
                }
                else if (ra_fishks_position_x[i] == random_x && random_z == ra_fishks_position_z[i])
                {
                    random_generated();
                    break;
                }
                else
                {
                    cou_prov_pos += 1;
                }
            }
            // cou_prov_pos reaches the length only when the loop finished without a break, meaning
            // no match. Example, with five slots compared: candidate (4,1) against stored (2,0),
            // (5,1) and three unfilled (0,0) slots counts up to 5 and is placed at slot
            // ra_kol_fishks.
            if (cou_prov_pos == start_fishks_position.Length)
            {
                ra_fishks_position_x[ra_kol_fishks] = random_x;
                ra_fishks_position_z[ra_kol_fishks] = random_z;

                script_centr.ra_fishks[ra_kol_fishks] = Instantiate(ra_prifab_fishk);
                // The world position is read back from the stored grid cell through
                // stol_position_x/z, so the transform and the stored cell agree.
                script_centr.ra_fishks[ra_kol_fishks].transform.position = new Vector3(stol_position_x[ra_fishks_position_x[ra_kol_fishks]], 0.2542001f, stol_position_z[ra_fishks_position_z[ra_kol_fishks]]);
                ra_fishks[ra_kol_fishks] = script_centr.ra_fishks[ra_kol_fishks];
                ra_fishks[ra_kol_fishks].name = "ra_fishka_" + ra_kol_fishks;
                ra_kol_fishks += 1;
            }
        }
    }
    public void random_generated()
    {
        // Int Range excludes the upper bound, so x is 0..6 and z is 0..1. Opponent pieces
        // therefore start in the first two rows and never in column 7.
        int stol_x = UnityEngine.Random.Range(0, 7);
        int stol_z = UnityEngine.Random.Range(0, 2);
        generated_ra_fishks(stol_x, stol_z);
    }
    /// <summary>
    /// Button handler that puts the selected player piece (script_centr.vibor_fisks_sh) on a start
    /// cell. The button's name gives the cell: values from 70 mean row 7, the rest row 6, and the
    /// remainder is the column. Nothing happens unless a piece is selected and
    /// hod_kolokol.started_game is true. On success the cell goes into fishks_position and the
    /// piece into fishks_stol_sh. Its select button is then turned toward the board and the
    /// selection is cleared, so the next press needs a new selection.
    /// </summary>
    public void put_fishka_stol_sh(GameObject button)
    {
        if (script_centr.vibor_fisks_sh != null && script_hod_kolokol.started_game)
        {
            // int.Parse throws if the name is not an integer. Example: "73" gives row 7, column 3.
            int position_name = int.Parse(button.name);
            if (position_name >= 70)
            {
                position_name -= 70;

                for (int i = 0; i < fishks.Length; i++)
                {
                    // Finds the selected piece's index so its grid cell is written at the matching
                    // slot.
                    if (script_centr.vibor_fisks_sh == fishks[i])
                    {
                        bool zanyato = false;
                        // The cell is refused if any player piece or block already stands on row 7
                        // at this column. Unused slots read row 0, so they never match here.
                        for (int s = 0; s < fishks_position_x.Length; s++)
                        {
                            if (fishks_position_z[s] == 7 && fishks_position_x[s] == position_name) { zanyato = true; }
                        }
                        for (int s = 0; s < blok_1x1_position_x.Length; s++)
                        {
                            if (blok_1x1_position_z[s] == 7 && blok_1x1_position_x[s] == position_name) { zanyato = true; }
                        }
                        if (!zanyato)
                        {
                            fishks_position_z[i] = 7;
                            fishks_position_x[i] = position_name;

                            script_centr.vibor_fisks_sh.transform.position = new Vector3(stol_position_x[fishks_position_x[i]], 0.255f, stol_position_z[fishks_position_z[i]]);

                            // The column sets the select button's pose. Columns 6–7 put it at
                            // local z +0.5 tilted 135°. Columns 0–1 put it at z −0.5 tilted 45°.
                            // Columns 2–5 put it centred and higher at 90°. Example: column 6
                            // takes the first branch.
                            if (position_name > 5)
                            {
                                script_centr.fishks[i].GetComponent<fishka>().buton_vibor_fishks.transform.localPosition = new Vector3(0, 0.44f, 0.5f);
                                script_centr.fishks[i].GetComponent<fishka>().buton_vibor_fishks.transform.localRotation = Quaternion.Euler(135, 0, 0);
                            }
                            else if (position_name < 2)
                            {
                                script_centr.fishks[i].GetComponent<fishka>().buton_vibor_fishks.transform.localPosition = new Vector3(0, 0.44f, -0.5f);
                                script_centr.fishks[i].GetComponent<fishka>().buton_vibor_fishks.transform.localRotation = Quaternion.Euler(45, 0, 0);
                            }
                            else
                            {
                                script_centr.fishks[i].GetComponent<fishka>().buton_vibor_fishks.transform.localPosition = new Vector3(0, 0.94f, 0);
                                script_centr.fishks[i].GetComponent<fishka>().buton_vibor_fishks.transform.localRotation = Quaternion.Euler(90, 0, 0);
                            }
                            // The placed piece is stored, and the selection is cleared so this
                            // press cannot place it twice.
                            fishks_stol_sh[i] = script_centr.vibor_fisks_sh;
                            script_centr.vibor_fisks_sh = null;
                        }
                    }
                }
            }
            else
            {
                // Names below 70 map to row 6, e.g. "62" gives column 2. The code below repeats
                // the row-7 logic with row 6.
                position_name -= 60;
                for (int i = 0; i < fishks.Length; i++)
                {
                    if (script_centr.vibor_fisks_sh == fishks[i])
                    {
                        bool zanyato = false;
                        for (int s = 0; s < fishks_position_x.Length; s++)
                        {
                            if(fishks_position_z[s] == 6 && fishks_position_x[s] == position_name) { zanyato = true; }
                        }
                        for (int s = 0; s < blok_1x1_position_x.Length; s++)
                        {
                            if (blok_1x1_position_z[s] == 6 && blok_1x1_position_x[s] == position_name) { zanyato = true; Debug.Log(s); }
                        }
                        if (!zanyato)
                        {
                            fishks_position_z[i] = 6;
                            fishks_position_x[i] = position_name;

                            script_centr.vibor_fisks_sh.transform.position = new Vector3(stol_position_x[fishks_position_x[i]], 0.255f, stol_position_z[fishks_position_z[i]]);

                            if (position_name > 5)
                            {
                                script_centr.fishks[i].GetComponent<fishka>().buton_vibor_fishks.transform.localPosition = new Vector3(0, 0.44f, 0.5f);
                                script_centr.fishks[i].GetComponent<fishka>().buton_vibor_fishks.transform.localRotation = Quaternion.Euler(135, 0, 0);
                            }
                            else if (position_name < 2)
                            {
                                script_centr.fishks[i].GetComponent<fishka>().buton_vibor_fishks.transform.localPosition = new Vector3(0, 0.44f, -0.5f);
                                script_centr.fishks[i].GetComponent<fishka>().buton_vibor_fishks.transform.localRotation = Quaternion.Euler(45, 0, 0);
                            }
                            else
                            {
                                script_centr.fishks[i].GetComponent<fishka>().buton_vibor_fishks.transform.localPosition = new Vector3(0, 0.94f, 0);
                                script_centr.fishks[i].GetComponent<fishka>().buton_vibor_fishks.transform.localRotation = Quaternion.Euler(90, 0,   0);
                            }
                            fishks_stol_sh[i] = script_centr.vibor_fisks_sh;
                            script_centr.vibor_fisks_sh = null;
                        }
                    }
                }
            }
            // This sits outside the occupancy test, so it fires on the first handled press whether
            // or not a piece was placed. It then clears the flag, so print_sujet(53) runs once.
            if (script_centr.script_ra_sey.obuchenie_sh)
            {
                script_centr.script_ra_sey.print_sujet(53);
                script_centr.script_ra_sey.obuchenie_sh = false;
            }
        }
    }

    public void go_to(int position_x, int position_y)
    {
    }
    /// <summary>
    /// Draws a block candidate. Range's exclusive upper bound gives each axis 0..6.
    /// </summary>
    public void random()
    {
        random_x = UnityEngine.Random.Range(0, 7);
        random_z = UnityEngine.Random.Range(0, 7);
    }
    /// <summary>
    /// Tries to add one cluster of blocks. It draws a seed cell, retrying up to ten times while the
    /// draw is a corner, holds an opponent piece or holds a block. The first acceptable draw ends
    /// the search: the seed is placed only if none of its eight neighbours holds a block, otherwise
    /// the call adds nothing. After a seed, it draws one orthogonal direction that is on the board
    /// and not facing an adjacent opponent piece. The cluster then extends 1 to 3 cells that way,
    /// stopping early at an edge, a neighbouring block or an opponent piece ahead.
    /// </summary>
    public void put_blok_1x1()
    {
        random();
        // Redraws until the cell is not a corner. The loop below draws afresh on every pass, so
        // this result is overwritten.
        while (random_x == 0 && random_z == 0 || random_x == 7 && random_z == 7)
        {
            random();
        }
        //generation random position
        bool prov = true;
        int cou_whil = 0;

        while (prov)
        {
            random_x = UnityEngine.Random.Range(0, 7);
            random_z = UnityEngine.Random.Range(0, 7);

            bool zanyato = false;
            bool zanyato_blokom = false;
            if (random_x == 0 && random_z == 0 || random_x == 7 && random_z == 7) 
            {
                zanyato = true;
            }
            for (int s = 0; s < ra_fishks_position_x.Length; s++)
            {
                for (int i = 0; i < ra_fishks_position_z.Length; i++)
                {
                    // A square is rejected when an opponent piece stands on it; x and z come
                    // from the same piece's entry.
                    if (ra_fishks_position_x[s] == random_x && ra_fishks_position_z[s] == random_z) 
                    {
                        zanyato = true;
                    }
                }
            }
            // All 36 slots are checked, not just the first blok_1x1_kol. Unused slots read (0,0),
            // a corner already refused above, so they cannot reject a legal cell.
            for(int s = 0; s < blok_1x1_position_x.Length; s++)
            {
                for (int i = 0; i < blok_1x1_position_z.Length; i++)
                {
                    if (blok_1x1_position_x[s] == random_x && blok_1x1_position_z[s] == random_z)
                    {
                        zanyato_blokom = true;
                    }
                }
            }
            // prov is cleared as soon as the cell itself is free. The loop therefore ends after
            // this pass even if the neighbour test below refuses the seed, and in that case this
            // call places no block.
            if (!zanyato && !zanyato_blokom)
            {
                prov = false;
                bool generated_s = true;
                bool generated_v = true;
                bool generated_v_s = true;
                bool generated_i = true;
                bool generated_v_o = true;
                bool generated_n = true;
                bool generated_n_s = true;
                bool generated_n_i = true;

                // Each flag stands for one neighbour by its (x,z) offset: s (0,−1), v (+1,−1), v_s
                // (+1,0), i (+1,+1), v_o (0,+1), n (−1,+1), n_s (−1,0), n_i (−1,−1). A flag drops
                // when a block sits there, and the edge guards skip neighbours off the board.
                // Example: seed (3,4) with a block at (4,5) clears generated_i.
                if(random_z != 0)
                {
                    for (int i = 0; i < blok_1x1_position_x.Length; i++)
                    {
                        if (blok_1x1_position_x[i] == random_x && blok_1x1_position_z[i] + 1 == random_z)
                        {
                            generated_s = false;
                        }
                    }
                }
                if(random_z != 0 && random_x != 7)
                {
                    for (int i = 0; i < blok_1x1_position_x.Length; i++)
                    {
                        if (blok_1x1_position_x[i] == random_x + 1 && blok_1x1_position_z[i] + 1 == random_z)
                        {
                            generated_v = false;
                        }
                    }
                }
                if(random_x != 7)
                {
                    for (int i = 0; i < blok_1x1_position_x.Length; i++)
                    {
                        if (blok_1x1_position_x[i] == random_x + 1 && blok_1x1_position_z[i] == random_z)
                        {
                            generated_v_s = false;
                        }
                    }
                }
                if(random_z != 7 && random_x != 7)
                {
                    for (int i = 0; i < blok_1x1_position_x.Length; i++)
                    {
                        if (blok_1x1_position_x[i] == random_x + 1 && blok_1x1_position_z[i] - 1 == random_z)
                        {
                            generated_i = false;
                        }
                    }
                }
                if (random_z != 7)
                {
                    for (int i = 0; i < blok_1x1_position_x.Length; i++)
                    {
                        if (blok_1x1_position_x[i] == random_x && blok_1x1_position_z[i] - 1 == random_z)
                        {
                            generated_v_o = false;
                        }
                    }
                }
                if(random_z != 7 && random_x != 0)
                {
                    for (int i = 0; i < blok_1x1_position_x.Length; i++)
                    {
                        if (blok_1x1_position_x[i] == random_x - 1 && blok_1x1_position_z[i] - 1 == random_z)
                        {
                            generated_n = false;
                        }
                    }
                }
                if (random_x != 0)
                {
                    for (int i = 0; i < blok_1x1_position_x.Length; i++)
                    {
                        if (blok_1x1_position_x[i] == random_x - 1 && blok_1x1_position_z[i] == random_z)
                        {
                            generated_n_s = false;
                        }
                    }
                }
                if(random_z != 0 && random_x != 0)
                {
                    for (int i = 0; i < blok_1x1_position_x.Length; i++)
                    {
                        if (blok_1x1_position_x[i] == random_x - 1 && blok_1x1_position_z[i] + 1 == random_z)
                        {
                            generated_n_i = false;
                        }
                    }
                }

                // All eight neighbours must be free of blocks, so a new seed never touches an
                // existing block, even diagonally.
                if (generated_s && generated_n_s && generated_n && generated_v_o && generated_v && generated_v_s && generated_i && generated_n_i)
                {
                    blok_1x1[blok_1x1_kol] = Instantiate(prefab_blok);
                    blok_1x1_position_x[blok_1x1_kol] = random_x;
                    blok_1x1_position_z[blok_1x1_kol] = random_z;

                    // Blocks sit at height 0.755 on the cell centre. The count is raised right
                    // after, so the next block goes into the next slot.
                    blok_1x1[blok_1x1_kol].transform.position = new Vector3(stol_position_x[random_x], 0.755f, stol_position_z[random_z]);
                    blok_1x1_kol++;
                    prov = false;

                    // From here the same eight flags are reused as open directions for extending
                    // the cluster. All are true on entry, since the placement test required that,
                    // and these lines close the ones pointing off the board. Example: a seed at x
                    // = 0 closes n_s, n and n_i.
                    if (random_x == 0) { generated_n_s = false; generated_n = false; generated_n_i = false; }
                    if (random_x == 7) { generated_v_s = false; generated_v = false; generated_i = false; }
                    if (random_z == 0) { generated_s = false; generated_v = false; generated_n_i = false; }
                    if (random_z == 7){ generated_i = false; generated_n = false; generated_v_o = false; }

                    // Next, any direction whose neighbour cell holds an opponent piece is closed,
                    // so the cluster never starts toward a piece standing next to the seed.
                    if (random_z != 0)
                    {
                        for (int i = 0; i < ra_fishks_position_x.Length; i++)
                        {
                            if (ra_fishks_position_x[i] == random_x && ra_fishks_position_z[i] == random_z - 1)
                            {
                                generated_s = false;
                            }
                        }
                    }
                    if (random_z != 0 && random_x != 7)
                    {
                        for (int i = 0; i < ra_fishks_position_x.Length; i++)
                        {
                            if (ra_fishks_position_x[i] == random_x + 1 && ra_fishks_position_z[i] == random_z - 1)
                            {
                                generated_v = false;
                            }
                        }
                    }
                    if (random_x != 7)
                    {
                        for(int i = 0; i < ra_fishks_position_x.Length; i++)
                        {
                            if (ra_fishks_position_x[i] == random_x + 1 && ra_fishks_position_z[i] == random_z)
                            {
                                generated_v_s = false;
                            }
                        }
                    }
                    if (random_z != 7 && random_x != 7)
                    {
                        for (int i = 0; i < ra_fishks_position_z.Length; i++)
                        {
                            if (ra_fishks_position_x[i] == random_x + 1 && ra_fishks_position_z[i] == random_z + 1)
                            {
                                generated_i = false;
                            }
                        }
                    }
                    if(random_z != 7)
                    {
                        for (int i = 0; i < ra_fishks_position_z.Length; i++)
                        {
                            if (ra_fishks_position_x[i] == random_x && ra_fishks_position_z[i] == random_z + 1)
                            {
                                generated_v_o = false;
                            }
                        }
                    }
                    if (random_z != 7 && random_x != 0)
                    {
                        for (int i = 0; i < ra_fishks_position_z.Length; i++)
                        {
                            if (ra_fishks_position_x[i] == random_x - 1 && ra_fishks_position_z[i] == random_z + 1)
                            {
                                generated_n = false;
                            }
                        }
                    }
                    if (random_x != 0)
                    {
                        for (int i = 0; i < ra_fishks_position_z.Length; i++)
                        {
                            if (ra_fishks_position_x[i] == random_x - 1 && ra_fishks_position_z[i] == random_z)
                            {
                                generated_n_s = false;
                            }
                        }
                    }
                    if (random_z != 0 && random_x != 0)
                    {
                        for (int i = 0; i < ra_fishks_position_z.Length; i++)
                        {
                            if (ra_fishks_position_x[i] == random_x - 1 && ra_fishks_position_z[i] == random_z - 1)
                            {
                                generated_n_i = false;
                            }
                        }
                    }

                    // step counts the open orthogonal directions (below, above, right, left). The
                    // branch numbers are fixed: 0 extends down, 1 right, 2 up, 3 left. The draw
                    // picks one of the step open directions: it lies in 0..step−1 and steps past
                    // each closed branch number below it, so it lands on an open branch.
                    int step = 0;
                    if (generated_s) { step += 1; }
                    if (generated_v_o) { step += 1; }
                    if (generated_v_s) { step += 1; }
                    if (generated_n_s) { step += 1; }

                    // Worked case: a seed at z = 0 with no opponent near has s closed, so step = 3
                    // and the draw is 0..2. Draw 0 becomes 1 (right), draw 1 becomes 2 (up), and
                    // draw 2 becomes 3 (left).
                    int step_generated = UnityEngine.Random.Range(0, step);
                    if (!generated_s) { step_generated++; }
                    if (!generated_v_s && step_generated >= 1) { step_generated++; }
                    if (!generated_v_o && step_generated >= 2) { step_generated++; }

                    // Down branch: each pass tries the cell below the last placed block, with
                    // (random_x, random_z) as the cursor. The new cell's neighbours below, right
                    // and left are checked for blocks. Above is the cluster it grew from, so it is
                    // not checked. A failed check leaves the cursor unchanged, so later passes
                    // retest the same cell with the same result and the chain stops growing.
                    if (generated_s && step_generated == 0)
                    {
                        // Number of extra blocks to attempt, 1 to 3 (Range excludes 4).
                        int kol = UnityEngine.Random.Range(1, 4);
                        bool dalshe = true;
                        for (int i = 0; i < kol; i++)
                        {
                            int x = random_x;
                            int z = random_z - 1;

                            if (dalshe)
                            {
                                bool svobodno_s = true;
                                if(z != 0)
                                {
                                    for (int s = 0; s < blok_1x1_kol; s++)
                                    {
                                        if (blok_1x1_position_x[s] == x && blok_1x1_position_z[s] == z - 1)
                                        {
                                            svobodno_s = false;
                                        }
                                    }
                                }
                                bool svobodno_v_s = true;
                                if(x != 7)
                                {
                                    for (int s = 0; s < blok_1x1_kol; s++)
                                    {
                                        if (blok_1x1_position_x[s] == x + 1 && blok_1x1_position_z[s] == z)
                                        {
                                            svobodno_v_s = false;
                                        }
                                    }
                                }
                                bool svobodno_v_o = true;
                                bool svobodno_n_s = true;
                                if(x != 0)
                                {
                                    for (int s = 0; s < blok_1x1_kol; s++)
                                    {
                                        if (blok_1x1_position_x[s] == x - 1 && blok_1x1_position_z[s] == z)
                                        {
                                            svobodno_n_s = false;
                                        }
                                    }
                                }

                                if (svobodno_s && svobodno_v_s && svobodno_v_o && svobodno_n_s)
                                {
                                    // Once the chain has reached z = 0, the next cell proposed is
                                    // z = −1. It fails here, so nothing is placed and
                                    // stol_position is never indexed out of range.
                                    if (x >= 0 && z >= 0 && x <= 7 && z <= 7)
                                    {
                                        // A corner cell ends the chain at once through break.
                                        if (x == 0 && z == 0 || x == 7 && z == 7) { break; }
                                        else
                                        {
                                            blok_1x1[blok_1x1_kol] = Instantiate(prefab_blok);
                                            blok_1x1_position_x[blok_1x1_kol] = x;
                                            blok_1x1_position_z[blok_1x1_kol] = z;

                                            random_x = x;
                                            random_z = z;

                                            blok_1x1[blok_1x1_kol].transform.position = new Vector3(stol_position_x[x], 0.755f, stol_position_z[z]);
                                            blok_1x1_kol++;

                                            // dalshe goes false once an opponent piece sits on the
                                            // far side of the newest block or the chain hits the
                                            // board edge, so later iterations place nothing.
                                            for (int r = 0; r < ra_fishks_position_x.Length; r++)
                                            {
                                                if (x != 0 && z != 0 && ra_fishks_position_x[r] == x - 1 && ra_fishks_position_z[r] == z - 1) 
                                                {
                                                    dalshe = false;
                                                }
                                                if (z != 0 && ra_fishks_position_x[r] == x && ra_fishks_position_z[r] == z - 1)
                                                {
                                                    dalshe = false;
                                                }
                                                if (x != 7 && z != 0 && ra_fishks_position_x[r] == x + 1 && ra_fishks_position_z[r] == z - 1)
                                                {
                                                    dalshe = false;
                                                }
                                                if(z == 7) 
                                                { 
                                                    dalshe = false; 
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Right branch: the same pattern, stepping +1 in x. The new cell's neighbours
                    // below, right and above are checked for blocks, not the left one it grew
                    // from. The chain stops after a block whose column x+1 holds an opponent piece
                    // in any of the three rows around it, or once x reaches 7.
                    if (generated_v_s && step_generated == 1)
                    {

                        int kol = UnityEngine.Random.Range(1, 4);
                        bool dalshe = true;
                        for (int i = 0; i < kol; i++)
                        {
                            if (dalshe)
                            {
                                int x = random_x + 1;
                                int z = random_z;

                                bool svobodno_s = true;
                                if(z != 0)
                                {
                                    for (int s = 0; s < blok_1x1_kol; s++)
                                    {
                                        if (blok_1x1_position_x[s] == x && blok_1x1_position_z[s] == z - 1)
                                        {
                                            svobodno_s = false;
                                        }
                                    }
                                }
                                bool svobodno_v_s = true;
                                if(x != 7)
                                {
                                    for (int s = 0; s < blok_1x1_kol; s++)
                                    {
                                        if (blok_1x1_position_x[s] == x + 1 && blok_1x1_position_z[s] == z)
                                        {
                                            svobodno_v_s = false;
                                        }
                                    }
                                }
                                bool svobodno_v_o = true;
                                if(x != 0)
                                {
                                    for (int s = 0; s < blok_1x1_kol; s++)
                                    {
                                        if (blok_1x1_position_x[s] == x && blok_1x1_position_z[s] == z + 1)
                                        {
                                            svobodno_v_o = false;
                                        }
                                    }
                                }
                                if (svobodno_s && svobodno_v_s && svobodno_v_o)
                                {
                                    if (x >= 0 && z >= 0 && x <= 7 && z <= 7)
                                    {
                                        if (x == 0 && z == 0 || x == 7 && z == 7) 
                                        { 
                                            break; 
                                        }
                                        else
                                        {
                                            blok_1x1[blok_1x1_kol] = Instantiate(prefab_blok);
                                            blok_1x1_position_x[blok_1x1_kol] = x;
                                            blok_1x1_position_z[blok_1x1_kol] = z;

                                            random_x = x;
                                            random_z = z;

                                            blok_1x1[blok_1x1_kol].transform.position = new Vector3(stol_position_x[x], 0.755f, stol_position_z[z]);
                                            blok_1x1_kol++;
                                            for(int r = 0; r < ra_fishks_position_x.Length; r++)
                                            {
                                                if (x != 7 && z != 0 && ra_fishks_position_x[r] == x + 1 && ra_fishks_position_z[r] == z - 1)
                                                {
                                                    dalshe = false;
                                                }
                                                if (x != 7 && ra_fishks_position_x[r] == x + 1 && ra_fishks_position_z[r] == z)
                                                {
                                                    dalshe = false;
                                                }
                                                if (x != 7 && z != 7 && ra_fishks_position_x[r] == x + 1 && ra_fishks_position_z[r] == z + 1)
                                                {
                                                    dalshe = false;
                                                }
                                                if (x == 7) 
                                                { 
                                                    dalshe = false; 
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Up branch: steps +1 in z, checking the new cell's right, above and left
                    // neighbours for blocks. It stops after a block whose row z+1 holds an
                    // opponent piece in any of the three columns around it, or when z reaches 7.
                    if (generated_v_o && step_generated == 2)
                    {

                        int kol = UnityEngine.Random.Range(1, 4);
                        bool dalshe = true;
                        for (int i = 0; i < kol; i++)
                        {
                            int x = random_x;
                            int z = random_z + 1;

                            if (dalshe)
                            {
                                bool svobodno_s = true;
                                bool svobodno_v_s = true;
                                if(x != 7)
                                {
                                    for (int s = 0; s < blok_1x1_kol; s++)
                                    {
                                        if (blok_1x1_position_x[s] == x + 1 && blok_1x1_position_z[s] == z)
                                        {
                                            svobodno_v_s = false;
                                        }
                                    }
                                }
                                bool svobodno_v_o = true;
                                if(x != 0)
                                {
                                    for (int s = 0; s < blok_1x1_kol; s++)
                                    {
                                        if (blok_1x1_position_x[s] == x && blok_1x1_position_z[s] == z + 1)
                                        {
                                            svobodno_v_o = false;
                                        }
                                    }
                                }
                                bool svobodno_n_s = true;
                                if(x != 0)
                                {
                                    for (int s = 0; s < blok_1x1_kol; s++)
                                    {
                                        if (blok_1x1_position_x[s] == x - 1 && blok_1x1_position_z[s] == z)
                                        {
                                            svobodno_n_s = false;
                                        }
                                    }
                                }
                                if (svobodno_s && svobodno_v_s && svobodno_v_o && svobodno_n_s)
                                {
                                    if (x >= 0 && z >= 0 && x <= 7 && z <= 7)
                                    {
                                        blok_1x1[blok_1x1_kol] = Instantiate(prefab_blok);
                                        blok_1x1_position_x[blok_1x1_kol] = x;
                                        blok_1x1_position_z[blok_1x1_kol] = z;

                                        random_x = x;
                                        random_z = z;

                                        blok_1x1[blok_1x1_kol].transform.position = new Vector3(stol_position_x[x], 0.755f, stol_position_z[z]);
                                        blok_1x1_kol++;

                                        prov = false;

                                        for (int r = 0; r < ra_fishks_position_x.Length; r++)
                                        {
                                            if (x != 0 && z != 7 && ra_fishks_position_x[r] == x - 1 && ra_fishks_position_z[r] == z + 1)
                                            {
                                                dalshe = false;
                                            }
                                            if (z != 7 && ra_fishks_position_x[r] == x && ra_fishks_position_z[r] == z + 1)
                                            {
                                                dalshe = false;
                                            }
                                            if (x != 7 && z != 7 && ra_fishks_position_x[r] == x + 1 && ra_fishks_position_z[r] == z + 1)
                                            {
                                                dalshe = false;
                                            }
                                            if (z == 7) { dalshe = false; }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Left branch: steps −1 in x, checking the new cell's below, above and left
                    // neighbours for blocks. It stops after a block whose column x−1 holds an
                    // opponent piece in any of the three rows around it, or once x reaches 0.
                    if (generated_n_s && step_generated == 3)
                    {

                        int kol = UnityEngine.Random.Range(1, 4);
                        bool dalshe = true;
                        for (int i = 0; i < kol; i++)
                        {
                            int x = random_x - 1;
                            int z = random_z;

                            if (dalshe)
                            {
                                bool svobodno_s = true;
                                if(z != 0)
                                {
                                    for (int s = 0; s < blok_1x1_kol; s++)
                                    {
                                        if (blok_1x1_position_x[s] == x && blok_1x1_position_z[s] == z - 1)
                                        {
                                            svobodno_s = false;
                                        }
                                    }
                                }
                                bool svobodno_v_s = true;
                                bool svobodno_v_o = true;
                                if(x != 0)
                                {
                                    for (int s = 0; s < blok_1x1_kol; s++)
                                    {
                                        if (blok_1x1_position_x[s] == x && blok_1x1_position_z[s] == z + 1)
                                        {
                                            svobodno_v_o = false;
                                        }
                                    }
                                }
                                bool svobodno_n_s = true;
                                if (x != 0)
                                {
                                    for (int s = 0; s < blok_1x1_kol; s++)
                                    {
                                        if (blok_1x1_position_x[s] == x - 1 && blok_1x1_position_z[s] == z)
                                        {
                                            svobodno_n_s = false;
                                        }
                                    }
                                }
                                if (svobodno_s && svobodno_v_s && svobodno_v_o && svobodno_n_s)
                                {
                                    if (x >= 0 && z >= 0 && x <= 7 && z <= 7)
                                    {
                                        if (x == 0 && z == 0 || x == 7 && z == 7) { break; }
                                        else
                                        {
                                            blok_1x1[blok_1x1_kol] = Instantiate(prefab_blok);
                                            blok_1x1_position_x[blok_1x1_kol] = x;
                                            blok_1x1_position_z[blok_1x1_kol] = z;

                                            random_x = x;
                                            random_z = z;

                                            blok_1x1[blok_1x1_kol].transform.position = new Vector3(stol_position_x[x], 0.755f, stol_position_z[z]);
                                            blok_1x1_kol++;
                                            prov = false;
                                            for (int r = 0; r < ra_fishks_position_x.Length; r++)
                                            {
                                                if (x != 0 && z != 0 && ra_fishks_position_x[r] == x - 1 && ra_fishks_position_z[r] == z - 1)
                                                {
                                                    dalshe = false;
                                                }
                                                if (x != 0 && ra_fishks_position_x[r] == x - 1 && ra_fishks_position_z[r] == z)
                                                {
                                                    dalshe = false;
                                                }
                                                if (x != 0 && z != 7 && ra_fishks_position_x[r] == x - 1 && ra_fishks_position_z[r] == z + 1)
                                                {
                                                    dalshe = false;
                                                }
                                                if (x == 0) 
                                                { 
                                                    dalshe = false; 
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    prov = false;
                }
            }
            // Ten passes at most. After the tenth, cou_whil is 10 and the loop exits even if every
            // draw was refused, leaving the call without a block.
            cou_whil += 1;
            if (cou_whil > 9) { prov = false; }
        }
    }

    /// <summary>
    /// Steps a player piece by the offset (button_position_x, button_position_z). The piece must
    /// match an entry of fishks whose fishka_can_hod is true, and the target must be on the board.
    /// A block or another player piece on the target refuses the move. An opponent piece on the
    /// target starts a battle in which that opponent defends, and the player piece stays put.
    /// Otherwise the piece moves, loses its permission for this turn and is deselected.
    /// </summary>
    public void fishka_hod(GameObject fishka, int button_position_x, int button_position_z)
    {
        bool generated_hod = true;
        bool generated_ra_atak = false;
        for (int i = 0; i < fishks.Length; i++)
        {
            if (fishks[i] == fishka && fishka_can_hod[i])
            {
                // Example: a piece at (3,6) with offset (0,−1) targets (3,5). Offset (0,+2) from
                // row 6 targets row 8 and is ignored.
                if(fishks_position_x[i] + button_position_x >= 0 && fishks_position_x[i] + button_position_x <= 7 && 
                    fishks_position_z[i] + button_position_z >= 0 && fishks_position_z[i] + button_position_z <= 7)
                {
                    // Only placed blocks (the first blok_1x1_kol slots) are compared.
                    for (int a = 0; a < blok_1x1_kol; a++)
                    {
                        if (blok_1x1_position_x[a] == fishks_position_x[i] + button_position_x
                            && blok_1x1_position_z[a] == fishks_position_z[i] + button_position_z)
                        {
                            generated_hod = false;
                        }
                    }
                    // An opponent cell matches only while its object still exists. The battle is
                    // set up right here inside the scan, before the player-piece check below.
                    for (int a = 0; a < ra_fishks.Length; a++)
                    {
                        if (ra_fishks_position_x[a] == fishks_position_x[i] + button_position_x
                            && ra_fishks_position_z[a] == fishks_position_z[i] + button_position_z && ra_fishks[a] != null)
                        {
                            generated_ra_atak = true;

                            script_centr.ra_fishka_aktiv = ra_fishks[a];
                            script_centr.script_ra_fishka_aktiv = ra_fishks[a].GetComponent<ra_fishka>();

                            // The attacked opponent takes the defending role (zashita true, atak
                            // false), the reverse of what ra_fishk_hod sets when the opponent
                            // attacks.
                            script_centr.script_ra.zashita = true;
                            script_centr.script_ra.atak = false;

                            if (script_centr.script_ra_sey.obuchenie_bitva)
                            {
                                script_centr.script_ra_sey.obuchenie_bitva = false;
                                script_centr.script_ra_sey.print_sujet(76);
                            }
                            // The same starting turn flags ra_fishk_hod sets: bitva_pk_can_hod
                            // true, bitva_ra_can_hod false.
                            script_centr.bitva = true;
                            script_centr.bitva_pk_can_hod = true;
                            script_centr.bitva_ra_can_hod = false;

                            // Only the attacked opponent's cards stay visible. Every other live
                            // opponent has all its cards hidden; null card slots are skipped.
                            for (int s = 0; s < ra_fishks.Length; s++)
                            {
                                if (ra_fishks[s] != null)
                                {
                                    if (ra_fishks[a] != ra_fishks[s])
                                    {
                                        Debug.Log(s);
                                        for (int k = 0; k < ra_fishks[s].GetComponent<ra_fishka>().karts.Length; k++)
                                        {
                                            if (ra_fishks[s].GetComponent<ra_fishka>().karts[k]) { ra_fishks[s].GetComponent<ra_fishka>().karts[k].SetActive(false); }
                                        }
                                    }
                                    else
                                    {
                                        for (int x = 0; x < script_centr.script_ra_fishka_aktiv.karts.Length; x++)
                                        {
                                            if (script_centr.script_ra_fishka_aktiv.karts[x])
                                            {
                                                script_centr.script_ra_fishka_aktiv.karts[x].SetActive(true);
                                            }
                                        }
                                    }
                                }
                            }

                            // The centr and bitva calls run in this order: look_dawn_stol_sh only
                            // when its flag is set, then smena_mesta_l, then ra_put_karts_bitva.
                            if (script_centr.bool_look_dawn_stol_sh) { script_centr.look_dawn_stol_sh(); }

                            script_centr.smena_mesta_l();

                            script_centr.script_bitva.ra_put_karts_bitva();
                        }
                    }
                    // Any player piece on the target refuses the step. With an offset of (0,0),
                    // that includes this piece itself.
                    for (int a = 0; a < fishks.Length; a++)
                    {
                        if (fishks[a] != null && fishks_position_z[a] == fishks_position_z[i] + button_position_z
                            && fishks_position_x[a] == fishks_position_x[i] + button_position_x)
                        {
                            generated_hod = false;
                        }
                    }
                    // When an attack was found, the move is not carried out: the position and
                    // fishka_can_hod stay as they were.
                    if (generated_hod)
                    {
                        if (!generated_ra_atak)
                        {
                            fishks_position_x[i] = fishks_position_x[i] + button_position_x;
                            fishks_position_z[i] = fishks_position_z[i] + button_position_z;
                            fishka_can_hod[i] = false;
                            // Only this path spends the move. The new y is the current height
                            // minus 1, a change relative to the current height rather than a fixed
                            // value.
                            fishks[i].transform.position = new Vector3(stol_position_x[fishks_position_x[i]], fishks[i].transform.position.y - 1, stol_position_z[fishks_position_z[i]]);
                            fishks[i].GetComponent<fishka>().vibor = false;
                        }
                        else
                        {
                            Debug.Log("atak");
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Moves opponent piece vf one step toward the nearest player piece. It marks which of the
    /// eight surrounding cells are open, then picks the player piece at the smallest world distance
    /// (at random among exact ties). It then takes the open cell whose centre is nearest to that
    /// piece. If that cell holds a player piece, a battle starts with the opponent attacking and
    /// nothing moves. If no cell is open, the call just returns; otherwise the stored cell and the
    /// transform are updated.
    /// </summary>
    public void ra_fishk_hod(int vf)
    {
        // The nine slots cover the 3×3 square around the piece row by row. s = 0..2 is row z−1,
        // 3..5 is row z and 6..8 is row z+1, each with columns x−1, x, x+1. Example: at (3,1),
        // slot 7 is (3,2).
        int[] position_x_new = new int[9];
        int[] position_z_new = new int[9];
        bool[] generated_hod = new bool[9];
        for (int s = 0; s < generated_hod.Length; s++)
        {
            generated_hod[s] = true;
        }
        for (int s = 0; s < 9; s++)
        {
            if(s < 3)
            {
                for(int i = 0; i < ra_fishks.Length; i++)
                {
                    // Cells holding another opponent piece or a placed block are closed. Opponent
                    // entries count whether or not their object still exists. Player pieces are
                    // not checked, so a cell with a player piece stays open, which is what lets a
                    // move become an attack.
                    if (ra_fishks_position_x[vf] - 1 + s == ra_fishks_position_x[i] && ra_fishks_position_z[vf] - 1 == ra_fishks_position_z[i])
                    {
                        generated_hod[s] = false;
                    }
                }
                for(int i = 0; i < blok_1x1_kol; i++)
                {
                    if (ra_fishks_position_x[vf] - 1 + s == blok_1x1_position_x[i] && ra_fishks_position_z[vf] - 1 == blok_1x1_position_z[i])
                    {
                        generated_hod[s] = false;
                    }
                }
            }
            if(s > 2 && s < 6)
            {
                for(int i = 0; i < ra_fishks.Length; i++)
                {
                    // In the middle row the piece's own entry matches at s = 4, so its own cell is
                    // always closed.
                    if(ra_fishks_position_x[vf] - 4 + s == ra_fishks_position_x[i] && ra_fishks_position_z[vf] == ra_fishks_position_z[i])
                    {
                        generated_hod[s] = false;
                    }
                }
                for(int i = 0;i < blok_1x1_kol; i++)
                {
                    if (ra_fishks_position_x[vf] - 4 + s == blok_1x1_position_x[i] && ra_fishks_position_z[vf] == blok_1x1_position_z[i])
                    {
                        generated_hod[s] = false;
                    }
                }
            }
            if(s > 5)
            {
                for(int i = 0; i < ra_fishks.Length; i++)
                {
                    if(ra_fishks_position_x[vf] - 7 + s == ra_fishks_position_x[i] && ra_fishks_position_z[vf] + 1 == ra_fishks_position_z[i])
                    {
                        generated_hod[s] = false;
                    }
                }
                for (int i = 0; i < blok_1x1_kol; i++)
                {
                    if (ra_fishks_position_x[vf] - 7 + s == blok_1x1_position_x[i] && ra_fishks_position_z[vf] + 1 == blok_1x1_position_z[i])
                    {
                        generated_hod[s] = false;
                    }
                }
            }
        }
        // Edge masks close the column or row that would fall off the board. Example: at x = 0,
        // slots 0, 3 and 6 (the x−1 column) close.
        if (ra_fishks_position_x[vf] == 0) 
        {
            generated_hod[0] = false;
            generated_hod[3] = false;
            generated_hod[6] = false;
        }
        if (ra_fishks_position_x[vf] == 7)
        {
            generated_hod[2] = false;
            generated_hod[5] = false;
            generated_hod[8] = false;
        }
        if (ra_fishks_position_z[vf] == 0)
        {
            generated_hod[0] = false;
            generated_hod[1] = false;
            generated_hod[2] = false;
        }
        if (ra_fishks_position_z[vf] == 7)
        {
            generated_hod[6] = false;
            generated_hod[7] = false;
            generated_hod[8] = false;
        }
        // Only open slots get coordinates. Closed slots keep 0, but every later read is guarded by
        // generated_hod or by num, which only ever names an open slot.
        for (int s = 0; s < 9; s++)
        {
            if(s < 3 && generated_hod[s])
            {
                position_x_new[s] = ra_fishks_position_x[vf] - 1 + s;
                position_z_new[s] = ra_fishks_position_z[vf] - 1;
            }
            if(s > 2 && s < 6 && generated_hod[s])
            {
                position_x_new[s] = ra_fishks_position_x[vf] - 4 + s;
                position_z_new[s] = ra_fishks_position_z[vf];
            }
            if(s > 5 && generated_hod[s])
            {
                position_x_new[s] = ra_fishks_position_x[vf] - 7 + s;
                position_z_new[s] = ra_fishks_position_z[vf] + 1;
            }
        }
        //random position

        bool[] prov_poz = new bool[fishks.Length];
        // prov_poz marks the player piece chosen as target; clos_position marks every piece tied
        // for the smallest distance.
        bool[] clos_position = new bool[fishks.Length];

        // 999 is the start value of the minimum search. prov_poz is still all false here, so every
        // non-null player piece is considered.
        float clos = 999;
        for (int i = 0; i < fishks.Length; i++)
        {
            if (!prov_poz[i] && fishks[i] != null)
            {
                if (Vector3.Distance(fishks[i].transform.position, ra_fishks[vf].transform.position) < clos)
                {
                    clos = Vector3.Distance(fishks[i].transform.position, ra_fishks[vf].transform.position);
                }
            }
        }
        for (int i = 0; i < fishks.Length; i++)
        {
            // Ties are found by exact float equality with the minimum.
            if (fishks[i] != null && Vector3.Distance(fishks[i].transform.position, ra_fishks[vf].transform.position) == clos)
            {
                clos_position[i] = true;
            }
        }
        int st = 0;
        for (int i = 0; i < fishks.Length; i++)
        {
            if (clos_position[i]) { st += 1; }
        }
        // Ties between equally near player pieces are broken uniformly at random. Range with int
        // bounds excludes st, so s indexes ravnye safely.
        if(st > 1)
        {
            int s = UnityEngine.Random.Range(0, st);
            int[] ravnye = new int[st];
            int ss = 0;
            for (int i = 0; i < fishks.Length; i++)
            {
                if (clos_position[i])
                {
                    ravnye[ss] = i;
                    ss += 1;
                }
            }
            prov_poz[ravnye[s]] = true;
        }
        else
        {
            // With one nearest piece, that piece is chosen directly. With none, no flag is set.
            for (int i = 0; i < fishks.Length; i++)
            {
                if (clos_position[i])
                {
                    prov_poz[i] = true;
                }
            }
        }

        //search clos fishk

        int blijaishaya = 0;
        // blijaishaya ends as the single piece picked above, or 0 if no player piece was flagged.
        for (int i = 0; i < fishks.Length; i++)
        {
            if (prov_poz[i] && clos_position[i])
            {
                blijaishaya = i;
            }
        }

        Vector3 kletka;

        // A second minimum search, this time over open cells, measured from the chosen player
        // piece.
        float clo = 999;
        int num = 0;

        for (int i = 0; i < generated_hod.Length; i++)
        {
            if (generated_hod[i])
            {
                // Every candidate centre uses height 0.5, so the height gap to the player piece is
                // the same for all of them and the ranking follows horizontal distance alone.
                // Example: opponent at (3,1), player at (3,4). Cell (3,2) is 5 units away
                // horizontally and (2,2) about 5.59, so slot 7 wins.
                kletka = new Vector3(stol_position_x[position_x_new[i]], 0.5f, stol_position_z[position_z_new[i]]);
                // The strict comparison keeps the lowest slot among equal distances.
                if (clo > Vector3.Distance(fishks[blijaishaya].transform.position, kletka)) 
                {
                    clo = Vector3.Distance(fishks[blijaishaya].transform.position, kletka);
                    num = i;
                }
            }
        }
        // With every candidate closed, the piece stays where it is.
        if (clo == 999) { return; }
        // Landing on a player piece turns the move into an attack. The opponent gets atak true,
        // both active pieces are recorded on centr, and the method returns before the position
        // update, so the opponent stays on its cell.
        for(int i = 0; i < fishks.Length; i++)
        {
            if(fishks[i] != null && fishks_position_x[i] == position_x_new[num] && fishks_position_z[i] == position_z_new[num])
            {
                script_centr.ra_fishka_aktiv = ra_fishks[vf];
                script_centr.script_ra_fishka_aktiv = ra_fishks[vf].GetComponent<ra_fishka>();

                script_centr.script_ra.zashita = false;
                script_centr.script_ra.atak = true;

                script_centr.bitva = true;
                script_centr.fishka_aktive = fishks[i];
                script_centr.script_fishka = fishks[i].GetComponent<fishka>();

                if (script_centr.script_ra_sey.obuchenie_bitva)
                {
                    script_centr.script_ra_sey.obuchenie_bitva = false;
                    script_centr.script_ra_sey.print_sujet(76);
                }
                script_centr.bitva_pk_can_hod = true;
                script_centr.bitva_ra_can_hod = false;

                // The same card visibility rule as an attack by a player piece, centred on
                // opponent vf.
                for (int b = 0; b < ra_fishks.Length; b++)
                {
                    if (ra_fishks[b] != null)
                    {
                        if (ra_fishks[vf] != ra_fishks[b])
                        {
                            for (int k = 0; k < ra_fishks[b].GetComponent<ra_fishka>().karts.Length; k++)
                            {
                                if (ra_fishks[b].GetComponent<ra_fishka>().karts[k]) { ra_fishks[b].GetComponent<ra_fishka>().karts[k].SetActive(false); }
                            }
                        }
                        else
                        {
                            for (int x = 0; x < script_centr.script_ra_fishka_aktiv.karts.Length; x++)
                            {
                                if (script_centr.script_ra_fishka_aktiv.karts[x])
                                {
                                    script_centr.script_ra_fishka_aktiv.karts[x].SetActive(true);
                                }
                            }
                        }
                    }
                }

                if (script_centr.bool_look_dawn_stol_sh) { script_centr.look_dawn_stol_sh(); }

                script_centr.smena_mesta_l();
                // Unlike fishka_hod, this path also calls off_karts_smena_fisks, between
                // smena_mesta_l and ra_put_karts_bitva.
                script_centr.off_karts_smena_fisks();

                script_centr.script_bitva.ra_put_karts_bitva();

                return;
            }
        }
        // Plain move: the stored cell changes first and the transform is rebuilt from it, keeping
        // its current height.
        ra_fishks_position_x[vf] = position_x_new[num];
        ra_fishks_position_z[vf] = position_z_new[num];

        ra_fishks[vf].transform.position = new Vector3(stol_position_x[ra_fishks_position_x[vf]], ra_fishks[vf].transform.position.y, stol_position_z[ra_fishks_position_z[vf]]);
    }
}
