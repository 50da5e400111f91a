/*
 * Tests the hand phase through the Game driver. The deck deals only after a wait, card labels and
 * slot stats come from the prefab arrays, and a taken slot keeps the dealt card waiting. Hovering
 * raises cards and shows piece numbers, and swapping pieces trades places and hands. Moving the
 * rig right needs full hands to reach the board, and the opponent hand lays out in one row. label
 * reads a card's TextMeshPro field by reflection.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using Xunit;

public class HandTests
{
    /// <summary>
    /// Finds the first component with a public field of this name and returns its TextMeshPro text,
    /// or null when no component has it. A field of another type makes the cast throw.
    /// </summary>
    static string label(GameObject card, string field)
    {
        foreach (Component c in card.GetComponents())
        {
            if (c.GetType().GetField(field) != null)
            {
                return ((TextMeshPro)c.GetType().GetField(field).GetValue(c)).text;
            }
        }
        return null;
    }

    [Fact]
    public void deck_deals_after_3_s_and_a_slot_takes_the_card()
    {
        // After 100 steps the deck does not deal yet, so new_kart stays null; one more kliK after
        // 60 more steps does deal.
        var game = new Game().Do("play_just just_play", "wait 100", "centr kliK");
        spawnkarts deck = game.centr.script_spawnkarts;
        Assert.True(deck.new_kart == null);

        game.Do("wait 60", "centr kliK", "wait 1");
        GameObject card = deck.new_kart;
        // IndexOf gives -1 for a name outside Game.kinds, which the next assert rules out before
        // the prefab arrays are indexed.
        int kind = System.Array.IndexOf(Game.kinds, card.name);
        Assert.True(kind >= 0);
        Assert.Equal(game.centr.damag_karts_prifab[kind].ToString(), label(card, "Uronetext"));
        Assert.Equal(game.centr.hp_karts_prifab[kind].ToString(), label(card, "Xptext"));
        Assert.Equal(game.centr.stamin_karts_prifab[kind].ToString(), label(card, "Speedtext"));

        // A slot takes the card 2 units above itself and copies its damage, hp and stamina into
        // index 3 of the piece's arrays.
        game.Do("centr karts_poloshit_v_slot slot_3");
        fishka piece = game.centr.fishks[0].GetComponent<fishka>();
        Vector3 slot = Game.find("slot_3").transform.position;
        Assert.Equal(new Vector3(slot.x, slot.y + 2, slot.z), card.transform.position);
        Assert.True(piece.karts[3] == card);
        Assert.Equal(game.centr.damag_karts_prifab[kind], piece.damage[3]);
        Assert.Equal(game.centr.hp_karts_prifab[kind], piece.hp[3]);
        Assert.Equal(game.centr.stamin_karts_prifab[kind], piece.stamina[3]);

        // A second card waits: dealing again prints reaction 1, a taken slot keeps it waiting.
        game.Do("centr kliK");
        GameObject waiting = deck.new_kart;
        game.Do("centr kliK");
        Assert.True(deck.new_kart == waiting);
        Assert.Equal(1, game.sey.reakc_number);
        // slot_3 is already taken, so the waiting card stays dealt and the slot keeps its first
        // card.
        game.Do("centr karts_poloshit_v_slot slot_3");
        Assert.True(deck.new_kart == waiting);
        Assert.True(piece.karts[3] == card);
    }

    [Fact]
    public void hand_cards_of_every_kind_rise_on_hover_and_pieces_show_their_number()
    {
        // fill_hands gives every piece 8 cards, so 40 cards are hovered, and all 5 kinds must be
        // among them.
        var game = new Game().start().fill_hands();
        var seen = new HashSet<string>();
        for (int p = 0; p < 5; p++)
        {
            // Making each piece active first brings its hand on screen before its cards are
            // hovered.
            game.Do("fishka_" + p + " smena_fishks");
            foreach (GameObject card in game.centr.fishks[p].GetComponent<fishka>().karts)
            {
                Vector3 before = card.transform.position;
                game.Do("#" + card.id + " OnMouseEnter");
                Assert.Equal(new Vector3(before.x, before.y + 1.7f, before.z), card.transform.position);
                game.Do("#" + card.id + " OnMouseExit");
                Assert.Equal(before, card.transform.position);
                seen.Add(card.name);
            }
        }
        Assert.Equal(5, seen.Count);

        // Show lists scene paths, so the piece's mu_number child appears only while the pointer is
        // over the piece.
        game.Do("fishka_3 OnMouseEnter");
        Assert.Contains("fishka_3/mu_number", game.Show("mu_number"));
        game.Do("fishka_3 OnMouseExit");
        Assert.DoesNotContain("fishka_3/mu_number", game.Show("mu_number"));
    }

    [Fact]
    public void swapping_pieces_trades_places_and_shows_only_the_new_hand()
    {
        var game = new Game().start().Do("centr kliK", "centr karts_poloshit_v_slot slot_0");
        GameObject first = game.centr.fishks[0], second = game.centr.fishks[2];
        Vector3 a = first.transform.position, b = second.transform.position;
        GameObject card = first.GetComponent<fishka>().karts[0];

        // The swap trades the two pieces' world positions, makes fishka_2 active and hides piece
        // 0's hand card until piece 0 is chosen again.
        game.Do("fishka_2 smena_fishks");
        Assert.Equal(b, first.transform.position);
        Assert.Equal(a, second.transform.position);
        Assert.True(game.centr.fishka_aktive == second);
        Assert.False(card.activeSelf);

        game.Do("fishka_0 smena_fishks");
        Assert.True(card.activeSelf);
    }

    [Fact]
    public void going_right_gathers_full_hands_then_reaches_the_board_and_left_comes_back()
    {
        // With one card dealt, going right reaches position 1 but leaves sbor_start false.
        var game = new Game().start().Do("centr kliK", "centr karts_poloshit_v_slot slot_0", "centr smena_mesta_r");
        Assert.False(game.centr.sbor_start);
        Assert.True(game.centr.stol[1]);

        game.fill_hands().Do("centr smena_mesta_r");
        Assert.True(game.centr.sbor_start);
        Assert.True(game.centr.stol[1]);
        Vector3 at = game.centr.fishka_aktive.transform.position;
        // Left from position 1 leaves the active piece where it stood.
        game.Do("centr smena_mesta_l");
        Assert.Equal(at, game.centr.fishka_aktive.transform.position);
        game.Do("centr smena_mesta_r");
        // The second right reaches the board, and every piece shows its choose button.
        Assert.True(game.centr.stol[2]);
        Assert.Equal(game.centr.stol_vector[2], game.centr.glav_pk.transform.position);
        foreach (GameObject piece in game.centr.fishks)
        {
            Assert.True(piece.GetComponent<fishka>().buton_vibor_fishks.activeSelf);
        }

        game.Do("centr smena_mesta_l");
        Assert.True(game.centr.stol[1]);
        Assert.Equal(game.centr.stol_vector[1], game.centr.glav_pk.transform.position);
    }

    [Fact]
    public void opponent_hand_lays_out_in_one_row()
    {
        var game = new Game().to_board().begin().Do("centr ra_sortirovka_karts_bitva");
        GameObject[] row = game.centr.ra_karts_bitva_inventar;
        for (int i = 0; i < 8; i++)
        {
            Assert.True(row[i] == game.centr.script_ra_fishka_aktiv.karts[i]);
            // The x value is -1.05 + 2.8·i - 11.2, so card 0 lies at -12.25 and card 7 at 7.35,
            // all at y 2.5 and z 9.5.
            Assert.Equal(new Vector3(-1.05f + 2.8f * i - 8 * 2.8f / 2, 2.5f, 9.5f), row[i].transform.position);
        }
    }
}
