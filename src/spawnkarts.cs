/*
 * Spawns one random card from a prefab list when clicked, and keeps its stats. kliK checks the
 * shared centr state for permission and picks an index. It instantiates that prefab at a fixed
 * table spot and copies damage, hp and stamina for the same index from centr's stat arrays into
 * this component's fields. new_kart holds the live card, so clicking while it exists only shows a
 * message.
 */
using UnityEngine;

public class spawnkarts : MonoBehaviour
{
    public centr script_center;
    public GameObject[] game_karts;
    public GameObject new_kart;
    public int damage;
    public int stamina;
    public int hp;
    public string class_karts;
    public void Start()
    {
        // centr must be on the same GameObject, because kliK reads all of its state through this
        // reference.
        script_center = GetComponent<centr>();
    }
    public void kliK()
    {
        // Spawning is allowed while stol[1] is set, or while centr raises can_spwn_karts_ra.
        if(script_center.stol[1] || script_center.can_spwn_karts_ra)
        {
            float time = Time.time;
    
            // Time.time counts seconds since the game started, so clicks during the first three
            // seconds do nothing, and so do clicks during a battle.
            if (!script_center.bitva && time > 3)
            {
                int spawn_karts;
                // The int overload of Random.Range excludes its upper bound. With a minimum of 0
                // the index is 0 to 4; with a minimum of 3 it is only 3 or 4.
                spawn_karts = Random.Range(script_center.script_ra_sey.spawn_karts_obuchenie_n, 5);

                // Unity's == also treats a destroyed object as null, so a new card can spawn once
                // the previous one is gone.
                if (new_kart == null)
                {
                    // The branches differ only in the clone's name, so game_karts and all three
                    // stat arrays need at least five entries.
                    if (spawn_karts == 0)
                    {
                        // Every card appears at the same spot, tilted 30 degrees on x and turned
                        // 180 degrees on y.
                        new_kart =
                            Instantiate(game_karts[spawn_karts], new Vector3(24, 2.5f, -9.5f),
                            Quaternion.Euler(30f, 180f, 0f));
                        damage = script_center.damag_karts_prifab[spawn_karts];
                        hp = script_center.hp_karts_prifab[spawn_karts];
                        stamina = script_center.stamin_karts_prifab[spawn_karts];
                        new_kart.name = "brevno";
                    }
                    if (spawn_karts == 1)
                    {
                        new_kart =
                            Instantiate(game_karts[spawn_karts], new Vector3(24, 2.5f, -9.5f),
                            Quaternion.Euler(30f, 180f, 0f));
                        damage = script_center.damag_karts_prifab[spawn_karts];
                        hp = script_center.hp_karts_prifab[spawn_karts];
                        stamina = script_center.stamin_karts_prifab[spawn_karts];
                        new_kart.name = "kapkan";
                    }
                    if (spawn_karts == 2)
                    {
                        new_kart =
                            Instantiate(game_karts[spawn_karts], new Vector3(24, 2.5f, -9.5f),
                            Quaternion.Euler(30f, 180f, 0f));

                        damage = script_center.damag_karts_prifab[spawn_karts];
                        hp = script_center.hp_karts_prifab[spawn_karts];
                        stamina = script_center.stamin_karts_prifab[spawn_karts];
                        new_kart.name = "mish";
                    }
                    if (spawn_karts == 3)
                    {
                        new_kart =
                            Instantiate(game_karts[spawn_karts], new Vector3(24, 2.5f, -9.5f),
                            Quaternion.Euler(30f, 180f, 0f));

                        damage = script_center.damag_karts_prifab[spawn_karts];
                        hp = script_center.hp_karts_prifab[spawn_karts];
                        stamina = script_center.stamin_karts_prifab[spawn_karts];
                        new_kart.name = "volk";
                    }
                    if (spawn_karts == 4)
                    {
                        new_kart =
                            Instantiate(game_karts[spawn_karts], new Vector3(24, 2.5f, -9.5f),
                            Quaternion.Euler(30f, 180f, 0f));

                        damage = script_center.damag_karts_prifab[spawn_karts];
                        hp = script_center.hp_karts_prifab[spawn_karts];
                        stamina = script_center.stamin_karts_prifab[spawn_karts];

                        new_kart.name = "zaic";
                    }

                }
                else
                {
                    script_center.script_ra_sey.print_text_reakc(1, 0);
                }

            }
        }

    }
}
