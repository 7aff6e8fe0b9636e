/*
 * Runs one shared tooltip that follows a target on screen. ShowTooltip sets the text and target
 * and starts a delayed fade-in, HideTooltip hides after hideDelay, and Update moves the panel
 * every frame while it is active. Instance is set in Awake, so callers need Awake to have run
 * first.
 */
using UnityEngine;
using TMPro;
using System.Collections;

public class TooltipController : MonoBehaviour
{
    public static TooltipController Instance;
    public GameObject tooltipUI;
    public TextMeshProUGUI tooltipText;

    [Header("Animación")]
    public float delay = 0.3f;      // tiempo mínimo para mostrar
    public float fadeDuration = 0.4f; // duración de la animación
    public float hideDelay = 0.5f;   // tiempo antes de ocultar si aún estás en el objeto

    private Transform target;
    private RectTransform canvasRect;
    private CanvasGroup canvasGroup;
    private Coroutine fadeCoroutine;
    private Coroutine hideCoroutine;

    void Awake()
    {
        Instance = this;
        // tooltipUI must sit under a Canvas, because Update converts screen points into this
        // rect's local space.
        canvasRect = tooltipUI.GetComponentInParent<Canvas>().GetComponent<RectTransform>();

        canvasGroup = tooltipUI.GetComponent<CanvasGroup>();
        // Added at runtime so the alpha fade works even without a CanvasGroup on the panel.
        if (canvasGroup == null)
            canvasGroup = tooltipUI.AddComponent<CanvasGroup>();

        HideTooltipImmediate();
    }

    void Update()
    {
        if (tooltipUI.activeSelf && target != null)
        {
            Vector3 screenPosition = Camera.main.WorldToScreenPoint(target.position);
            Vector2 localPoint;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(
                canvasRect, screenPosition, Camera.main, out localPoint);

            // Ajuste según objeto
            Vector2 offset;
            // The tag picks an offset in canvas units, e.g. an Agua target at local point (100,
            // 50) places the tooltip at (120, 148).
            switch (target.tag)
            {
                case "Hierro":
                    offset = new Vector2(22f, 20f);
                    break;
                case "Agua":
                case "Aceite":
                case "Miel":
                    offset = new Vector2(20f, 98f);
                    break;
                default:
                    offset = new Vector2(20f, 20f);
                    break;
            }

            tooltipUI.GetComponent<RectTransform>().localPosition = localPoint + offset;
        }
    }

    public void ShowTooltip(string message, Transform targetObject)
    {
        tooltipText.text = message;
        target = targetObject;

        // Stopping the pending hide stops a quick exit-then-enter from hiding the tooltip just
        // shown, and stopping the old fade restarts the delay.
        if (fadeCoroutine != null) StopCoroutine(fadeCoroutine);
        if (hideCoroutine != null) StopCoroutine(hideCoroutine);

        fadeCoroutine = StartCoroutine(FadeInTooltip());
    }

    IEnumerator FadeInTooltip()
    {
        tooltipUI.SetActive(true);
        // The panel is active but invisible during the delay.
        canvasGroup.alpha = 0f;

        yield return new WaitForSeconds(delay);

        // Animación de aparición
        float elapsed = 0f;
        while (elapsed < fadeDuration)
        {
            elapsed += Time.deltaTime;
            // With fadeDuration 0.4 and 0.1 s frames, alpha steps through 0.25, 0.5, 0.75 and 1.
            canvasGroup.alpha = Mathf.Clamp01(elapsed / fadeDuration);
            yield return null;
        }
        // Needed when fadeDuration is zero or less, because the loop then never runs.
        canvasGroup.alpha = 1f;
    }

    public void HideTooltip()
    {
        if (hideCoroutine != null) StopCoroutine(hideCoroutine);
        hideCoroutine = StartCoroutine(HideWithDelay());
    }

    IEnumerator HideWithDelay()
    {
        yield return new WaitForSeconds(hideDelay);
        tooltipUI.SetActive(false);
        target = null;
    }

    /// <summary>
    /// Called from Awake so the tooltip starts hidden.
    /// </summary>
    public void HideTooltipImmediate()
    {
        if (hideCoroutine != null) StopCoroutine(hideCoroutine);
        tooltipUI.SetActive(false);
        target = null;
    }
}
