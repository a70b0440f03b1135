// Stands in for SepiaToneEffect: the sepia tone image effect (Unity 3 Pro Standard Assets); switched on behind menus.
// Only its `enabled` switch is used; no image is rendered.
public class SepiaToneEffect : UnityEngine.MonoBehaviour
{
}
