using UnityEngine;
/// <summary>
/// Follows the cursor with the grab offset and keeps its own z. It makes no collision checks.
/// </summary>
public class ArrastrarObjeto : MonoBehaviour
{
    private bool arrastrando = false;
    private Vector3 offset;

    void OnMouseDown()
    {
        arrastrando = true;

        // Calcular el desfasaje entre la posición del mouse y la del objeto
        Vector3 mouseWorld = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        offset = transform.position - new Vector3(mouseWorld.x, mouseWorld.y, transform.position.z);
    }

    void OnMouseUp()
    {
        arrastrando = false; // Soltamos el objeto
    }

    void Update()
    {
        if (arrastrando)
        {
            Vector3 mouseWorld = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            transform.position = new Vector3(mouseWorld.x, mouseWorld.y, transform.position.z) + offset;
        }
    }
}
