/*
 * Food that destroys itself after timeToDie seconds of scaled time if it is not eaten, and that
 * scores puntets when eaten.
 */
using UnityEngine;

public class S_SpecialFood : S_Food
{
    public float timeToDie;
    public int puntets;
    float contador;
    // Update is called once per frame
    void Update()
    {
        contador += Time.deltaTime;
        if (contador >= timeToDie)
        {
            DieByTime();
        }
    }

    void DieByTime()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// This hides the base Eaten rather than overriding it, so it runs only when called through an
    /// S_SpecialFood reference.
    /// </summary>
    new public void Eaten()
    {
        S_GameManager.instance.IncrementarPunts(puntets);
        Destroy(gameObject);

    }
}
