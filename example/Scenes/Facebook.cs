// The Facebook objects of the opening scene: the post form and the component that posts it.
using UnityEngine;

public static class FacebookObjects
{
    public static void Build()
    {
    }
}
