/*
 * Shows one randomly chosen ad icon and opens its store page when tapped. Start registers the
 * click handler and requests an ad list, and WaitForRequest splits the reply into entries and
 * picks one at random. It splits that entry into a package name and an image URL and checks both.
 * It then stores the package and hands the URL to RealLoadImage, which puts the texture on img.
 * Any failed request, malformed entry or missing texture hides img instead.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;
public class AppIconCode : MonoBehaviour
{
    public GameObject img;

    /// <summary>
    /// Stays null until a valid entry is accepted, so an early click builds a link with an empty
    /// id.
    /// </summary>
    private string package;

	// Use this for initialization
	void Start ()
	{
	    // The handler is attached before the request finishes, so clicks can arrive while package
	    // is still unset.
	    UIEventListener.Get(img).onClick += OnBtnClick;
		
		string urlOfWeb = "http://www.promo-ads.example/ads_xml/xml.php";
		
		WWW www = new WWW(urlOfWeb);
		
        StartCoroutine(WaitForRequest(www)); 

	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	
	private void OnBtnClick(GameObject obj)
    {
        // Only an object named "img1" reacts, so renaming img silently disables the link.
        switch (obj.name)
        {
            case "img1":
                OpenthisUrl();
                break;

            default:
                break;
        }
    }
    IEnumerator WaitForRequest(WWW www)
    {
        yield return www;

        // check for errors
         if (www.error == null)
        {
            Debug.Log("WWW Ok!: " + www.data);
			// For a reply of "p1###u1|p2###u2" this gives two entries, and a trailing "|" adds an
			// empty third entry.
			var entries=Regex.Split(www.data,"\\|");
			 // The integer Range excludes its maximum, and Split always returns at least one
			 // element, so the index is always valid.
			 int randomIndex=UnityEngine.Random.Range(0,entries.Length);
			 Debug.Log("result.Length::: "+entries.Length);
			 Debug.Log("rmprnrmprn::: "+randomIndex);
		
			var entryParts=Regex.Split(entries[randomIndex],"###");
            // An entry without "###" (for example a trailing empty entry) hides the icon instead
            // of throwing on entryParts[1].
            if (entryParts.Length < 2)
            {
                img.SetActive(false);
                yield break;
            }
            string entryPackage = entryParts[0].Trim();
            string url = entryParts[1].Trim();

            // Both parts must pass before package is overwritten, so a rejected entry leaves the
            // previous value in place.
            if (!IsPackageName(entryPackage) || !IsWebUrl(url))
            {
                Debug.Log("WWW Error: unexpected ad entry");
                img.SetActive(false);
                yield break;
            }
            package = entryPackage;
             
		     Debug.Log("The package name::: "+package);
			 Debug.Log("The package name::: "+url);
			StartCoroutine(RealLoadImage(package, url));
		}
        else
        {
            Debug.Log("WWW Error: " + www.error);
			img.SetActive(false);
        }
    }

    IEnumerator RealLoadImage(string package, string imageUrl)
	{
        WWW imageURLWWW = new WWW(imageUrl);
        yield return imageURLWWW;
        // If no texture arrives, the icon is hidden rather than shown blank.
        if (imageURLWWW.texture != null)
        {
            img.GetComponent<UITexture>().mainTexture = imageURLWWW.texture;
        }
        else
        {
            img.SetActive(false);

        }
        yield return null;
    }

    public void OpenthisUrl()
    {
        Application.OpenURL("market://details?id=" + package);
    }

    /// <summary>
    /// Needs at least two dot-separated segments, each starting with a letter: "com.game" passes,
    /// while "game" and "1a.b" fail.
    /// </summary>
    private static bool IsPackageName(string name)
    {
        return !string.IsNullOrEmpty(name) &&
               Regex.IsMatch(name, "^[A-Za-z][A-Za-z0-9_]*(\\.[A-Za-z][A-Za-z0-9_]*)+$");
    }

    /// <summary>
    /// Only absolute http or https addresses pass, so relative paths and other schemes are
    /// rejected.
    /// </summary>
    private static bool IsWebUrl(string url)
    {
        System.Uri uri;
        return System.Uri.TryCreate(url, System.UriKind.Absolute, out uri) &&
               (uri.Scheme == System.Uri.UriSchemeHttp || uri.Scheme == System.Uri.UriSchemeHttps);
    }
}
