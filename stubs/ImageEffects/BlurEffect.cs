// Stands in for BlurEffect: the blur image effect (Unity 3 Pro Standard Assets), found on the camera by name.
// Only its `enabled` switch is used; no image is rendered.
public class BlurEffect : UnityEngine.MonoBehaviour
{
}
