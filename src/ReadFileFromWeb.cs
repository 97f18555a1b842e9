/*
 * Downloads an events text file at start and keeps every line in fullIds. When featuredLevel is
 * assigned, it also reads a feature image address and a feature link from that file. SplitLines
 * takes the value after the first '=' on lines containing FeatureLevelImg or FeatureLevelLink. The
 * image is downloaded into a sprite, and only a successful image load shows featureNode and
 * enables LoadFeaturedLevel. The download is skipped when versionIndex is 5.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class ReadFileFromWeb : MonoBehaviour
{
    public List<string> fullIds = new List<string>();

    public TextAsset textFile;

    [Header("Feature File")]
    public Image featuredLevel;
    public string featuredLink;
    public Transform featureNode;

    bool canLoadFeatureLevel = false;

    // Start is called before the first frame update
    void Start()
    {
        if(featureNode != null)
        {
            // Hidden at zero scale until the feature image loads.
            featureNode.localScale = Vector3.zero;
        }
        if(PlatformScript.instance.versionIndex == 5)
        {
            return;
        }
         StartCoroutine(GetText());
    }

    public void LoadFeaturedLevel()
    {
        // Opens the link only after the image has loaded and only when the link is an absolute
        // http or https address.
        if (!canLoadFeatureLevel)
        {
            return;
        }

        if (!IsWebLink(featuredLink))
        {
            Debug.Log("Featured link is not a web address");
            return;
        }

        Application.OpenURL(featuredLink);
    }

    bool IsWebLink(string link)
    {
        System.Uri uri;
        if (string.IsNullOrEmpty(link) || !System.Uri.TryCreate(link, System.UriKind.Absolute, out uri))
        {
            return false;
        }
        return uri.Scheme == System.Uri.UriSchemeHttp || uri.Scheme == System.Uri.UriSchemeHttps;
    }

    IEnumerator GetText()
    {
        using (UnityWebRequest www = UnityWebRequest.Get("http://events.example/HoplegsEvents.txt"))
        {
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                Debug.Log(www.error);
            }
            else
            {
                // Show results as text
                string incomingString = www.downloadHandler.text;
                Debug.Log(incomingString);
                SplitLines(incomingString);
            }
        }
    }

    void SplitLines(string linesToSplit)
    {
        // Splits on '\n' only, so any trailing '\r' stays on each line and is stripped later.
        foreach (string line in linesToSplit.Split("\n"[0]))
        {
            fullIds.Add(line);

            if(featuredLevel != null)
            {
                if (line.Contains("FeatureLevelImg"))
                {
                    FeatureLevel(line);
                }

                if (line.Contains("FeatureLevelLink"))
                {
                    featuredLink = TrimLink(line);
                }
            }
        }
    }

    string TrimLink(string line)
    {
        // Splits into at most two parts, so an '=' inside the value survives, then removes spaces,
        // carriage returns and semicolons; 'FeatureLevelLink = a=b;' gives 'a=b'. The line must
        // contain '='.
        string[] words = line.Split(new[] { "=" }, 2, System.StringSplitOptions.None);
        for (int i = 0; i < words.Length; i++)
        {
            Debug.Log(words[i]);
        }
        string newString = words[1].Replace(" ", "");
        newString = newString.Replace("\r", "");
        newString = newString.Replace(";", "");
        return newString;
    }

    void FeatureLevel(string linkToImg)
    {
        // Same parsing as TrimLink; the result is used as the image address.
        string[] words = linkToImg.Split(new[] { "=" }, 2, System.StringSplitOptions.None);
        for (int i = 0; i < words.Length; i++)
        {
            Debug.Log(words[i]);
        }
        string newString = words[1].Replace(" ", "");
        newString = newString.Replace("\r", "");
        newString = newString.Replace(";", "");
        StartCoroutine(loadSpriteImageFromUrl(newString));
    }

    IEnumerator loadSpriteImageFromUrl(string URL)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            yield return null;
        }

        WWW www = new WWW(URL);
        Debug.Log("Download image on progress");
        yield return www;
        // Success is judged only by the response text being non-empty.
        if (string.IsNullOrEmpty(www.text)) 
        {
            Debug.Log("Download failed");
        } 
        else 
        {
            Debug.Log("Download succes");
            // LoadImageIntoTexture resizes this 1x1 texture to the downloaded image, and the
            // sprite pivots at its centre.
            Texture2D texture = new Texture2D(1, 1);
            www.LoadImageIntoTexture(texture);
            Sprite featuredSprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.one / 2);
            featuredLevel.sprite = featuredSprite;
            canLoadFeatureLevel = true;

            if (featureNode != null)
            {
                featureNode.localScale = Vector3.one;
            }
        }
    }
}
