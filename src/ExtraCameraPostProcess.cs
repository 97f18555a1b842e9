/*
 * Adds a full-screen post-processing effect that runs after the post-processing stack. The
 * settings class holds a texture and a 0–1 blend amount, and the renderer passes both to the
 * hidden ExtraCamera shader. Scene-view cameras get a plain copy of the image, so the effect
 * appears only in game views.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;

using UnityEngine.Rendering.PostProcessing;

[Serializable]
[PostProcess(typeof(ExtraCameraRenderer), PostProcessEvent.AfterStack, "Custom/Extra Camera", true)]
public sealed class ExtraCameraPostProcess : PostProcessEffectSettings
{
    public TextureParameter renderTexture = new TextureParameter();

    [Range(0f, 1f), Tooltip("Grayscale effect intensity.")]
    public FloatParameter blend = new FloatParameter { value = 0.5f };
}

public sealed class ExtraCameraRenderer : PostProcessEffectRenderer<ExtraCameraPostProcess>
{
    public override void Render(PostProcessRenderContext context)
    {
        var sheet = context.propertySheets.Get(Shader.Find("Hidden/Custom/ExtraCamera"));
        if(!context.isSceneView)
        {
            RenderTexture map = settings.renderTexture.value as RenderTexture;
            sheet.properties.SetTexture("_RenderTexture", map);
            sheet.properties.SetFloat("_Blend", settings.blend);
            // Shader pass 0 writes source into destination using _RenderTexture and _Blend. A
            // texture that is not a RenderTexture becomes null through the as cast.
            RuntimeUtilities.BlitFullscreenTriangle(context.command, context.source, context.destination, sheet, 0);
        }
        else
        {
            context.command.Blit(context.source, context.destination);
        }
    }
}
