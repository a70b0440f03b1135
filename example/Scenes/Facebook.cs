// The Facebook objects of the opening scene: the post form and the component that posts it.
using System;
using UnityEngine;

public static class FacebookObjects
{
    // The gateway address is a setting that points at this machine (stubs/Gateway); blank means none.
    public static void Build()
    {
        string url = (Environment.GetEnvironmentVariable("GATEWAY_URL") ?? "http://127.0.0.1:8765/").Trim();
        GameObject go = Common.Obj("Facebook");
        Common.Add<FacebookClient>(go, c => c.b_gui = true);
        Common.Add<Facebook>(go, f => { f.s_appID = "horsefarm"; f.s_appSecret = ""; f.s_gatewayURL = url; f.s_postURL = url.TrimEnd('/') + "/post"; f.b_autoOpen = true; });
    }
}
