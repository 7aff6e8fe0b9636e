using UnityEngine;

/// <summary>
/// Keeps the player's lives. VidaUI waits for instance, which Awake sets.
/// </summary>
public class GameManagerVida : MonoBehaviour
{
    public static GameManagerVida instance;
    public int vidas = 5; // una vida por cada corazón

    void Awake()
    {
        instance = this;
    }
}
