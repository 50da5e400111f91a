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
