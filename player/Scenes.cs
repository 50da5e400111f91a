// The two scenes, built in code as loading them would: objects, components, field values,
// prefabs. Scene data that the scripts leave open gets plain values (see ../shared/scene.md).
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Each builder runs inside SceneManager.Open after the old scene is gone; every GameObject made
/// here starts as a scene root until it is parented or taken out by MakePrefab.
/// </summary>
public static class Scenes
{
    static GameObject obj(string name, GameObject parent, float x, float y, float z, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null)
        {
            // worldPositionStays false keeps the given x, y, z local to the parent: a child at (0,
            // 8, 0) of glav_pk lands at (26.55, 20, -18).
            g.transform.SetParent(parent.transform, false);
        }
        g.transform.localPosition = new Vector3(x, y, z);
        // Inactive objects stay in the hierarchy, but Engine.Step gives them no Start or Update
        // until they are activated.
        g.SetActive(active);
        return g;
    }

    static Text text(string name, GameObject parent, string value = "")
    {
        Text t = obj(name, parent, 0, 0, 0).AddComponent<Text>();
        t.text = value;
        return t;
    }

    public static void menu()
    {
        // centr on an inactive object: play only calls play_to_game on it.
        centr script_centr = obj("centr", null, 0, 0, 0, false).AddComponent<centr>();
        string[] names = { "play", "play_just", "settings", "exit" };
        string[] captions = { "Сюжет", "Просто играть", "Настройки", "Выход" };
        // Buttons stack down the right side at x 1700: y is 700, 600, 500 and 400 for indexes 0 to
        // 3.
        for (int i = 0; i < names.Length; i++)
        {
            GameObject b = obj(names[i], null, 1700, 700 - 100 * i, 0);
            b.AddComponent<Animator>();
            GameObject label = obj("text", b, 0, 0, 0);
            Animator anim_text = label.AddComponent<Animator>();
            label.AddComponent<Text>().text = captions[i];
            // Each script gets the label's Animator, not the button's own.
            if (i == 0)
            {
                play p = b.AddComponent<play>();
                p.script_centr = script_centr;
                p.anim_text = anim_text;
            }
            if (i == 1)
            {
                b.AddComponent<play_just>().anim_text = anim_text;
            }
            if (i == 2)
            {
                b.AddComponent<settings>().anim_text = anim_text;
            }
            if (i == 3)
            {
                b.AddComponent<exit>().anim_text = anim_text;
            }
        }
    }

    // A player piece: step buttons, choose and swap buttons, number label.
    static GameObject piece(string name, Vector3 position)
    {
        GameObject g = obj(name, null, position.x, position.y, position.z);
        fishka f = g.AddComponent<fishka>();
        f.karts = new GameObject[8];
        f.damage = new int[8];
        f.stamina = new int[8];
        f.hp = new int[8];
        // Offsets per direction: "ur" has dx 1 and dz -1, so its button sits at local (1, 1, 1),
        // since z is negated.
        string[] dirs = { "u", "ur", "r", "dr", "d", "dl", "l", "ul" };
        int[] dx = { 0, 1, 1, 1, 0, -1, -1, -1 };
        int[] dz = { -1, -1, 0, 1, 1, 1, 0, -1 };
        f.buttons_hod_sh = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            f.buttons_hod_sh[i] = obj("hod_" + dirs[i], g, dx[i], 1, -dz[i], false);
        }
        f.buton_vibor_fishks = obj("buton_vibor_fishks", g, 0, 0.94f, 0, false);
        f.u_buton_vibor_fishks = obj("u_buton_vibor_fishks", g, 0, 2, 0, false);
        f.Button_smena = obj("Button_smena", g, 0, 1.5f, 0);
        f.mu_number = text("mu_number", g);
        // text puts the label at the origin, so its position is set afterward.
        f.mu_number.transform.localPosition = new Vector3(4.5f, 0, 0);
        f.mu_number.gameObject.SetActive(false);
        return g;
    }

    /// <summary>
    /// A card prefab: component T plus three TextMeshPro labels under it at x -0.8, 0 and 0.8.
    /// </summary>
    static GameObject kart<T>(string name) where T : Component
    {
        GameObject g = obj(name, null, 0, 0, 0);
        T pokaz = g.AddComponent<T>();
        string[] labels = { "Uronetext", "Xptext", "Speedtext" };
        for (int i = 0; i < labels.Length; i++)
        {
            TextMeshPro t = obj(labels[i], g, -0.8f + 0.8f * i, -1, 0).AddComponent<TextMeshPro>();
            // Each label goes into the public field of T with the same name, so T must declare
            // Uronetext, Xptext and Speedtext; otherwise GetField gives null and SetValue throws.
            typeof(T).GetField(labels[i]).SetValue(pokaz, t);
        }
        return g.MakePrefab();
    }

    /// <summary>
    /// count objects named name_0 onward, 2.8 apart along x: the eight slots start at x 16.75 and
    /// end at 36.35.
    /// </summary>
    static GameObject[] row(string name, GameObject parent, int count, float x, float y, float z, bool active = true)
    {
        var list = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            list[i] = obj(name + "_" + i, parent, x + 2.8f * i, y, z, active);
        }
        return list;
    }

    static Text button(string name, GameObject parent, float x, float y)
    {
        // The button is an inactive object with a child "text"; callers reach the button through
        // the label's parent.
        return text("text", obj(name, parent, x, y, 0, false));
    }

    public static void play()
    {
        // Three table positions; the camera rig starts at index 1, which c.stol marks as current.
        Vector3[] stol_vector = { new Vector3(0, 12, -18), new Vector3(26.55f, 12, -18), new Vector3(47.9f, 14, -12) };
        GameObject glav_pk = obj("glav_pk", null, stol_vector[1].x, stol_vector[1].y, stol_vector[1].z);
        GameObject glav_camera = obj("glav_camera", glav_pk, 0, 0, 0);
        glav_camera.transform.localRotation = Quaternion.Euler(28, 0, 0);

        GameObject centr_object = obj("centr", null, 0, 0, 0);
        // The tag makes FindGameObjectWithTag("centr") return this object; the menu's centr is
        // untagged.
        centr_object.tag = "centr";
        // Engine.Step calls each message on these components in the order they are added here.
        centr c = centr_object.AddComponent<centr>();
        shahmots_stol sh = centr_object.AddComponent<shahmots_stol>();
        hod_kolokol kolokol = centr_object.AddComponent<hod_kolokol>();
        ra_sey sey = centr_object.AddComponent<ra_sey>();
        bitva b = centr_object.AddComponent<bitva>();
        spawnkarts spawn = centr_object.AddComponent<spawnkarts>();
        exit_boi otstup = centr_object.AddComponent<exit_boi>();
        centr_object.AddComponent<stol_bitva>();
        centr_object.AddComponent<test_script>();

        c.stol = new bool[] { false, true, false };
        c.stol_vector = stol_vector;
        c.glav_pk = glav_pk;
        c.glav_camera = glav_camera;
        c.light_lampa = obj("light_lampa", glav_pk, 0, 8, 0);
        c.button_r = obj("button_r", glav_pk, 6, -3, 8);
        c.button_l = obj("button_l", glav_pk, -6, -3, 8);
        c.button_look = obj("button_look", glav_pk, 0, -3, 0);
        c.button_help = obj("button_help", glav_pk, 8, -3, 8);
        c.vector_look_dawn_stol_sh = new Vector3(47.9f, 22, 1.4f);
        c.vector_aktiv_fishka = new Vector3(47.9f, 0.255f, -10);
        c.glav_ra = obj("glav_ra", null, stol_vector[1].x, 0, 0);
        c.glav_ra.AddComponent<ra>();

        c.Button = row("slot", null, 8, stol_vector[1].x - 9.8f, 0, -9);
        for (int i = 0; i < 8; i++)
        {
            c.Button[i].tag = i.ToString();
        }
        // Four battle slots per side at x -4.2, -1.4, 1.4 and 4.2: this side at z -4, the
        // opponent's at z 4.
        c.slot_bitva = row("slot_bitva", null, 4, -4.2f, 0, -4);
        c.ra_slot_bitva = row("ra_slot_bitva", null, 4, -4.2f, 0, 4);
        c.karts_bitva = new GameObject[8];
        c.karts_bitva_v_slot = new GameObject[4];
        c.ra_karts_bitva = new GameObject[4];
        c.ra_karts_bitva_inventar = new GameObject[8];
        c.ra_karts_bitva_v_slot = new GameObject[4];
        c.bitva_damage = new int[4];
        c.bitva_stamina = new int[4];
        c.bitva_hp = new int[4];
        c.ra_bitva_hp = new int[4];
        c.ra_bitva_damage = new int[4];
        c.ra_bitva_stamine = new int[4];
        c.pk_bitva_can_use_karts = new bool[4];
        c.ra_bitva_can_use_karts = new bool[4];
        // brevno, kapkan, mish, volk, zaic
        c.damag_karts_prifab = new int[] { 1, 2, 2, 3, 1 };
        // The arrays line up with the game_karts order below: volk, index 3, has damage 3, hp 4
        // and stamina 3.
        c.hp_karts_prifab = new int[] { 8, 3, 5, 4, 3 };
        c.stamin_karts_prifab = new int[] { 0, 0, 3, 3, 4 };
        c.script_spawnkarts = spawn;
        c.script_bitva = b;

        // The pieces: fishks[0] stands in the scene, shahmots_stol.Start makes the rest.
        sh.start_fishks_position = new Vector3[5];
        for (int i = 0; i < 5; i++)
        {
            // Start squares run x 21.55, 24.05, 26.55, 29.05 and 31.55, at y 0.255 and z -4.
            sh.start_fishks_position[i] = new Vector3(stol_vector[1].x - 5 + 2.5f * i, 0.255f, -4);
        }
        c.vector_fishka_aktiv = sh.start_fishks_position[0];
        c.vector_smena_fishks_aktiv = c.vector_fishka_aktiv;
        GameObject first = piece("fishka_0", sh.start_fishks_position[0]);
        // The first piece hides its swap button, and its still hidden label gets the number 1.
        first.GetComponent<fishka>().Button_smena.SetActive(false);
        first.GetComponent<fishka>().mu_number.text = "1";
        c.fishks = new GameObject[5];
        c.ra_fishks = new GameObject[5];
        sh.fishks = new GameObject[5];
        sh.ra_fishks = new GameObject[5];
        c.fishks[0] = first;
        // The same first piece goes into both centr's and shahmots_stol's arrays; entries 1 to 4
        // stay null here.
        sh.fishks[0] = first;
        c.fishka_aktive = first;
        sh.stol_position_x = new float[8];
        sh.stol_position_z = new float[8];
        // The prefab is built like fishka_0, at the origin, with the same buttons and label.
        sh.prifab_fishk = piece("fishka", new Vector3(0, 0, 0)).MakePrefab();
        ra_fishka ra_piece = obj("ra_fishka", null, 0, 0, 0).AddComponent<ra_fishka>();
        // The opponent's piece has the card and stat arrays but no buttons or label.
        ra_piece.karts = new GameObject[8];
        ra_piece.damage = new int[8];
        ra_piece.stamina = new int[8];
        ra_piece.hp = new int[8];
        sh.ra_prifab_fishk = ra_piece.gameObject.MakePrefab();
        sh.prefab_blok = obj("blok", null, 0, 0, 0).MakePrefab();
        sh.ra_base_fishks = obj("ra_base", null, 0, 0, 0).MakePrefab();
        sh.base_fishks = obj("base", null, 0, 0, 0).MakePrefab();

        // Start squares, and a few cell marks on rows 6 and 7.
        for (int z = 6; z < 8; z++)
        {
            for (int x = 0; x < 8; x++)
            {
                // Cells are named z * 10 + x: row 6, column 3 is "63" at (46.639, 0.1, -4.818).
                obj((z * 10 + x).ToString(), null, 39.139f + 2.5f * x, 0.1f, 10.182f - 2.5f * z);
            }
        }
        c.pokaz_vozmojno = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // Four hidden markers sit 0.2 above cells 61, 73, 65 and 77: x steps two columns at a
            // time and the row alternates between 6 and 7.
            c.pokaz_vozmojno[i] = obj("kletka_" + i, null, 41.639f + 5 * i, 0.3f, 10.182f - 2.5f * (6 + i % 2), false);
        }

        kolokol.started_game = true;

        // Card prefabs in the order of the stat arrays above.
        spawn.game_karts = new GameObject[]
        {
            kart<brevnopokaz>("brevno"), kart<kopkanpokaz>("kapkan"), kart<mishpokaz>("mish"), kart<volkpokaz>("volk"), kart<zaicpokaz>("zaic")
        };

        // Dialog box, answers and the battle panel.
        GameObject ui = obj("ui", null, 0, 0, 0);
        sey.text_object = obj("text_object", ui, 0, -300, 0, false);
        sey.text = text("text", sey.text_object);
        sey.panel = obj("panel", ui, 0, 0, 0, false);
        sey.button_exit = obj("button_exit", ui, 400, -400, 0, false);
        sey.button_r_text = button("otvet_r", sey.panel, 200, -400);
        sey.button_l_text = button("otvet_l", sey.panel, -200, -400);
        // button returns the label, so the answer button objects are its parents.
        sey.button_r = sey.button_r_text.transform.parent.gameObject;
        sey.button_l = sey.button_l_text.transform.parent.gameObject;
        sey.spawn_karts_obuchenie_n = 0;
        sey.obuchenie_boi_end = false;
        dialog(sey);

        b.panel_button = obj("panel_button", ui, 600, 0, 0, false);
        // Attack, ult and stamina buttons at x 600, y 100, 0 and -100; button_ults holds their
        // button objects in that order.
        b.atak_button_text = button("atak", ui, 600, 100);
        b.ults_button_text = button("ults", ui, 600, 0);
        b.stamine_button_text = button("stamin", ui, 600, -100);
        b.button_ults = new GameObject[] { b.atak_button_text.transform.parent.gameObject, b.ults_button_text.transform.parent.gameObject, b.stamine_button_text.transform.parent.gameObject };
        // Two hidden rows of four under ui: mish_slot at y 200 and atak_slot at y 300.
        b.buttons_mish = row("mish_slot", ui, 4, -4.2f, 200, 0, false);
        b.buttons_slot = row("atak_slot", ui, 4, -4.2f, 300, 0, false);
        otstup.button = obj("button_otstup", ui, -600, 0, 0, false);
    }

    // The dialog texts: one line a text, "r" reaction or "s" story, its number, goes on (1/0),
    // next shows answers (1/0), the text; "k" lines give an answer row's right and left labels.
    static void dialog(ra_sey sey)
    {
        // Fixed sizes: a reaction number must be below 80, a story number below 90 and an answer
        // row below 60, or the assignment throws.
        sey.reakc_text = new string[80];
        sey.have_next_text = new bool[80];
        sey.have_next_button = new bool[80];
        sey.sujet_text = new string[90];
        sey.sujet_have_next_text = new bool[90];
        sey.sujet_have_next_button = new bool[90];
        sey.button_r_bd_text = new string[60];
        sey.button_l_bd_text = new string[60];
        // Entries the file does not set stay empty strings, not null.
        Array.Fill(sey.reakc_text, "");
        Array.Fill(sey.sujet_text, "");
        Array.Fill(sey.button_r_bd_text, "");
        Array.Fill(sey.button_l_bd_text, "");
        // The file is read from the program's own directory; if it is missing, ReadAllLines throws
        // while play is being built.
        foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "dialog.txt")))
        {
            // At most five parts, so the text keeps its spaces: "s 12 1 0 Go on now" gives s, 12,
            // 1, 0 and "Go on now".
            string[] p = line.Split(' ', 5);
            // Lines starting with "#" and lines of fewer than three parts are skipped.
            if (line.StartsWith("#") || p.Length < 3)
            {
                continue;
            }
            int n = int.Parse(p[1]);
            if (p[0] == "k")
            {
                // "k 3 Yes | No" sets right label 3 to Yes and left label 3 to No.
                string[] labels = line.Split(' ', 3)[2].Split(" | ");
                sey.button_r_bd_text[n] = labels[0];
                sey.button_l_bd_text[n] = labels[1];
                continue;
            }
            // Any type other than "r", not just "s", goes to the story arrays.
            string[] texts = p[0] == "r" ? sey.reakc_text : sey.sujet_text;
            bool[] next = p[0] == "r" ? sey.have_next_text : sey.sujet_have_next_text;
            bool[] buttons = p[0] == "r" ? sey.have_next_button : sey.sujet_have_next_button;
            next[n] = p[2] == "1";
            buttons[n] = p[3] == "1";
            // r and s lines need all five parts; a shorter one throws here.
            texts[n] = p[4];
        }
    }
}
