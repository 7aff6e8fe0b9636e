/*
 * Drags a ball with the mouse and limits how fast it sinks in tagged liquids. Mouse press and
 * release turn dragging on and off, and while it is on, Update moves the body toward the cursor
 * but stops it short of anything on the Piso layer. Entering an Aceite, Agua or Miel trigger picks
 * that liquid's speed limit and shows an explanation through mensajeController. Leaving clears the
 * liquid flag, and FixedUpdate enforces the limit on each physics step.
 */
using UnityEngine;

public class ViscosidadBola : MonoBehaviour
{
    [Header("Velocidades máximas en líquidos")]
    public float velocidadEnAceite = -0.5f;
    public float velocidadEnAgua = -2f;
    public float velocidadEnMiel = -0.2f;

    private float velocidadMaxActual = -9.81f;
    private Rigidbody2D rb;
    private Collider2D col;
    private bool enLiquido = false;
    private bool siendoArrastrado = false;

    // Referencia al controlador de mensajes
    public MostrarMensajeViscosidad mensajeController;
    private bool mensajeAceiteMostrado = false;
    private bool mensajeAguaMostrado = false;
    private bool mensajeMielMostrado = false;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        col = GetComponent<Collider2D>();
    }

    void Update()
    {
        if (siendoArrastrado)
        {
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector2 targetPos = new Vector2(mousePos.x, mousePos.y);

            // Detectar colisión con el piso
            Vector2 dir = targetPos - rb.position;
            float dist = dir.magnitude;
            // The ray runs from the ball to the cursor on the Piso layer only, so dragging can't
            // carry the ball past the floor; the ball's edge, not its centre, stops at the floor.
            int layerMask = LayerMask.GetMask("Piso");
            RaycastHit2D hit = Physics2D.Raycast(rb.position, dir, dist, layerMask);

            if (hit.collider != null)
            {
                // Si hay colisión, parar con el borde de la bola en el punto de impacto menos un pequeño offset
                Vector3 radio = col.bounds.extents;
                // Projects the bounds extents onto the hit normal to get the ball's half-size
                // toward the floor, then divides by the cosine between the drag direction and the
                // normal to turn that into a distance along the ray. Dragging straight down onto a
                // flat floor with extents.y of 0.5 gives 0.5 / 1 = 0.5, so the ball stops 0.52
                // before the hit point.
                float borde = (Mathf.Abs(hit.normal.x) * radio.x + Mathf.Abs(hit.normal.y) * radio.y)
                    / -Vector2.Dot(dir.normalized, hit.normal);
                Vector2 stopPos = hit.point - dir.normalized * (borde + 0.02f); // 0.02f es el margen
                rb.MovePosition(stopPos);
            }
            else
            {
                rb.MovePosition(targetPos);
            }
        }
    }

    void OnMouseDown()
    {
        siendoArrastrado = true;
    }

    void OnMouseUp()
    {
        siendoArrastrado = false;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Aceite"))
        {
            enLiquido = true;
            velocidadMaxActual = velocidadEnAceite;
        }
        else if (other.CompareTag("Agua"))
        {
            enLiquido = true;
            velocidadMaxActual = velocidadEnAgua;
        }
        else if (other.CompareTag("Miel"))
        {
            enLiquido = true;
            velocidadMaxActual = velocidadEnMiel;
        }

        // Mostrar mensaje si hay referencia
        if (mensajeController != null)
        {
            if (other.CompareTag("Agua"))
            {
                mensajeController.Mostrar("El hierro se hunde rápidamente en el agua gracias a su densidad mucho mayor, lo cual ofrece poca resistencia.", 5f);
                mensajeAguaMostrado = true;
            }
            else if (other.CompareTag("Aceite"))
            {
                mensajeController.Mostrar("En el aceite, el hierro se hunde más lento que en el agua porque la viscosidad del aceite es mayor.", 5f);
                mensajeAceiteMostrado = true;
            }
            else if (other.CompareTag("Miel"))
            {
                mensajeController.Mostrar("En la miel, el hierro desciende muy lentamente debido a la alta viscosidad, que ofrece gran resistencia al movimiento.", 5f);
                mensajeMielMostrado = true;
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        // Leaving any of the three liquids clears the flag, even while another liquid trigger
        // still overlaps, and velocidadMaxActual keeps its last value.
        if (other.CompareTag("Aceite") || other.CompareTag("Agua") || other.CompareTag("Miel"))
        {
            enLiquido = false;
        }
    }

    void FixedUpdate()
    {
        // Since the speeds are negative, less than means falling faster than allowed. With water's
        // -2, a velocity of -3 is raised to -2, -1 is left alone, and x is kept.
        if (enLiquido && rb.linearVelocity.y < velocidadMaxActual)
        {
            rb.linearVelocity = new Vector2(rb.linearVelocity.x, velocidadMaxActual);
        }
    }
}
