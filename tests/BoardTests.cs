/*
 * Tests for the board stage, before and after play begins: the top-down view, showing free cells,
 * choosing and placing pieces on start squares, the bell that asks to start and then moves the
 * opponent, single steps with their board edges and blocks, and the F7 key that steps an opponent
 * piece. Commands go through Game.Do as a target and a method name, sometimes followed by an
 * argument object name. A cell is named by the number z*10+x. Positions are checked both as grid
 * indices in shahmots_stol and as world coordinates looked up from stol_position_x and
 * stol_position_z.
 */
using System;
using UnityEngine;
using Xunit;

public class BoardTests
{
    [Fact]
    public void top_view_and_back()
    {
        var game = new Game().to_board();
        centr c = game.centr;
        float lamp = c.light_lampa.transform.localPosition.y;

        // The first call switches to the top view: the camera moves to vector_look_dawn_stol_sh
        // and tilts to 82 degrees, the side buttons hide, and the lamp drops by 7.2.
        game.Do("centr look_dawn_stol_sh");
        Assert.Equal(c.vector_look_dawn_stol_sh, c.glav_pk.transform.position);
        Assert.Equal(Quaternion.Euler(82, 0, 0), c.glav_camera.transform.rotation);
        Assert.False(c.button_l.activeSelf);
        Assert.False(c.button_r.activeSelf);
        Assert.Equal(lamp - 7.2f, c.light_lampa.transform.localPosition.y, 3);

        // The second call returns to the board view at stol_vector[2], shows the right button, and
        // restores the lamp's height.
        game.Do("centr look_dawn_stol_sh");
        Assert.Equal(c.stol_vector[2], c.glav_pk.transform.position);
        Assert.True(c.button_r.activeSelf);
        Assert.Equal(lamp, c.light_lampa.transform.localPosition.y, 3);
    }

    [Fact]
    public void free_cells_show_until_their_text_closes()
    {
        var game = new Game().to_board().Do("centr pokaz_kletok");
        Assert.All(game.centr.pokaz_vozmojno, k => Assert.True(k.activeSelf));
        // Showing the free cells also opens text 56; two exit_text calls close it, and that hides
        // the cells again.
        Assert.Equal(56, game.sey.reakc_number);
        game.Do("centr exit_text", "centr exit_text");
        Assert.All(game.centr.pokaz_vozmojno, k => Assert.False(k.activeSelf));
    }

    [Fact]
    public void choosing_and_placing_pieces_on_start_squares()
    {
        var game = new Game().to_board();
        centr c = game.centr;
        GameObject a = c.fishks[1], b = c.fishks[2];
        Vector3 a_at = a.transform.position, b_at = b.transform.position;

        // Choosing a piece lifts it by 1. Choosing another lowers the first, and choosing the
        // chosen one again puts it down.
        game.Do("fishka_1 vibor_fishka_sh");
        Assert.Equal(a_at.y + 1, a.transform.position.y, 3);
        game.Do("fishka_2 vibor_fishka_sh");
        Assert.Equal(a_at, a.transform.position);
        Assert.Equal(b_at.y + 1, b.transform.position.y, 3);
        Assert.True(c.vibor_fisks_sh == b);

        game.Do("fishka_2 vibor_fishka_sh");
        Assert.Equal(b_at, b.transform.position);
        game.place(2);
        shahmots_stol sh = c.script_sh;
        Assert.True(sh.fishks_stol_sh[2] == b);
        // A placed piece takes the world x and z of its grid cell at the fixed height 0.255.
        Assert.Equal(new Vector3(sh.stol_position_x[sh.fishks_position_x[2]], 0.255f, sh.stol_position_z[sh.fishks_position_z[2]]), b.transform.position);

        // The square of piece 2 is taken: piece 1 stays chosen where it was.
        string taken = (sh.fishks_position_z[2] * 10 + sh.fishks_position_x[2]).ToString();
        game.Do("fishka_1 vibor_fishka_sh", "centr put_fishka_stol_sh " + taken);
        Assert.True(c.vibor_fisks_sh == a);
        Assert.True(sh.fishks_stol_sh[1] == null);
        Assert.Equal(a_at.y + 1, a.transform.position.y, 3);
    }

