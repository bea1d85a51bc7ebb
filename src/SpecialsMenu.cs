/*
 * Draws a paged menu of large item buttons over a full-screen, per-language background; each
 * button either loads a scene from btsLink or, when isStore is set, starts a Google Play purchase
 * of the matching product ID in compras. Ownership lives in PlayerPrefs, one key per product ID,
 * and an owned item is drawn at 30% alpha; that same alpha is then checked at click time to allow
 * or block a purchase. Purchase results come back through GoogleIABManager events hooked in
 * OnEnable, and comprou carries the pending product ID from onTouchBuyNowButton to those handlers.
 * Start sets the page count pag before OnGUI pages with pagNum.
 */
using System;
using UnityEngine;

[Serializable]
public class SpecialsMenu : MonoBehaviour
{
    /// <summary>
    /// Back-button textures: index 0 is used for the normal and active states, index 1 for hover.
    /// </summary>
    public Texture2D[] Bts;
    /// <summary>
    /// Full-screen backgrounds, one per language, picked by GameControl.LanguageNum.
    /// </summary>
    public Texture2D[] tela;

    public AudioClip somHover;

    public Rect theRect;
    /// <summary>
    /// Item textures, grouped per page as 6 entries (3 slots) or 4 entries (2 slots); each slot's
    /// entries are stepped by 2 and offset by LanguageNum.
    /// </summary>
    public Texture2D[] Bts2;

    /// <summary>
    /// Scene loaded by the back button.
    /// </summary>
    public string voltar = "";
    /// <summary>
    /// Scenes loaded by slot position only (0, 1, 2); the index does not change with pagNum.
    /// </summary>
    public string[] btsLink;

    public int num = 0;

    public Texture2D[] setas;

    /// <summary>
    /// Index of the last page, computed in Start from Bts2.Length.
    /// </summary>
    public int pag = 0;
    /// <summary>
    /// Current page, kept between 0 and pag by the arrow buttons.
    /// </summary>
    public int pagNum;
    public bool twoPerPage;

    /// <summary>
    /// Product IDs, also used as PlayerPrefs ownership keys; a page uses 3 consecutive entries, or
    /// 2 when twoPerPage is set.
    /// </summary>
    public string[] compras;

    public bool isStore = false;
    public bool isPackage = false;

    bool canMakePayments = false;
    string[] productIdentifiers;
    /// <summary>
    /// Product ID of the purchase in progress; it is cleared by each result handler.
    /// </summary>
    string comprou;
    bool failed;
    /// <summary>
    /// True once isValid has counted enough owned character keys; it dims the package button.
    /// </summary>
    bool validBT;
    public bool MapMenu = false;

    public virtual void OnEnable()
    {
        // The success and failure payloads are ignored, because the handlers read comprou instead.
        GoogleIABManager.purchaseSucceededEvent += purchase => purchaseSuccessful();
        GoogleIABManager.purchaseFailedEvent += error => purchaseFailed();
        GoogleIABManager.purchaseFailedEvent += purchaseCancelled;

    }

    public virtual void OnDisable()
    {
        GoogleIABManager.purchaseSucceededEvent -= purchase => purchaseSuccessful();
        GoogleIABManager.purchaseFailedEvent -= error => purchaseFailed();
        GoogleIABManager.purchaseFailedEvent -= purchaseCancelled;
    }

    public virtual void Start()
    {

        validBT = false;
        // isValid runs before the scene check below, which can clear validBT again.
        isValid();

        GetComponent<AudioSource>().mute = GameControl.Sfx;

        // GameControl.isAdmob is shared across scenes, so the banner is created once and is
        // skipped entirely when the no-ads key is owned.
        if (!GameControl.isAdmob)
        {
			if(!PlayerPrefs.HasKey("br.com.quavabex.dareup.dareupnoads"))
			{
	            AdMobAndroid.createBanner( AdMobAndroidAd.MMA_320x50, AdMobAdPlacement.BottomCenter );
	            GameControl.isAdmob = true;
			}
        }

        isPackage = false;

        failed = false;

        if (isStore)
        {
            comprou = string.Empty;
            // Inventory is queried for every product ID in compras; the package key also dims
            // every slot, except on the map menu.
            GoogleIAB.queryInventory(compras);
		if (PlayerPrefs.HasKey("br.com.quavabex.dareup.dareuppackage01") && !MapMenu)
			isPackage = true;
        }
        if(!twoPerPage)
            pag = Mathf.RoundToInt((Bts2.Length - 1) / 6);
        if(twoPerPage)
            pag = Mathf.RoundToInt((Bts2.Length - 1) / 4);
        pagNum = 0;

        // Outside the "characters" scene, validBT is forced off, so the package dimming only
        // applies in that scene.
        if (Application.loadedLevelName != "characters")
            validBT = false;
    }

