/*
 * Runs a selection shop with four tabs: regular balls, tubes, mission balls and premium balls.
 * Each tab is a tagged scroll view whose child buttons are matched by sibling position to lock,
 * tapped and selection state kept through UserDefaultsHandler. Start saves a few default unlocks,
 * loads sprites into the buttons, refreshes the status of each tab and then opens the balls tab. A
 * click either selects an unlocked item and redraws its tab, or opens one shared pop-up with a
 * button set for that case: watch a video, pay gems for a tube, or make an in-app purchase for a
 * premium ball. Regular characters use keys CharPrefix+0 upward, mission ones CharPrefix+1000+i,
 * premium ones CharPrefix+2000+i, and tubes TubePrefix+i.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class PellalioGridShopManager : MonoBehaviour {
    [Header ("")]

    [Header ("Top Buttons")]
    public GameObject btnBalls;
    public GameObject btnTube;
    public GameObject btnMissionBall;
    public GameObject btnPremiumBall;

    [Header ("")]
    [Header ("Scrolls")]
    public GameObject scrollBalls;
    public GameObject scrollTube;
    public GameObject scrollMissionBalls;
    public GameObject scrollPremiumBalls;
    public GameObject popUp;
    [Header ("")]
    [Header ("Sprite")]
    public Sprite unlockedFrame;
    public Sprite lockedFrame;
    public Sprite zooActive;
    public Sprite zooInactive;
    /// <summary>
    /// One EnergyBar shared by all tabs, so whichever status pass or tab switch ran last decides
    /// what it shows.
    /// </summary>
    public GameObject progressBar;
    [Header ("Buttons")]
    public GameObject btnBuy;
    public GameObject btnBuyCancel;
    public GameObject btnOkBig;
    public GameObject btnOkSmall;
    public GameObject btnWatchVideo;
    public GameObject btnCurrencyActive;
    public GameObject btnCurrencyInActive;
    public GameObject btnUnlockAllChars;

    public GameObject imgVortexNotification;
    public Text textTotalGems;

    /// <summary>
    /// The one regular character index whose locked pop-up offers the watch-video button;
    /// OnCompleteVideAd unlocks this same index.
    /// </summary>
    int CharOnVideo = 18;

    /// <summary>
    /// Tube index remembered from the last locked-tube pop-up and read by unlockTube; it keeps its
    /// value of 1 until a locked tube is clicked.
    /// </summary>
    int selectedTube = 1;

    /// <summary>
    /// The order matters: default unlocks are saved before any status pass reads them, and every
    /// pass that looks up a scroll view by tag runs before the scrolls are hidden, because
    /// FindGameObjectWithTag only finds active objects.
    /// </summary>
    void Start () {
        // Status 0 means unlocked, as unlockTube and OnCompleteVideAd also write 0. Character 0
        // and tubes 0 and 1 are forced open on every start, and character 0 is marked tapped so
        // its new-item label never shows.
        UserDefaultsHandler.savePlaneLockStatus (UserDefaultsHandler.CharPrefix + 0, 0);
        UserDefaultsHandler.setPlaneTapped (UserDefaultsHandler.CharTappedPrefix + 0);
        UserDefaultsHandler.savePlaneLockStatus (UserDefaultsHandler.TubePrefix + 0, 0);
        UserDefaultsHandler.savePlaneLockStatus (UserDefaultsHandler.TubePrefix + 1, 0);

        // When the unlock-all purchase flag is set, every premium key from CharPrefix+2000 to
        // CharPrefix+2000+PremiumCharTotalNumber-1 is rewritten as unlocked on each start.
        if (UserDefaultsHandler.isPremiumAllCharUnlocked ()) {
            for (int i = 0; i < UserDefaultsHandler.PremiumCharTotalNumber; i++) {
                UserDefaultsHandler.savePlaneLockStatus (UserDefaultsHandler.CharPrefix + (2000 + i), 0);
            }
        }

        setAllBall ();
        setAllMissionBall ();
        setAllTubeImages ();

        setAllPremiumBall ();

        // The status passes each end by writing their own counts into the shared progress bar;
        // btnBallsClicked runs later, so the balls count is what shows first.
        setAllBallStatus ();
        setAllTubeStatus ();

        setMissionBallStatus ();
        setPremiumStatus ();

        scrollTube.SetActive (false);
        scrollMissionBalls.SetActive (false);

        setTotalGems ();
        // Hides every scroll, shows the balls scroll and sets the bar to the regular-ball counts.
        btnBallsClicked ();

        setVortexNotification ();
    }

    /// <summary>
    /// Reset to hidden first so the icon also disappears once no tube can be unlocked any more;
    /// this runs again after each tube purchase.
    /// </summary>
    private void setVortexNotification () {
        imgVortexNotification.SetActive (false);

        if (UserDefaultsHandler.isAnyTubeUnlockAble ()) {
            imgVortexNotification.SetActive (true);
        }
    }

    void Update () {

    }

    /// <summary>
    /// Child 0 is the random slot and is skipped. Children 1 to numberOfChars get their sprite from
    /// getBallSpritePath(i), and the ones past that count are hidden. Example: 5 characters and 8
    /// children means children 1 to 5 get sprites and children 6 and 7 are deactivated.
    /// </summary>
    void setAllBall () {
        GameObject ballScrollview = GameObject.FindGameObjectWithTag ("Balls");

        int numberOfChars = UserDefaultsHandler.getNumberOfChars ();

        for (int i = 1; i < ballScrollview.transform.childCount; i++) {
            GameObject objButton = ballScrollview.transform.GetChild (i).gameObject;
            if (i <= numberOfChars) {
                GameObject objImg = objButton.transform.GetChild (0).gameObject;
                string filePath = UserDefaultsHandler.getBallSpritePath (i);
                Sprite image = Resources.Load (filePath, typeof (Sprite)) as Sprite;
                objImg.GetComponent<Image> ().sprite = image;
            } else {
                objButton.SetActive (false);
            }
        }
    }

    /// <summary>
    /// Child i loads CharSprite/Ball(2001+i), so child 0 shows Ball2001 while its lock key uses
    /// 2000. If a sprite is missing, Resources.Load returns null and the image is cleared.
    /// </summary>
    void setAllPremiumBall () {
        GameObject ballScrollview = GameObject.FindGameObjectWithTag ("PremiumBalls");

        for (int i = 0; i < ballScrollview.transform.childCount; i++) {
            GameObject objButton = ballScrollview.transform.GetChild (i).gameObject;
            GameObject objImg = objButton.transform.GetChild (0).gameObject;

            Sprite image = Resources.Load ("CharSprite/Ball" + (2001 + i), typeof (Sprite)) as Sprite;
            objImg.GetComponent<Image> ().sprite = image;
        }
    }

    /// <summary>
    /// Same pattern as the premium list: child i shows CharSprite/Ball(1001+i) while its lock key
    /// is CharPrefix+1000+i.
    /// </summary>
    void setAllMissionBall () {
        GameObject ballScrollview = GameObject.FindGameObjectWithTag ("MissionBalls");

        for (int i = 0; i < ballScrollview.transform.childCount; i++) {
            GameObject objButton = ballScrollview.transform.GetChild (i).gameObject;
            GameObject objImg = objButton.transform.GetChild (0).gameObject;

            Sprite image = Resources.Load ("CharSprite/Ball" + (1001 + i), typeof (Sprite)) as Sprite;
            objImg.GetComponent<Image> ().sprite = image;
        }
    }

    /// <summary>
    /// Only children from index 3 onward are given a Tubes/Tube{i} sprite; children 0 to 2 keep the
    /// sprites set in the scene.
    /// </summary>
    void setAllTubeImages () {
        GameObject tubeScrollview = GameObject.FindGameObjectWithTag ("Tubes");

        for (int i = 3; i < tubeScrollview.transform.childCount; i++) {
            GameObject objButton = tubeScrollview.transform.GetChild (i).gameObject;
            GameObject objImg = objButton.transform.GetChild (0).gameObject;

            Sprite image = Resources.Load ("Tubes/Tube" + i, typeof (Sprite)) as Sprite;
            objImg.GetComponent<Image> ().sprite = image;
        }
    }

    void setTotalGems () {
        textTotalGems.text = "" + UserDefaultsHandler.getGems ();
    }

    public void btnMissionBallsClicked () {
        btnClicked (1);
    }

    public void btnBallsClicked () {
        btnClicked (0);
    }

    /// <summary>
    /// Index 0 is balls, 1 mission balls, 2 tubes and 3 premium. Each top button's child 0 and
    /// child 1 Texts are reset to black and every scroll is hidden, then the chosen tab's texts
    /// turn green, its scroll is shown and the bar is recomputed for its key range. Any other index
    /// leaves every tab hidden.
    /// </summary>
    public void btnClicked (int index) {
        Text textBallsTop = btnBalls.transform.GetChild (0).gameObject.GetComponent<Text> ();
        Text textBallsBottom = btnBalls.transform.GetChild (1).gameObject.GetComponent<Text> ();

        Text textTubeTop = btnTube.transform.GetChild (0).gameObject.GetComponent<Text> ();
        Text textTubeBottom = btnTube.transform.GetChild (1).gameObject.GetComponent<Text> ();

        Text textMissionBallTop = btnMissionBall.transform.GetChild (0).gameObject.GetComponent<Text> ();
        Text textMissionBallBottom = btnMissionBall.transform.GetChild (1).gameObject.GetComponent<Text> ();

        Text textPremiumTop = btnPremiumBall.transform.GetChild (0).gameObject.GetComponent<Text> ();
        Text textPremiumBottom = btnPremiumBall.transform.GetChild (1).gameObject.GetComponent<Text> ();

        textBallsTop.color = Color.black;
        textBallsBottom.color = Color.black;
        textTubeTop.color = Color.black;
        textTubeBottom.color = Color.black;
        textMissionBallTop.color = Color.black;
        textMissionBallBottom.color = Color.black;
        textPremiumTop.color = Color.black;
        textPremiumBottom.color = Color.black;

        scrollBalls.SetActive (false);
        scrollTube.SetActive (false);
        scrollMissionBalls.SetActive (false);
        scrollPremiumBalls.SetActive (false);
        btnUnlockAllChars.SetActive (false);
        // Child 2 of the premium tab button is an icon swapped between the zoo sprites, active
        // only while that tab is open.
        btnPremiumBall.transform.GetChild (2).GetComponent<Image> ().sprite = zooInactive;
        switch (index) {
            case 0:
                {
                    textBallsTop.color = Color.green;
                    textBallsBottom.color = Color.green;
                    setProgressBar (0, UserDefaultsHandler.CharTotalNumber, UserDefaultsHandler.CharPrefix);
                    scrollBalls.SetActive (true);
                    break;
                }
            case 1:
                {
                    textMissionBallTop.color = Color.green;
                    textMissionBallBottom.color = Color.green;
                    setProgressBar (1000, UserDefaultsHandler.MissionCharTotalNumber, UserDefaultsHandler.CharPrefix);
                    scrollMissionBalls.SetActive (true);
                    break;
                }
            case 2:
                {
                    textTubeTop.color = Color.green;
                    textTubeBottom.color = Color.green;
                    setProgressBar (0, UserDefaultsHandler.TubeTotalNumber, UserDefaultsHandler.TubePrefix);
                    scrollTube.SetActive (true);
                    break;
                }
            case 3:
                {
                    textPremiumTop.color = Color.green;
                    textPremiumBottom.color = Color.green;
                    setProgressBar (2000, UserDefaultsHandler.PremiumCharTotalNumber, UserDefaultsHandler.CharPrefix);
                    scrollPremiumBalls.SetActive (true);
                    btnUnlockAllChars.SetActive (true);
                    btnPremiumBall.transform.GetChild (2).GetComponent<Image> ().sprite = zooActive;

                    // buttonStatus ends false as soon as any premium key from 2000 upward is still
                    // locked.
                    bool buttonStatus = true;
                    for (int i = 0; i < UserDefaultsHandler.PremiumCharTotalNumber; i++) {
                        if (UserDefaultsHandler.isPlaneLockStatusInBool (UserDefaultsHandler.CharPrefix + (2000 + i))) {
                            buttonStatus = false;
                            break;
                        }
                    }

                    btnUnlockAllChars.SetActive (!buttonStatus);

                    btnUnlockAllChars.SetActive (false);

                    break;
                }
        }
    }

    #region tubesBtnManager 
    public void btnTubeClicked () {
        btnClicked (2);
    }

    void setBallProgressBar () {
        setProgressBar (0, UserDefaultsHandler.CharTotalNumber, UserDefaultsHandler.CharPrefix);
    }

    void setTubeProgressBar () {
        setProgressBar (0, UserDefaultsHandler.TubeTotalNumber, UserDefaultsHandler.TubePrefix);
    }

    void setMissionBallProgressBar () {
        setProgressBar (1000, UserDefaultsHandler.MissionCharTotalNumber, UserDefaultsHandler.CharPrefix);
    }

    /// <summary>
    /// Counts the keys prefixStr+(startIndex) to prefixStr+(startIndex+totalBalls-1) that are not
    /// locked, then sets the bar's max to the total and its current value to that count. Example:
    /// startIndex 1000, total 3, two of keys 1000 to 1002 unlocked, giving 2 of 3. A total of 0
    /// gives 0 of 0.
    /// </summary>
    void setProgressBar (int startIndex, int totalBalls, string prefixStr) {
        int numberOfOpenBalls = 0;

        for (int i = 0; i < totalBalls; i++) {
            if (!UserDefaultsHandler.isTubeLockStatusInBool (prefixStr + (startIndex + i))) {
                numberOfOpenBalls++;
            }
        }

        progressBar.GetComponent<EnergyBar> ().valueMax = totalBalls;
        progressBar.GetComponent<EnergyBar> ().valueCurrent = numberOfOpenBalls;
    }

    /// <summary>
    /// Child 0 is the random-vortex entry; its check image (child 2) shows only in random mode.
    /// Child i above 0 stands for tube i-1, with background at child 1, check at child 2 and a
    /// currency badge at child 3 whose child 1 holds the price text.
    /// </summary>
    void setAllTubeStatus () {
        GameObject tubeScrollview = GameObject.FindGameObjectWithTag ("Tubes");

        int selectedTubeIndex = UserDefaultsHandler.getSelectedTube ();

        for (int i = 0; i < tubeScrollview.transform.childCount; i++) {
            GameObject objButton = tubeScrollview.transform.GetChild (i).gameObject;

            if (i == 0) {
                GameObject checkImg = objButton.transform.GetChild (2).gameObject;
                checkImg.SetActive (false);
                if (UserDefaultsHandler.isVortexRandom ()) {
                    checkImg.SetActive (true);
                }
            } else {
                GameObject backgrundImage = objButton.transform.GetChild (1).gameObject;
                GameObject checkImg = objButton.transform.GetChild (2).gameObject;
                GameObject currencyImg = objButton.transform.GetChild (3).gameObject;
                GameObject textMoney = currencyImg.transform.GetChild (1).gameObject;

                backgrundImage.GetComponent<Image> ().sprite = unlockedFrame;

                textMoney.GetComponent<Text> ().text = "" + tubePrice (i - 1);

                checkImg.SetActive (false);
                currencyImg.SetActive (false);
                // The price badge shows only for locked tubes; unlocked tubes show neither a badge
                // nor a price.
                if (UserDefaultsHandler.isTubeLockStatusInBool (UserDefaultsHandler.TubePrefix + (i - 1))) {
                    currencyImg.SetActive (true);
                }

                // The saved tube gets a check unless random mode is on; the continue leaves its
                // check hidden in that case.
                if (selectedTubeIndex == i - 1) {
                    if (UserDefaultsHandler.isVortexRandom ()) {
                        continue;
                    }
                    checkImg.SetActive (true);
                }
            }
        }

        setTubeProgressBar ();
    }
    #endregion

    #region ballButtonManager 
    /// <summary>
    /// Uses the same layout as the tubes: child 0 is the random slot and child i stands for
    /// character i-1. Children 2, 3 and 4 are the check, the new-item label and the challenge
    /// meter.
    /// </summary>
    public void setAllBallStatus () {
        GameObject ballScrollview = GameObject.FindGameObjectWithTag ("Balls");

        int selectedBallindex = UserDefaultsHandler.getSelectedPlayer ();

        for (int i = 0; i < ballScrollview.transform.childCount; i++) {
            GameObject objButton = ballScrollview.transform.GetChild (i).gameObject;

            if (i == 0) {
                GameObject checkImg = objButton.transform.GetChild (2).gameObject;
                checkImg.SetActive (false);
                if (UserDefaultsHandler.isCharRandom ()) {
                    checkImg.SetActive (true);
                }
            } else {
                GameObject charMeter = objButton.transform.GetChild (4).gameObject;
                GameObject checkImg = objButton.transform.GetChild (2).gameObject;
                GameObject objText = objButton.transform.GetChild (3).gameObject;
                checkImg.SetActive (false);
                objText.SetActive (false);
                charMeter.SetActive (false);

                // For a locked character, the meter's y scale is 1 minus the challenge fraction
                // from the pop-up controller. Example: "3/4" gives 0.75, so the scale is 0.25, and
                // the meter shrinks as the challenge nears completion.
                if (UserDefaultsHandler.isPlaneLockStatusInBool (UserDefaultsHandler.CharPrefix + (i - 1))) {
                    charMeter.SetActive (true);
                    string str = popUp.GetComponent<BallPopUpController> ().getChallengeStatusForCharIndex (i - 1);
                    Vector3 targetScale = charMeter.transform.localScale;
                    targetScale.y = 1 - getCharMeterBall (str);
                    charMeter.transform.localScale = targetScale;
                } else {
                    // The new-item label shows only for unlocked characters that have never been
                    // tapped; oneBallClicked marks them tapped.
                    if (!UserDefaultsHandler.isPlaneTappedInBool (UserDefaultsHandler.CharTappedPrefix + (i - 1))) {
                        objText.SetActive (true);
                    }
                }

                if (selectedBallindex == i - 1) {
                    if (UserDefaultsHandler.isCharRandom ()) {
                        continue;
                    }
                    checkImg.SetActive (true);
                }
            }
        }

        setBallProgressBar ();
    }

    /// <summary>
    /// Redraws the mission buttons and then points the shared bar at the mission range.
    /// </summary>
    public void setMissionBallStatus () {
        setBallStatusOfType ("MissionBalls", 1000);
        setMissionBallProgressBar ();
    }

    /// <summary>
    /// Redraws the premium buttons and then points the shared bar at the premium range.
    /// </summary>
    public void setPremiumStatus () {
        setBallStatusOfType ("PremiumBalls", 2000);
        setProgressBar (2000, UserDefaultsHandler.PremiumCharTotalNumber, UserDefaultsHandler.CharPrefix);
    }

    /// <summary>
    /// Works like setAllBallStatus but has no random slot, so child i maps straight to
    /// indexStart+i. Since getSelectedPlayer holds one index for all ranges, a check appears in
    /// this tab only when the saved index falls in its range.
    /// </summary>
    public void setBallStatusOfType (string ballScrollviewTag, int indexStart) {
        GameObject ballScrollview = GameObject.FindGameObjectWithTag (ballScrollviewTag);

        int selectedBallindex = UserDefaultsHandler.getSelectedPlayer ();

        for (int i = 0; i < ballScrollview.transform.childCount; i++) {
            int finalIndex = indexStart + i;

            GameObject objButton = ballScrollview.transform.GetChild (i).gameObject;

            GameObject charMeter = objButton.transform.GetChild (4).gameObject;

            GameObject checkImg = objButton.transform.GetChild (2).gameObject;
            GameObject objText = objButton.transform.GetChild (3).gameObject;
            checkImg.SetActive (false);
            objText.SetActive (false);
            charMeter.SetActive (false);

            if (UserDefaultsHandler.isPlaneLockStatusInBool (UserDefaultsHandler.CharPrefix + finalIndex)) {
                charMeter.SetActive (true);
                string str = popUp.GetComponent<BallPopUpController> ().getChallengeStatusForCharIndex (finalIndex);
                Vector3 targetScale = charMeter.transform.localScale;
                targetScale.y = 1 - getCharMeterBall (str);
                charMeter.transform.localScale = targetScale;
            } else {
                if (!UserDefaultsHandler.isPlaneTappedInBool (UserDefaultsHandler.CharTappedPrefix + finalIndex)) {
                    objText.SetActive (true);
                }
            }

            if (selectedBallindex == finalIndex) {
                if (UserDefaultsHandler.isCharRandom ()) {
                    continue;
                }
                checkImg.SetActive (true);
            }
        }
    }

    /// <summary>
    /// Reads a "done/total" string as a fraction. Only the first two parts of the split are used, a
    /// part that fails to parse counts as 0, and a string without a slash gives 0. Example: "3/4"
    /// gives 0.75.
    /// </summary>
    float getCharMeterBall (string str) {
        if (str.Contains ("/")) {
            string[] valueArray = str.Split (new char[] { '/' });
            float firstValue;
            float.TryParse (valueArray[0], out firstValue);
            float secondValue;
            float.TryParse (valueArray[1], out secondValue);

            return firstValue / secondValue;
        }
        return 0;
    }

    /// <summary>
    /// Clears every pop-up button so each click handler shows only the set it needs.
    /// </summary>
    void hideAllButtons () {
        btnOkBig.SetActive (false);
        btnOkSmall.SetActive (false);
        btnWatchVideo.SetActive (false);
        btnCurrencyActive.SetActive (false);
        btnCurrencyInActive.SetActive (false);
        btnBuy.SetActive (false);
        btnBuyCancel.SetActive (false);
    }

    /// <summary>
    /// The random flag is written straight to PlayerPrefs under the key UserDefaultsHandler reads:
    /// 1 means random on, 0 means off.
    /// </summary>
    void selectRandomChar () {
        PlayerPrefs.SetInt (UserDefaultsHandler.isCharRandomSelector, 1);
    }

    void unSelectRandomChar () {
        PlayerPrefs.SetInt (UserDefaultsHandler.isCharRandomSelector, 0);
    }

    /// <summary>
    /// Sibling 0 turns on random mode. Any other sibling is shifted down by one to a character
    /// index. A locked character opens the pop-up, with the watch-video option only for
    /// CharOnVideo; an unlocked one becomes the selection and is marked tapped. Example: sibling 19
    /// is character 18, which matches CharOnVideo.
    /// </summary>
    public void oneBallClicked (GameObject obj) {
        int charIndex = obj.transform.GetSiblingIndex ();
        Debug.Log (" ball clicked index = " + charIndex);

        if (charIndex == 0) {
            selectRandomChar ();
            setAllBallStatus ();
        } else {
            charIndex--;

            if (UserDefaultsHandler.isPlaneLockStatusInBool (UserDefaultsHandler.CharPrefix + charIndex)) {
                popUp.SetActive (true);
                popUp.GetComponent<BallPopUpController> ().showBall (charIndex);
                popUp.GetComponentInChildren<EMOpenCloseMotion> ().Open (false);

                hideAllButtons ();

                if (CharOnVideo == charIndex) {
                    btnOkSmall.SetActive (true);
                    btnWatchVideo.SetActive (true);
                } else {
                    btnOkBig.SetActive (true);
                }
            } else {
                // Random mode is cleared before saving, so an explicit choice replaces it.
                unSelectRandomChar ();
                UserDefaultsHandler.saveCharSelected (charIndex);
                UserDefaultsHandler.setPlaneTapped (UserDefaultsHandler.CharTappedPrefix + charIndex);
                setAllBallStatus ();
            }
        }
    }

    /// <summary>
    /// There is no random slot here, so sibling i is character 1000+i. A locked mission ball offers
    /// only the big OK button.
    /// </summary>
    public void oneMissionBallClicked (GameObject obj) {
        int charIndex = obj.transform.GetSiblingIndex ();
        Debug.Log (" ball clicked index = " + charIndex);

        int finalCharIndex = 1000 + charIndex;

        if (UserDefaultsHandler.isPlaneLockStatusInBool (UserDefaultsHandler.CharPrefix + finalCharIndex)) {
            popUp.SetActive (true);
            popUp.GetComponent<BallPopUpController> ().showBall (finalCharIndex);
            popUp.GetComponentInChildren<EMOpenCloseMotion> ().Open (false);

            hideAllButtons ();
            btnOkBig.SetActive (true);
        } else {
            unSelectRandomChar ();
            UserDefaultsHandler.saveCharSelected (finalCharIndex);
            UserDefaultsHandler.setPlaneTapped (UserDefaultsHandler.CharTappedPrefix + finalCharIndex);
            setMissionBallStatus ();
        }
    }

    /// <summary>
    /// The pop-up stores the raw sibling index rather than 2000+i; purchaseCharClicked reads it to
    /// build the product id. Example: sibling 2 shows character 2002 and buys charPurchase+"2".
    /// </summary>
    public void onePremiumBallClicked (GameObject obj) {
        int charIndex = obj.transform.GetSiblingIndex ();
        Debug.Log ("premium ball clicked index = " + charIndex);

        int finalCharIndex = 2000 + charIndex;

        if (UserDefaultsHandler.isPlaneLockStatusInBool (UserDefaultsHandler.CharPrefix + finalCharIndex)) {
            popUp.SetActive (true);
            popUp.GetComponent<BallPopUpController> ().premiumBallselected = charIndex;
            popUp.GetComponent<BallPopUpController> ().showBall (finalCharIndex);
            popUp.GetComponentInChildren<EMOpenCloseMotion> ().Open (false);

            hideAllButtons ();
            btnBuy.SetActive (true);
            btnBuyCancel.SetActive (true);
        } else {
            unSelectRandomChar ();
            UserDefaultsHandler.saveCharSelected (finalCharIndex);
            UserDefaultsHandler.setPlaneTapped (UserDefaultsHandler.CharTappedPrefix + finalCharIndex);
            setPremiumStatus ();
        }
    }

    /// <summary>
    /// Only starts the purchase. The result arrives through the PurchasePlayerCompleted event,
    /// which calls characterPurchased.
    /// </summary>
    public void purchaseCharClicked () {
        SoundManager.Instance.PlaySound (SoundManager.Instance.soundButton, true, 1);
        int index = popUp.GetComponent<BallPopUpController> ().premiumBallselected;
        InAppPurchaser.Instance.Purchase (InAppPurchaser.Instance.charPurchase + index);
    }

    public void purchaseUnlockAllCharClicked () {
        SoundManager.Instance.PlaySound (SoundManager.Instance.soundButton, true, 1);
        InAppPurchaser.Instance.Purchase (InAppPurchaser.Instance.unlockAllPremiumChars);
    }

    /// <summary>
    /// Deactivates the pop-up directly instead of playing its close motion, then redraws the
    /// premium tab so the newly unlocked ball shows.
    /// </summary>
    public void characterPurchased (string productId) {
        popUp.SetActive (false);

        setPremiumStatus ();
    }

    /// <summary>
    /// Closes the pop-up through its EMOpenCloseMotion instead of deactivating it.
    /// </summary>
    public void OkClicked () {
        popUp.GetComponentInChildren<EMOpenCloseMotion> ().Close (false);
    }

    #endregion

    /// <summary>
    /// Takes a tube index, which is the sibling index minus one, and not a child position.
    /// </summary>
    public int tubePrice (int index) {
        return UserDefaultsHandler.getTubePriceForIndex (index);
    }

    /// <summary>
    /// Flips a PlayerPrefs int between 0 and 1; a missing key reads as 0 and so becomes 1.
    /// </summary>
    void toggleKey (string key) {
        int num = PlayerPrefs.GetInt (key);
        if (num == 1) {
            PlayerPrefs.SetInt (key, 0);
        } else {
            PlayerPrefs.SetInt (key, 1);
        }
    }

    /// <summary>
    /// Sibling 0 turns on random-vortex mode. For any other sibling the random flag is cleared
    /// first, so clicking even a locked tube turns random mode off.
    /// </summary>
    public void oneTubeClicked (GameObject obj) {
        int tubeIndex = obj.transform.GetSiblingIndex ();

        if (tubeIndex == 0) {
            PlayerPrefs.SetInt (UserDefaultsHandler.isVortexRandomSelector, 1);
            setAllTubeStatus ();
        } else {
            PlayerPrefs.SetInt (UserDefaultsHandler.isVortexRandomSelector, 0);
            tubeIndex--;

            if (UserDefaultsHandler.isTubeLockStatusInBool (UserDefaultsHandler.TubePrefix + tubeIndex)) {
                popUp.SetActive (true);
                popUp.GetComponent<BallPopUpController> ().showTube (tubeIndex);
                popUp.GetComponentInChildren<EMOpenCloseMotion> ().Open (false);

                hideAllButtons ();
                btnOkSmall.SetActive (true);

                // The pop-up shows the active price button when the gems cover the price and the
                // inactive one otherwise, each with the price in its child 0 text. Example: a
                // price of 50 with 40 gems shows the inactive button.
                if (tubePrice (tubeIndex) <= UserDefaultsHandler.getGems ()) {
                    btnCurrencyActive.SetActive (true);
                    GameObject textGems = btnCurrencyActive.transform.GetChild (0).gameObject;
                    textGems.GetComponent<Text> ().text = "" + tubePrice (tubeIndex);
                } else {
                    btnCurrencyInActive.SetActive (true);
                    GameObject textGems = btnCurrencyInActive.transform.GetChild (0).gameObject;
                    textGems.GetComponent<Text> ().text = "" + tubePrice (tubeIndex);
                }

                // Remembered so the unlock button in the pop-up knows which tube to buy.
                selectedTube = tubeIndex;
            } else {
                UserDefaultsHandler.saveTubeSelected (tubeIndex);
                setAllTubeStatus ();
            }
        }
    }

    void showBallPopUp (int index) {
    }

    void showTubePopUp (int index) {
    }

    void showWatchAVideoPopUp () {
    }

    /// <summary>
    /// Closes the pop-up before requesting the rewarded ad; the reward arrives through
    /// CompleteRewardedAdToEarnCoins, which calls OnCompleteVideAd.
    /// </summary>
    public void startVideo () {
        OkClicked ();
        AdDisplayer.Instance.ShowRewardedAdToEarnCoins ();
    }

    /// <summary>
    /// Checks the balance again at the moment of purchase, since gems may have changed after the
    /// pop-up opened. Example: 120 gems and a price of 50 leave 70, and the tube's key is saved as
    /// 0.
    /// </summary>
    public void unlockTube () {
        if (tubePrice (selectedTube) <= UserDefaultsHandler.getGems ()) {
            OkClicked ();
            UserDefaultsHandler.addGems (-tubePrice (selectedTube));
            UserDefaultsHandler.saveTubeLockStatus (UserDefaultsHandler.TubePrefix + selectedTube, 0);
            setAllTubeStatus ();
            UserDefaultsHandler.saveGemsSpend (tubePrice (selectedTube));

            setTotalGems ();
            setVortexNotification ();
        }
    }

    /// <summary>
    /// Always unlocks CharOnVideo, whichever ball opened the pop-up, then redraws the balls tab.
    /// </summary>
    public void OnCompleteVideAd () {
        UserDefaultsHandler.savePlaneLockStatus (UserDefaultsHandler.CharPrefix + CharOnVideo, 0);
        setAllBallStatus ();
    }

    public void showGameScene () {
        ScenePlayer.sceneBasicGame ();
    }

    /// <summary>
    /// Both events are reached through their type names and stay subscribed only while this object
    /// is enabled; OnDisable removes the same handlers.
    /// </summary>
    private void OnEnable () {
        AdDisplayer.CompleteRewardedAdToEarnCoins += OnCompleteVideAd;

        InAppPurchaser.PurchasePlayerCompleted += characterPurchased;
    }

    private void OnDisable () {
        AdDisplayer.CompleteRewardedAdToEarnCoins -= OnCompleteVideAd;

        InAppPurchaser.PurchasePlayerCompleted -= characterPurchased;
    }
}
