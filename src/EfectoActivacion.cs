using UnityEngine;
using System.Collections;

public class EfectoActivacion : MonoBehaviour
{
    private Vector3 escalaOriginal;      // Guardamos la escala inicial
    private Color colorOriginal;         // Guardamos el color del sprite
    private SpriteRenderer sr;

    public float escalaExtra = 1.2f;     // Cuánto crece temporalmente
    public float duracion = 0.2f;        // Duración del efecto
    public Color colorBrillo = Color.yellow; // Color al activarse

    /// <summary>
    /// Scale and colour are captured once here, so every effect restores these values, not the
    /// state at the moment of enabling.
    /// </summary>
    void Awake()
    {
        escalaOriginal = transform.localScale;
        sr = GetComponent<SpriteRenderer>();
        if (sr != null) colorOriginal = sr.color;
    }

    void OnEnable()
    {
        // Runs on every enable. Disabling the object stops the coroutine, leaving the enlarged
        // scale and glow colour until a later enable completes.
        StartCoroutine(AnimarEfecto());
    }

    /// <summary>
    /// With scale 1 and escalaExtra 1.2 the object shows at 1.2 for duracion seconds of scaled
    /// time.
    /// </summary>
    private IEnumerator AnimarEfecto()
    {
        // Cambiamos color a brillo
        if (sr != null) sr.color = colorBrillo;

        // Aumentamos un poco la escala
        transform.localScale = escalaOriginal * escalaExtra;

        // Esperamos la duración
        yield return new WaitForSeconds(duracion);

        // Restauramos color y escala
        if (sr != null) sr.color = colorOriginal;
        transform.localScale = escalaOriginal;
    }
}
