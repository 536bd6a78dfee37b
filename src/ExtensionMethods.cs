using UnityEngine;

/// <summary>
/// Short helpers on Unity objects.
/// </summary>
public static class ExtensionMethods
{
    public static void ActivateGameObject(this GameObject gameObject, bool state)
    {
        gameObject.SetActive(state);
    }

    /// <summary>
    /// Sets localScale.y and keeps x and z.
    /// </summary>
    public static void SetScaleY(this Transform transform, float y)
    {
        Vector3 scale = transform.localScale;
        scale.y = y;
        transform.localScale = scale;
    }

    /// <summary>
    /// Sets anchoredPosition.x and keeps y.
    /// </summary>
    public static void SetPositionX(this RectTransform rectTransform, float x)
    {
        Vector2 position = rectTransform.anchoredPosition;
        position.x = x;
        rectTransform.anchoredPosition = position;
    }
}
