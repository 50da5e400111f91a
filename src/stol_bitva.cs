/*
 * Only caches the centr component from the same GameObject at Start.
 */
using UnityEngine;

public class stol_bitva : MonoBehaviour
{
    public centr script_center;
    void Start()
    {
        script_center = GetComponent<centr>();
    }
}
