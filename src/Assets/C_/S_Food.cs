/*
 * Adds its punts to the score, scaled by difficulty, then destroys itself.
 */
using UnityEngine;

public class S_Food : MonoBehaviour
{
    public int punts;

    public void Eaten()
    {
        S_GameManager.instance.IncrementarPunts(punts);
        Destroy(gameObject);
        
    }
}
