/*
 * Holds the volume parameters that StoneBgOutlineRenderer reads each frame; the PostProcess
 * attribute registers that renderer to run after the stack under the given menu path, with
 * scene-view use allowed.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

[Serializable]
[PostProcess(typeof(StoneBgOutlineRenderer), PostProcessEvent.AfterStack, "Custom/StoneBgOutlinePostProcess", true)]
public sealed class StoneBgOutlinePostProcess : PostProcessEffectSettings
{
    [Range(0f, 1f), Tooltip("Grayscale effect intensity.")]
    public FloatParameter blend = new FloatParameter { value = 0.5f };
    public BoolParameter toggleLowRes = new BoolParameter();
    [Tooltip("How much the outline is downscaled.\n1 is fullsize, 2 -> half, 4 -> 1/4...\nDon't use 0 or negative")]
    public IntParameter downscale = new IntParameter { value = 4 };
    /// <summary>
    /// Must hold a RenderTexture, because the renderer casts this value and reads its texelSize and
    /// descriptor; downscale only applies when toggleLowRes is on.
    /// </summary>
    public TextureParameter renderTexture = new TextureParameter();
    public FloatParameter texelOffset = new FloatParameter { value = 20 };
    public FloatParameter cornerOffset = new FloatParameter { value = 8 };
    public FloatParameter outlineBrightness = new FloatParameter { value = 0.5f };
}
