/*
 * Runs the start, play and game-over screens by turning UI objects on and off, mostly through an
 * open/close motion component, and reacts to rewarded-ad events. Each click that starts a rewarded
 * ad first sets the shared videoType field. The completion and close events then use that field to
 * grant a revived run or an instant level-up, while coin and multiplier ads add their own one-shot
 * handlers. At game over, a stored progress value grows by the run's score. When it reaches
 * maxProgressBar, the stored level rises and the fortune-wheel button opens. Progress, gems and
 * flags are read and written through UserDefaultsHandler and PlayerPrefs, so they outlast scene
 * reloads.
 */
using UnityEngine;
using System.Collections;
using TinyLocalization;
using DG.Tweening;
using System;
using UnityEngine.UI;
using GameAnalyticsSDK;

/// <summary>
/// A scene component whose public references are assigned in the inspector; Start and the show/hide
/// methods call SetActive or GetComponent on them right away, so any reference left empty throws at
/// that point.
/// </summary>
public class UIManager : MonoBehaviour
{
    /// <summary>
    /// The score-multiplier bar and its level labels are only shown or filled for the player cohort
    /// equal to ABtest11_TopMeter; the other cohorts never see it.
    /// </summary>
    [Header ("ABTest UI References")]
    public GameObject ProgressBarScoreMulti;
    public Text textScoreMultiLevel;
    public Text textScoreMultiLevelNext;
    public Text textPlayerHeadScoreMulti;

    /// <summary>
    /// Three panels, of which the abtest9 methods leave at most one active; checkMoPubUi closes all
    /// three when the scene starts.
    /// </summary>
    public GameObject MoPubAsk;
    public GameObject MoPubYes;
    public GameObject MoPubNo;

    [Header("GameStart UI References")]
    public GameObject btnVibration;
    public GameObject btnShop;
    public GameObject btnRemoveAds;
    public GameObject btnSound;
    public GameObject btnTapToStart;
    public GameObject imageGameLogo;
    public GameObject textTapToStart;
    public GameObject helpSliding;
    public GameObject helpFinger;
    public GameObject btnSetting;
    public GameObject indicatorNew;
    public GameObject btnMission;
    public GameObject btnSettingBg;
    public GameObject btnSettingContainer;
    public GameObject btnGDPR;

    /// <summary>
    /// Sprites swapped onto existing Image components by setVibrationBtnImage, SetSoundUI,
    /// setDayState and showOneMoreLifeBtn rather than toggling separate objects.
    /// </summary>
    public Sprite soundOn;
    public Sprite soundOff;
    public Sprite vibrationOn;
    public Sprite vibrationOff;
    public Sprite dayLogo;
    public Sprite nightLogo;
    public Sprite sprGameModeInActive;
    public Sprite sprOneMoreLifeBase;
    public Sprite sprOneMoreLifeVideo;

    [Header("GamePlayTest UI References")]
    public GameObject btnTester;
    public GameObject btnDeleteAll;
    public GameObject btnHighScore;
    public GameObject btnDiamondCollect;
    public GameObject btnComleteMeter;

    [Header("GamePlay UI References")]
    public GameObject btnLeftTap;
    public GameObject btnRighttap;
    public GameObject btnOneMoreLife;
    public GameObject btnOneMoreLifeBackground;
    public GameObject btnOneMoreLifeFree;
    public GameObject btnOneMoreLifeBuy;
    public GameObject imgHelp;
    public GameObject imgCurrency;
    public Text textOneMoreLife;
    public Text textScore;
    public Text textCurrency;
    public Text textGameVersion;
    public Text textScoreMulti;
    public Text textMissionHeading;
    public EnergyBar playerScoreMeter;

    [Header("GameOver UI References")]
    public Text textGameOverScore;
    public Text textHighScore;
    public Text textTotalCurrency;
    public GameObject imgTotalCurrency;
    public GameObject btnRestore;
    public GameObject btnReplay;
    public GameObject btnLike;
    public GameObject btnShare;
    public GameObject btnRandomChar;
    public GameObject btnGift;
    public GameObject btnVideoAds;
    public GameObject RewardUI;
    public GameObject imgNew;
    public GameObject btnComingSoonChar;
    public GameObject popUpUnlockChar;

    [Header("Screen Shots")]
    public GameObject ScreenShotFrame;
    public GameObject ScreenShotImage;

    private Texture2D ScreenShotTexture;
    private Sprite ScreenShotCreatedSprite;

    [Header("GamePlay values")]
    private int currentScore;

    [Header("Fortune wheel")]
    public GameObject btnFortuneWheel;
    public GameObject btnFortuneWheelPlay;
    public Text RandomCharacterText;

    [Header("Currency Multi")]
    public GameObject btnCurrencyMulti;
    public GameObject imageCurrencyMultiIndicator;

    [Header("Level Booster")]
    public GameObject btnLevelBooster;
    public GameObject levelKnob;
    public GameObject levelUpNow;
    /// <summary>
    /// Factor applied to the run's score in incrementSlider; with the default 2, a score of 10 adds
    /// 20 times the level booster to the progress bar.
    /// </summary>
    public int ProgressBarMultiplier = 2;

    [Header("Progress Bar Variables")]
    public GameObject progressBarBG;
    public GameObject progressBar;
    public Text textLvl;
    public GameObject lvlIndicator;
    public GameObject lvlGLow;
    /// <summary>
    /// Progress after this run, which may be above maxProgressBar (for example 210 of 200);
    /// isNextLevel compares it with the maximum and updateProgressBar draws it.
    /// </summary>
    private int currentProgressBarValue;
    /// <summary>
    /// Start overwrites whatever the inspector holds with 200 before the bar's maximum is set from
    /// it.
    /// </summary>
    public int maxProgressBar = 200;
    /// <summary>
    /// Starts false for each new instance; LevelCompleted sets it so the level rises at most once
    /// until OnCompleteLevelBoosterVideo clears it again.
    /// </summary>
    private bool isLevelAnimationDone;

    [Header("Scripts")]
    public GameManagerBuildBox GameManager;

