/*
 * Animates this object's water material from a fixed timer. Two wave textures have their tiling
 * swung by a sine and a cosine, with offsets that keep each texture centred. The light texture is
 * shifted to where the line from the camera to the sun crosses the plane's height.
 */
using UnityEngine;

public class UnderWater : MonoBehaviour
{
    /// <summary>
    /// Both must be assigned, because moveLight reads their world positions on every tick.
    /// </summary>
    public Transform cam;
    public Transform sun;

    public float wavesizespeed = 0.3f;
    public float wavesizespeed2 = 0.4f;
    public float wavetile1 = 20.0f;
    public float wavetile2 = 18.0f;
    public float tilescale1 = 0.1f;
    public float tilescale2 = 0.1f;

    private Material material;

    /// <summary>
    /// Amplitudes of the tiling oscillation, derived in Start from tile count times scale.
    /// </summary>
    private float wavescale1, wavescale2;

    private float time;

    private Transform goTransform;
    private Vector2 planeSize;

    /// <summary>
    /// sharedMaterial is edited, so every renderer using it animates together. planeSize is the
    /// world-space x/z extent used to turn offsets into texture coordinates.
    /// </summary>
    void Start()
    {
        if (renderer!=null)
        {
            material = renderer.sharedMaterial;
            planeSize = new Vector2(renderer.bounds.size.x, renderer.bounds.size.z);
        }
        wavescale1 = wavetile1 * tilescale1;
        wavescale2 = wavetile2 * tilescale2;
        goTransform = gameObject.transform;
        var timer = Timer.Create<FixedTimer>(gameObject);
        timer.OnTick += OnTimerTick;
   }

    /// <summary>
    /// Without a renderer the material stays null and every tick returns early.
    /// </summary>
    private void OnTimerTick(Timer t, float deltaTime)
    {
        if (material == null)
        {
            return;
        }
        time += deltaTime;
        // With wavetile1 20 and tilescale1 0.1, the amplitude is 2, so the tiling swings between
        // 18 and 22. An offset of (1 - s) / 2 keeps uv 0.5 fixed: 0.5 * s + (1 - s) / 2 = 0.5.
        float scaleFactor = wavetile1 + wavescale1 * Mathf.Sin(wavesizespeed * time);
        float translateFactor = (1.0f - scaleFactor) / 2;
        float scaleFactor2 = wavetile2 + wavescale2 * Mathf.Cos(wavesizespeed2 * time);
        float translateFactor2 = (1.0f - scaleFactor2) / 2;
        material.SetTextureScale("_WaterTex", Vector2.one * scaleFactor);
        material.SetTextureOffset("_WaterTex", Vector2.one * translateFactor);
        material.SetTextureScale("_WaterTex2", Vector2.one * scaleFactor2);
        material.SetTextureOffset("_WaterTex2", Vector2.one * translateFactor2);
        material.SetTextureOffset("_LightTex", moveLight());
   }

    /// <summary>
    /// t is where the camera-to-sun line reaches the plane's height; with camera y 0, plane y 5 and
    /// sun y 20, t is 0.25. The point's offset from the plane origin is divided by the plane size
    /// to give a texture offset, with x negated.
    /// </summary>
    private Vector2 moveLight()
    {
        Vector2 tex;
        tex = new Vector2();

        //sun light should not on xz plane, otherwise x or z are divied as 0.
        // all the positions are global
        float t = (goTransform.position.y - cam.position.y) / (sun.position.y - cam.position.y);
        Vector3 v = (t * (sun.position - cam.position) + cam.position - goTransform.position);
        tex.x = - v.x / planeSize.x;
        tex.y = v.z / planeSize.y;

        return tex;
    }


}
