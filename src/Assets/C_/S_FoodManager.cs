/*
 * Spawns normal or special food prefabs at random grid cells and parents each one under this
 * object. It rerolls the cell until it matches no position in the given block list. S_Snake
 * reaches it through the static instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class S_FoodManager : MonoBehaviour
{
    public GameObject[] menjar;
    public GameObject[] menjarEspecial;

    const int LIMIT_DALT = 17;
    const int LIMIT_BAIX = 3;
    const int LIMIT_DRETA = 31;
    const int LIMIT_ESQUERRA = 1;

    public static S_FoodManager instance;

    private void Awake()
    {
        instance = this;
    }

    public void CrearMenjar(List<GameObject> blocs, bool especial)
    {
        Vector3 posicio = PosicioMenjar();
        int i;

        for(i = 0; i < blocs.Count; i++)
        {
            if(blocs[i].transform.position == posicio)
            {
                posicio = PosicioMenjar();
                // Setting i to -1 restarts the scan, so a rerolled cell is checked against every
                // block again.
                i = -1;
            }
        }
        GameObject prefab;
        if (especial) { prefab = Instantiate(menjarEspecial[Random.Range(0, menjarEspecial.Length)], posicio, Quaternion.identity); }

        else { prefab = Instantiate(menjar[Random.Range(0, menjar.Length)], posicio, Quaternion.identity); }
        prefab.transform.parent = this.gameObject.transform;
    }

    Vector3 PosicioMenjar()
    {
        // Integer Random.Range excludes the maximum, so x falls in 1..30 and z in 3..16, with y
        // fixed at 0.
        return new Vector3(Random.Range(LIMIT_ESQUERRA, LIMIT_DRETA),0, Random.Range(LIMIT_BAIX,LIMIT_DALT));
    }
}
