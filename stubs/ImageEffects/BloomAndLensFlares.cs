// Stands in for BloomAndLensFlares: the bloom image effect (Unity 3 Pro Standard Assets) that cameraQuality switches off.
// Only its `enabled` switch is used; no image is rendered.
public class BloomAndLensFlares : UnityEngine.MonoBehaviour
{
}
