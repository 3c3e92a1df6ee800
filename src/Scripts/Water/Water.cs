/*
 * Animates the tiling and offset of this object's two wave textures on a fixed timer, with the
 * same wave formula as UnderWater but without the light texture.
 */
using UnityEngine;

public class Water : MonoBehaviour
{
    public float wavesizespeed = 0.4f;
    public float wavesizespeed2 = 0.8f;
    public float wavetile1 = 20.0f;
    public float wavetile2 = 40.0f;
    public float tilescale1 = 0.1f;
    public float tilescale2 = 0.1f;

    private Material material;

    private float wavescale1, wavescale2;

    private float time;

    /// <summary>
    /// Only the shared material is used, so a renderer is required for any animation; the
    /// amplitudes are fixed here from the tile settings.
    /// </summary>
    void Start()
    {
        if (renderer != null)
        {
            material = renderer.sharedMaterial;
        }
        wavescale1 = wavetile1 * tilescale1;
        wavescale2 = wavetile2 * tilescale2;
        var timer = Timer.Create<FixedTimer>(gameObject);
        timer.OnTick += OnTimerTick;
        }

    private void OnTimerTick(Timer t, float deltaTime)
    {
        if (material == null)
        {
            return;
        }
        time += deltaTime;
        // With wavetile1 20 and amplitude 2, the tiling ranges from 18 to 22, and an offset of (1
        // - s) / 2 keeps each texture centred while it scales.
        float scaleFactor = wavetile1 + wavescale1 * Mathf.Sin(wavesizespeed * time);
        float translateFactor = (1.0f - scaleFactor) / 2;
        float scaleFactor2 = wavetile2 + wavescale2 * Mathf.Cos(wavesizespeed2 * time);
        float translateFactor2 = (1.0f - scaleFactor2) / 2;
        material.SetTextureScale("_WaterTex", Vector2.one * scaleFactor);
        material.SetTextureOffset("_WaterTex", Vector2.one * translateFactor);
        material.SetTextureScale("_WaterTex2", Vector2.one * scaleFactor2);
        material.SetTextureOffset("_WaterTex2", Vector2.one * translateFactor2);
    }
}
