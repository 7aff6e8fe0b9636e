using UnityEngine;

/// <summary>
/// Drags a Rigidbody2D with the mouse. Update only records the target, and FixedUpdate moves the
/// body with MovePosition, stopping short of anything on layerPisos.
/// </summary>
public class arrastrar : MonoBehaviour
{
    [Header("Configuración")]
    public LayerMask layerPisos;

    private bool arrastrando = false;
    private Vector2 targetPos = Vector2.zero;
    private Vector3 offset = Vector3.zero;

    private Rigidbody2D rb;
    private Collider2D col;
    private IDescongelable descongelable;

    public float skinWidth = 0.02f;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        col = GetComponent<Collider2D>();
        descongelable = GetComponent<IDescongelable>();

        // Continuous detection keeps a fast drag from passing through thin colliders.
        // Interpolation smooths rendering between physics steps.
        rb.collisionDetectionMode = CollisionDetectionMode2D.Continuous;
        rb.interpolation = RigidbodyInterpolation2D.Interpolate;
    }

    private void OnMouseDown()
    {
        arrastrando = true;

        // An IDescongelable on the object does the unfreezing itself. Otherwise the body is made
        // Dynamic here.
        if (descongelable != null)
        {
            descongelable.Descongelar();
        }
        else
        {
            rb.bodyType = RigidbodyType2D.Dynamic;
        }

        Vector3 mouseWorld = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // The offset keeps the grab point under the cursor. For example, an object at (2,1)
        // clicked at (1.5,1) gets offset (0.5,0), so it does not snap its centre to the cursor.
        offset = transform.position - new Vector3(mouseWorld.x, mouseWorld.y, transform.position.z);

        targetPos = transform.position;
    }

    private void OnMouseUp()
    {
        arrastrando = false;

        if (descongelable != null)
        {
            descongelable.Descongelar();
        }
    }

    void Update()
    {
        if (arrastrando)
        {
            Vector3 mouseWorld = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            targetPos = new Vector2(mouseWorld.x, mouseWorld.y) + (Vector2)offset;
        }
    }

    void FixedUpdate()
    {
        if (!arrastrando) return;

        Vector2 currentPos = rb.position;

        Vector2 direction = targetPos - currentPos;
        float distance = direction.magnitude;
        // Moves below 0.0001 are skipped so a near-zero vector is never normalized.
        if (distance < 0.0001f)
            return;

        Vector2 dirNorm = direction.normalized;

        // Raycast desde el centro hacia la dirección del movimiento
        RaycastHit2D hit = Physics2D.Raycast(
            currentPos,
            dirNorm,
            distance + skinWidth,
            layerPisos
        );

        // The ray starts at the centre and reaches skinWidth past the target. On a hit the centre
        // stops where the collider's edge is skinWidth before the hit point: a hit at (3,0) on a
        // wall facing left, moving right with half-width 0.5 and 0.02, gives (2.48,0).
        if (hit.collider != null)
        {
            // Calculamos el punto donde tendría que estar el centro del objeto para quedar justo tocando el borde
            float borde = (Mathf.Abs(hit.normal.x) * col.bounds.extents.x + Mathf.Abs(hit.normal.y) * col.bounds.extents.y)
                / -Vector2.Dot(dirNorm, hit.normal);
            Vector2 contactPoint = hit.point - dirNorm * (borde + skinWidth);
            rb.MovePosition(contactPoint);
        }
        else
        {
            // Si no hay colisión, seguimos normalmente
            rb.MovePosition(targetPos);
        }
    }
}
