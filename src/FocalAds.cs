/*
 * Downloads a small text file describing one ad, loads the ad's image, then draws that ad with
 * Unity's immediate-mode GUI in one of several animated layouts. Start derives the image base
 * address and starts the GettingAds coroutine. The coroutine reads the ad type, image name and
 * target address from the file and sets isOkay only once the image is in a texture. Every OnGUI
 * pass then advances the chosen layout's animation and draws it until the ad is clicked or closed.
 * Clicking calls OpenAd, which opens either a web address or a store page.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;
using System;
using System.IO;

/// <summary>
/// Expects adStyle, emptyStyle, closeStyle, bubbleStyle and both audio clips to be assigned in the
/// inspector, because OnGUI and bubbleCrash use them without null checks.
/// </summary>
public class FocalAds : MonoBehaviour
{

    /// <summary>
    /// Besides being downloaded, this address also seeds ImgURL: Start takes its directory part to
    /// build the image base address.
    /// </summary>
    string URL = "http://adsweb.example/games/nitromotoracing/newAds.txt";
    /// <summary>
    /// Lines of the downloaded file: index 0 is the ad type, index 1 the image file name, index 2
    /// the click target.
    /// </summary>
    public string[] AllData;
    string AdType;

    /// <summary>
    /// Holds the image base directory after Start, and the full image address once GettingAds
    /// appends the file name.
    /// </summary>
    string ImgURL;
    string GamURL;
    string URLType;
    Texture2D adImg;

    public GUIStyle adStyle;
    public GUIStyle emptyStyle;
    public GUIStyle closeStyle;
    /// <summary>
    /// Static, so it is shared by every instance; this class only ever sets it to false.
    /// </summary>
    public static bool Status = false;
    /// <summary>
    /// Only GettingAds sets this to true, after the image loads, and OnGUI draws nothing until
    /// then.
    /// </summary>
    public bool isOkay;
    /// <summary>
    /// Once true, OnGUI stops drawing any layout for the rest of this component's life.
    /// </summary>
    public bool adClicked;
    bool closed;

    public AudioClip notificationSound;
    public AudioClip BubbleSound;
    public GUIStyle bubbleStyle;

    float sw;
    float sh;
    /// <summary>
    /// Used as a divisor of screen height rather than as a pixel offset: the bottom banner's y is
    /// sh / yOffsetBottom.
    /// </summary>
    float yOffsetBottom = 0.5f;
    float yOffsetTop = 10;
    float yOffsetBubble;
    float xOffsetBubble = 10;
    /// <summary>
    /// While this is "left", the bubble's x rises toward 200; while it is "right", x falls toward
    /// 20.
    /// </summary>
    string moveSide = "left";
    /// <summary>
    /// Horizontal bubble speed in pixels per second, scaled by Time.smoothDeltaTime.
    /// </summary>
    float turnSpeed = 20;

    float interWidth;
    float interHeight;
    Vector2 interOffset;

    /// <summary>
    /// Caches the screen size once, so later layouts keep the size the screen had at start.
    /// </summary>
    void Start()
    {
        sw = Screen.width;
        sh = Screen.height;
        yOffsetBubble = Screen.height;

        interHeight = 20;
        interWidth = 20;

        // Starts a full screen above and to the left, so the "-left" and "-top" interstitials
        // slide in from off screen.
        interOffset = new Vector2(-Screen.width, -Screen.height);

        // With int arguments the upper bound is exclusive, so this gives a whole number from 22 to
        // 99.
        xOffsetBubble = UnityEngine.Random.Range(22, 100);

        // Puts the top banner exactly one banner height above the screen; OnGUI uses this same
        // value to detect the first pass.
        yOffsetTop = -sh/4.84f;

        string path = System.IO.Path.GetDirectoryName(URL);

        // Keeps everything after the first 27 characters of the directory path; the result is
        // wrapped in the base address on the next line.
        ImgURL = path.Substring(27, path.Length - 27);
        ImgURL = "http://adsweb.example/games/" + ImgURL + "/";
        adImg = new Texture2D(200, 200, TextureFormat.DXT5, false);
        // The download runs across frames, so OnGUI draws nothing until the image has arrived.
        StartCoroutine(GettingAds());
    }

    /// <summary>
    /// Fetches the ad file, then the image. If either request fails, or the type is "false", isOkay
    /// stays false and no ad is shown.
    /// </summary>
    IEnumerator GettingAds()
    {
        WWW www = new WWW(URL);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {

            // Expects at least three lines, since indices 0 to 2 are read without a length check.
            AllData = www.text.Split("\n"[0]);

            AdType = AllData[0];
            GamURL = AllData[2];
            ImgURL = ImgURL + AllData[1];

            log("Data Collected");

            if (AdType != "false")
            {

                WWW img = new WWW(ImgURL);

                yield return img;
                if (string.IsNullOrEmpty(img.error))
                {
                    // Fills adImg with the downloaded image, which then becomes the background of
                    // adStyle used by every layout.
                    img.LoadImageIntoTexture(adImg);
                    adStyle.normal.background = adImg;
                    isOkay = true;
                    log("Image Collected");
                }
            }

        }
        else
        {
            log("Error In Something");
        }
    }
    /// <summary>
    /// A target beginning with "http" (which also covers https) is opened only if it parses as an
    /// absolute http or https address; any other value is treated as a store package id and escaped
    /// into a market link. Needs at least four characters for the prefix check.
    /// </summary>
    void OpenAd()
    {
        if (GamURL.Substring(0, 4) == "http")
        {
            Uri adUri;
            if (Uri.TryCreate(GamURL.Trim(), UriKind.Absolute, out adUri)
                && (adUri.Scheme == Uri.UriSchemeHttp || adUri.Scheme == Uri.UriSchemeHttps))
            {
                Application.OpenURL(adUri.AbsoluteUri);
            }
        }
        else
        {
            Application.OpenURL("market://details?id=" + Uri.EscapeDataString(GamURL.Trim()));
        }
    }




    /// <summary>
    /// Moves the bubble back to 50 px below the screen at a new random x between 22 and 99, and
    /// plays the pop sound. Called when it reaches the top and when it is clicked.
    /// </summary>
    void bubbleCrash()
    {
        yOffsetBubble = Screen.height + 50;
        xOffsetBubble = UnityEngine.Random.Range(22, 100);
        AudioSource.PlayClipAtPoint(BubbleSound, transform.position);

    }
    /// <summary>
    /// Runs once per bubble draw, before the position update: it resets a bubble that has risen to
    /// y 20 or less, picks a speed and flips the direction at the edges.
    /// </summary>
    void bubble()
    {

        if (yOffsetBubble <= 20)
        {
            bubbleCrash();

        }


        // Only exact rounded positions change the speed; between them the last value stays. Speed
        // is 20 near the middle (90, 130) and falls to 3 near the edges (25, 195), so the bubble
        // slows before turning.
        switch (Mathf.RoundToInt(xOffsetBubble))
        {
            case 195:
                turnSpeed = 3;
                break;
            case 190:
                turnSpeed = 5;
                break;
            case 180:
                turnSpeed = 7;
                break;
            case 170:
                turnSpeed = 10;
                break;
            case 160:
                turnSpeed = 13;
                break;
            case 150:
                turnSpeed = 15;
                break;
            case 140:
                turnSpeed = 18;
                break;
            case 130:
                turnSpeed = 20;
                break;
            case 90:
                turnSpeed = 20;
                break;
            case 80:
                turnSpeed = 18;
                break;
            case 70:
                turnSpeed = 15;
                break;
            case 60:
                turnSpeed = 13;
                break;
            case 50:
                turnSpeed = 10;
                break;
            case 40:
                turnSpeed = 7;
                break;
            case 30:
                turnSpeed = 5;
                break;
            case 25:
                turnSpeed = 3;
                break;
        }

        // Turns at 198 while heading toward 200, and at 22 while heading toward 20, so MoveTowards
        // never stalls at its target.
        if (xOffsetBubble >= 198 && moveSide == "left")
        {
            moveSide = "right";
        }
        else if (xOffsetBubble <= 22)
        {
            moveSide = "left";
        }
    }

    void OnGUI()
    {
        // OnGUI can run several times per frame, so every lerp below advances once per GUI event,
        // not once per frame.
        if (isOkay == true && adClicked == false)
        {
            if (AdType == "notification-top")
            {
                // True only while the banner is still at its start height; the lerp below lifts it
                // above that on the first pass, so the sound plays once.
                if (yOffsetTop <= -sh/4.84f)
                {
                    AudioSource.PlayClipAtPoint(notificationSound, transform.position);
                }
                // Eases toward y = 5 by a fraction of deltaTime*4 each pass: at 60 fps and sh =
                // 1080, the start of about -223 moves about 15 px on the first pass.
                yOffsetTop = Mathf.Lerp(yOffsetTop, 5, Time.deltaTime * 4);
                if (GUI.Button(new Rect(sw / 50, yOffsetTop, sw / 1.045f, sh/4.84f), "", adStyle))
                {
                    OpenAd();
                    adClicked = true;
                    Status = false;
                }



                // The close button stays at a fixed y of one banner height and does not follow the
                // slide-in.
                if (GUI.Button(new Rect((sw / 1.045f) - 50, sh/4.84f, 50, 50), "", closeStyle))
                {
                    adClicked = true;
                    Status = false;
                    closed = true;
                }



            }
            //*****************************************************
            // bottom
            //*****************************************************
            else if (AdType == "notification-bottom")
            {
                // yOffsetBottom starts at 0.5, so this is true only on the first pass, before the
                // lerp raises it.
                if (yOffsetBottom <= 0.5f)
                {
                    AudioSource.PlayClipAtPoint(notificationSound, transform.position);
                }
                // As the divisor goes from 0.5 to 1.3, y goes from 2 * sh (off screen) to about
                // 0.77 * sh: with sh = 1080, from 2160 to about 831.
                yOffsetBottom = Mathf.Lerp(yOffsetBottom, 1.3f, Time.deltaTime * 4);
                if (GUI.Button(new Rect(sw / 50, sh / yOffsetBottom, sw / 1.045f, sh/4.84f), "", adStyle))
                {

                    OpenAd();
                    adClicked = true;
                    Status = false;
                }



                // Sits 50 px above the banner's top when the banner is flush with the bottom of
                // the screen.
                if (GUI.Button(new Rect((sw / 1.045f) - 50, sh-sh/4.84f-50, 50, 50), "", closeStyle))
                {
                    adClicked = true;
                    Status = false;
                    closed = true;
                }
            }
                //*****************************************************
                // bubbles
                //*****************************************************
            else if (AdType == "bubbles")
            {
                bubble();
                // Rises toward y = 10 at 20 px per second; bubble() resets it once it reaches 20,
                // so the target itself is never reached.
                yOffsetBubble = Mathf.MoveTowards(yOffsetBubble, 10, Time.smoothDeltaTime * 20);

                if (moveSide == "left")
                {
                    xOffsetBubble = Mathf.MoveTowards(xOffsetBubble, 200, Time.smoothDeltaTime * turnSpeed);
                }
                else
                {
                    xOffsetBubble = Mathf.MoveTowards(xOffsetBubble, 20, Time.smoothDeltaTime * turnSpeed);
                }

                // The clickable area is smaller than the bubble graphic drawn next, and the
                // graphic is drawn over it.
                if (GUI.Button(new Rect(xOffsetBubble, yOffsetBubble, sw / 3, sh / 5), "", adStyle))
                {

                    OpenAd();
                    bubbleCrash();
                    adClicked = true;
                    Status = false;
                }

                GUI.Box(new Rect(xOffsetBubble, yOffsetBubble, sw / 2.8f, sh / 4.2f), "", bubbleStyle);
            }
                //*****************************************************
                // Interstitial Scale
                //*****************************************************
            else if (AdType == "interstitial-scale")
            {
                // Width and height grow from 20 toward about 80% of the screen at slightly
                // different rates: with 1920x1080 they head for 1536 x about 692.
                interHeight = Mathf.Lerp(interHeight, sh / 1.56f, Time.deltaTime * 5);
                interWidth = Mathf.Lerp(interWidth, sw / 1.25f, Time.deltaTime * 5.5f);
                // Recomputed from the current size every pass, so the box grows from the screen
                // centre: 1536 wide gives x = (1920 - 1536) / 2 = 192.
                interOffset.x = (sw / 2) - ((interWidth) / 2);
                interOffset.y = (sh / 2) - ((interHeight) / 2);

                GUI.Box(new Rect(interOffset.x, interOffset.y, interWidth, interHeight), "", adStyle);

                // Starts 50 px below the box's top, leaving that strip for the close button so the
                // two areas do not overlap.
                if (GUI.Button(new Rect(interOffset.x, interOffset.y + 50, interWidth, interHeight - 50), "", emptyStyle))
                {

                    OpenAd();
                    adClicked = true;
                }
                if (GUI.Button(new Rect(interOffset.x + interWidth - 50, interOffset.y, 50, 50), "", closeStyle))
                {
                    adClicked = true;
                    Status = false;
                    closed = true;
                }

            }
            else if (AdType == "interstitial-left")
            {
                // Full size at once; only x slides, from -sw toward the centred x (192 on a
                // 1920-wide screen).
                interHeight = sh / 1.56f;
                interWidth = sw / 1.25f;
                interOffset.x = Mathf.Lerp(interOffset.x, (sw / 2) - ((interWidth) / 2), Time.deltaTime * 5);
                interOffset.y = (sh / 2) - ((interHeight) / 2);

                GUI.Box(new Rect(interOffset.x, interOffset.y, interWidth, interHeight), "", adStyle);

                if (GUI.Button(new Rect(interOffset.x, interOffset.y + 50, interWidth, interHeight - 50), "", emptyStyle))
                {

                    OpenAd();
                    adClicked = true;
                }

                if (GUI.Button(new Rect(interOffset.x + interWidth - 50, interOffset.y, 50, 50), "", closeStyle))
                {
                    adClicked = true;
                    Status = false;
                    closed = true;
                }

            }
            else if (AdType == "interstitial-top")
            {
                // Full size at once; only y slides, from -sh toward the centred y.
                interHeight = sh / 1.56f;
                interWidth = sw / 1.25f;
                interOffset.x = (sw / 2) - ((interWidth) / 2);
                interOffset.y = Mathf.Lerp(interOffset.y, (sh / 2) - ((interHeight) / 2), Time.deltaTime * 5);

                GUI.Box(new Rect(interOffset.x, interOffset.y, interWidth, interHeight), "", adStyle);

                if (GUI.Button(new Rect(interOffset.x, interOffset.y + 50, interWidth, interHeight - 50), "", emptyStyle))
                {

                    OpenAd();
                    adClicked = true;
                }

                if (GUI.Button(new Rect(interOffset.x + interWidth - 50, interOffset.y, 50, 50), "", closeStyle))
                {
                    adClicked = true;
                    Status = false;
                    closed = true;
                }

            }
                //*****************************************************
                // Interstitial Small Scale
                //*****************************************************
            else if (AdType == "interstitial-small-scale")
            {
                // Same growth as the scale layout, but toward half the screen: 960x540 on
                // 1920x1080, centred at 480, 270.
                interHeight = Mathf.Lerp(interHeight, sh / 2, Time.deltaTime * 5);
                interWidth = Mathf.Lerp(interWidth, sw / 2, Time.deltaTime * 5.5f);
                interOffset.x = (sw / 2) - ((interWidth) / 2);
                interOffset.y = (sh / 2) - ((interHeight) / 2);

                GUI.Box(new Rect(interOffset.x, interOffset.y, interWidth, interHeight), "", adStyle);

                if (GUI.Button(new Rect(interOffset.x, interOffset.y + 50, interWidth, interHeight - 50), "", emptyStyle))
                {

                    OpenAd();
                    adClicked = true;
                }
                if (GUI.Button(new Rect(interOffset.x + interWidth - 50, interOffset.y, 50, 50), "", closeStyle))
                {
                    adClicked = true;
                    Status = false;
                    closed = true;
                }

            }
            else if (AdType == "interstitial-small-left")
            {
                // Half-screen box sliding in from the left.
                interHeight = sh / 2;
                interWidth = sw / 2;
                interOffset.x = Mathf.Lerp(interOffset.x, (sw / 2) - ((interWidth) / 2), Time.deltaTime * 5);
                interOffset.y = (sh / 2) - ((interHeight) / 2);

                GUI.Box(new Rect(interOffset.x, interOffset.y, interWidth, interHeight), "", adStyle);

                if (GUI.Button(new Rect(interOffset.x, interOffset.y + 50, interWidth, interHeight - 50), "", emptyStyle))
                {

                    OpenAd();
                    adClicked = true;
                }

                if (GUI.Button(new Rect(interOffset.x + interWidth - 50, interOffset.y, 50, 50), "", closeStyle))
                {
                    adClicked = true;
                    Status = false;
                    closed = true;
                }

            }
            else if (AdType == "interstitial-small-top")
            {
                // Half-screen box sliding down from the top.
                interHeight = sh / 2;
                interWidth = sw / 2;
                interOffset.x = (sw / 2) - ((interWidth) / 2);
                interOffset.y = Mathf.Lerp(interOffset.y, (sh / 2) - ((interHeight) / 2), Time.deltaTime * 5);

                GUI.Box(new Rect(interOffset.x, interOffset.y, interWidth, interHeight), "", adStyle);

                if (GUI.Button(new Rect(interOffset.x, interOffset.y + 50, interWidth, interHeight - 50), "", emptyStyle))
                {

                    OpenAd();
                    adClicked = true;
                }

                if (GUI.Button(new Rect(interOffset.x + interWidth - 50, interOffset.y, 50, 50), "", closeStyle))
                {
                    adClicked = true;
                    Status = false;
                    closed = true;
                }
            }


                //*****************************************************
                // Interstitial Full Size Scale
                //*****************************************************
            else if (AdType == "interstitial-full-scale")
            {
                // Grows toward the whole screen; the centred offset falls to 0, 0 as the size
                // reaches sw, sh.
                interHeight = Mathf.Lerp(interHeight, sh, Time.deltaTime * 5);
                interWidth = Mathf.Lerp(interWidth, sw, Time.deltaTime * 5.5f);
                interOffset.x = (sw / 2) - ((interWidth) / 2);
                interOffset.y = (sh / 2) - ((interHeight) / 2);

                GUI.Box(new Rect(interOffset.x, interOffset.y, interWidth, interHeight), "", adStyle);

                if (GUI.Button(new Rect(interOffset.x, interOffset.y + 50, interWidth, interHeight - 50), "", emptyStyle))
                {

                    OpenAd();
                    adClicked = true;
                }
                if (GUI.Button(new Rect(interOffset.x + interWidth - 50, interOffset.y, 50, 50), "", closeStyle))
                {
                    adClicked = true;
                    Status = false;
                    closed = true;
                }

            }
            else if (AdType == "interstitial-full-left")
            {
                // Screen-sized box whose centred x is 0, so it slides from -sw to 0.
                interHeight = sh;
                interWidth = sw;
                interOffset.x = Mathf.Lerp(interOffset.x, (sw / 2) - ((interWidth) / 2), Time.deltaTime * 5);
                interOffset.y = (sh / 2) - ((interHeight) / 2);

                GUI.Box(new Rect(interOffset.x, interOffset.y, interWidth, interHeight), "", adStyle);

                if (GUI.Button(new Rect(interOffset.x, interOffset.y + 50, interWidth, interHeight - 50), "", emptyStyle))
                {

                    OpenAd();
                    adClicked = true;
                }

                if (GUI.Button(new Rect(interOffset.x + interWidth - 50, interOffset.y, 50, 50), "", closeStyle))
                {
                    adClicked = true;
                    Status = false;
                    closed = true;
                }

            }
            else if (AdType == "interstitial-full-top")
            {
                // Screen-sized box sliding from -sh down to y = 0.
                interHeight = sh;
                interWidth = sw;
                interOffset.x = (sw / 2) - ((interWidth) / 2);
                interOffset.y = Mathf.Lerp(interOffset.y, (sh / 2) - ((interHeight) / 2), Time.deltaTime * 5);

                GUI.Box(new Rect(interOffset.x, interOffset.y, interWidth, interHeight), "", adStyle);

                if (GUI.Button(new Rect(interOffset.x, interOffset.y + 50, interWidth, interHeight - 50), "", emptyStyle))
                {

                    OpenAd();
                    adClicked = true;
                }

                if (GUI.Button(new Rect(interOffset.x + interWidth - 50, interOffset.y, 50, 50), "", closeStyle))
                {
                    adClicked = true;
                    Status = false;
                    closed = true;
                }
            }
        }
    }
    /// <summary>
    /// Writes to the Unity console on every platform except Android.
    /// </summary>
    void log(string Log)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            print(Log);
        }
    }

}
