/// <summary>
/// Sets the render queue of every material found on this object and its descendants to
/// renderpriority once, when the object starts. It walks mesh renderers, UITexture components,
/// particle systems, NcParticleSystem components and trail renderers in turn. A single inspector
/// value therefore fixes the draw order for a whole hierarchy.
/// </summary>
public class ChangeRenderPriority : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Written to Material.renderQueue; higher queues draw later, so this value orders the
    /// hierarchy against other geometry.
    /// </summary>
    public int renderpriority;

    public ChangeRenderPriority() {
    }

    private void Start() {
        UnityEngine.MeshRenderer[] meshRenderers;
        UITexture[] uiTextures;
        UnityEngine.ParticleSystem[] particleSystems;
        NcParticleSystem[] ncParticleSystems;
        UnityEngine.TrailRenderer[] trailRenderers;
        int num1;
        int num2;
        int num3;
        int num4;
        int num5;
        // Passing true includes inactive children, so objects enabled later already carry the
        // queue.
        meshRenderers = this.GetComponentsInChildren<UnityEngine.MeshRenderer>(true);
        for (num1 = 0; num1 < meshRenderers.Length; num1++) {
            meshRenderers[num1].material.renderQueue = this.renderpriority;
        }
        uiTextures = this.GetComponentsInChildren<UITexture>(true);
        for (num2 = 0; num2 < uiTextures.Length; num2++) {
            if (uiTextures[num2].material) {
                uiTextures[num2].material.renderQueue = this.renderpriority;
            }
        }
        particleSystems = this.GetComponentsInChildren<UnityEngine.ParticleSystem>(true);
        for (num3 = 0; num3 < particleSystems.Length; num3++) {
            particleSystems[num3].renderer.material.renderQueue = this.renderpriority;
        }
        ncParticleSystems = this.GetComponentsInChildren<NcParticleSystem>(true);
        for (num4 = 0; num4 < ncParticleSystems.Length; num4++) {
            ncParticleSystems[num4].renderer.material.renderQueue = this.renderpriority;
        }
        trailRenderers = this.GetComponentsInChildren<UnityEngine.TrailRenderer>(true);
        for (num5 = 0; num5 < trailRenderers.Length; num5++) {
            trailRenderers[num5].renderer.material.renderQueue = this.renderpriority;
        }
        return;
    }
}
