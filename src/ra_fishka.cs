using UnityEngine;
using UnityEngine.UI;
using TMPro;

//ra_fishka
public class ra_fishka : MonoBehaviour
{
    /// <summary>
    /// A computer piece with per-card damage, stamina and health arrays, indexed like karts.
    /// </summary>
    public GameObject[] karts;
    public centr script_center;
    public int kol_karts;
    public int[] damage;
    public int[] stamina;
    public int[] hp;
    // Start is called before the first frame update
    void Start()
    {
        script_center = GameObject.FindGameObjectWithTag("centr").GetComponent<centr>();
    }
}
