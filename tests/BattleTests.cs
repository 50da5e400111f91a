/*
 * Tests for the battle between a player piece and an opponent piece. Each test builds a Game,
 * usually seeded so the opponent's choices repeat, and walks it to the board, through the start
 * and into a meeting. It then sends commands through Do and checks fields on the centr, fishka,
 * ra_fishka, bitva and shahmots_stol components. A command is a target (an object name, or '#'
 * plus an instance id) and a method name, sometimes followed by another object name as its
 * argument. "wait 1" lets a frame pass so that objects given to Destroy are actually gone before
 * the next check.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests
{
    [Fact]
    public void left_from_the_hand_table_lays_the_hand_out_at_the_battle_table()
    {
        // smena_mesta_l moves the view from the hand table to the battle table, and that is where
        // the hand is laid out.
        var game = new Game().to_board().begin().battle().Do("centr smena_mesta_l");
        centr c = game.centr;
        Assert.True(c.stol[0]);
        Assert.Equal(c.stol_vector[0], c.glav_pk.transform.position);
        for (int i = 0; i < 8; i++)
        {
            Assert.True(c.karts_bitva[i] == c.script_fishka.karts[i]);
            // The x coordinate is -22.4 + 2.8*i + 9.8, so the eight cards sit 2.8 apart from -12.6
            // at i=0 to 7.0 at i=7, at height 2 and depth -9.
            Assert.Equal(new Vector3(-2.8f * 8 + 2.8f * i + 7 * 2.8f / 2, 2, -9), c.karts_bitva[i].transform.position);
            Assert.True(c.karts_bitva[i].activeInHierarchy);
        }
    }

    [Fact]
    public void a_chosen_card_goes_into_a_battle_slot_with_its_stats()
    {
        // The card at hand index 5 is used so that its stats can be matched by index with damage,
        // hp and stamina before it leaves the hand.
        var game = new Game().to_board().begin().battle().Do("centr smena_mesta_l");
        centr c = game.centr;
        fishka piece = c.script_fishka;
        GameObject card = piece.karts[5];
        int damage = piece.damage[5], hp = piece.hp[5], stamina = piece.stamina[5];
        Vector3 at = card.transform.position;

        // Choosing a battle card lifts it by 2; choosing the same card again puts it back and
        // clears kart_vibor_bitva.
        game.Do("#" + card.id + " karts_slot_bitva");
        Assert.Equal(at.y + 2, card.transform.position.y, 3);
        game.Do("#" + card.id + " karts_slot_bitva");
        Assert.Equal(at, card.transform.position);
        Assert.True(c.kart_vibor_bitva == null);

        // Once a card is chosen, bitva_slot_pet with a slot object name places it. The card's
        // entry in the hand becomes null and its stats are copied into the battle arrays at the
        // slot index.
        game.Do("#" + card.id + " karts_slot_bitva", "centr bitva_slot_pet slot_bitva_2");
        Assert.True(c.karts_bitva_v_slot[2] == card);
        Assert.True(piece.karts[5] == null);
        Assert.Equal(new[] { damage, hp, stamina }, new[] { c.bitva_damage[2], c.bitva_hp[2], c.bitva_stamina[2] });
        Vector3 slot = c.slot_bitva[2].transform.position;
        // A freshly slotted card rests 1.2 above its slot. After a round it rests at 2.2.
        Assert.Equal(new Vector3(slot.x, slot.y + 1.2f, slot.z), card.transform.position);

        // A taken slot refuses another card.
        GameObject other = piece.karts[6];
        game.Do("#" + other.id + " karts_slot_bitva", "centr bitva_slot_pet slot_bitva_2");
        Assert.True(c.karts_bitva_v_slot[2] == card);
        Assert.True(piece.karts[6] == other);
    }

    [Fact]
    public void the_turn_passes_only_with_a_slotted_card_and_comes_back_after_the_opponent()
    {
        // Passing the turn with nothing slotted does nothing: hod_kol stays 0 and the player may
        // still act.
        var game = new Game().to_board().begin().battle().Do("centr smena_mesta_l", "centr perehod_hod");
        centr c = game.centr;
        Assert.Equal(0, c.hod_kol);
        Assert.True(c.bitva_pk_can_hod);

        GameObject card = game.slot("brevno", 1);
        game.Do("centr perehod_hod");
        // One pass with a slotted card, plus the opponent's reply, leaves the counter at 2 and
        // hands the turn back to the player.
        Assert.Equal(2, c.hod_kol);
        Assert.True(c.bitva_pk_can_hod);
        Assert.True(c.pk_bitva_can_use_karts[1]);
        Assert.Equal(c.slot_bitva[1].transform.position.y + 2.2f, card.transform.position.y, 3);
        Assert.All(c.ra_karts_bitva, k => Assert.True(k != null));
        // The opponent fills all four of its battle slots from its hand, so exactly four hand
        // entries become null.
        Assert.Equal(4, Array.FindAll(c.script_ra_fishka_aktiv.karts, k => k == null).Length);
    }
}

public class BattleActionTests
{
    /// <summary>
    /// Starts a battle with volk, zaic and mish in slots 0, 1 and 2, then passes one round so that
    /// each of them can act.
    /// </summary>
    static Game ready(out GameObject volk, out GameObject zaic, out GameObject mish)
    {
        var game = Game.battle_with("volk", "zaic", "mish");
        volk = game.slot("volk", 0);
        zaic = game.slot("zaic", 1);
        mish = game.slot("mish", 2);
        game.Do("centr perehod_hod");
        return game;
    }

    [Fact]
    public void slotted_cards_act_from_the_panel()
    {
        var game = ready(out GameObject volk, out GameObject zaic, out GameObject mish);
        centr c = game.centr;
        bitva b = c.script_bitva;

        // volk: the panel with its costs, then a plain attack on the card opposite.
        int ra_hp = c.ra_bitva_hp[0], stamina = c.bitva_stamina[0];
        game.Do("#" + volk.id + " karts_slot_bitva");
        Assert.True(b.panel_button.activeSelf);
        // The ult button's label carries the volk's ult cost, 2, the same stamina the ult takes in
        // the later test.
        Assert.Equal("укус:2", b.ults_button_text.text);
        // A plain attack hits the opponent card in the same lane for the card's damage and costs 1
        // stamina. It also uses up the card's action for this turn and closes the panel.
        game.Do("centr atak");
        Assert.Equal(ra_hp - c.bitva_damage[0], c.ra_bitva_hp[0]);
        Assert.Equal(stamina - 1, c.bitva_stamina[0]);
        Assert.False(c.pk_bitva_can_use_karts[0]);
        Assert.False(b.panel_button.activeSelf);

        // zaic: health to 5, a hit, and the ult repeats on the next round.
        ra_hp = c.ra_bitva_hp[1];
        stamina = c.bitva_stamina[1];
        // The zaic's ult sets its health to 5, costs 1 stamina here, and hits the opposite card
        // for zaicpokaz.mu_damage.
        game.Do("#" + zaic.id + " karts_slot_bitva", "centr ults");
        Assert.Equal(5, c.bitva_hp[1]);
        Assert.Equal(stamina - 1, c.bitva_stamina[1]);
        Assert.Equal(ra_hp - zaic.GetComponent<zaicpokaz>().mu_damage, c.ra_bitva_hp[1]);
        // zaic[1] records the round in which the ult was started; the later repeat is measured
        // from it.
        Assert.Equal(c.hod_kol, b.zaic[1]);

        // mish: its ult shows the slot buttons and moves it to the one chosen.
        stamina = c.bitva_stamina[2];
        int hp = c.bitva_hp[2];
        game.Do("#" + mish.id + " karts_slot_bitva", "centr ults");
        Assert.True(b.buttons_mish[3].activeSelf);
        // mish_slot_3 moves the mish into slot 3. Its stats move with it, its stamina reduced by
        // the ult's cost of 2, and slot 2 is left empty.
        game.Do("centr ult_mish mish_slot_3");
        Assert.True(c.karts_bitva_v_slot[3] == mish);
        Assert.True(c.karts_bitva_v_slot[2] == null);
        Assert.Equal(stamina - 2, c.bitva_stamina[3]);
        Assert.Equal(hp, c.bitva_hp[3]);

        int started = b.zaic[1];
        game.Do("centr perehod_hod");
        Assert.Equal(started + 2, c.hod_kol);
        // After the next round zaic_kol_use_ult[1] catches up with hod_kol and the health is set
        // to 5 again, so the ult works once more.
        Assert.Equal(c.hod_kol, b.zaic_kol_use_ult[1]);
        Assert.Equal(5, c.bitva_hp[1]);
        // Exceptions raised during the commands are collected in game.errors, so their absence is
        // checked as text.
        Assert.DoesNotContain("Exception", game.errors.ToString());
    }

    [Fact]
    public void the_mish_swaps_with_a_taken_slot_once()
    {
        // Seed 61: the opponent's bite kills the volk in slot 2, whose slot keeps its stamina.
        var game = new Game(61).to_board().begin().battle().Do("centr smena_mesta_l");
        centr c = game.centr;
        GameObject mish = game.slot("mish", 0);
        GameObject zaic = game.slot("zaic", 1);
        game.slot("volk", 2);
        game.slot("kapkan", 3);
        game.Do("centr perehod_hod");
        // The volk died during the opponent's turn, which leaves slot 2 empty before the mish
        // acts.
        Assert.True(c.karts_bitva_v_slot[2] == null);

        // mish_slot_1 points at a slot held by the zaic, so the two cards trade places instead of
        // the mish moving alone.
        game.Do("#" + mish.id + " karts_slot_bitva", "centr ults", "centr ult_mish mish_slot_1");
        Assert.True(c.karts_bitva_v_slot[0] == zaic);
        Assert.True(c.karts_bitva_v_slot[1] == mish);
        Assert.Equal(c.slot_bitva[1].transform.position.x, mish.transform.position.x, 3);
    }

    [Fact]
    public void the_opponent_volk_pays_for_its_heavy_bite_across_lanes()
    {
        // Seed 12: the opponent's volk in slot 1 faces an empty lane and bites the mish for 4.
        var game = new Game(12).to_board().begin().battle().Do("centr smena_mesta_l");
        centr c = game.centr;
        game.slot("mish", 2);
        int hp = c.bitva_hp[2];
        game.Do("centr perehod_hod");
        // The opponent's card is checked by name, so the seed must give a volk in slot 1 for the
        // other numbers to mean anything.
        Assert.Equal("volk", c.ra_karts_bitva[1].name);
        Assert.Equal(hp - 4, c.bitva_hp[2]);
        // The opponent volk started at 3 stamina and paid 2 for the bite, leaving 1.
        Assert.Equal(3 - 2, c.ra_bitva_stamine[1]);
    }

    [Fact]
    public void volk_bites_for_one_more_rests_and_a_tired_card_does_nothing()
    {
        var game = ready(out GameObject volk, out GameObject zaic, out GameObject mish);
        centr c = game.centr;
        int ra_hp = c.ra_bitva_hp[0], stamina = c.bitva_stamina[0];
        game.Do("#" + volk.id + " karts_slot_bitva", "centr ults");
        // The volk's ult deals its damage plus 1 and costs 2 stamina. With damage 3, for example,
        // the opposite card loses 4.
        Assert.Equal(ra_hp - c.bitva_damage[0] - 1, c.ra_bitva_hp[0]);
        Assert.Equal(stamina - 2, c.bitva_stamina[0]);

        stamina = c.bitva_stamina[2];
        // stamin rests the card: it gains 2 stamina but uses up its action for the turn.
        game.Do("#" + mish.id + " karts_slot_bitva", "centr stamin");
        Assert.Equal(stamina + 2, c.bitva_stamina[2]);
        Assert.False(c.pk_bitva_can_use_karts[2]);

        // zaic without the 3 stamina of its ult: nothing changes, the panel closes.
        c.bitva_stamina[1] = 2;
        int hp = c.bitva_hp[1];
        game.Do("#" + zaic.id + " karts_slot_bitva", "centr ults");
        Assert.Equal(new[] { hp, 2 }, new[] { c.bitva_hp[1], c.bitva_stamina[1] });
        Assert.True(c.pk_bitva_can_use_karts[1]);
        Assert.False(c.script_bitva.panel_button.activeSelf);

        // bitva.exit closes the panel without acting, and the chosen card drops back to its
        // resting height of 2.2 above the slot.
        game.Do("#" + zaic.id + " karts_slot_bitva", "centr bitva.exit");
        Assert.False(c.script_bitva.panel_button.activeSelf);
        Assert.Equal(c.slot_bitva[1].transform.position.y + 2.2f, zaic.transform.position.y, 3);
    }

    [Theory]
    [InlineData("atak", 0, 1)]
    [InlineData("ults", 1, 2)]
    public void an_empty_lane_lets_the_attack_choose_its_slot(string action, int more, int cost)
    {
        var game = ready(out GameObject volk, out GameObject zaic, out GameObject mish);
        centr c = game.centr;
        // Emptying the opponent's lane 0 makes the attack ask for a target slot. The wait lets
        // Destroy take effect first.
        UnityEngine.Object.Destroy(c.ra_karts_bitva[0]);
        int ra_hp = c.ra_bitva_hp[3], stamina = c.bitva_stamina[0];
        game.Do("wait 1", "#" + volk.id + " karts_slot_bitva", "centr " + action);
        Assert.All(c.script_bitva.buttons_slot, s => Assert.True(s.activeSelf));
        // atak_slot_3 sends the pending attack to the opponent's slot 3 and hides all the target
        // buttons again.
        game.Do("centr atak_slot atak_slot_3");
        Assert.Equal(ra_hp - c.bitva_damage[0] - more, c.ra_bitva_hp[3]);
        Assert.Equal(stamina - cost, c.bitva_stamina[0]);
        Assert.All(c.script_bitva.buttons_slot, s => Assert.False(s.activeSelf));
    }

    [Fact]
    public void dead_cards_leave_a_kapkan_hits_back_and_a_zaic_drops_its_ult()
    {
        var game = Game.battle_with("kapkan", "zaic");
        centr c = game.centr;
        GameObject kapkan = game.slot("kapkan", 0);
        GameObject zaic = game.slot("zaic", 1);
        game.Do("centr perehod_hod", "#" + zaic.id + " karts_slot_bitva", "centr ults");
        // A nonzero zaic[1] shows that the ult has started, so the test can see it cleared to 0
        // when the card dies.
        Assert.NotEqual(0, c.script_bitva.zaic[1]);

        int ra_hp = c.ra_bitva_hp[0];
        c.bitva_hp[0] = 0;
        c.bitva_hp[1] = 0;
        // Health is set to 0 by hand and sortirovka is called directly on each card, so the deaths
        // are processed without any opponent attack.
        c.script_bitva.sortirovka(kapkan);
        c.script_bitva.sortirovka(zaic);
        // Two fixed steps in one frame: the first as Unity would run it, then the frame's last.
        kapkan.GetComponent<kopkanpokaz>().FixedUpdate();
        game.Do("wait 1");
        Assert.True(c.karts_bitva_v_slot[0] == null);
        Assert.True(c.karts_bitva_v_slot[1] == null);
        // The dying kapkan hits the opponent card opposite it for 3 before it is removed.
        Assert.Equal(ra_hp - 3, c.ra_bitva_hp[0]);
        Assert.Equal(0, c.script_bitva.zaic[1]);
    }
}

public class BattleEndTests
{
    /// <summary>
    /// Flattens the rows, drops nulls and empty slots, and sorts the names before joining them with
    /// commas. Two collections therefore compare equal only when they hold the same names the same
    /// number of times, in any order.
    /// </summary>
    static string names(params GameObject[][] rows)
    {
        return string.Join(",", rows.SelectMany(r => r).Where(k => k != null).Select(k => k.name).OrderBy(n => n));
    }

    [Fact]
    public void the_opponent_out_of_cards_loses_its_piece()
    {
        var game = new Game(1).to_board().begin().battle().fight();
        centr c = game.centr;
        // With seed 1, fight leaves the game on text 12, which is asserted first so the rest of
        // the test starts from a known point.
        Assert.Equal(12, game.sey.reakc_number);
        GameObject ra = c.ra_fishka_aktiv;
        fishka piece = c.script_fishka;
        // Counts the player's cards in the hand and in the battle slots together. After the battle
        // they must all be back in the hand.
        int cards = Array.FindAll(piece.karts, k => k != null).Length + Array.FindAll(c.karts_bitva_v_slot, k => k != null).Length;

        // Closing the text ends the battle. The wait lets the opponent piece's Destroy finish, so
        // the reference compares equal to null.
        game.close().Do("wait 1");
        Assert.True(ra == null);
        Assert.False(c.bitva);
        Assert.True(c.stol[1]);
        Assert.Equal(c.stol_vector[1], c.glav_pk.transform.position);
        Assert.Equal(cards, Array.FindAll(piece.karts, k => k != null).Length);
        Assert.All(c.karts_bitva_v_slot, k => Assert.True(k == null));
        Assert.DoesNotContain("Exception", game.errors.ToString());
    }

    [Fact]
    public void the_player_out_of_cards_loses_the_piece()
    {
        var game = new Game(5).to_board().begin().battle().fight();
        centr c = game.centr;
        // Seed 5 ends in text 22, the case where the player runs out of cards.
        Assert.Equal(22, game.sey.reakc_number);
        GameObject piece = c.fishka_aktive, ra = c.ra_fishka_aktiv;
        // The opponent's hand and battle cards all go back to its hand, each once.
        string ra_cards = names(c.script_ra_fishka_aktiv.karts, c.ra_karts_bitva);
        game.close().Do("wait 1");
        Assert.Equal(ra_cards, names(ra.GetComponent<ra_fishka>().karts));
        Assert.True(piece == null);
        Assert.True(ra != null);
        Assert.False(c.bitva);
        Assert.True(c.stol[1]);
        Assert.True(c.fishka_aktive != null);

        // A swap at the hand table still shows the new active piece's hand.
        GameObject other = Array.Find(c.fishks, f => f != null && f != c.fishka_aktive);
        game.Do(other.name + " smena_fishks");
        Assert.All(other.GetComponent<fishka>().karts, k => Assert.True(k.activeSelf));
        Assert.DoesNotContain("Exception", game.errors.ToString());
    }

    // Seed 12: ra_fishka_3 wins a battle and keeps empty hand positions; then ra_fishka_0 meets
    // fishka_4, by the bell or by fishka_4's step up.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void a_battle_starts_after_the_opponent_won_one_that_cost_it_cards(bool by_step)
    {
        var game = new Game(12).to_board().begin().battle().fight();
        centr c = game.centr;
        Assert.Equal(22, game.sey.reakc_number);
        GameObject winner = c.ra_fishka_aktiv;
        // smena_mesta_r moves from the hand table back to the board before the winner's hand is
        // inspected.
        game.close().Do("wait 1", "centr smena_mesta_r");
        // The winner lost cards in the battle, so its hand keeps null gaps that the next battle
        // has to cope with.
        Assert.Contains(winner.GetComponent<ra_fishka>().karts, k => k == null);

        if (by_step)
        {
            // fishka_4 steps up into ra_fishka_0, so the player starts the meeting instead of the
            // bell.
            game.Do("fishka_4 vibor_fishka_sh", "fishka_4 u_hod_fishka fishka_4/hod_u");
        }
        else
        {
            game.battle();
        }
        Assert.NotEqual(winner, c.ra_fishka_aktiv);
        Assert.True(c.stol[1]);
        // The attacked piece's hand shows, and the opponent fills its four slots.
        GameObject[] attacked = by_step ? c.script_ra_fishka_aktiv.karts : c.script_fishka.karts;
        Assert.All(attacked, k => Assert.True(k == null || k.activeSelf));
        Assert.Contains(attacked, k => k != null);
        Assert.All(c.ra_karts_bitva, k => Assert.True(k != null));
        Assert.DoesNotContain("Exception", game.errors.ToString());
    }

    [Fact]
    public void both_out_of_cards_lose_both_pieces()
    {
        var game = new Game(1).to_board().begin().battle().fight();
        centr c = game.centr;
        GameObject piece = c.fishka_aktive, ra = c.ra_fishka_aktiv;
        // Destroying every card the player holds leaves it with nothing for the next round, while
        // the opponent was already emptied by fight.
        foreach (GameObject k in c.script_fishka.karts)
        {
            UnityEngine.Object.Destroy(k);
        }
        foreach (GameObject k in c.karts_bitva_v_slot)
        {
            UnityEngine.Object.Destroy(k);
        }
        game.Do("wait 1", "centr perehod_hod");
        // A pass with both sides empty ends on text 16, after which both pieces are removed.
        Assert.Equal(16, game.sey.reakc_number);
        game.close().Do("wait 1");
        Assert.True(piece == null);
        Assert.True(ra == null);
        Assert.True(c.stol[1]);
    }

    [Theory]
    [InlineData(1, true, false, 26)]
    [InlineData(5, false, true, 34)]
    [InlineData(1, true, true, 40)]
    public void a_battle_that_takes_the_last_piece_ends_the_game(int seed, bool ra_last, bool pk_last, int text)
    {
        var game = new Game(seed).to_board().begin().battle();
        centr c = game.centr;
        // Removing every piece of a side except the one in this battle makes the battle's outcome
        // decide the game.
        foreach (GameObject g in ra_last ? c.ra_fishks : new GameObject[0])
        {
            if (g != c.ra_fishka_aktiv)
            {
                UnityEngine.Object.Destroy(g);
            }
        }
        foreach (GameObject g in pk_last ? c.fishks : new GameObject[0])
        {
            if (g != c.fishka_aktive)
            {
                UnityEngine.Object.Destroy(g);
            }
        }
        game.Do("wait 1").fight();
        if (ra_last && pk_last)
        {
            Array.ForEach(c.script_fishka.karts, UnityEngine.Object.Destroy);
            Array.ForEach(c.karts_bitva_v_slot, UnityEngine.Object.Destroy);
            game.Do("wait 1", "centr perehod_hod");
        }

        // The battle's texts, then the end text stays on screen until it is closed.
        for (int i = 0; i < 6 && game.sey.reakc_number > 0 && game.sey.reakc_number < 26; i++)
        {
            game.Do("centr exit_text", "centr exit_text");
        }
        Assert.Equal(text, game.sey.reakc_number);
        Assert.True(game.sey.text_object.activeSelf);
        game.close();
        // Closing the end text loads the scene named menu.
        Assert.Equal("menu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData(true, false, 26)]
    [InlineData(false, true, 34)]
    [InlineData(true, true, 40)]
    public void with_a_side_gone_going_right_ends_the_game_in_the_menu(bool ra_gone, bool pk_gone, int text)
    {
        // No battle here: the sides are emptied on the board, and the next move to the right ends
        // the game.
        var game = new Game().to_board();
        centr c = game.centr;
        foreach (GameObject g in ra_gone ? c.ra_fishks : new GameObject[0])
        {
            UnityEngine.Object.Destroy(g);
        }
        foreach (GameObject g in pk_gone ? c.fishks : new GameObject[0])
        {
            UnityEngine.Object.Destroy(g);
        }
        game.Do("wait 1", "centr smena_mesta_r");
        Assert.Equal(text, game.sey.reakc_number);
        game.close();
        Assert.Equal("menu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
}

public class RetreatTests
{
    [Fact]
    public void retreat_shows_at_the_battle_table_and_drops_only_the_active_opponent()
    {
        var game = new Game(5).to_board().begin().battle();
        centr c = game.centr;
        shahmots_stol sh = c.script_sh;
        // The retreat button lives on the exit_boi component. It is hidden at the hand table and
        // appears only at the battle table.
        GameObject button = c.GetComponent<exit_boi>().button;
        game.Do("wait 1");
        Assert.False(button.activeSelf);
        game.Do("centr smena_mesta_l");
        Assert.True(button.activeSelf);

        GameObject active = c.ra_fishka_aktiv;
        // Records each other opponent piece with its board coordinates, in array order, so the
        // order can be compared after the removal.
        var kept = new System.Collections.Generic.List<(GameObject, int, int)>();
        for (int i = 0; i < 5; i++)
        {
            if (sh.ra_fishks[i] != active)
            {
                kept.Add((sh.ra_fishks[i], sh.ra_fishks_position_x[i], sh.ra_fishks_position_z[i]));
            }
        }
        // The active piece is not the last of the five, so removing it must shift later entries
        // down rather than just cut the end.
        Assert.NotEqual(4, Array.IndexOf(sh.ra_fishks, active));

        game.Do("centr button_aktiv");
        Assert.Equal(10, game.sey.reakc_number);
        Assert.False(c.bitva);
        // The three parallel arrays shrink to four, and each piece keeps its own coordinates in
        // the old order.
        Assert.Equal(4, sh.ra_fishks.Length);
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(kept[i], (sh.ra_fishks[i], sh.ra_fishks_position_x[i], sh.ra_fishks_position_z[i]));
        }
        game.Do("centr exit_text", "centr exit_text");
        Assert.Equal(11, game.sey.reakc_number);
        game.close();
        // The retreating opponent piece is destroyed only after its text closes.
        Assert.True(active == null);

        // The next bell steps the four that are left, each on its own square.
        game.Do("centr smena_mesta_r", "centr smena_mesta_r", "centr hod");
        // A step may run into a player piece and start a battle, so either state is accepted.
        Assert.True(c.stol[2] || c.bitva);
        for (int i = 0; i < 4; i++)
        {
            // Each remaining piece stands at the board x of its own recorded column, so the
            // shrunken arrays still line up.
            Assert.Equal(sh.stol_position_x[sh.ra_fishks_position_x[i]], sh.ra_fishks[i].transform.position.x);
        }
        Assert.DoesNotContain("Exception", game.errors.ToString());
    }
}
