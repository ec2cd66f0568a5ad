/*
 * Redraws a cutout mask into a render texture each time Range is set, by passing the range to a
 * material and blitting the source texture through it. The Mask on the same object is then
 * refreshed so the masked UI follows the new cutout.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RawImage))]
[RequireComponent(typeof(Mask))]
public class FadeUI : MonoBehaviour , IFade
{
    [SerializeField, Range(0f, 1f)]
    private float cutoutRange;
    [SerializeField]
    private Material mat;
    [SerializeField]
    private RenderTexture rt;
    [SerializeField]
    private Texture texture;

    public float Range
    {
        get => cutoutRange;
        // Only assigning through Range redraws. A value edited on the serialized field alone is
        // not applied until Range is next set.
        set
        {
            cutoutRange = value;
            UpdateMaskCutout(cutoutRange);
        }
    }
    
    void UpdateMaskCutout(float range)
    {
        mat.SetFloat("_Range", range);
        Graphics.Blit(texture, rt, mat);
        
        // Disabling and re-enabling the Mask makes it run its disable and enable steps again, so
        // the masked graphics are rebuilt against the new render texture.
        Behaviour component = this.GetComponent<Mask>();
        component.enabled = false;
        component.enabled = true;
    }
}
