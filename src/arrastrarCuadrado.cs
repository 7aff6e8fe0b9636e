/*
 * Drags an object with the mouse while keeping the grab offset. A frame's move is refused when the
 * straight path from the current position hits a collider on the obstacle layers.
 */
using UnityEngine;

public class arrastrarCuadrado : MonoBehaviour
{
    private bool arrastrando;
    private Vector3 offset;
    public LayerMask capaObstaculos;

    private void OnMouseDown()
    {
        arrastrando = true;

        // Calcular desfasaje entre mouse y posición del objeto
        Vector3 mouseWorld = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Keeping the object's own z and the grab offset stops it from jumping so the cursor sits
        // at its centre.
        offset = transform.position - new Vector3(mouseWorld.x, mouseWorld.y, transform.position.z);
    }

    private void OnMouseUp()
    {
        arrastrando = false;
    }

    void Update()
    {
        if (arrastrando)
        {
            Vector3 mouseWorld = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            Vector3 posicionPropuesta = new Vector3(
                mouseWorld.x,
                mouseWorld.y,
                transform.position.z
            ) + offset;

            // The Vector2 conversion drops z, so the ray runs in the 2D plane.
            Vector2 destino = posicionPropuesta - transform.position;
            float distancia = destino.magnitude;

            RaycastHit2D hit = Physics2D.Raycast(
                transform.position,
                destino.normalized,
                distancia,
                capaObstaculos
            );

            // A blocked move is not shortened: with a wall 1 unit ahead and a 3-unit move, the
            // object stays put that frame.
            if (hit.collider == null)
            {
                transform.position = posicionPropuesta;
            }
        }
    }
}
