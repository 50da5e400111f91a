/*
 * Tests the dialog component through the Game driver. Reaction texts type out a letter per wait
 * step, and each exit_text either shows the current text whole or moves on to the next one. Escape
 * opens a chain from 48 to 53, and 53 has two answers: one stays in the game and the other leaves
 * for the menu. Also tested are help hints for cards, and story mode, whose step numbers follow
 * play and which ends when the player leaves. All tests share the active scene, and each step
 * reads the dialog state again from the object tagged centr.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class DialogTests
{
    [Fact]
    public void a_text_types_out_shows_whole_then_goes_on()
    {
        // In a plain game with no text open, Escape opens reaction 48.
        var game = new Game().start().Do("key Escape");
        ra_sey sey = game.sey;
        string full = sey.reakc_text[48];
        Assert.Equal(48, sey.reakc_number);
        int shown = 0;
        // Assert.StartsWith takes the expected prefix first, so each step checks that the shown
        // text is a prefix of the full text and that it grew by at most one letter; the full text
        // must therefore finish within 60 steps.
        for (int i = 0; i < 60; i++)
        {
            game.Do("wait 1");
            Assert.StartsWith(sey.text.text, full);
            Assert.InRange(sey.text.text.Length, shown, shown + 1);
            shown = sey.text.text.Length;
        }
        Assert.Equal(full, sey.text.text);

        // With 48 already whole, one exit_text moves on to 49, and after three steps 49 shows
        // fewer than 3 letters.
        game.Do("centr exit_text", "wait 3");
        Assert.Equal(49, sey.reakc_number);
        Assert.True(sey.text.text.Length < 3);
        // A press while 49 is still typing shows it whole instead of moving on.
        game.Do("centr exit_text");
        Assert.Equal(sey.reakc_text[49], sey.text.text);
        // Each pair of presses advances one reaction. The first press starts the next text and the
        // second shows it whole, so six presses go 50, 51, 52 and stop with 52 whole.
        game.Do("centr exit_text", "centr exit_text", "centr exit_text", "centr exit_text", "centr exit_text", "centr exit_text");
        Assert.Equal(52, sey.reakc_number);
        game.Do("centr exit_text", "centr exit_text");
        Assert.Equal(53, sey.reakc_number);
        // Only 53 brings up the two answer buttons, labelled from the index-53 entries of their
        // text arrays.
        Assert.True(sey.button_r.activeSelf && sey.button_l.activeSelf);
        Assert.Equal(sey.button_r_bd_text[53], sey.button_r_text.text);
        Assert.Equal(sey.button_l_bd_text[53], sey.button_l_text.text);

        // The exit button closes 53 and its answers with it.
        game.Do("centr exit_text", "centr exit_text");
        Assert.False(sey.text_object.activeSelf);
        // activeInHierarchy is false when the button or any parent is off, so this covers both
        // ways of hiding it.
        Assert.False(sey.button_r.activeInHierarchy || sey.button_l.activeInHierarchy);
    }

    /// <summary>
    /// The game must have no text open. Escape opens 48, and each loop pair first shows the current
    /// text whole and then starts the next, so the loop ends with 53 typing; the last press shows
    /// 53 whole with its answers.
    /// </summary>
    static Game to_53(Game game)
    {
        game.Do("key Escape");
        for (int n = 48; n < 53; n++)
        {
            game.Do("centr exit_text", "centr exit_text");
        }
        return game.Do("centr exit_text");
    }

    [Fact]
    public void escape_asks_to_leave_stay_goes_on_and_leave_goes_to_the_menu()
    {
        // Two deals in a row open reaction 1, because the first card is still waiting when the
        // second deal comes.
        var game = new Game().start().Do("centr kliK", "centr kliK");
        Assert.Equal(1, game.sey.reakc_number);
        // Escape while reaction 1 is open keeps that reaction instead of starting the leave chain.
        game.Do("key Escape");
        Assert.Equal(1, game.sey.reakc_number);
        // to_53 needs an empty dialog, so reaction 1 is closed first.
        game.close();

        // The right answer closes the text and its exit button and stays in the play scene.
        to_53(game).Do("centr use_button_r");
        Assert.False(game.sey.text_object.activeSelf);
        Assert.False(game.sey.button_exit.activeSelf);
        Assert.Equal("play", SceneManager.GetActiveScene().name);

        // The left answer moves to reaction 54, and the menu scene loads only once that text is
        // closed.
        to_53(game).Do("centr use_button_l");
        Assert.Equal(54, game.sey.reakc_number);
        game.close();
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void help_turns_the_next_card_click_into_its_hint()
    {
        var game = new Game().start().fill_hands();
        fishka piece = game.centr.script_fishka;
        GameObject card = piece.karts[2];
        // Help opens reaction 57 and arms the next card click to give a hint.
        game.Do("centr help_karts");
        Assert.Equal(57, game.sey.reakc_number);
        // A click while 57 is still open: the hint types from its first letter.
        game.Do("wait 80");
        Assert.Equal(game.sey.reakc_text[57], game.sey.text.text);
        game.Do("#" + card.id + " karts_slot_bitva", "wait 3");
        // Indexed in Game.kinds order: brevno 73, kapkan 70, mish 58, volk 67, zaic 62, so a mish
        // card gives reaction 58.
        int[] hints = { 73, 70, 58, 67, 62 };
        Assert.Equal(hints[Array.IndexOf(Game.kinds, card.name)], game.sey.reakc_number);
        Assert.StartsWith(game.sey.text.text, game.sey.reakc_text[game.sey.reakc_number]);
        Assert.InRange(game.sey.text.text.Length, 1, 2);
        // vibor_obuchenie is false again, so help covers a single click.
        Assert.False(game.centr.vibor_obuchenie);

        // At the battle table the hint comes instead of choosing the card, and the panel closes.
        game = Game.battle_with("volk");
        centr c = game.centr;
        GameObject volk = game.slot("volk", 0);
        // A volk is selected in battle before help is pressed.
        game.Do("centr perehod_hod", "#" + volk.id + " karts_slot_bitva", "centr help_karts");
        Assert.False(c.script_bitva.panel_button.activeSelf);
        game.close();
        GameObject other = Array.Find(c.script_fishka.karts, k => k != null);
        Vector3 at = other.transform.position;
        game.Do("#" + other.id + " karts_slot_bitva");
        // The comparison uses == rather than Assert.Null, since Unity's overloaded == also counts
        // a destroyed object as null.
        Assert.True(c.kart_vibor_bitva == null);
        Assert.Equal(at, other.transform.position);
        Assert.Equal(hints[Array.IndexOf(Game.kinds, other.name)], game.sey.reakc_number);
    }

    [Fact]
    public void story_mode_follows_the_game_and_leaving_ends_it()
    {
        var game = new Game().Do("play play_game", "wait 160");
        centr c = game.centr;
        ra_sey sey = game.sey;
        // The lamp height is kept to check, after the tour, that the top view puts it back.
        float lamp = c.light_lampa.transform.localPosition.y;
        Assert.Equal(19, sey.sujet_number);
        game.close();

        game.Do("centr kliK", "centr karts_poloshit_v_slot slot_0");
        Assert.Equal(41, sey.sujet_number);
        // During these story texts the rig stands at table position 2, and closing them returns it
        // to 1.
        game.Do("centr exit_text", "centr exit_text", "centr exit_text", "centr exit_text", "centr exit_text", "centr exit_text");
        Assert.Equal(c.stol_vector[2], c.glav_pk.transform.position);
        game.close();
        Assert.Equal(c.stol_vector[1], c.glav_pk.transform.position);

        game.fill_hands().Do("centr smena_mesta_r", "centr smena_mesta_r", "centr look_dawn_stol_sh");
        Assert.Equal(48, sey.sujet_number);
        Assert.True(c.pokaz_vozmojno[0].activeSelf);
        game.close();
        Assert.False(c.pokaz_vozmojno[0].activeSelf);

        // Placing and the bell from the top view; the tour at 69 leaves it.
        game.place(0);
        // Placing piece 0 moves the story to 53. begin then places all five again and rings, which
        // reaches 60 with the top view on.
        Assert.Equal(53, sey.sujet_number);
        game.close().begin().Do("centr hod");
        Assert.Equal(60, sey.sujet_number);
        Assert.True(c.bool_look_dawn_stol_sh);
        // Ten pairs of presses take the story from 60 to the tour at 69, which moves the rig to
        // table position 0.
        for (int n = 60; n < 70; n++)
        {
            game.Do("centr exit_text", "centr exit_text");
        }
        Assert.Equal(c.stol_vector[0], c.glav_pk.transform.position);
        game.close();
        Assert.Equal(c.stol_vector[2], c.glav_pk.transform.position);
        Assert.False(c.bool_look_dawn_stol_sh);
        Assert.True(c.button_r.activeSelf);
        // The float overload compares to 3 decimal places.
        Assert.Equal(lamp, c.light_lampa.transform.localPosition.y, 3);

        game.battle();
        Assert.Equal(76, sey.sujet_number);
        game.close().Do("centr smena_mesta_l");
        game.slot(Array.Find(c.script_fishka.karts, k => k != null).name, 0);
        game.Do("centr perehod_hod");
        Assert.Equal(84, sey.sujet_number);
        // button_aktiv opens reaction 10. After it is closed and three steps pass, the story
        // restarts at text 0 with 1 to 2 letters typed.
        game.close().Do("centr button_aktiv");
        Assert.Equal(10, sey.reakc_number);
        game.Do("centr exit_text", "centr exit_text", "centr exit_text", "centr exit_text", "wait 3");
        Assert.True(sey.sujet);
        Assert.Equal(0, sey.sujet_number);
        Assert.True(sey.text_object.activeSelf && sey.button_exit.activeSelf);
        Assert.StartsWith(sey.text.text, sey.sujet_text[0]);
        Assert.InRange(sey.text.text.Length, 1, 2);
        // Game sends standard error to errors, where the engine prints the scripts' exceptions.
        Assert.DoesNotContain("Exception", game.errors.ToString());

        // Leaving through Esc ends story mode: the plain start has no tutorial.
        game.close();
        Assert.False(sey.text_object.activeSelf);
        to_53(game).Do("centr use_button_l").close();
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
        game.Do("play_just just_play", "wait 150");
        Assert.False(game.sey.sujet);
    }
}
