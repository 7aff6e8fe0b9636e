/*
 * Keeps this object across scene loads and destroys it when another PersistentSingleton already
 * exists.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PersistentSingleton : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);

        // Evitar duplicados
        if (FindObjectsOfType<PersistentSingleton>().Length > 1)
        {
            Destroy(gameObject);
        }
    }
}
