/*
 * Shows an optional pop-up fetched from a remote text file. In that file, the first line enables
 * the pop-up and the second gives its id. The next three lines give an image name, an app bundle
 * or link, and a link type. When the pop-up is enabled and its id differs from the last dismissed
 * id stored in adID, getting downloads the image, then sets imgDone and the static PoPactive, and
 * OnGUI draws a centered window through dataWindow. Escape, the close button and a click on the
 * image all store the id in adID, so that pop-up is not shown again.
 */
using UnityEngine;
using System.Collections;

public class adsPopup : MonoBehaviour
{

    public GUISkin skin;
    bool adStatus;
    /// <summary>
    /// The id of the loaded pop-up, written to adID when the pop-up is dismissed.
    /// </summary>
    int popupID;
    string appBundle;
    string imgName;
    public Texture2D image;
    bool imgDone;
    public GUIStyle exitStyle;
    Rect wr;
    /// <summary>
    /// The last dismissed id, read from adID in Start. A pop-up with this id is skipped.
    /// </summary>
    int disableID;
    public string adsURL = "http://ads.example/motobikeracing/popup.txt";

    string appURL = "market://details?id=";

    string urlType = string.Empty;
    string imgURL = "http://ads.example/motobikeracing/";

    AudioPlayer audioPlayer;

    /// <summary>
    /// Static, so a single value is shared by every adsPopup and can be read without an instance.
    /// </summary>
    public static bool PoPactive = false;
    // Use this for initialization
    void Start()
    {
        if (audioPlayer == null)
        {
            audioPlayer = GameObject.Find("AudioPlayer").GetComponent(typeof(AudioPlayer)) as AudioPlayer;
        }

        // A fresh install stores 0, so a pop-up whose id is 0 is not shown on that device.
        if (!PlayerPrefs.HasKey("adID"))
        {
            PlayerPrefs.SetInt("adID", 0);
            disableID = PlayerPrefs.GetInt("adID");
            StartCoroutine("getting");
        }
        else
        {
            disableID = PlayerPrefs.GetInt("adID");
            StartCoroutine("getting");
        }
        imgDone = false;

        image = new Texture2D(200, 200, TextureFormat.DXT5, false);
    }

    IEnumerator getting()
    {
        WWW www = new WWW(adsURL);
        yield return www;
        if (www.isDone)
        {

            if (!string.IsNullOrEmpty(www.error))
            {
                print("URL Not Found \nPossibly No Internet Connectivity!");
            }
            else
            {
                string txt = www.text;
                // The text is split on the newline character. adStatus is parsed only when there
                // are at least two lines; otherwise it stays false.
                string[] lines = txt.Split("\n"[0]);
                if (lines.Length > 1)
                {
                    adStatus = bool.Parse(lines[0]);
                }

                if (adStatus)
                {
                    popupID = int.Parse(lines[1]);
                    // For example, with 3 stored in adID, a file id of 3 skips the image and a
                    // file id of 4 loads it.
                    if (popupID != disableID)
                    {

                        imgName = lines[2];

                        appBundle = lines[3];
                        urlType = lines[4];
                        WWW img = new WWW(imgURL + imgName);
                        yield return img;
                        if (img.isDone && string.IsNullOrEmpty(img.error))
                        {
                            // PoPactive and imgDone are set only after the image downloads without
                            // error.
                            PoPactive = true;
                            imgDone = true;
                            img.LoadImageIntoTexture(image);
                        }
                    }
                }
            }
        }
    }
    void OnGUI()
    {
        if(Input.GetKeyUp(KeyCode.Escape) && PoPactive)
        {
            PlayerPrefs.SetInt("adID", popupID);
            adStatus = false;
            imgDone = false;
            PoPactive = false;
            audioPlayer.playSound("button");
        }
        // The window is two thirds of the screen in each direction and centered, so at 1920×1080
        // it is 1280×720 at (320, 180). wr keeps this rectangle for dataWindow, which draws in
        // window-local coordinates.
        Rect r = new Rect(Screen.width/2-Screen.width/1.5f/2, Screen.height/2-Screen.height/1.5f/2, Screen.width / 1.5f, Screen.height/1.5f);
        wr = r;
        GUI.skin = skin;
        if (imgDone)
        {
            r = GUI.Window(0, r, dataWindow, string.Empty);
        }

    }

    void dataWindow(int windowID)
    {

        GUI.DrawTexture(new Rect(0, 0, wr.width, wr.height), image);
        // This button is drawn before the full-window button, so a click in this corner goes to it
        // and does not open the link.
        if (GUI.Button(new Rect(wr.width-40, 0, 40, 40), string.Empty, exitStyle))
        {
            PlayerPrefs.SetInt("adID", popupID);
            adStatus = false;
            imgDone = false;
            PoPactive = false;
            audioPlayer.playSound("button");
        }
        if (GUI.Button(new Rect(0, 0,wr.width,wr.height), string.Empty))
        {
            audioPlayer.playSound("button");
            adStatus = false;
            imgDone = false;
            PoPactive = false;
            PlayerPrefs.SetInt("adID", popupID);
            string appUrlNew = string.Empty;
            // For "internal", the store prefix is put in front of appBundle. For "external",
            // appBundle is the whole link and is opened only if isOpenableUrl accepts it. Any
            // other type just closes the pop-up.
            if (urlType == "internal")
            {
                appUrlNew = appURL + appBundle;
                Application.OpenURL(appUrlNew);
            }
            else if (urlType == "external")
            {
                appUrlNew = appBundle;
                if (isOpenableUrl(appUrlNew))
                    Application.OpenURL(appUrlNew);
            }
        }
    }

    private bool isOpenableUrl(string url)
    {
        System.Uri uri;
        // Accepts only a URI that is absolute after trimming, with scheme http, https or the store
        // scheme. The store scheme is the part of appURL before its first colon, compared
        // case-insensitively.
        if (string.IsNullOrEmpty(url) || !System.Uri.TryCreate(url.Trim(), System.UriKind.Absolute, out uri))
            return false;
        string storeScheme = appURL.Substring(0, appURL.IndexOf(':'));
        return uri.Scheme == System.Uri.UriSchemeHttp
            || uri.Scheme == System.Uri.UriSchemeHttps
            || string.Equals(uri.Scheme, storeScheme, System.StringComparison.OrdinalIgnoreCase);
    }
}