    public virtual void OnGUI()
    {
        // Redrawn every GUI event, so it stays behind the buttons drawn after it.
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), tela[GameControl.LanguageNum], ScaleMode.StretchToFill);

        if (twoPerPage == false)
        {
            // Slot texture index is slot*2 + LanguageNum + pagNum*6; for example, page 1, language
            // 1, third slot gives 4+1+6 = 11. The slot is skipped when Bts2 is too short.
            if (Bts2.Length > 0 + GameControl.LanguageNum + pagNum * 6)
            {
                GUI.skin.button.normal.background = Bts2[0 + GameControl.LanguageNum + pagNum * 6];
                GUI.skin.button.hover.background = Bts2[0 + GameControl.LanguageNum + pagNum * 6];
                GUI.skin.button.active.background = Bts2[0 + GameControl.LanguageNum + pagNum * 6];

                // && binds tighter than ||, so isPackage alone dims the slot even when compras is
                // empty. Product index here is slot + 3*pagNum, for example 5 for the third slot
                // of page 1.
                if (compras.Length > 0 && PlayerPrefs.HasKey( compras[0 + 3 * pagNum]) || isPackage)
                {
                    Color tempColor = GUI.color;
                    tempColor.a = 0.3f;
                    GUI.color = tempColor;
                }
                else
                {
                    Color tempColor = GUI.color;
                    tempColor.a = 1f;
                    GUI.color = tempColor;
                }

                // The package product is also dimmed once validBT is true.
                if (validBT && compras[0 + 3 * pagNum] == "br.com.quavabex.dareup.dareuppackage01" && !MapMenu)
                {
                    Color tempColor = GUI.color;
                    tempColor.a = 0.3f;
                    GUI.color = tempColor;
                }

                // Position and size are fractions of the screen, so the layout scales with
                // resolution.
                if (GUI.Button(new Rect(Screen.width / 4.1f, Screen.height / 5.63f, Screen.width / 6.07f, Screen.height / 1.7f), ""))
                {
                    // A non-empty btsLink makes the button a scene link; a store menu leaves it
                    // empty and buys instead.
                    if (btsLink.Length > 0)
                        Application.LoadLevel(btsLink[0]);
                    if (compras.Length > 0 && isStore)
                        if (GUI.color.a == 1 && !isPackage && compras[0 + 3 * pagNum] != string.Empty)
                        {
                            onTouchBuyNowButton(compras[0 + 3 * pagNum]);
                            GetComponent<AudioSource>().PlayOneShot(somHover);
                        }
                }
            }

            if (Bts2.Length > 2 + GameControl.LanguageNum + pagNum * 6)
            {
                GUI.skin.button.normal.background = Bts2[2 + GameControl.LanguageNum + pagNum * 6];
                GUI.skin.button.hover.background = Bts2[2 + GameControl.LanguageNum + pagNum * 6];
                GUI.skin.button.active.background = Bts2[2 + GameControl.LanguageNum + pagNum * 6];
                if (compras.Length > 0 && PlayerPrefs.HasKey( compras[1 + 3 * pagNum]) || isPackage)
                {
                    Color tempColor = GUI.color;
                    tempColor.a = 0.3f;
                    GUI.color = tempColor;
                }
                else
                {
                    Color tempColor = GUI.color;
                    tempColor.a = 1f;
                    GUI.color = tempColor;
                }

                if (validBT && compras[1 + 3 * pagNum] == "br.com.quavabex.dareup.dareuppackage01" && !MapMenu)
                {
                    Color tempColor = GUI.color;
                    tempColor.a = 0.3f;
                    GUI.color = tempColor;
                }

                if (GUI.Button(new Rect(Screen.width / 2.38f, Screen.height / 5.63f, Screen.width / 6.07f, Screen.height / 1.7f), ""))
                {
                    if (btsLink.Length > 0)
                        Application.LoadLevel(btsLink[1]);
                    if (compras.Length > 0 && isStore)
                        if (GUI.color.a == 1 && compras[1 + 3 * pagNum] != string.Empty)
                        {
                            onTouchBuyNowButton(compras[1 + 3 * pagNum]);
                            GetComponent<AudioSource>().PlayOneShot(somHover);
                        }
                }
            }

            if (Bts2.Length > 4 + GameControl.LanguageNum + pagNum * 6)
            {
                GUI.skin.button.normal.background = Bts2[4 + GameControl.LanguageNum + pagNum * 6];
                GUI.skin.button.hover.background = Bts2[4 + GameControl.LanguageNum + pagNum * 6];
                GUI.skin.button.active.background = Bts2[4 + GameControl.LanguageNum + pagNum * 6];
                if (compras.Length > 0 && PlayerPrefs.HasKey( compras[2 + 3 * pagNum]) || isPackage)
                {
                    Color tempColor = GUI.color;
                    tempColor.a = 0.3f;
                    GUI.color = tempColor;
                }
                else
                {
                    Color tempColor = GUI.color;
                    tempColor.a = 1f;
                    GUI.color = tempColor;
                }

                if (validBT && compras[2 + 3 * pagNum] == "br.com.quavabex.dareup.dareuppackage01" && !MapMenu)
                {
                    Color tempColor = GUI.color;
                    tempColor.a = 0.3f;
                    GUI.color = tempColor;
                }

                if (GUI.Button(new Rect(Screen.width / 1.68f, Screen.height / 5.63f, Screen.width / 6.07f, Screen.height / 1.7f), ""))
                {
                    if (btsLink.Length > 0)
                        Application.LoadLevel(btsLink[2]);
                    if (compras.Length > 0 && isStore)
                        if (GUI.color.a == 1 && compras[2 + 3 * pagNum] != string.Empty)
                        {
                            onTouchBuyNowButton(compras[2 + 3 * pagNum]);
                            GetComponent<AudioSource>().PlayOneShot(somHover);
                        }
                }
            }
        }
        else
        {
            // The two-per-page layout uses 4 textures and 2 products per page, and only the
            // product's own key dims its slot.
            if (Bts2.Length > 0 + GameControl.LanguageNum + pagNum * 4)
            {
                GUI.skin.button.normal.background = Bts2[0 + GameControl.LanguageNum + pagNum * 4];
                GUI.skin.button.hover.background = Bts2[0 + GameControl.LanguageNum + pagNum * 4];
                GUI.skin.button.active.background = Bts2[0 + GameControl.LanguageNum + pagNum * 4];
                if (compras.Length > 0 && PlayerPrefs.HasKey(compras[0 + 2 * pagNum]))
                {
                    Color tempColor = GUI.color;
                    tempColor.a = 0.3f;
                    GUI.color = tempColor;
                }
                else
                {
                    Color tempColor = GUI.color;
                    tempColor.a = 1f;
                    GUI.color = tempColor;
                }

                if (validBT && compras[0 + 2 * pagNum] == "br.com.quavabex.dareup.dareuppackage01" && !MapMenu)
                {
                    Color tempColor = GUI.color;
                    tempColor.a = 0.3f;
                    GUI.color = tempColor;
                }

                // This layout uses wider buttons than the three-slot one.
                if (GUI.Button(new Rect(Screen.width / 3.62f, Screen.height / 5.98f, Screen.width / 4.89f, Screen.height / 1.64f), ""))
                {
                    if (btsLink.Length > 0)
                        Application.LoadLevel(btsLink[0]);
                    if (compras.Length > 0 && isStore)
                        if (GUI.color.a == 1 && compras[0 + 2 * pagNum] != string.Empty)
                        {
                            onTouchBuyNowButton(compras[0 + 2 * pagNum]);
                            GetComponent<AudioSource>().PlayOneShot(somHover);
                        }
                }
            }

            if (Bts2.Length > 2 + GameControl.LanguageNum + pagNum * 4)
            {
                GUI.skin.button.normal.background = Bts2[2 + GameControl.LanguageNum + pagNum * 4];
                GUI.skin.button.hover.background = Bts2[2 + GameControl.LanguageNum + pagNum * 4];
                GUI.skin.button.active.background = Bts2[2 + GameControl.LanguageNum + pagNum * 4];
                if (compras.Length > 0 && PlayerPrefs.HasKey(compras[1 + 2 * pagNum]))
                {
                    Color tempColor = GUI.color;
                    tempColor.a = 0.3f;
                    GUI.color = tempColor;
                }
                else
                {
                    Color tempColor = GUI.color;
                    tempColor.a = 1f;
                    GUI.color = tempColor;
                }

                if (validBT && compras[1 + 2 * pagNum] == "br.com.quavabex.dareup.dareuppackage01" && !MapMenu)
                {
                    Color tempColor = GUI.color;
                    tempColor.a = 0.3f;
                    GUI.color = tempColor;
                }

                if (GUI.Button(new Rect(Screen.width / 1.94f, Screen.height / 5.98f, Screen.width / 4.89f, Screen.height / 1.64f), ""))
                {
                    if (btsLink.Length > 0)
                        Application.LoadLevel(btsLink[1]);
                    if (compras.Length > 0 && isStore)
                        if (GUI.color.a == 1 && compras[1 + 2 * pagNum] != string.Empty)
                        {
                            onTouchBuyNowButton(compras[1 + 2 * pagNum]);
                            GetComponent<AudioSource>().PlayOneShot(somHover);
                        }
                }
            }
        }

        // Restores full opacity so the arrows and back button are never dimmed by the last slot.
        Color tempColor2 = GUI.color;
        tempColor2.a = 1f;
        GUI.color = tempColor2;

        // The left arrow uses a different texture on the first page.
        if (pagNum == 0)
        {
            GUI.skin.button.normal.background = setas[3];
            GUI.skin.button.hover.background = setas[3];
            GUI.skin.button.active.background = setas[3];
        }
        else
        {
            GUI.skin.button.normal.background = setas[1];
            GUI.skin.button.hover.background = setas[1];
            GUI.skin.button.active.background = setas[1];
        }

        // The click is ignored on page 0, so pagNum never goes negative.
        if (GUI.Button(new Rect(Screen.width / 38.53f, Screen.height / 2.62f, Screen.width / 7.58f, Screen.height / 4.63f), new GUIContent("", "3")))
            if (pagNum > 0)
            {
                pagNum--;
                GetComponent<AudioSource>().PlayOneShot(somHover);
            }

        // The right arrow uses a different texture on the last page.
        if (pag == pagNum)
        {
            GUI.skin.button.normal.background = setas[2];
            GUI.skin.button.hover.background = setas[2];
            GUI.skin.button.active.background = setas[2];
        }
        else
        {
            GUI.skin.button.normal.background = setas[0];
            GUI.skin.button.hover.background = setas[0];
            GUI.skin.button.active.background = setas[0];            
        }

        // Advances only while pagNum is below pag.
        if (GUI.Button(new Rect(Screen.width / 1.2f, Screen.height / 2.62f, Screen.width / 7.58f, Screen.height / 4.63f), new GUIContent("", "2")))
            if (pag > pagNum)
            {
                pagNum++;
                GetComponent<AudioSource>().PlayOneShot(somHover);
            }

        // Hover uses its own texture, unlike the item and arrow buttons.
        GUI.skin.button.normal.background = Bts[0];
        GUI.skin.button.hover.background = Bts[1];
        GUI.skin.button.active.background = Bts[0];

        if (GUI.Button(new Rect(Screen.width / 70, Screen.height / 45, Screen.width / 6.49f, Screen.height / 5.35f), ""))
        {
            GetComponent<AudioSource>().PlayOneShot(somHover);
            Application.LoadLevel(voltar);
        }
    }

    public virtual void onTouchBuyNowButton(string toBuy)
    {
        // Clears the failure flag and records the product so the success handler knows which
        // PlayerPrefs key to set.
        failed = false;
        GoogleIAB.purchaseProduct(toBuy,"1");
        comprou = toBuy;
    }

    public virtual void purchaseSuccessful()
    {
        // The key is written only once; a repeated success for an owned product changes nothing
        // but comprou.
        if (!PlayerPrefs.HasKey(comprou))
        {
            PlayerPrefs.SetInt(comprou, 1);

            // Buying the package dims every slot immediately through isPackage.
            if (comprou == "br.com.quavabex.dareup.dareuppackage01")
            {
                isPackage = true;
                PlayerPrefs.SetInt("br.com.quavabex.dareup.dareuppackage01", 1);
            }
            // The no-ads purchase removes the banner only if one was created, and it updates the
            // shared flag.
            if (comprou == "br.com.quavabex.dareup.dareupnoads" && GameControl.isAdmob)
            {
                AdMobAndroid.destroyBanner();
                GameControl.isAdmob = false;
            }
            // Recounts the character keys so a purchase that brings the count past four can dim
            // the package right away.
            isValid();
        }
        comprou = string.Empty;
    }

    public virtual void purchaseCancelled(string cancelMsg)
    {
        comprou = string.Empty;
    }

    public virtual void purchaseFailed()
    {
        // Drops the pending product; failed is set true and is reset by the next purchase attempt.
        comprou = string.Empty;

        if (!failed)
        {
            failed = true;
        }
    }

    public virtual void isValid()
    {
        // Once validBT is true, the count is not repeated.
        if (!validBT)
        {
            int i = 0;

            if (PlayerPrefs.HasKey("br.com.quavabex.dareup.dareupcannedman"))
                i ++;
            if (PlayerPrefs.HasKey("br.com.quavabex.dareup.dareupflyingsquirrel"))
                i ++;
            if (PlayerPrefs.HasKey("br.com.quavabex.dareup.dareuparcanjo"))
                i ++;
            if (PlayerPrefs.HasKey("br.com.quavabex.dareup.dareupcrazywolf"))
                i ++;
            if (PlayerPrefs.HasKey("br.com.quavabex.dareup.dareupspaceman"))
                i ++;
            if (PlayerPrefs.HasKey("br.com.quavabex.dareup.dareupgargula"))
                i ++;
            if (PlayerPrefs.HasKey("br.com.quavabex.dareup.dareupinsect"))
                i ++;

            // At least five of the seven character keys must exist.
            if (i > 4)
                validBT = true;
        }
    }
}
