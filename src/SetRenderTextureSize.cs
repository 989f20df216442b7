using UnityEngine;
using UnityEngine.UI;

public class SetRenderTextureSize : MonoBehaviour
{
    /// <summary>
    /// Это скрипт для коректного отображения в рендер текстуре - соотношений сторон. скрипт вешается на UI-элемент
    /// </summary>
    
    public RenderTexture garageRenderTexture;
    private RenderTexture newGarageRenderTexture;
    private RectTransform thisRectTransform;
    private Image thisImage;
    public Canvas garageCanvas;
    private float screenWidth;
    public Camera garageCamera;
    // Use this for initialization
    void Awake ()
    {
        thisRectTransform = GetComponent<RectTransform>();
        // Rect width times canvas scale gives the width in screen pixels. For example, 540 units
        // at scale 2 make a 1080×1080 texture.
        screenWidth = thisRectTransform.rect.width * garageCanvas.scaleFactor;
        thisImage = GetComponent<Image>();
        // The texture is square with a 16-bit depth buffer. The rect must already have its final
        // width in Awake, and the fraction is truncated.
        newGarageRenderTexture = new RenderTexture((int)screenWidth, (int)screenWidth, 16, RenderTextureFormat.ARGB32);
        // The garage camera renders into the new texture, and this Image's material shows it.
        garageCamera.targetTexture = newGarageRenderTexture;
        thisImage.material.SetTexture("_MainTex", newGarageRenderTexture);
    }
}
