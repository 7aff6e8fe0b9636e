/*
 * Lets the player drag the object with the mouse: pressing makes its Rigidbody2D kinematic and
 * records the cursor offset, Update follows the cursor while held, and releasing makes the body
 * dynamic again.
 */
using UnityEngine;

public class ArrastrarViscosidad : MonoBehaviour
{
    private bool arrastrando = false;
    private Vector3 offset;
    private Rigidbody2D rb;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void OnMouseDown()
    {
        arrastrando = true;
        if (rb != null) 
            rb.bodyType = RigidbodyType2D.Kinematic;
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Stores the offset so the grabbed point, not the centre, stays under the cursor.
        offset = transform.position - new Vector3(mousePos.x, mousePos.y, transform.position.z);
    }

    void OnMouseUp()
    {
        arrastrando = false;
        if (rb != null) 
            rb.bodyType = RigidbodyType2D.Dynamic;
    }

    void Update()
    {
        if (arrastrando)
        {
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            transform.position = new Vector3(mousePos.x, mousePos.y, transform.position.z) + offset;
        }
    }
}
