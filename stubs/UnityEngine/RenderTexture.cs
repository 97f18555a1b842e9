// Stand-ins for UnityEngine.RenderTexture, MaterialPropertyBlock and UnityEngine.Rendering's CommandBuffer: nothing is rendered.
namespace UnityEngine
{
    public struct RenderTextureDescriptor
    {
        public int width { get; set; }
        public int height { get; set; }
        public bool useMipMap { get; set; }
        public int depthBufferBits { get; set; }
    }

    public class RenderTexture : Texture
    {
        public RenderTextureDescriptor descriptor => new RenderTextureDescriptor { width = width, height = height };

        public static RenderTexture GetTemporary(RenderTextureDescriptor desc) => new RenderTexture { width = desc.width, height = desc.height };

        public static void ReleaseTemporary(RenderTexture temp) { }
    }

    public sealed class MaterialPropertyBlock
    {
        public void SetFloat(string name, float value) { }
        public void SetVector(string name, Vector4 value) { }
        public void SetTexture(string name, Texture value) { }
    }
}

namespace UnityEngine.Rendering
{
    public struct RenderTargetIdentifier
    {
        /// <summary>
        /// Every texture converts to the same empty identifier here, while Unity's identifier
        /// refers to the texture it came from.
        /// </summary>
        public static implicit operator RenderTargetIdentifier(Texture tex) => new RenderTargetIdentifier();
    }

    public class CommandBuffer
    {
        public void Blit(RenderTargetIdentifier source, RenderTargetIdentifier dest) { }
    }
}

namespace UnityEngine.Experimental.Rendering
{
    public enum GraphicsFormat { None = 0 }
}
