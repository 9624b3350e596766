/*
 * Runs a rotating banner ad strip when Hud reports ads enabled, and hides it otherwise. Start
 * either disables everything or pushes belowBannerObjs down under the banner, fills prefixToURL
 * and starts RotateAds, which loads the next prefix-plus-suffix texture from Resources every ten
 * seconds. Clicked counts the click in PlayerPrefs, reports it, and opens the link mapped to the
 * prefix on screen, found through the shared idx. ShowAd and HideAd restart and stop the rotation;
 * DisableAds also runs when Hud raises OnNoAdsBought.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BrinerexBanners : MonoBehaviour {

	public static BrinerexBanners instance;

	private string[] textureNamePrefixs = {"CW", "DD", "GB", "KA", "OJ", "OJHE", "OJJ", "OZ", "PC", "SR", "SRF"};
	private Dictionary<string, string> prefixToURL = new Dictionary<string, string>();
	public UITexture bannerTexture;
	public UnityEngine.GameObject closeBannerButton;
	public UnityEngine.GameObject bannerBorder;
	private string AD_CLICKES_KEY = "SelvevoAdsClicked";

	[HideInInspector]
    public bool billingInitialized = false;
    private int idx;

    private Texture2D currentTexture;
    private string textureSuffix = "_1280x200";
    private float delayBetweenSwitch = 10f;

    public Transform[] belowBannerObjs;
    private float vertSpacePadding = 15f;

    private bool noAdsBought = false;
	
	void Awake ()
    {
        instance = this;
    }

	void Start()
    {
		// Start overwrites the field initializer, so this list decides which textures rotate; a
		// prefix needs a matching key in prefixToURL before Clicked opens anything.
		textureNamePrefixs = new string[] { "CW", "DD", "GB", "KA", "OJ", "OZ", "PC", "SR", "SRF" };
        Hud.OnNoAdsBought += DisableAds;
		
		if (!Hud.instance.adsEnabled)
		{
			Debug.LogError("No ads bought!!");
			noAdsBought = true;
            DisableAds();
		}
		else
		{
            foreach (Transform bObj in belowBannerObjs)
            {
                // Places each listed object just below the banner: a 200-pixel-high texture with
                // 15 padding gives a local y of -215. DisableAds puts it back at 0.
                bObj.localPosition = new Vector3(bObj.localPosition.x, -bannerTexture.height - vertSpacePadding, bObj.localPosition.z);
            }
    		prefixToURL.Add("CW", "http://www.games-store.example/store?app=CastleWars");
    		prefixToURL.Add("DD", "http://www.games-store.example/store?app=DeathDrop");
    		prefixToURL.Add("GB", "http://www.games-store.example/store?app=GrumpyBears");
    		prefixToURL.Add("KA", "http://www.games-store.example/store?app=KittenAssassin");
    		prefixToURL.Add("OJ", "http://www.games-store.example/store?app=OfficeJerk");
    		prefixToURL.Add("OJHE", "http://www.games-store.example/store?app=OfficeJerkHoliday");
    		prefixToURL.Add("OJJ", "http://www.games-store.example/store?app=OfficeJerkJudged");
    		prefixToURL.Add("OZ", "http://www.games-store.example/store?app=OfficeZombie");
    		prefixToURL.Add("PC", "http://www.games-store.example/store?app=PlumberCrack");
    		prefixToURL.Add("SR", "http://www.games-store.example/store?app=Streaker");
    		prefixToURL.Add("SRF", "http://www.games-store.example/store?app=SnowRacer");
    		prefixToURL.Add("WMF", "http://www.games-store.example/store?app=WordMeister");


    		Debug.LogError("Start show new ad routine");
    		StartCoroutine("RotateAds");
		}
    }

    IEnumerator RotateAds()
    {
    	float start = Time.realtimeSinceStartup;
    	// idx is incremented before loading, so with idx starting at 0 the first banner shown is
    	// index 1; with nine prefixes, idx runs 1 to 8 and then wraps to 0.
    	while(!noAdsBought)
    	{
    		idx ++;
    		if(idx >= textureNamePrefixs.Length)
    		{
    			idx = 0;
    		}

    		string adTexturePath = textureNamePrefixs[idx] + textureSuffix;

    		Debug.LogError("Show new ad: " + adTexturePath);

    		// Resources.Load returns null when no asset has that path, and the banner then gets a
    		// null texture.
    		currentTexture = Resources.Load(adTexturePath, typeof(Texture2D)) as Texture2D;
    		bannerTexture.mainTexture = currentTexture;

    		// Real time keeps the ten-second wait running even when Time.timeScale is 0.
    		start = Time.realtimeSinceStartup;
            while (Time.realtimeSinceStartup < start + delayBetweenSwitch)
            {
                yield return null;
            }
    	}
    }

	/// <summary>
	/// Does nothing while Hud says ads are off. Otherwise it restarts the rotation, shows the
	/// banner and close button, and reapplies the downward offset that DisableAds cleared.
	/// </summary>
	public void ShowAd()
	{
        if (Hud.instance.adsEnabled)
        {
    		Debug.LogError("Start show new ad routine");
    		StartCoroutine("RotateAds");
    		bannerTexture.gameObject.SetActive(true);
            if (closeBannerButton != null)
            {
                closeBannerButton.SetActive(true);
            }
            foreach (Transform bObj in belowBannerObjs)
            {
                bObj.localPosition = new Vector3(bObj.localPosition.x, -bannerTexture.height - vertSpacePadding, bObj.localPosition.z);
            }
        }
	}

	public void HideAd()
	{
		Debug.LogError("Stop show new ad routine");
		// Stopping by string name stops coroutines started with the same string, which is how both
		// Start and ShowAd launch RotateAds.
		StopCoroutine("RotateAds");
        DisableAds();
	}

    /// <summary>
    /// Hides the banner, the optional close button and border, and Hud's no-ads button, then
    /// returns the shifted objects to y 0. It runs on a no-ads purchase, at Start when ads are off,
    /// and from HideAd.
    /// </summary>
    private void DisableAds()
    {
        bannerTexture.gameObject.SetActive(false);
        if (closeBannerButton != null)
        {
        	closeBannerButton.SetActive(false);
        }
        if (bannerBorder != null)
        {
        	bannerBorder.SetActive(false);
        }

        Debug.Log("DisableAds");
        Hud.instance.noAdsButton.SetActive(false);
        foreach (Transform bObj in belowBannerObjs)
        {
            bObj.localPosition = new Vector3(bObj.localPosition.x, 0, bObj.localPosition.z);
        }
    }

    public void Clicked()
    {
    	// The click total persists across sessions under AD_CLICKES_KEY and is sent as the
    	// progression value.
    	int clickes = PlayerPrefs.GetInt(AD_CLICKES_KEY, 0);
		clickes++;
		PlayerPrefs.SetInt(AD_CLICKES_KEY, clickes);
		Yerdy.LogPlayerProgression("BrinerexAdsClicked", clickes.ToString());
		Yerdy.LogFeatureUse("BrinerexAdsClicked");

		// idx still points at the texture on screen, since RotateAds advances it only when
		// switching.
		if(prefixToURL.ContainsKey(textureNamePrefixs[idx]))
    	{
    		Application.OpenURL(prefixToURL[textureNamePrefixs[idx]]);
    	}
    }

    void UpdatePrices()
    {
        
    }
}