    [Header("One More Life Variables")]
    public int oneMoreLifeMaxTimer = 5;
    private int oneMoreLifeCurrentTime;
    /// <summary>
    /// Set by every revive choice; the countdown checks it on each tick and stops scheduling itself
    /// once it is true.
    /// </summary>
    public bool isOneMoreLifeVideoStarted;
    private bool isRestoreButtonClicked;
	/// <summary>
	/// Lets startOneMoreLife run once per revive ad, because both the completion event and the
	/// close event can reach OnCompleteOneMoreLifeVideo.
	/// </summary>
	private bool isRewardedVideoWatched;
    /// <summary>
    /// Tells the shared rewarded-ad events which reward to grant; VIDEO_OTHER means a per-click
    /// handler does the work instead.
    /// </summary>
    public enum VideoAdType{
        VIDEO_ONE_MORE_LIFE,
        VIDEO_METER_COMPLETE,
        VIDEO_OTHER
    }
    /// <summary>
    /// Counts logo taps and wraps back to 0 on the tenth.
    /// </summary>
    private int logoClicked;
    /// <summary>
    /// As an enum field it starts at its first member, VIDEO_ONE_MORE_LIFE, until a click sets
    /// another type.
    /// </summary>
    private VideoAdType videoType;

    /// <summary>
    /// Turns on premium mode straight through the SDK, while clickRemoveAds goes through the in-app
    /// purchaser.
    /// </summary>
    public void purchaseRemoveAds()
    {
        VoodooSauce.EnablePremium();
    }
    /// <summary>
    /// Picks the on or off sprite from the current vibration setting; called at start and after
    /// each toggle.
    /// </summary>
    private void setVibrationBtnImage()
    {
        if (PellalioVibration.isVibrationOn())
        {
            btnVibration.GetComponent<Image>().sprite = vibrationOn;
        }
        else {
            btnVibration.GetComponent<Image>().sprite = vibrationOff;
        }
    }
    /// <summary>
    /// Sets up the bar maximum before the screens are hidden, restores the sound and vibration
    /// icons, and defers the unlock pop-up by one second.
    /// </summary>
    void Start()
    {
        setVibrationBtnImage();
        // Must come before valueMax is set on the next line, which copies this value to the bar.
        maxProgressBar = 200;
        progressBar.GetComponent<EnergyBar> ().valueMax = maxProgressBar;
        hideGamePlayUI();
        hideGameOverUI();
        SetSoundUI();
        // Invoke finds the method by its name string, so renaming showUnlockChar breaks this call
        // without a compile error.
        Invoke("showUnlockChar", 1);

        checkAnyShopCharNew();
        // clickPlayFortuneWheel sets this flag before leaving; clearing it right after means the
        // rating prompt is only tried on the first start after coming back from the wheel.
        if (PellalioGameState.Instance.getComingFromFortuneWheel())
        {
            VoodooSauce.TryToShowAppRater();
        }
        PellalioGameState.Instance.setComingFromFortuneWheel(false);

        checkMoPubUi();
    }

    /// <summary>
    /// Closes all three ask/answer panels and shows the cross-promotion unless the game is in
    /// mission mode.
    /// </summary>
    private void checkMoPubUi(){
        abtest9CloseWindow();

        if(GameManager.gameMode != GameManagerBuildBox.GameMode.MISSION){
            VoodooSauce.ShowCrossPromo(null, null);
        }
    }

    //Mopub yes
    public void abtest9MoPubYes(){
        // Records the answer as a custom event before swapping the ask panel for the answer panel.
        VoodooSauce.TrackCustomEvent("MoPubYes");
        MoPubAsk.SetActive(false);
        MoPubYes.SetActive(true);
    }

    //Mopub No
    public void abtest9MoPubNo(){
        VoodooSauce.TrackCustomEvent("MoPubNo");
        MoPubAsk.SetActive(false);
        MoPubNo.SetActive(true);
    }

    //Close window
    public void abtest9CloseWindow(){
        MoPubAsk.SetActive(false);
        MoPubYes.SetActive(false);
        MoPubNo.SetActive(false);
    }

