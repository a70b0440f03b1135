/*
 * Runs the game's Facebook post example against a local gateway that listens on a freshly chosen
 * loopback port, with GATEWAY_URL pointed at it only while each Post call runs. Post plays the
 * form-filling script and returns what the game printed. The tests then check the plugin lines,
 * the OpenURL line and the shown captions. The error test reaches its failure paths in turn: a
 * gateway started with a second argument, the same URL after that gateway is stopped, and a blank
 * URL.
 */
using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class FacebookTests
{
    /// <summary>
    /// Port 0 makes the system pick an unused port. The listener is stopped at once so that the
    /// gateway can bind the port just read.
    /// </summary>
    static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    // The example with GATEWAY_URL set: fill the form, Create post; what it printed.
    static string Post(string url)
    {
        // The previous value is put back in finally, even when Play.Start throws, so later tests
        // see the variable as it was.
        string old = Environment.GetEnvironmentVariable("GATEWAY_URL");
        Environment.SetEnvironmentVariable("GATEWAY_URL", url);
        try { return Play.Start("click textfield", "type Farm news", "click textarea", "type Look at my foal", "click Create post", "wait 0.1"); }
        finally { Environment.SetEnvironmentVariable("GATEWAY_URL", old); }
    }

    [Fact]
    public void PostOpensThePostAddressFromTheGateway()
    {
        int port = FreePort();
        HttpListener gateway = global::Gateway.Start(port);
        try
        {
            string output = Post("http://127.0.0.1:" + port);
            Assert.True(Play.Shows("Farm news") && Play.Shows("Look at my foal"));
            // The \1 backreference requires OpenURL to open exactly the URL the plugin printed,
            // with a token of 32 lowercase hex digits. Carriage returns are removed first so that
            // the \n in the pattern matches either line ending.
            Assert.Matches("Facebook plugin: (http://127.0.0.1:" + port + "/post\\?token=[0-9a-f]{32})\nOpenURL: \\1\n", output.Replace("\r", ""));
            Assert.True(Play.Shows("Request sent successfully (browser should open)"));

            // A post from the game's own code gives only a message.
            ((FacebookClient)FacebookClient.go_facebook.GetComponent(typeof(FacebookClient))).PostMessage(new Hashtable { { "message", "A foal" } });
            // A message posted from the game's code also ends in an OpenURL on the gateway's post
            // address by the next step.
            Assert.Contains("OpenURL: http://127.0.0.1:" + port + "/post?token=", Play.Then("wait 0.1"));
        }
        finally { gateway.Stop(); }
    }

    [Fact]
    public void ErrorsShowAndNothingOpens()
    {
        int port = FreePort();
        HttpListener gateway = global::Gateway.Start(port, "another-app");
        string output;
        try { output = Post("http://127.0.0.1:" + port + "/"); }
        finally { gateway.Stop(); }
        Assert.True(Play.Shows("ERROR: Unknown application horsefarm"));
        Assert.DoesNotContain("OpenURL", output);

        // The gateway was stopped in the finally above, so this second post to the same address
        // must give a plugin error, not an internal one.
        output = Post("http://127.0.0.1:" + port + "/");
        Assert.Contains("Facebook plugin: ERROR: ", output);
        Assert.DoesNotContain("OpenURL", output);
        Assert.DoesNotContain("Internal error", output);

        // A blank URL counts as missing: the game shows an internal error and never gets as far as
        // sending.
        output = Post(" ");
        Assert.True(Play.Shows("ERROR: Internal error"));
        Assert.Contains("Gateway URL for Facebook integration missing!", output);
        Assert.DoesNotContain("Sending request", output);
    }
}
