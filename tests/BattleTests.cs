using System;
using UnityEngine;
using Xunit;

public class BattleTests
{
    [Fact]
    public void left_from_the_hand_table_lays_the_hand_out_at_the_battle_table()
    {
        var game = new Game().to_board().begin().battle().Do("centr smena_mesta_l");
        centr c = game.centr;
        Assert.True(c.stol[0]);
        Assert.Equal(c.stol_vector[0], c.glav_pk.transform.position);
        for (int i = 0; i < 8; i++)
        {
            Assert.True(c.karts_bitva[i] == c.script_fishka.karts[i]);
            Assert.Equal(new Vector3(-2.8f * 8 + 2.8f * i + 7 * 2.8f / 2, 2, -9), c.karts_bitva[i].transform.position);
            Assert.True(c.karts_bitva[i].activeInHierarchy);
        }
    }

    [Fact]
    public void a_chosen_card_goes_into_a_battle_slot_with_its_stats()
    {
        var game = new Game().to_board().begin().battle().Do("centr smena_mesta_l");
        centr c = game.centr;
        fishka piece = c.script_fishka;
        GameObject card = piece.karts[5];
        int damage = piece.damage[5], hp = piece.hp[5], stamina = piece.stamina[5];
        Vector3 at = card.transform.position;

        game.Do("#" + card.id + " karts_slot_bitva");
        Assert.Equal(at.y + 2, card.transform.position.y, 3);
        game.Do("#" + card.id + " karts_slot_bitva");
        Assert.Equal(at, card.transform.position);
        Assert.True(c.kart_vibor_bitva == null);

        game.Do("#" + card.id + " karts_slot_bitva", "centr bitva_slot_pet slot_bitva_2");
        Assert.True(c.karts_bitva_v_slot[2] == card);
        Assert.True(piece.karts[5] == null);
        Assert.Equal(new[] { damage, hp, stamina }, new[] { c.bitva_damage[2], c.bitva_hp[2], c.bitva_stamina[2] });
        Vector3 slot = c.slot_bitva[2].transform.position;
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
        var game = new Game().to_board().begin().battle().Do("centr smena_mesta_l", "centr perehod_hod");
        centr c = game.centr;
        Assert.Equal(0, c.hod_kol);
        Assert.True(c.bitva_pk_can_hod);

        GameObject card = game.slot("brevno", 1);
        game.Do("centr perehod_hod");
        Assert.Equal(2, c.hod_kol);
        Assert.True(c.bitva_pk_can_hod);
        Assert.True(c.pk_bitva_can_use_karts[1]);
        Assert.Equal(c.slot_bitva[1].transform.position.y + 2.2f, card.transform.position.y, 3);
        Assert.All(c.ra_karts_bitva, k => Assert.True(k != null));
        Assert.Equal(4, Array.FindAll(c.script_ra_fishka_aktiv.karts, k => k == null).Length);
    }
}
