/*
 * Eases a sprite toward a target local position set by SetPos, toward full scale and toward full
 * opacity, using SmoothDamp every frame. On disable it returns to the world position saved on
 * enable and becomes invisible and zero-scaled, so the next enable starts from hidden.
 */
using UnityEngine;

public class TitleChar : MonoBehaviour
{
    /// <summary>
    /// Smoothing time in seconds, shared by position, scale and alpha; each change rate is capped
    /// at 10.
    /// </summary>
    private float speed = .22f;

    //SmoothDamp vars
    private Vector2 charVelocity = Vector2.zero;

    //scale
    //SmoothDamp vars
    private Vector2 charScaleVel = Vector2.zero;

    private Vector2 targetPos, targetScale;
    private Vector2 allPosition;
    private SpriteRenderer spriteRenderer;

    //alpha
    private float newAlpha;

    private float targetAlpha = 1;
    private float alphaVel;
    private Vector2 oldPos;

    private void OnEnable()
    {
        // Saves the world position, while Update moves localPosition.
        oldPos = transform.position;
        spriteRenderer = transform.GetComponent<SpriteRenderer>();
    }

    public void SetPos(Vector2 _targetPos)
    {
        targetPos = _targetPos;
        targetScale = Vector2.one;
    }

    private void Update()
    {
        //position
        transform.localPosition = Vector2.SmoothDamp(transform.localPosition, targetPos, ref charVelocity,
            speed, 10f, Time.deltaTime);

        //scale
        transform.localScale = Vector2.SmoothDamp(transform.localScale, targetScale, ref charScaleVel,
           speed, 10f, Time.deltaTime);
        // Reads the alpha back from the renderer so the fade goes on from its current value; the
        // colour is always written as white.
        newAlpha = Mathf.SmoothDamp(spriteRenderer.color.a, targetAlpha, ref alphaVel, speed, 10f, Time.deltaTime);
        spriteRenderer.color = new Color(1, 1, 1, newAlpha);
    }

    private void OnDisable()
    {
        transform.position = oldPos;
        spriteRenderer.color = new Color(1, 1, 1, 0);
        transform.localScale = Vector2.zero;
    }
}
