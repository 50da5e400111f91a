/*
 * Holds only fields and no methods: a string array, two GameObject arrays, four single GameObject
 * references and three flags, with slojnost_random starting true.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ra : MonoBehaviour
{
    public centr script_centr;
    public string[] karts_in_bitva;
    public GameObject[] karts_vibor;
    public GameObject[] zamena;
    public GameObject karts_max_damage;
    public GameObject karts_max_hp;
    public GameObject karts_min_damage;
    public GameObject karts_min_hp;
    public bool atak;
    public bool zashita;
    public bool slojnost_random = true;
}