    [Fact]
    public void a_block_on_a_start_square_refuses_the_piece()
    {
        var game = Game.board_with_start_block(out int s);
        shahmots_stol sh = game.centr.script_sh;
        // The cell named by the block's row and column is a start square holding a block, so the
        // placement is refused and the piece stays chosen.
        game.Do("fishka_1 vibor_fishka_sh", "centr put_fishka_stol_sh " + (sh.blok_1x1_position_z[s] * 10 + sh.blok_1x1_position_x[s]));
        Assert.True(sh.fishks_stol_sh[1] == null);
        Assert.True(game.centr.vibor_fisks_sh == game.centr.fishks[1]);
    }

    [Fact]
    public void the_bell_asks_to_start_and_then_moves_the_opponent()
    {
        // The bell with only four pieces placed gives text 6 and does not start play.
        var game = new Game().to_board().place(0, 1, 2, 3).Do("centr hod");
        Assert.Equal(6, game.sey.reakc_number);
        game.Do("centr exit_text", "centr exit_text");

        game.place(4).Do("centr hod");
        // With all five placed, the bell asks a question, text 3, with two buttons; the right one
        // gives text 4 and sets started_game.
        Assert.Equal(3, game.sey.reakc_number);
        Assert.True(game.sey.button_l.activeSelf);
        Assert.Equal("Да", game.sey.button_l_text.text);
        game.Do("centr use_button_r");
        Assert.Equal(4, game.sey.reakc_number);
        Assert.True(game.centr.script_hod_kolokol.started_game);
        game.Do("centr exit_text", "centr exit_text");

        game.Do("centr hod", "centr use_button_l");
        Assert.Equal(5, game.sey.reakc_number);
        game.Do("centr exit_text", "centr exit_text");
        Assert.False(game.centr.script_hod_kolokol.started_game);
        for (int p = 0; p < 5; p++)
        {
            ra_fishka ra = game.centr.ra_fishks[p].GetComponent<ra_fishka>();
            // After use_button_l every opponent piece holds a full hand, and only piece 0's cards
            // are visible.
            Assert.All(ra.karts, k => Assert.True(k != null));
            Assert.All(ra.karts, k => Assert.Equal(p == 0, k.activeSelf));
        }

        shahmots_stol sh = game.centr.script_sh;
        int[] x = (int[])sh.ra_fishks_position_x.Clone(), z = (int[])sh.ra_fishks_position_z.Clone();
        game.Do("centr hod");
        Assert.All(sh.fishka_can_hod, Assert.True);
        int moved = 0;
        for (int p = 0; p < 5; p++)
        {
            // Each opponent piece moves at most one square in any direction, diagonals included,
            // and the check below makes sure at least one of them moves.
            Assert.InRange(Math.Max(Math.Abs(sh.ra_fishks_position_x[p] - x[p]), Math.Abs(sh.ra_fishks_position_z[p] - z[p])), 0, 1);
            moved += sh.ra_fishks_position_x[p] != x[p] || sh.ra_fishks_position_z[p] != z[p] ? 1 : 0;
            Assert.Equal(sh.stol_position_z[sh.ra_fishks_position_z[p]], game.centr.ra_fishks[p].transform.position.z);
        }
        Assert.True(moved > 0);
    }

