using UnityEngine;

public class CorchoFlotante : MonoBehaviour
{
    public float fuerzaFlotacion = 10f; // Ajustable en el Inspector
    private Rigidbody2D rb;
    private bool flotando = false;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    /// <summary>
    /// Oil is a solid collider for the cork, and flotando limits the freeze to the first contact
    /// step.
    /// </summary>
    void OnCollisionStay2D(Collision2D collision)
    {
        // Si está en contacto con aceite y no está flotando aún
        if (collision.collider.CompareTag("Aceite") && !flotando)
        {
            // Detenemos cualquier movimiento previo
            rb.linearVelocity = Vector2.zero;

            // Neutralizamos la gravedad
            rb.gravityScale = 0f;

            // Congelamos el movimiento
            rb.constraints = RigidbodyConstraints2D.FreezeAll;

            flotando = true;
        }
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.collider.CompareTag("Aceite"))
        {
            // Restauramos la gravedad
            rb.gravityScale = 1f;

            // Quitamos el freeze para que caiga
            rb.constraints = RigidbodyConstraints2D.None;

            // Clearing the flag lets the next oil contact freeze the cork again.
            flotando = false;
        }
    }
}