    /// <summary>
    /// Turns on the "new" badge when some character is unlocked but its tapped flag is not set,
    /// scanning indices 1 up to CharTotalNumber - 1 (1 to 9 when the total is 10) and stopping at
    /// the first match.
    /// </summary>
    private void checkAnyShopCharNew()
    {
        indicatorNew.SetActive(false);
        for (int i=1;i<UserDefaultsHandler.CharTotalNumber;i++)
        {
            string planeLockKey = UserDefaultsHandler.CharPrefix + i;
            string planeTappedKey = UserDefaultsHandler.CharTappedPrefix + i;
            if (!UserDefaultsHandler.isPlaneLockStatusInBool(planeLockKey) && !UserDefaultsHandler.isPlaneTappedInBool(planeTappedKey))
            {
                indicatorNew.SetActive(true);
                break;
            }
        }
        // The tube check only runs when no character turned the badge on, so either source alone
        // is enough to show it.
        if (!indicatorNew.activeSelf)
        {
            if (UserDefaultsHandler.isAnyTubeUnlockAble())
            {
                indicatorNew.SetActive(true);
            }
        }
    }
    void Update()
    {

    }
    /// <summary>
    /// The ad events are reached through the type name, so they are static; subscribing here and
    /// unsubscribing in OnDisable keeps a disabled or destroyed instance from still receiving them
    /// after a scene change.
    /// </summary>
    void OnEnable(){
        AdDisplayer.CompleteRewardedAdToEarnCoins += OnCompleteVideoAdUI;
        AdDisplayer.CompleteRewardedAdClosed += OnCloseVideoAdUI;
    }
    void OnDisable(){
        AdDisplayer.CompleteRewardedAdToEarnCoins -= OnCompleteVideoAdUI;
        AdDisplayer.CompleteRewardedAdClosed -= OnCloseVideoAdUI;
    }
    /// <summary>
    /// Handles the shared completion event; VIDEO_OTHER falls through both cases because the coin
    /// and multiplier ads rely on their own added handlers.
    /// </summary>
    public void OnCompleteVideoAdUI(){
        switch (videoType)
        {
            case VideoAdType.VIDEO_ONE_MORE_LIFE:
            {
                OnCompleteOneMoreLifeVideo();
                break;
            }
            case VideoAdType.VIDEO_METER_COMPLETE:
            {
                OnCompleteLevelBoosterVideo();
                break;
            }
        }
    }
    /// <summary>
    /// For the revive ad, closing calls OnCompleteOneMoreLifeVideoClosed, which starts the extra
    /// life if the completion event has not already done so; closing the level-booster ad grants
    /// nothing.
    /// </summary>
    public void OnCloseVideoAdUI(){
        // An ad closed early never raised the completion event, so the per-click handlers of the
        // coins and multiplier videos are taken off here, or the next ad would run them.
        AdDisplayer.CompleteRewardedAdToEarnCoins -= OnCompleteRewardedAdToEarnCoins;
        AdDisplayer.CompleteRewardedAdToEarnCoins -= OnCompleteCurrencyMultiVideo;
        switch (videoType)
        {
            case VideoAdType.VIDEO_ONE_MORE_LIFE:
            {
                OnCompleteOneMoreLifeVideoClosed();
                break;
            }
            case VideoAdType.VIDEO_METER_COMPLETE:
            {
                break;
            }
        }
    }
    /// <summary>
    /// Tube 1 gets white text and the night logo; any other selected tube gets the hex colour from
    /// hexToColor and the day logo.
    /// </summary>
    public void setDayState(){
        if (UserDefaultsHandler.getSelectedTube() != 1)
        {
            
            Color dayTextColor = UserDefaultsHandler.hexToColor("151515FF");
            textScore.color = dayTextColor;
            textGameOverScore.color = dayTextColor;
            textHighScore.color = dayTextColor;
            textGameVersion.color = dayTextColor;
            textMissionHeading.color = dayTextColor;
            imageGameLogo.GetComponent<Image>().sprite = dayLogo;
        }
        else
        {
            textScore.color = Color.white;
            textGameOverScore.color = Color.white;
            textHighScore.color = Color.white;
            textMissionHeading.color = Color.white;
            textGameVersion.color = Color.white;
            imageGameLogo.GetComponent<Image>().sprite = nightLogo;
        }
    }
    /// <summary>
    /// Mission mode hides the menu buttons and logo, then turns tap-to-start and the sliding help
    /// back on and shows a heading; the normal mode shows the menu and sets colours by tube.
    /// </summary>
    public void showGameStartUI(){
        if(GameManager.gameMode == GameManagerBuildBox.GameMode.MISSION)
        {
            Debug.Log("showGameStartUI MISSION");
            ProgressBarScoreMulti.SetActive(false);
            btnVibration.SetActive(false);
            btnShop.SetActive(false);
            btnRemoveAds.SetActive(false);
            btnTapToStart.SetActive(false);
            imageGameLogo.SetActive(false);
            textTapToStart.SetActive(false);
            btnSetting.SetActive(false);
            btnMission.SetActive(false);

            btnTapToStart.SetActive(true);
            helpSliding.SetActive(true);


            textMissionHeading.enabled = true;
            // Example: an arcade mission (type 0) with number 3 and difficulty 2 becomes 3 + 15 *
            // 2 = 33, shown as "ARCADE" over "33"; story missions show their stored number
            // unchanged.
            string kind = "STORY";
            int missionNumber = PellalioGameState.Instance.getMissionNum();
            if (PellalioGameState.Instance.getMissionType() == 0)
            {
                kind = "ARCADE";
                missionNumber += 15 * (int)PellalioGameState.Instance.getMissionDifficult();
            }
            textMissionHeading.text = kind + "\n" + missionNumber;
        }
        else
        {
            textMissionHeading.enabled = false;
            btnSound.SetActive(true);

            btnTapToStart.SetActive(true);
            imageGameLogo.SetActive(true);
            textTapToStart.SetActive(true);
            helpSliding.SetActive(true);
            btnRestore.SetActive(true);
            setDayState();
            // The remove-ads button is shown only while ads have not been removed.
            if(!AdDisplayer.IsAdRemoved())
            {
                btnRemoveAds.SetActive(true);
            }
            else {
                btnRemoveAds.SetActive(false);
            }
        }

    }
    /// <summary>
    /// Starts the animated close of the start screen, whose objects are turned off 0.6 seconds
    /// later, then shows score and currency outside mission mode.
    /// </summary>
    public void showGamePlayUI(){
        hideGameStartUI();

        if (GameManager.gameMode != GameManagerBuildBox.GameMode.MISSION)
        {
            textScore.enabled = true;
            // The multiplier badge appears only when the stored currency multiplier is above 1;
            // hideGamePlayUI is what turns it off again.
            if (UserDefaultsHandler.getCurrencyMulti() >1){
                imageCurrencyMultiIndicator.SetActive(true);
            }
            imgCurrency.SetActive(true);
            easyOpen(imgCurrency);
            if(VoodooSauce.GetPlayerCohort() == ABTestController.ABtest11_TopMeter){
                ProgressBarScoreMulti.SetActive(true);
            }
            else{
                ProgressBarScoreMulti.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Ignored for every cohort except the top-meter one.
    /// </summary>
    public void fillScoreMultiMeter(int val){
        if(VoodooSauce.GetPlayerCohort() == ABTestController.ABtest11_TopMeter){
            ProgressBarScoreMulti.GetComponent<EnergyBar> ().valueCurrent = val;
        }
    }
    /// <summary>
    /// Empties the bar, gives it a new maximum and refreshes the level labels, again only for the
    /// top-meter cohort.
    /// </summary>
    public void resetScoreMultiMeter(int maxVal){
        if(VoodooSauce.GetPlayerCohort() == ABTestController.ABtest11_TopMeter){
            ProgressBarScoreMulti.GetComponent<EnergyBar> ().valueCurrent = 0;
            ProgressBarScoreMulti.GetComponent<EnergyBar> ().valueMax = maxVal;
            setScoreMultiLevels ();
        }
    }

    /// <summary>
    /// The stored level counts from zero, and PlayerPrefs.GetInt returns 0 for a missing key, so a
    /// new player sees "1" and "2".
    /// </summary>
    void setScoreMultiLevels(){
        int level = PlayerPrefs.GetInt(UserDefaultsHandler.progressBarLevelScoreMulti);
        textScoreMultiLevel.text = "" + (level + 1);
        textScoreMultiLevelNext.text = "" + (level + 2);
    }

    /// <summary>
    /// Fills the bar to its maximum with no cohort check, unlike fillScoreMultiMeter and
    /// resetScoreMultiMeter.
    /// </summary>
    public void scoreMultiMeterComplete(){
        setScoreMultiLevels();
        ProgressBarScoreMulti.GetComponent<EnergyBar> ().valueCurrent = ProgressBarScoreMulti.GetComponent<EnergyBar> ().valueMax;
    }
    public void showTestButtons(){
        btnTester.SetActive(true);
        btnDeleteAll.SetActive(true);
        btnHighScore.SetActive(true);
        btnDiamondCollect.SetActive(true);
        btnComleteMeter.SetActive(true);
    }
    /// <summary>
    /// Shows the scores, then the progress bar, and then either schedules a level-up or offers a
    /// level-up ad and shows replay, like and share. Example: stored 150 plus a 60 increment gives
    /// 210, which reaches 200, so the buttons stay hidden and LevelCompleted runs after 2.5
    /// seconds.
    /// </summary>
    public void showGameOverUI(){
        ProgressBarScoreMulti.SetActive(false);
        SoundManager.Instance.PlaySound(SoundManager.Instance.soundGameOver, true, 1);

        textGameOverScore.enabled = true;
        textHighScore.enabled = true;

        imgTotalCurrency.SetActive(true);
        easyOpen(imgTotalCurrency);

        bool showDefaultUI = true;
        bool hasVideoBtn = false;
        // The bar and label first show the stored values from before this run; the level label
        // adds 1 because the stored level counts from zero.
        int level = UserDefaultsHandler.getProgressBarLevel();
        int currentPercentage = UserDefaultsHandler.getProgressBarPercentage();
        progressBar.GetComponent<EnergyBar> ().valueCurrent = currentPercentage;
        textLvl.text = "" + (level + 1);
        // This must run before isNextLevel below, which reads the currentProgressBarValue set
        // here. The bar was given the stored value on the line above, so it starts from the old
        // progress, and updateProgressBar shows the new one a second after the bar opens.
        setCurrentProgressBarValue();
        progressBarBG.SetActive(true);
        easyOpen(progressBarBG);
        Invoke("updateProgressBar", 1f);

        levelUpNow.SetActive(false);
        // isNextLevel also resets the stored level booster when it returns true.
        if (isNextLevel())
        {
            showDefaultUI = false;
            Invoke("LevelCompleted", 2.5f);
        }
        else if(AdDisplayer.IsRewardedAdReady() && !hasVideoBtn)
        {
           // Integer maths: with a maximum of 200 the threshold is 20, so the level-up offer needs
           // at least 20 progress and a rewarded ad ready.
           int limitVal = maxProgressBar*10/100;
           if(currentProgressBarValue >= limitVal){
                levelUpNow.SetActive(true);
           }
        }

        if (showDefaultUI)
        {
            btnReplay.SetActive(true);
            btnLike.SetActive(true);
            btnShare.SetActive(true);
            easyOpen(btnReplay);
            easyOpen(btnLike);
            easyOpen(btnShare);

            StartCoroutine(SaveScreenshot());
        }
        // Refreshes the unlock pop-up and the "new" badge with whatever challenges this run
        // completed.
        showUnlockChar();
    }
    /// <summary>
    /// Hands the list of completed challenges to the pop-up controller, then recomputes the shop
    /// badge, since unlocks can change it.
    /// </summary>
    public void showUnlockChar(){
        popUpUnlockChar.GetComponent<BallPopUpController>().showUnlockBalls(ChallengeCompletedController.getListChallengesComplete());
        checkAnyShopCharNew();
    }
    public void adsRemoved()
    {
        btnRemoveAds.SetActive(false);
    }
    /// <summary>
    /// Resets the layout first (GDPR button hidden, vibration button centred at x = 0) so a
    /// previous opening's layout is not left behind; checkGDPR moves it aside only if the
    /// asynchronous answer says GDPR applies.
    /// </summary>
    public void clickSetting(){
        VoodooSauce.HideCrossPromo();

        btnGDPR.SetActive(false);
        Vector3 settingPos = btnVibration.transform.localPosition;
        settingPos.x = 0;
        btnVibration.transform.localPosition = settingPos;
        btnSettingBg.SetActive(true);
        btnSettingContainer.SetActive(true);
        easyOpen(btnSettingContainer);
        VoodooSauce.RequestGdprApplicability(checkGDPR);
    }
    /// <summary>
    /// Shows the GDPR button and shifts the vibration button to x = -70 to make room for it.
    /// </summary>
    public void checkGDPR(bool isGDPR)
    {
        if (isGDPR)
        {
            btnGDPR.SetActive(true);
            Vector3 settingPos = btnVibration.transform.localPosition;
            settingPos.x = -70;
            btnVibration.transform.localPosition = settingPos;
        }
    }
    /// <summary>
    /// Plays the normal, non-forced close motion on the container and brings the cross-promotion
    /// back.
    /// </summary>
    public void clickSettingClosed()
    {
        VoodooSauce.ShowCrossPromo(null, null);
        easyClose(btnSettingContainer);
    }

    public void clickGameModes(){
    }
    public void clickGameModesClosed()
    {
    }
    /// <summary>
    /// Hides all three screens; the start screen's objects turn off 0.6 seconds later.
    /// </summary>
    public void hideAllUI(){
        hideGameStartUI();
        hideGamePlayUI();
        hideGameOverUI();
    }
    /// <summary>
    /// Plays forced close motions first and turns the objects off 0.6 seconds later in
    /// hideGameStartUiGap, so the motions can play before the objects disappear.
    /// </summary>
    public void hideGameStartUI()
    {
        btnTapToStart.SetActive(false);
        textMissionHeading.enabled = false;
        // Stops any DOTween tweens running on the help finger's transform, so they do not keep
        // moving it after the screen closes.
        helpFinger.transform.DOKill();
        easyForcedClose(btnVibration);
        easyForcedClose(btnShop);
        
        easyForcedClose(btnRemoveAds);
        easyForcedClose(helpSliding);
        easyForcedClose(imageGameLogo);
        easyForcedClose(textTapToStart);
        easyForcedClose(btnSetting);
        easyForcedClose(btnMission);
        Invoke("hideGameStartUiGap", 0.6f);
    }
    /// <summary>
    /// Public and invoked by name after the close motions; it turns every start-screen object off.
    /// </summary>
    public void hideGameStartUiGap()
    {
        btnVibration.SetActive(false);
        btnShop.SetActive(false);
        btnRemoveAds.SetActive(false);
        btnTapToStart.SetActive(false);
        imageGameLogo.SetActive(false);
        textTapToStart.SetActive(false);
        helpSliding.SetActive(false);
        btnSetting.SetActive(false);
        btnMission.SetActive(false);
    }

    public void hideTestButtons(){
        btnTester.SetActive(false);
        btnDeleteAll.SetActive(false);
        btnHighScore.SetActive(false);
        btnDiamondCollect.SetActive(false);
        btnComleteMeter.SetActive(false);
    }
    /// <summary>
    /// Also hides the test buttons and the revive panel background, so a game-over screen never
    /// shows them.
    /// </summary>
    public void hideGamePlayUI(){
        hideTestButtons();

        textScoreMulti.enabled = false;
        imgHelp.SetActive(false);

        imgCurrency.SetActive(false);
        textScore.enabled = false;
        imageCurrencyMultiIndicator.SetActive(false);
        btnLeftTap.SetActive(false);
        btnRighttap.SetActive(false);
        btnOneMoreLifeBackground.SetActive(false);
    }
    /// <summary>
    /// Resets every game-over control to hidden, including the level, wheel, booster and multiplier
    /// buttons that later steps turn on one by one.
    /// </summary>
    public void hideGameOverUI()
    {
        textGameOverScore.enabled = false;
        textHighScore.enabled = false;
        imgTotalCurrency.SetActive(false);

        btnReplay.SetActive(false);
        btnLike.SetActive(false);
        btnShare.SetActive(false);
        btnRandomChar.SetActive(false);
        btnGift.SetActive(false);
        btnVideoAds.SetActive(false);
        btnFortuneWheel.SetActive(false);
        btnFortuneWheelPlay.SetActive(false);
        progressBarBG.SetActive(false);
        ScreenShotFrame.SetActive(false);
        btnCurrencyMulti.SetActive(false);
        btnLevelBooster.SetActive(false);
        imgNew.SetActive(false);
    }
    /// <summary>
    /// Puts the video sprite on the revive button, lifts its label to y = 43 and starts the
    /// countdown; if free chances are stored, the video button is hidden and the free button shows
    /// the count instead.
    /// </summary>
    public void showOneMoreLifeBtn()
    {
        Vector2 temp = textOneMoreLife.transform.localPosition;
        temp.y = 43.0f;
        btnOneMoreLife.GetComponent<Image>().sprite = sprOneMoreLifeVideo;
        textOneMoreLife.transform.localPosition = temp;

        btnOneMoreLifeBackground.SetActive(true);

        oneMoreLifeCurrentTime = oneMoreLifeMaxTimer;
        startOneMoreLifeTimer();

        btnOneMoreLifeFree.SetActive(false);
        btnOneMoreLifeBuy.SetActive(false);
        int oneMoreLifeFreeChance = PlayerPrefs.GetInt(UserDefaultsHandler.oneMoreLifeChances);
        if(oneMoreLifeFreeChance > 0){
            btnOneMoreLife.SetActive(false);
            btnOneMoreLifeFree.SetActive(true);
            btnOneMoreLifeFree.GetComponentInChildren<Text>().text = "" + oneMoreLifeFreeChance;
        }
    }
    /// <summary>
    /// Each tick shows the remaining seconds, counts down and schedules the next tick one second
    /// later; once the count is below 0 the game over is completed. Any revive choice sets
    /// isOneMoreLifeVideoStarted, which ends the chain at its next tick.
    /// </summary>
    public void startOneMoreLifeTimer()
    {
        if (!isOneMoreLifeVideoStarted)
        {
            if (oneMoreLifeCurrentTime >= 0)
            {
                textOneMoreLife.text = "" + oneMoreLifeCurrentTime;
                oneMoreLifeCurrentTime--;
                Invoke("startOneMoreLifeTimer", 1);
                btnOneMoreLife.GetComponent<EMSimpleMotion>().PlayMotion("Motion288dc");
            }
            else
            {
                GameManager.CompleteGameOver(0);
            }
        }

    }
    /// <summary>
    /// The count is only logged and wraps to 0 at 10.
    /// </summary>
    public void clickLogo(){
        logoClicked++;
        Debug.Log("logo clicked count = "+logoClicked);
        if(logoClicked >= 10){
            logoClicked = 0;
        }
    }

    public void clickGC(){

    }
    /// <summary>
    /// Toggles the setting first, then refreshes the icon from the new state.
    /// </summary>
    public void clickVibration(){
        PellalioVibration.toogleVibration();
        setVibrationBtnImage();
    }
    public void clickRate(){
        Application.OpenURL("market://details?id=YOUR_ID");
    }

    public void clickShop(){
        ScenePlayer.sceneShopGame();
    }
    public void clickMission(){
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("MissionsButtonPressed");
        ScenePlayer.sceneMissionGame ();
    }
    /// <summary>
    /// Toggles mute first, then lets SetSoundUI read the new state.
    /// </summary>
    public void clickSound(){
        SoundManager.Instance.ToggleMute();
        SetSoundUI();
    }
    public void clickGDPR()
    {
        Debug.Log("clickGDPR");
        VoodooSauce.ShowGDPRSettings(null);
    }
    public void GDPRSettingsClosed()
    {
    }
    public void clickRemoveAds()
    {
        InAppPurchaser.Instance.Purchase(InAppPurchaser.Instance.removeAds);
    }

    public void clickShare(){
        
    }

    public void clickRestore(){
        InAppPurchaser.Instance.RestorePurchase();
    }
    /// <summary>
    /// Destroys the runtime sprite, if there is one, before loading the game scene again.
    /// </summary>
    public void clickReplay()
    {
        if (ScreenShotCreatedSprite != null)
        {
            Destroy(ScreenShotCreatedSprite);
        }
        ScenePlayer.sceneBasicGame();
    }

    /// <summary>
    /// Only leaves for the unlocker scene when the gem total covers CharPrice.
    /// </summary>
    public void clickRandomChar()
    {
        if (isRandomChar())
        {
            ScenePlayer.sceneRandomCharUnlocker();
        }
    }

    /// <summary>
    /// Sets the flag that Start reads when this scene loads again.
    /// </summary>
    public void clickPlayFortuneWheel()
    {
        PellalioGameState.Instance.setComingFromFortuneWheel(true);
        ScenePlayer.sceneFortuneWheel();
    }

    /// <summary>
    /// Hides the button before granting, so the gift can be collected only once; the reward
    /// animation then updates the total through CompletedRewardedUIAnimation.
    /// </summary>
    public void clickGift()
    {
        btnGift.SetActive(false);
        int rewardValue = DailyRewardController.Instance.GetRandomReward();
        showRewardUI(rewardValue);
        DailyRewardController.Instance.rewardCollected();
    }

    public void clickLike()
    {
        string url = UserDefaultsHandler.getFacebookUrl();
        Application.OpenURL(url);
    }

    /// <summary>
    /// Hides the button first so it cannot start a second ad while this one runs.
    /// </summary>
    public void clickVideoAds()
    {
        btnVideoAds.SetActive(false);
        // This handler is added on top of the OnEnable one, so both run when the ad completes;
        // VIDEO_OTHER makes the OnEnable one do nothing. It removes itself, so it runs once per click.
        AdDisplayer.CompleteRewardedAdToEarnCoins += OnCompleteRewardedAdToEarnCoins;
        videoType = VideoAdType.VIDEO_OTHER;
        AdDisplayer.Instance.ShowRewardedAdToEarnCoins();

    }

    /// <summary>
    /// hideGameStartUI runs here and again inside showGamePlayUI, each scheduling the delayed hide.
    /// </summary>
    public void clickTapToStart()
    {
        hideGameStartUI();
        showGamePlayUI();
    }
    public void clickTest(){
        int value = UnityEngine.Random.Range(10, 100);
        
    }

    /// <summary>
    /// Erases every PlayerPrefs key, including progress, level, gems and settings.
    /// </summary>
    public void clickDeleteAll(){
        PlayerPrefs.DeleteAll();
    }

    public void clickCurrency(int val){
        UserDefaultsHandler.addGems(val);
    }

    /// <summary>
    /// Same pattern as clickVideoAds: the added handler removes itself on completion, and
    /// OnCloseVideoAdUI removes it if the ad is closed early.
    /// </summary>
    public void clickCurrencyMultiVideo()
    {
        btnCurrencyMulti.SetActive(false);
        AdDisplayer.CompleteRewardedAdToEarnCoins += OnCompleteCurrencyMultiVideo;
        videoType = VideoAdType.VIDEO_OTHER;
        AdDisplayer.Instance.ShowRewardedAdToEarnCoins();
    }
    /// <summary>
    /// Adds no handler of its own; the shared completion event reaches OnCompleteLevelBoosterVideo
    /// through VIDEO_METER_COMPLETE.
    /// </summary>
    public void clickLevelBooster()
    {
        levelUpNow.SetActive(false);
        videoType = VideoAdType.VIDEO_METER_COMPLETE;
        AdDisplayer.Instance.ShowRewardedAdToEarnCoins();
    }

    /// <summary>
    /// Stops the countdown, uses up one stored free chance and revives at once through the same
    /// method the revive ad uses, without showing an ad.
    /// </summary>
    public void clickOneMoreLifeFree(){
        btnOneMoreLifeFree.SetActive(false);
        isOneMoreLifeVideoStarted = true;

        int oneMoreLifeFreeChance = PlayerPrefs.GetInt(UserDefaultsHandler.oneMoreLifeChances);
        if(oneMoreLifeFreeChance > 0){
            oneMoreLifeFreeChance--;
            btnOneMoreLifeBackground.SetActive(false);
            PlayerPrefs.SetInt(UserDefaultsHandler.oneMoreLifeChances, oneMoreLifeFreeChance);
            OnCompleteOneMoreLifeVideo();
        }
    }
    /// <summary>
    /// Hides the buy button and the revive panel and stops the countdown.
    /// </summary>
    public void clickOneMoreLifeBuyChances(){
        btnOneMoreLifeBuy.SetActive(false);
        isOneMoreLifeVideoStarted = true;
        btnOneMoreLifeBackground.SetActive(false);
    }
    public void saveMePurchased(){
    }

    /// <summary>
    /// Clears the watched flag so that whichever comes first, completion or close, grants this ad's
    /// single revive.
    /// </summary>
    public void clickOneMoreLife()
    {
        Debug.Log("clickOneMoreLife");
        btnOneMoreLifeBackground.SetActive(false);
        isOneMoreLifeVideoStarted = true;
		isRewardedVideoWatched = false;

        videoType = VideoAdType.VIDEO_ONE_MORE_LIFE;
        AdDisplayer.Instance.ShowRewardedAdToEarnCoins();
    }

    /// <summary>
    /// The flag makes the second of the two possible calls (completion, then close) do nothing.
    /// </summary>
    public void OnCompleteOneMoreLifeVideo()
    {
        Debug.Log("OnCompleteOneMoreLifeVideo in UiManager");
		if (!isRewardedVideoWatched)
		{
			isRewardedVideoWatched = true;
			GameManager.startOneMoreLife();
		}
    }
	
	/// <summary>
	/// Reached from OnCloseVideoAdUI; it revives only if completion has not already done so.
	/// </summary>
	public void OnCompleteOneMoreLifeVideoClosed()
    {
		if (!isRewardedVideoWatched)
		{
			Debug.Log("OnCompleteOneMoreLifeVideoClosed in UiManager");
			OnCompleteOneMoreLifeVideo();
		}
    }
    /// <summary>
    /// Saves score and gems before the game-over screen is built, so the totals it shows already
    /// include this run.
    /// </summary>
    public void gameOver(int score,int currency)
    {
        currentScore = score;
        updateScoreBoard(score, currency);
        hideGamePlayUI();
        showGameOverUI();
    }
    /// <summary>
    /// The high-score label shows what getHighScore returns after saveHighScore, and the gem total
    /// is read after this run's currency is added.
    /// </summary>
    public void updateScoreBoard(int score, int currency)
    {
        UserDefaultsHandler.saveHighScore(score);
        UserDefaultsHandler.addGems(currency);
        int highScore = UserDefaultsHandler.getHighScore();
        textGameOverScore.text = "" + score;
        textHighScore.text = LocalizationManager.Instance.GetLocalizedText("HIGH_SCORE") + " " + highScore;
        updateGameOverCurrency();
    }
    public void updateGameOverCurrency(){
        int currency = UserDefaultsHandler.getGems();
        textTotalCurrency.text = "" + currency;
    }
    public void updateScore(int score){
        textScore.text = "" + score;
    }
    public void updateCurrency(int currency)
    {
        textCurrency.text = "" + currency;
    }

    /// <summary>
    /// Removes itself first so the next coin ad does not run it twice, then shows the coins the ad
    /// displayer reports and rechecks whether a character can now be afforded.
    /// </summary>
    private void OnCompleteRewardedAdToEarnCoins()
    {
        AdDisplayer.CompleteRewardedAdToEarnCoins -= OnCompleteRewardedAdToEarnCoins;
        RewardUI.GetComponent<RewardUIController>().isMoreCoinsShow = false;
        showRewardUI(AdDisplayer.Instance.rewardedCoins);
        checkRandomCharacter();
    }

    private void checkVideoAdBtn()
    {
    }

    private void checkCurrencyMulti()
    {
        btnCurrencyMulti.SetActive(true);
        easyOpen(btnCurrencyMulti);
    }

    /// <summary>
    /// Removes itself, then stores the multiplier and its round count from CurrencyMultiController
    /// so later runs can read them.
    /// </summary>
    public void OnCompleteCurrencyMultiVideo()
    {
        AdDisplayer.CompleteRewardedAdToEarnCoins -= OnCompleteCurrencyMultiVideo;
        CurrencyMultiController.Instance.currencyMultiCollected();
        UserDefaultsHandler.saveCurrencyMultiplier(CurrencyMultiController.Instance.getCurrencyMultiValue());
        UserDefaultsHandler.saveCurrencyMultiplierRound(CurrencyMultiController.Instance.getCurrencyMultiRoundValue());
    }
    /// <summary>
    /// Shows the booster button only when LevelBoosterController allows it, and hides it otherwise.
    /// </summary>
    private void checkLevelBooster()
    {
        if (LevelBoosterController.Instance.CanLevelBoosterNow())
        {
            btnLevelBooster.SetActive(true);
            easyOpen(btnLevelBooster);
        }
        else
        {
            btnLevelBooster.SetActive(false);
        }
    }


    public void OnCompleteLevelBoosterVideo()
    {
        // Setting the value one above the maximum makes the isNextLevel call in LevelCompleted
        // return true. Clearing isLevelAnimationDone lets that call get past its once-only guard,
        // so the level rises at once.
        currentProgressBarValue = maxProgressBar + 1;
        isLevelAnimationDone = false;

        // Example: with a maximum of 200, the bar is drawn at 201 and the stored progress is
        // zeroed before the level rises.
        UserDefaultsHandler.saveProgressBarPercentage(0);
        progressBar.GetComponent<EnergyBar> ().valueCurrent = currentProgressBarValue;
        LevelCompleted();
    }
    /// <summary>
    /// Adds this run's increment to the stored progress. Example: 150 + 60 gives 210, which is kept
    /// in currentProgressBarValue while 0 is stored (the extra 10 is dropped); 50 + 60 stores 110.
    /// </summary>
    private void setCurrentProgressBarValue()
    {
        int increment = incrementSlider();
        int temp = UserDefaultsHandler.getProgressBarPercentage();
        int val = temp + increment;
        currentProgressBarValue = val;
        if (val >= maxProgressBar)
        {
            val = 0;
        }
        UserDefaultsHandler.saveProgressBarPercentage(val);
    }
    /// <summary>
    /// Besides answering, it resets the stored level booster to the basic value each time the bar
    /// is full.
    /// </summary>
    public bool isNextLevel()
    {
        if (currentProgressBarValue >= maxProgressBar)
        {
            UserDefaultsHandler.saveLevelBooster(LevelBoosterController.Instance.getBasicLevelBoosterValue());
            return true;
        }
        return false;
    }
    /// <summary>
    /// Example: FastScore 10, multiplier 2, booster 3 gives 60; the top-meter cohort uses
    /// ABtest9MeterScore in place of FastScore.
    /// </summary>
    public int incrementSlider()
    {
        if(VoodooSauce.GetPlayerCohort() == ABTestController.ABtest11_TopMeter){
        return (GameManager.ABtest9MeterScore * ProgressBarMultiplier) * UserDefaultsHandler.getLevelBooster();
        }
        return (GameManager.FastScore * ProgressBarMultiplier) * UserDefaultsHandler.getLevelBooster();
    }
    /// <summary>
    /// Runs one second after the bar opens and draws the new progress; it bounces the level-up
    /// offer if that offer was shown.
    /// </summary>
    public void updateProgressBar()
    {
        progressBar.GetComponent<EnergyBar> ().valueCurrent = currentProgressBarValue;
        int level = UserDefaultsHandler.getProgressBarLevel();
        textLvl.text = "" + (level + 1);

        if(levelUpNow.activeSelf){
            levelUpNow.GetComponent<EMSimpleMotion>().PlayMotion("LevelUpBounce");
        }
    }
    /// <summary>
    /// The label shows level + 2 because the stored level counts from zero and is about to rise by
    /// one; stored 4 shows "5" before and "6" after.
    /// </summary>
    public void LevelCompleted()
    {
        if (!isLevelAnimationDone)
        {
            isLevelAnimationDone = true;
        if (isNextLevel())
        {
                Debug.Log("LevelCompleted next level");
                int level = UserDefaultsHandler.getProgressBarLevel();
                textLvl.text = "" + (level + 2);
                UserDefaultsHandler.saveProgressBarLevel(level + 1);
            levelKnob.SetActive(false);
            UserDefaultsHandler.saveProgressBarPercentage(0);

            btnReplay.SetActive(false);
            btnLike.SetActive(false);
            btnShare.SetActive(false);
            btnRandomChar.SetActive(false);
            btnComingSoonChar.SetActive(false);
            LevelAnimation();
        }
        }
    }

    /// <summary>
    /// Plays the unlock sound, the indicator and glow motions, then opens the fortune-wheel button.
    /// </summary>
    public void LevelAnimation()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.soundLevelUnlocked, true, 1);
        lvlGLow.SetActive(true);
        lvlIndicator.GetComponent<EMSimpleMotion>().PlayMotion();
        lvlGLow.GetComponent<EMSimpleMotion>().PlayMotion();
        showFortuneWheelScreenUI();
    }
    
    private void showFortuneWheelScreenUI()
    {
        btnFortuneWheel.SetActive(true);
        easyOpen(btnFortuneWheel);
    }

    /// <summary>
    /// With locked characters left: enough gems shows the unlock button; at least half the price
    /// shows the coins still needed; otherwise both stay hidden. Example: price 1000, gems 600
    /// shows "400  COINS TO GO".
    /// </summary>
    private void checkRandomCharacter()
    {
        btnRandomChar.SetActive(false);
        btnComingSoonChar.SetActive(false);

        if (isAnyCharLocked())
        {
            if (isRandomChar())
        {
                RandomCharacterText.text = "*NEW BALL SKIN*";
                if (btnRandomChar.activeSelf)
                {
                    
                }
                else
                {
                    SoundManager.Instance.PlaySound(SoundManager.Instance.soundGameOverStrip, true, 1);
                }
            btnRandomChar.SetActive(true);
                easyOpen(btnRandomChar);
        }
        else if (isRandomCharComingSoon())
        {
                RandomCharacterText.text = getRemainingplaneWinAmount()+"  COINS TO GO";
                btnComingSoonChar.SetActive(true);
                easyOpen(btnComingSoonChar);
        }
        else
        {
                btnRandomChar.SetActive(false);
                btnComingSoonChar.SetActive(false);
        }
        }
        else
        {
            btnRandomChar.SetActive(false);
        }
    }
    /// <summary>
    /// The unlock-all flag answers false at once; otherwise the first locked character from index 2
    /// upward answers true.
    /// </summary>
    private bool isAnyCharLocked()
    {
        if (UserDefaultsHandler.isUnlockAllCharacters())
        {
            return false;
        }
        for (int i = 2; i < UserDefaultsHandler.CharTotalNumber; i++)
        {
            string planeLockKey = UserDefaultsHandler.CharPrefix + i;
            bool isPlaneLocked = UserDefaultsHandler.isPlaneLockStatusInBool(planeLockKey);
            if (isPlaneLocked)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// The threshold is half of CharPrice in integer maths (1000 gives 500); it is only checked
    /// after isRandomChar fails, so it covers gem totals from half the price up to just below it.
    /// </summary>
    private bool isRandomCharComingSoon()
    {

        int totalGems = UserDefaultsHandler.getGems();
        int comingSoonGems = (UserDefaultsHandler.CharPrice * 50 / 100);
        if (totalGems >= comingSoonGems)
        {
            return true;
        }
        return false;
    }
    private int getRemainingplaneWinAmount()
    {
        int totalGems = UserDefaultsHandler.getGems();
        return UserDefaultsHandler.CharPrice - totalGems;
    }
    /// <summary>
    /// True once the gem total reaches the full character price.
    /// </summary>
    private bool isRandomChar()
    {
        int totalGems = UserDefaultsHandler.getGems();
        if (totalGems >= UserDefaultsHandler.CharPrice)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Subscribes to the animation's end before waiting, and the handler removes itself, so each
    /// reward updates the totals once.
    /// </summary>
    private void showRewardUI(int rewardValue)
    {
        RewardUI.SetActive(true);
        RewardUI.GetComponent<RewardUIController>().Reward(rewardValue);
        RewardUI.GetComponent<RewardUIController>().CompletedRewardedUIAnimation += CompletedRewardedUIAnimation;
    }

    /// <summary>
    /// Refreshes the gem label and the character button only after the reward animation finishes,
    /// since the gem total is read at that point.
    /// </summary>
    private void CompletedRewardedUIAnimation()
    {
        RewardUI.GetComponent<RewardUIController>().CompletedRewardedUIAnimation -= CompletedRewardedUIAnimation;
        updateGameOverCurrency();
        checkRandomCharacter();
    }

    /// <summary>
    /// Reads the high score and waits 1.1 seconds.
    /// </summary>
    IEnumerator SaveScreenshot()
    {
        int highScore = UserDefaultsHandler.getHighScore();
        yield return new WaitForSeconds(1.1f);
    }
    /// <summary>
    /// Shows the gift button only when DailyRewardController says a reward is due now.
    /// </summary>
    private void checkGiftBtn()
    {

        if (DailyRewardController.Instance.CanRewardNow())
        {
            btnGift.SetActive(true);
            easyOpen(btnGift);
        }
        else
        {
            btnGift.SetActive(false);
        }
    }
    /// <summary>
    /// The sprite follows the sound manager's mute state.
    /// </summary>
    void SetSoundUI()
    {
        Sprite spr = soundOn;
        if (SoundManager.Instance.IsMuted())
        {
            spr = soundOff;
        }
        btnSound.GetComponent<Image>().sprite = spr;
    }
    /// <summary>
    /// The motion helpers do nothing when the object has no EMOpenCloseMotion; Unity's bool check
    /// on a component is false when it is missing.
    /// </summary>
    private void easyClose(Text label)
    {
        EMOpenCloseMotion emOpenCloseMotion = label.GetComponent<EMOpenCloseMotion>();
        if (emOpenCloseMotion)
        {
            emOpenCloseMotion.Close(false);
        }
    }

    /// <summary>
    /// The forced variants pass true to Close, which hideGameStartUI uses.
    /// </summary>
    private void easyForcedClose(Text label)
    {
        EMOpenCloseMotion emOpenCloseMotion = label.GetComponent<EMOpenCloseMotion>();
        if (emOpenCloseMotion)
        {
            emOpenCloseMotion.Close(true);
        }
    }

    private void easyOpen(Text label)
    {
        EMOpenCloseMotion emOpenCloseMotion = label.GetComponent<EMOpenCloseMotion>();
        if (emOpenCloseMotion)
        {
            emOpenCloseMotion.Open(false);
        }
    }

    private void easyClose(GameObject target)
    {
        EMOpenCloseMotion emOpenCloseMotion = target.GetComponent<EMOpenCloseMotion>();
        if (emOpenCloseMotion)
        {
            emOpenCloseMotion.Close(false);
        }
    }

    /// <summary>
    /// Same as easyClose, but Close gets true, as in the Text overload.
    /// </summary>
    private void easyForcedClose(GameObject target)
    {
        EMOpenCloseMotion emOpenCloseMotion = target.GetComponent<EMOpenCloseMotion>();
        if (emOpenCloseMotion)
        {
            emOpenCloseMotion.Close(true);
        }
    }

    /// <summary>
    /// The open helpers always pass false to Open.
    /// </summary>
    private void easyOpen(GameObject target)
    {
        EMOpenCloseMotion emOpenCloseMotion = target.GetComponent<EMOpenCloseMotion>();
        if (emOpenCloseMotion)
        {
            emOpenCloseMotion.Open(false);
        }
    }
}
