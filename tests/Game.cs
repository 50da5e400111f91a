// Drives the player as a person would: lines of input, then reads the screen or the scene.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Game
{
    // The card kinds, in the order of the deck's prefabs.
    public static readonly string[] kinds = { "brevno", "kapkan", "mish", "volk", "zaic" };
    readonly StringWriter output = new StringWriter();
    readonly Player player;
    // Standard error: the engine prints scripts' exceptions there.
    public readonly StringWriter errors = new StringWriter();

    public Game(int seed = 1)
    {
        System.Console.SetError(errors);
        player = new Player(output, seed);
    }

    public Game Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            player.Do(line);
        }
        return this;
    }

    public string Show(string filter = "")
    {
        output.GetStringBuilder().Clear();
        player.Do("show " + filter);
        return output.ToString();
    }

    // From the menu into a game without the tutorial, past the deck's 3 s wait.
    public Game start()
    {
        return Do("play_just just_play", "wait 160");
    }

    // Every piece takes 8 dealt cards.
    public Game fill_hands()
    {
        for (int p = 0; p < 5; p++)
        {
            if (p > 0)
            {
                Do("fishka_" + p + " smena_fishks");
            }
            for (int s = 0; s < 8; s++)
            {
                if (centr.fishks[p].GetComponent<fishka>().karts[s] == null)
                {
                    Do("centr kliK", "centr karts_poloshit_v_slot slot_" + s);
                }
            }
        }
        return this;
    }

    // Full hands, then right twice: the rig stands at the board.
    public Game to_board()
    {
        return start().fill_hands().Do("centr smena_mesta_r", "centr smena_mesta_r");
    }

    // A free start square for each piece, choosing it first.
    public Game place(params int[] pieces)
    {
        shahmots_stol sh = centr.script_sh;
        foreach (int p in pieces)
        {
            string square = null;
            for (int n = 70; square == null; n = n == 77 ? 60 : n + 1)
            {
                bool taken = blocked(sh, n % 10, n / 10);
                for (int s = 0; s < 5; s++)
                {
                    taken |= sh.fishks_stol_sh[s] != null && sh.fishks_position_z[s] * 10 + sh.fishks_position_x[s] == n;
                }
                square = taken ? null : n.ToString();
            }
            Do("fishka_" + p + " vibor_fishka_sh", "centr put_fishka_stol_sh " + square);
        }
        return this;
    }

    public static bool blocked(shahmots_stol sh, int x, int z)
    {
        for (int s = 0; s < sh.blok_1x1_kol; s++)
        {
            if (sh.blok_1x1_position_x[s] == x && sh.blok_1x1_position_z[s] == z)
            {
                return true;
            }
        }
        return false;
    }

    // The first seed with a block on a start row (returned in block) whose square on the other
    // start row is free, at the board.
    public static Game board_with_start_block(out int block)
    {
        for (int seed = 1; ; seed++)
        {
            var game = new Game(seed).to_board();
            shahmots_stol sh = game.centr.script_sh;
            block = Array.FindIndex(sh.blok_1x1_position_z, z => z >= 6);
            if (block >= 0 && block < sh.blok_1x1_kol && !blocked(sh, sh.blok_1x1_position_x[block], 13 - sh.blok_1x1_position_z[block]))
            {
                return game;
            }
        }
    }

    // All five placed, the bell, "yes", and the start text closed.
    public Game begin()
    {
        return place(0, 1, 2, 3, 4).Do("centr hod", "centr use_button_l", "centr exit_text", "centr exit_text");
    }

    // The bell until an opponent piece meets a player piece.
    public Game battle()
    {
        for (int i = 0; i < 30 && !centr.bitva; i++)
        {
            Do("centr hod");
        }
        Assert.True(centr.bitva);
        return this;
    }

    // The first seed whose battle piece holds these kinds, at the battle table.
    public static Game battle_with(params string[] kinds)
    {
        for (int seed = 1; ; seed++)
        {
            var game = new Game(seed).to_board().begin().battle();
            var names = new System.Collections.Generic.List<string>();
            foreach (GameObject k in game.centr.script_fishka.karts)
            {
                names.Add(k.name);
            }
            if (System.Array.TrueForAll(kinds, names.Contains))
            {
                return game.Do("centr smena_mesta_l");
            }
        }
    }

    // A hand card of this kind into battle slot s.
    public GameObject slot(string kind, int s)
    {
        GameObject card = System.Array.Find(centr.script_fishka.karts, k => k != null && k.name == kind);
        Do("#" + card.id + " karts_slot_bitva", "centr bitva_slot_pet slot_bitva_" + s);
        return card;
    }

    // Turns of battle until a side runs out of cards: empty slots take hand cards (actors first),
    // each usable card attacks (volk with its ult, tired cards rest), then the turn passes.
    public Game fight()
    {
        centr c = centr;
        Do("centr smena_mesta_l");
        for (int round = 0; round < 60 && sey.reakc_number == 0; round++)
        {
            for (int s = 0; s < 4; s++)
            {
                GameObject card = null;
                foreach (GameObject k in c.script_fishka.karts)
                {
                    if (k != null && (card == null || (card.name == "brevno" || card.name == "kapkan") && k.name != "brevno" && k.name != "kapkan"))
                    {
                        card = k;
                    }
                }
                if (c.karts_bitva_v_slot[s] == null && card != null)
                {
                    Do("#" + card.id + " karts_slot_bitva", "centr bitva_slot_pet slot_bitva_" + s);
                }
            }
            for (int s = 0; s < 4; s++)
            {
                GameObject k = c.karts_bitva_v_slot[s];
                if (k != null && c.pk_bitva_can_use_karts[s])
                {
                    Do("#" + k.id + " karts_slot_bitva");
                    Do(k.name == "volk" && c.bitva_stamina[s] >= 2 ? "centr ults" : c.bitva_stamina[s] >= 1 || k.name == "mish" ? "centr atak" : "centr stamin");
                    if (c.script_bitva.buttons_slot[0].activeSelf)
                    {
                        Do("centr atak_slot atak_slot_" + System.Array.FindIndex(c.ra_karts_bitva, r => r != null));
                    }
                }
            }
            Do("centr perehod_hod", "wait 1");
        }
        return this;
    }

    // Closes texts one by one, each shown whole first, while one is on screen or typing.
    public Game close()
    {
        for (int i = 0; i < 40 && UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "play" && (sey.text_object.activeSelf || sey.reakc || sey.sujet); i++)
        {
            Do("centr exit_text", "centr exit_text");
        }
        return this;
    }

    public centr centr
    {
        get { return GameObject.FindGameObjectWithTag("centr").GetComponent<centr>(); }
    }

    public ra_sey sey
    {
        get { return centr.GetComponent<ra_sey>(); }
    }

    public static GameObject find(string what)
    {
        return Player.find(what);
    }
}
