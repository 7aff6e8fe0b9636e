using UnityEngine;

/// <summary>
/// Sets gravityScale once on entering a trigger: -0.5 makes it rise, 1.5 makes it sink. The default
/// 7.8 sinks in all three liquids.
/// </summary>
public class Densidad : MonoBehaviour
{
    public float densidadObjeto = 7.8f; // densidad del objeto

    void OnTriggerEnter2D(Collider2D other)
    {
        Rigidbody2D rb = GetComponent<Rigidbody2D>();

        // Definimos la densidad del líquido según el tag
        float densidadLiquido = 1f; // por defecto agua
        // Triggers with other tags use water's value of 1. The comparison is strict, so equal
        // density sinks: 0.95 floats in water and honey but sinks in oil.
        switch (other.tag)
        {
            case "Agua": densidadLiquido = 1f; break;
            case "Aceite": densidadLiquido = 0.91f; break;
            case "Miel": densidadLiquido = 1.42f; break;
        }

        // Calculamos gravity efectiva
        if (densidadObjeto < densidadLiquido)
        {
            rb.gravityScale = -0.5f; // flota
        }
        else
        {
            rb.gravityScale = 1.5f; // se hunde
        }
    }
}
