/*
 * Tests the menu and the start of the play scene. They check menu hover lights, the story versus
 * the plain start, quitting, the bases, pieces and blocks on the board, and the lamp following the
 * pointer.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
    [Fact]
    public void menu_buttons_light_up_under_the_pointer()
    {
        var game = new Game();
        string[] buttons = { "play", "play_just", "settings", "exit" };
        for (int i = 0; i < buttons.Length; i++)
        {
            // The pointer stays at x 1700, and y steps down 100 per button from 700, so exactly
            // the i-th button and its text have chek set.
            game.Do("mouse 1700 " + (700 - 100 * i));
            foreach (string b in buttons)
            {
                bool lit = b == buttons[i];
                Assert.Equal(lit, Game.find(b).GetComponent<Animator>().GetBool("chek"));
                Assert.Equal(lit, Game.find(b + "/text").GetComponent<Animator>().GetBool("chek"));
            }
        }
        // At x 100 no button is under the pointer, so no animator shows chek=True.
        game.Do("mouse 100 700");
        Assert.DoesNotContain("chek=True", game.Show());
    }

    [Fact]
    public void play_opens_the_story_and_play_just_does_not()
    {
        // After 99 steps the play scene is loaded but no text is up yet; by step 119 the story is
        // typing text 19.
        var game = new Game().Do("play play_game", "wait 99");
        Assert.Equal("play", SceneManager.GetActiveScene().name);
        Assert.False(game.sey.text_object.activeSelf);
        game.Do("wait 20");
        Assert.True(game.sey.sujet);
        Assert.Equal(19, game.sey.sujet_number);
        Assert.StartsWith(game.sey.text.text, game.sey.sujet_text[19]);
        Assert.NotEqual("", game.sey.text.text);

        game = new Game().Do("play_just just_play", "wait 150");
        Assert.False(game.sey.sujet);
        Assert.False(game.sey.text_object.activeSelf);
    }

    [Fact]
    public void exit_button_quits()
    {
        new Game().Do("exit Exit_the_game");
        Assert.True(Application.quit);
    }

    [Fact]
    public void play_scene_sets_up_bases_pieces_and_blocks()
    {
        // The leading space keeps " base(Clone)" from matching inside "ra_base(Clone)".
        var game = new Game(7).Do("play_just just_play", "wait 2");
        string screen = game.Show();
        Assert.Contains("ra_base(Clone)", screen);
        Assert.Contains(" base(Clone)", screen);
        Assert.Contains("blok(Clone)", screen);
        var sh = game.centr.script_sh;
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal(sh.start_fishks_position[i], game.centr.fishks[i].transform.position);
            Assert.Equal("ra_fishka_" + i, game.centr.ra_fishks[i].name);
            Assert.InRange(sh.ra_fishks_position_z[i], 0, 1);
        }
        // Since every z is 0 or 1, x·8 + z gives one key per square, so 5 distinct keys mean 5
        // different squares.
        Assert.Equal(5, sh.ra_fishks_position_x.Select((x, i) => x * 8 + sh.ra_fishks_position_z[i]).Distinct().Count());

        Vector3 lamp = game.centr.light_lampa.transform.localPosition;
        // With the pointer at the screen corner, the lamp moves to x 10 and z 10 and keeps its
        // height.
        game.Do("mouse 1920 1080");
        Assert.Equal(new Vector3(10, lamp.y, 10), game.centr.light_lampa.transform.localPosition);
    }
}
