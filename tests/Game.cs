// Drives the player as a person would: lines of input, then reads the screen or the scene.
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Game
{
    readonly StringWriter output = new StringWriter();
    readonly Player player;

    public Game(int seed = 1)
    {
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
                Do("centr kliK", "centr karts_poloshit_v_slot slot_" + s);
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
                bool taken = false;
                for (int s = 0; s < sh.blok_1x1_kol; s++)
                {
                    taken |= sh.blok_1x1_position_z[s] * 10 + sh.blok_1x1_position_x[s] == n;
                }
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
