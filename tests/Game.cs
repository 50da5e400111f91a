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