    [Fact]
    public void a_piece_steps_once_a_bell_within_the_board()
    {
        var game = new Game().to_board().begin().Do("centr hod");
        shahmots_stol sh = game.centr.script_sh;
        int x = sh.fishks_position_x[0], z = sh.fishks_position_z[0];

        game.Do("fishka_0 vibor_fishka_sh", "fishka_0 u_hod_fishka fishka_0/hod_u");
        // A step up lowers the row index by one. A second step in the same bell is ignored.
        Assert.Equal(z - 1, sh.fishks_position_z[0]);
        Assert.Equal(sh.stol_position_z[z - 1], game.centr.fishks[0].transform.position.z);
        game.Do("fishka_0 vibor_fishka_sh", "fishka_0 u_hod_fishka fishka_0/hod_u");
        Assert.Equal(z - 1, sh.fishks_position_z[0]);

        // A piece on row 7 with a piece to its right cannot step off the board, nor onto it.
        int p = -1;
        // Looks for a player piece on row 7 whose right-hand neighbour is also a player piece; p
        // ends as the last such piece found.
        for (int i = 0; i < 5; i++)
        {
            for (int q = 0; q < 5; q++)
            {
                if (sh.fishks_position_z[i] == 7 && sh.fishks_position_z[q] == 7 && sh.fishks_position_x[q] == sh.fishks_position_x[i] + 1)
                {
                    p = i;
                }
            }
        }
        int px = sh.fishks_position_x[p];
        // A step down would leave the board and a step right lands on the neighbour, so both are
        // refused and the piece can still move.
        game.Do("fishka_" + p + " vibor_fishka_sh", "fishka_" + p + " d_hod_fishka fishka_" + p + "/hod_d", "fishka_" + p + " r_hod_fishka fishka_" + p + "/hod_r");
        Assert.Equal(7, sh.fishks_position_z[p]);
        Assert.Equal(px, sh.fishks_position_x[p]);
        Assert.True(sh.fishka_can_hod[p]);
    }

    [Fact]
    public void a_meeting_starts_a_battle_at_the_hand_table()
    {
        var game = new Game().to_board().begin().battle();
        centr c = game.centr;
        Assert.True(c.stol[1]);
        Assert.Equal(c.stol_vector[1], c.glav_pk.transform.position);
        game.Do("centr kliK");
        Assert.True(c.script_spawnkarts.new_kart == null);
        Assert.All(c.ra_karts_bitva, k => Assert.True(k != null));
        foreach (GameObject ra in c.ra_fishks)
        {
            if (ra != c.ra_fishka_aktiv)
            {
                Assert.All(ra.GetComponent<ra_fishka>().karts, k => Assert.False(k.activeSelf));
            }
        }
    }

    [Fact]
    public void f7_steps_opponent_piece_r_unless_it_is_boxed_in()
    {
        var game = new Game().to_board().begin();
        shahmots_stol sh = game.centr.script_sh;
        int x = sh.ra_fishks_position_x[0], z = sh.ra_fishks_position_z[0];
        game.Do("key F7");
        // Folds column and row into one number, x*8+z, to check that F7 moved opponent piece 0
        // somewhere.
        Assert.NotEqual(x * 8 + z, sh.ra_fishks_position_x[0] * 8 + sh.ra_fishks_position_z[0]);

        // In the corner (7, 0) with its own pieces on the three squares beside it, it stays.
        sh.ra_fishks_position_x = new[] { 7, 6, 6, 7, 3 };
        sh.ra_fishks_position_z = new[] { 0, 0, 1, 1, 0 };
        game.Do("key F7");
        Assert.Equal(new[] { 7, 0 }, new[] { sh.ra_fishks_position_x[0], sh.ra_fishks_position_z[0] });
    }

    [Fact]
    public void a_block_stops_a_step()
    {
        var game = Game.board_with_start_block(out int s);
        shahmots_stol sh = game.centr.script_sh;
        // Piece 0 is placed at the block's column, on row 13 minus the block's row, and then
        // stepped toward the block.
        int x = sh.blok_1x1_position_x[s], z = 13 - sh.blok_1x1_position_z[s];
        game.Do("fishka_0 vibor_fishka_sh", "centr put_fishka_stol_sh " + (z * 10 + x)).place(1, 2, 3, 4);
        game.Do("centr hod", "centr use_button_l").close().Do("centr hod");
        // A piece on row 7 cannot step down, so it tries up instead.
        string step = z == 7 ? "u_hod_fishka" : "d_hod_fishka";
        game.Do("fishka_0 vibor_fishka_sh", "fishka_0 " + step + " fishka_0/hod_u");
        Assert.Equal(new[] { x, z }, new[] { sh.fishks_position_x[0], sh.fishks_position_z[0] });
        // The blocked step leaves the piece where it was and still free to move.
        Assert.True(sh.fishka_can_hod[0]);
    }
}
