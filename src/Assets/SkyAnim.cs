/*
 * Copies the sky gradient and sun settings set in the inspector into `_material` every frame. Each
 * field is pushed to the shader property of the same name. The "Apply" context menu runs the same
 * copy on demand from the inspector.
 */
using UnityEngine;

public class SkyAnim : MonoBehaviour {

    public Material _material;
    
    [Header("Top Color")]
    public Color _SkyColor1=new Color(0.37f,0.52f,0.73f,0);
    [Header("Top Exponent")]
    public float _SkyExponent1=8.5f;

    [Header("Horizon Color")]
    public Color _SkyColor2= new Color(0.89f, 0.96f, 1, 0);
    [Header("Bottom Color")]
    public Color _SkyColor3= new Color(0.89f, 0.89f, 0.89f, 0);
    [Header("Bottom Exponent")]
    public float _SkyExponent2=3;

    [Header("Sky Intensity")]
    public float _SkyIntensity=1;



    [Header("Sun Color")]
    public Color _SunColor=new Color(1, 0.99f, 0.87f ,1);
    [Header("Sun Intensity")]
    public float _SunIntensity=2;
    [Header("Sun Alpha")]
    public float _SunAlpha=550;
    [Header("Sun Beta")]
    public float _SunBeta=1;
    [Header("Sun Vector")]
    public Vector3 _SunVector=new Vector3(0.269f, 0.615f, 0.740f);


    /// <summary>
    /// Both the context menu and the per-frame Update call use this method, so inspector edits
    /// reach the material without a separate code path.
    /// </summary>
    [ContextMenu("Apply")]
	private void Update () {
        _material.SetColor("_SkyColor1", _SkyColor1);
        _material.SetColor("_SkyColor2", _SkyColor2);
        _material.SetColor("_SkyColor3", _SkyColor3);
        _material.SetColor("_SunColor", _SunColor);

        _material.SetFloat("_SkyExponent1", _SkyExponent1);
        _material.SetFloat("_SkyExponent2", _SkyExponent2);
        _material.SetFloat("_SkyIntensity", _SkyIntensity);
        _material.SetFloat("_SunIntensity", _SunIntensity);
        _material.SetFloat("_SunAlpha", _SunAlpha);
        _material.SetFloat("_SunBeta", _SunBeta);
        _material.SetVector("_SunVector", _SunVector);
    }

}
