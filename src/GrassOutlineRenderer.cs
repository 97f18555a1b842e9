/*
 * Draws an outline texture over the grass camera image with a hidden shader. It can first copy the
 * texture from the settings into a smaller temporary one. It then sets texel size, ortho-scaled
 * offsets, blend and brightness, and runs one fullscreen pass from source to destination.
 */
using UnityEngine;
using UnityEngine.Experimental.Rendering;
using UnityEngine.Rendering;
using UnityEngine.Rendering.PostProcessing;

public sealed class GrassOutlineRenderer : PostProcessEffectRenderer<GrassOutlinePostProcess>
{
    public override void Render(PostProcessRenderContext context)
    {
        //We do not want to affect the scene view and editor stuff.
        if (context.isSceneView)
        {
            context.command.Blit(context.source, context.destination);
            return;
        }

        var sheet = context.propertySheets.Get(Shader.Find("Hidden/Custom/GrassOutlinePostProcess"));
        var renderTexture = (RenderTexture)settings.renderTexture.value;

        var useLowRes = settings.toggleLowRes.value;

        var texelSize = renderTexture.texelSize;
        if (useLowRes)
        {
            RenderTextureDescriptor lowResDesc = renderTexture.descriptor;

            if (settings.downscale.value != 0)
            {
                // Integer division: the default 4 turns 1920x1080 into 480x270, and a value of 0
                // skips this step and keeps full size.
                lowResDesc.width /= settings.downscale.value;
                lowResDesc.height /= settings.downscale.value;
            }

            lowResDesc.useMipMap = false;
            lowResDesc.depthBufferBits = 0;

            var renderTex = RenderTexture.GetTemporary(lowResDesc);
            // The shader offsets use the smaller texture's texel size, for example 1/480 rather
            // than 1/1920.
            texelSize = renderTex.texelSize;
            context.command.Blit(renderTexture, renderTex);
            renderTexture = renderTex;

        }

        // We need to take the ortho cam aspec and cam resolution for the outline effect into account
        float orthoScale = 30f / context.camera.orthographicSize;
        sheet.properties.SetFloat("_Blend", settings.blend);
        // At orthographicSize 15 the scale is 2, so the default offsets 20 and 8 reach the shader
        // as 40 and 16 in zw.
        sheet.properties.SetVector("_Offset", new Vector4(texelSize.x, texelSize.y, settings.texelOffset.value * orthoScale, settings.cornerOffset.value * orthoScale));
        sheet.properties.SetFloat("_Brightness", settings.outlineBrightness);
        sheet.properties.SetTexture("_OutlineTex", renderTexture);
        context.command.BlitFullscreenTriangle(context.source, context.destination, sheet, 0);

        if (useLowRes)
        {
            // renderTexture now points at the temporary copy, so this frees that copy and not the
            // settings texture.
            RenderTexture.ReleaseTemporary(renderTexture);
        }
    }
}
