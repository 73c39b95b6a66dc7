/*
 * Covers the scenes reached from the main menu, the text input validators and the transparent
 * screenshot helper. Scene tests drive a GameRun with script steps, check the "[scene]" lines it
 * prints for navigation and finish by asserting Engine.Exceptions is empty. The more-games test
 * starts a Python HTTP server on a free loopback port, pointing the run at it through webBase, and
 * kills the server in a finally block. The validator tests replay typed characters through Type,
 * and the capture test parses the written PNG by fixed byte offsets.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using TMPro;
using UnityEngine;
using Xunit;

public class OtherScenesTests
{
    private const string Tutorial = "TutorialController/";

    [Fact]
    public void TutorialMovesSlidesAndDotsAndClosesToMainOrTheGame()
    {
        using (var run = new GameRun())
        {
            // Opening from settings and advancing once puts the tutorial on slide 2 with its dot
            // lit and the previous button enabled.
            run.Run("call MainController.ActionShowTutorialFromSettings", "wait 1", "call TutorialController.NextSlide");
            Assert.True(run.Shown(Tutorial + "Slide2/slide02_EN"));
            Assert.False(run.Shown(Tutorial + "Slide1"));
            Assert.True(run.Shown(Tutorial + "Dot2/enableDot"));
            Assert.True(run.Shown(Tutorial + "Dot1/disableDot"));
            Assert.True(run.Shown(Tutorial + "prevButton"));
            run.Run("call TutorialController.PrevSlide");
            Assert.True(run.Shown(Tutorial + "Slide1"));
            Assert.True(run.Shown(Tutorial + "prevButtonDisabled"));
            Assert.False(run.Shown(Tutorial + "prevButton"));
            // Three more steps from slide 1 reach the last slide, slide 4, where next is replaced
            // by ok and restart.
            run.Run("call TutorialController.NextSlide", "call TutorialController.NextSlide", "call TutorialController.NextSlide");
            Assert.True(run.Shown(Tutorial + "Slide4"));
            Assert.True(run.Shown(Tutorial + "Dot4/enableDot"));
            Assert.True(run.Shown(Tutorial + "okButton"));
            Assert.True(run.Shown(Tutorial + "restartButton"));
            // Opened from settings, the last slide offers ok rather than play.
            Assert.False(run.Shown(Tutorial + "playButton"));
            Assert.False(run.Shown(Tutorial + "nextButton"));
            run.Run("call TutorialController.ActionRestart");
            Assert.True(run.Shown(Tutorial + "Slide1"));
            Assert.False(run.Shown(Tutorial + "Slide4"));
            Assert.True(run.Shown(Tutorial + "Dot1/enableDot"));
            Assert.True(run.Shown(Tutorial + "nextButton"));
            Assert.False(run.Shown(Tutorial + "restartButton"));
            // Closing a tutorial opened from settings returns to the main scene.
            Assert.Contains("[scene] Main", run.Run("call TutorialController.ActionClose", "wait 1"));
            Assert.Empty(Engine.Exceptions);
        }
        // A second run in Italian reaches the tutorial through Play and must show the Italian
        // slide art instead of the English one.
        using (var run = new GameRun(language: "Italian"))
        {
            Assert.Contains("[scene] Tutorial", run.Run("call MainController.ActionPlay", "wait 1"));
            run.Run("call TutorialController.NextSlide");
            Assert.True(run.Shown(Tutorial + "Slide2/slide02_IT"));
            Assert.False(run.Shown(Tutorial + "Slide2/slide02_EN"));
            // Reached through Play, the last slide shows play rather than ok, and closing goes on
            // to the game scene.
            run.Run("call TutorialController.NextSlide", "call TutorialController.NextSlide");
            Assert.True(run.Shown(Tutorial + "playButton"));
            Assert.False(run.Shown(Tutorial + "okButton"));
            Assert.Contains("[scene] Game", run.Run("call TutorialController.ActionClose", "wait 1"));
            Assert.Empty(Engine.Exceptions);
        }
    }

    [Fact]
    public void CastOpensFromMainAndClosesByButtonOrBackKey()
    {
        using (var run = new GameRun())
        {
            Assert.Contains("[scene] Cast", run.Run("call MainController.ActionOpenCast", "wait 1"));
            Assert.True(run.Shown("CastController"));
            Assert.Contains("[scene] Main", run.Run("call CastController.CloseAction", "wait 1"));
            Assert.Contains("[scene] Cast", run.Run("call MainController.ActionOpenCast", "wait 1"));
            // The back key closes the cast scene just as the close button does.
            Assert.Contains("[scene] Main", run.Run("key Escape", "wait 1"));
            Assert.True(run.Shown("MainController"));
            Assert.Empty(Engine.Exceptions);
        }
    }

    [Fact]
    public void MoreGamesLoadsTheListAndOpensStoreLinks()
    {
        // The server lives in its own process, so it is killed and awaited in finally even when an
        // assertion fails.
        int port = FreePort();
        using (var server = StartServer(port))
        {
            try
            {
                using (var run = new GameRun(webBase: "http://127.0.0.1:" + port))
                {
                    // Three seconds give the scene time to fetch the list and the images over
                    // HTTP.
                    Assert.Contains("[scene] MoreGames", run.Run("call MainController.ActionShowMoreGames", "wait 3"));
                    Assert.True(run.Shown("MoreGameController/primaryGameImage"));
                    Assert.True(run.Shown("MoreGameController/secondaryGameImage"));
                    Assert.False(run.Shown("MoreGameController/loading"));
                    Assert.Equal("Play now", run.Text("MoreGameController/actionButton1Text"));
                    Assert.Equal("Play now", run.Text("MoreGameController/actionButton2Text"));
                    Assert.True(run.Shown("MoreGameController/actionButton1"));
                    Assert.True(run.Shown("MoreGameController/actionButton2"));
                    // The loaded image must have a sprite, full alpha and unit scale, so its
                    // appearance has finished.
                    var image = run.Find<MoreGameController>().primaryGameImage;
                    Assert.NotNull(image.sprite);
                    Assert.Equal(1f, image.color.a);
                    Assert.Equal(Vector3.one, image.transform.localScale);
                    Assert.Contains("[stub] OpenURL market://details?id=com.samplestudio.one", run.Run("call MoreGameController.ActionButton1"));
                    Assert.Contains("[stub] OpenURL market://details?id=com.samplestudio.two", run.Run("call MoreGameController.ActionButton2"));
                    // The link to the developer's other games is opened through the same OpenURL
                    // stub.
                    Assert.Contains("[stub] OpenURL market://developer?id=Sample+Studio", run.Run("call MoreGameController.ActionOpenSeeOtherGames"));
                    Assert.Contains("[scene] Main", run.Run("call MoreGameController.ActionClose", "wait 1"));
                    Assert.Empty(Engine.Exceptions);
                }
            }
            finally
            {
                server.Kill();
                server.WaitForExit();
            }
        }

        // A server without the artwork: the loading view still closes and the buttons show.
        var root = Path.Combine(Path.GetTempPath(), "web-" + Guid.NewGuid().ToString("N"));
        // The second server gets a temporary root holding only the game list file, so every image
        // request fails.
        var list = Path.Combine("monstereggs-more-games", "android", "en", "monstereggs-invasion");
        Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(root, list)));
        File.Copy(Path.Combine(WebRoot(), list), Path.Combine(root, list));
        port = FreePort();
        using (var server = StartServer(port, root))
        {
            try
            {
                using (var run = new GameRun(webBase: "http://127.0.0.1:" + port))
                {
                    run.Run("call MainController.ActionShowMoreGames", "wait 3");
                    // Even with failed image downloads the loading view must close and the buttons
                    // must appear.
                    Assert.False(run.Shown("MoreGameController/loading"));
                    Assert.True(run.Shown("MoreGameController/actionButton1"));
                    Assert.Empty(Engine.Exceptions);
                }
            }
            finally
            {
                server.Kill();
                server.WaitForExit();
                // The temporary root is deleted only after the server that served it has exited.
                Directory.Delete(root, true);
            }
        }
    }

    [Fact]
    public void ValidatorsTypeDigitsAndPhoneNumbers()
    {
        // Non-digits are dropped as typed, so "20a2-4" becomes "2024" with the caret at 4.
        Assert.Equal(("2024", 4), Type(new TMP_DigitValidator(), "", "20a2-4"));
        // Ten digits are formatted with parentheses, a space and a dash, and the caret ends at 14,
        // the text's length.
        Assert.Equal(("(123) 456-7890", 14), Type(new TMP_PhoneNumberValidator(), "", "1234567890"));
    }

    [Fact]
    public void ValidatorsRejectNonDigitsAndRestoreMissingSeparators()
    {
        // Each row starts from a prefilled text with the caret at its end; for "(123" plus "4",
        // the missing ") " is restored, giving "(123) 4" with the caret at 7.
        var cases = new[]
        {
            // validator, text before, typed → text and caret after
            ("digit", "12", "x", "12", 2),
            ("phone", "(12", "a", "(12", 3),
            ("phone", "(123", "4", "(123) 4", 7),
            ("phone", "(123)", "4", "(123) 4", 7),
            ("phone", "(123) 456", "7", "(123) 456-7", 11),
            ("phone", "(123) 456-7890", "1", "(123) 456-7890", 14),
        };
        foreach (var (kind, before, typed, after, caret) in cases)
        {
            // Any kind other than "digit" builds the phone validator.
            TMP_InputValidator validator = kind == "digit" ? new TMP_DigitValidator() : new TMP_PhoneNumberValidator();
            Assert.Equal((after, caret), Type(validator, before, typed));
        }
    }

    [Fact]
    public void TransparencyCaptureWritesATransparentPng()
    {
        using (var run = new GameRun())
        {
            // The capture is written into the run's data folder and read back as raw bytes.
            var file = Path.Combine(run.DataDir, "capture.png");
            // The camera background is set to opaque blue so the test can check that capturing
            // makes it transparent and puts the colour back afterwards.
            Camera.main.backgroundColor = new Color(0, 0, 1, 1);
            zzTransparencyCapture.captureScreenshot(file);
            var png = File.ReadAllBytes(file);
            // The file must start with the fixed eight-byte signature before its chunks are read.
            Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, png.Take(8).ToArray());
            // Header width and height are big-endian at offsets 16 and 20: 8 signature bytes, then
            // 4 for length and 4 for type of the header chunk.
            Assert.Equal(Screen.width, ReadInt(png, 16));
            Assert.Equal(Screen.height, ReadInt(png, 20));
            // Offset 25 is the header's colour-type byte, after 4 bytes each of width and height
            // and 1 of bit depth.
            Assert.Equal(6, png[25]);
            // The first pixel's bytes follow the first row's filter byte; nothing is drawn, so
            // the background shows through fully: alpha 0.
            var pixels = new ZLibStream(new MemoryStream(png, 41, ReadInt(png, 33)), CompressionMode.Decompress);
            // The second chunk's length sits at 33 (8 + 4 + 4 + 13 data + 4 CRC) and its data at
            // 41; that data is decompressed, and reading 5 bytes gives the filter byte plus the
            // first pixel's four channels.
            var first = new byte[5];
            pixels.ReadExactly(first);
            Assert.Equal(0, first[4]);
            // The capture must leave the camera background as it found it.
            Assert.Equal(new Color(0, 0, 1, 1), Camera.main.backgroundColor);
            Assert.Empty(Engine.Exceptions);
        }
    }

    /// <summary>Types the characters one by one as a TextMeshPro input field does with a custom validator.</summary>
    private static (string, int) Type(TMP_InputValidator validator, string text, string typed)
    {
        // The caret starts at the end of the existing text, as if the user had just clicked after
        // it.
        int pos = text.Length;
        foreach (char ch in typed)
        {
            // Validate may rewrite both the text and the caret, so the next character sees the
            // updated values.
            validator.Validate(ref text, ref pos, ch);
        }
        return (text, pos);
    }

    private static int ReadInt(byte[] bytes, int at)
    {
        // Combines four bytes most significant first, the byte order the PNG header uses.
        return bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3];
    }

    private static int FreePort()
    {
        // Binding to port 0 lets the system pick an unused loopback port, which is read and then
        // released for the server to take.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>The more-games server stand-in's folder, stubs/web.</summary>
    private static string WebRoot()
    {
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        // Walks up from the test binaries' folder until an ancestor holds stubs/web; if none does,
        // Parent becomes null at the root and the next lookup throws.
        while (!Directory.Exists(Path.Combine(dir.FullName, "stubs", "web")))
        {
            dir = dir.Parent;
        }
        return Path.Combine(dir.FullName, "stubs", "web");
    }

    /// <summary>The more-games server stand-in on that port (serving stubs/web or the given folder), once it answers.</summary>
    private static Process StartServer(int port, string root = null)
    {
        var server = Process.Start(new ProcessStartInfo("python3", "-m http.server --bind 127.0.0.1 --directory " + (root ?? WebRoot()) + " " + port)
        {
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        });
        // Reading both redirected streams asynchronously keeps the child from blocking on full
        // output pipes.
        server.BeginOutputReadLine();
        server.BeginErrorReadLine();
        // Polls up to 100 times, 100 ms apart, about ten seconds in all, until a TCP connection
        // succeeds.
        for (int i = 0; i < 100; i++)
        {
            try
            {
                // The probe connection is closed at once; a successful connect is all that is
                // needed.
                using (new TcpClient("127.0.0.1", port))
                {
                    return server;
                }
            }
            catch (SocketException)
            {
                System.Threading.Thread.Sleep(100);
            }
        }
        // On timeout the process is killed before throwing, so no server outlives the failed test.
        server.Kill();
        throw new TimeoutException("the more-games server did not answer on port " + port);
    }
}
