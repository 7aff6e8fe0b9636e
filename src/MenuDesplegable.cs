using UnityEngine;
using System.Collections;

public class MenuDesplegable : MonoBehaviour
{
    public Animator animador;  // Animator que maneja la caja parpadeante

    [Header("Botones del inventario")]
    public GameObject botonCorcho;
    public GameObject botonBola;
    public GameObject botonHierro;

    [Header("Objetos de la escena")]
    public GameObject corcho;
    public GameObject bola;
    public GameObject hierro;

    [Header("Fondo del inventario")]
    public GameObject fondoInventario; // referencia al CajaInventario

    private bool abierto = false;

    public void ToggleMenu()
    {
        abierto = !abierto;
        // The Animator needs a bool parameter named "Abierto".
        animador.SetBool("Abierto", abierto);

        // Limpiamos cualquier coroutine previa (para no solaparse)
        StopAllCoroutines();
        StartCoroutine(EsperarAnimacion());
    }

    private IEnumerator EsperarAnimacion()
    {
        // 0.5 s is fixed here and has to match the open and close animation length.
        yield return new WaitForSeconds(0.5f); // Esperar el tiempo de la animación

        // Mostrar/ocultar botones
        if (botonCorcho != null) botonCorcho.SetActive(abierto);
        if (botonBola != null) botonBola.SetActive(abierto);
        if (botonHierro != null) botonHierro.SetActive(abierto);

        // Mostrar/ocultar fondo junto con botones
        if (fondoInventario != null) fondoInventario.SetActive(abierto);
    }

    // Métodos de botones
    public void ToggleCorcho()
    {
        // Toggles the scene object itself, not the button. A null reference is ignored.
        if (corcho != null) corcho.SetActive(!corcho.activeSelf);
    }

    public void ToggleBola()
    {
        if (bola != null) bola.SetActive(!bola.activeSelf);
    }

    public void ToggleHierro()
    {
        if (hierro != null) hierro.SetActive(!hierro.activeSelf);
    }
}
