/*
 * Home screen controller that decides in Start whether to show the menu buttons or to start a game
 * by itself, then schedules either a delayed start or an opening ad. It keeps the Ballz button's
 * badge count in player settings. The static autoStart flag is read once in Start and then
 * cleared, so only the next home panel skips the menu. StartGame goes ahead only in the
 * PrepareThings state. It destroys this panel, counts the round, and on the very first game of the
 * first launch shows the tips panel before play.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class HomePanel : MonoBehaviour {

	public static bool autoStart;

	public GameObject tipsPanelPrefab;

    public GameObject startButton;
    public GameObject topButtons;
    public GameObject bottomButtons;

    public GameObject ballzButton;

    [SerializeField]
    Button godmodeButton;
    [SerializeField]
    GodModePanel godModePanel;
    [SerializeField]
    bool openBallz = true;

    public int BallzBadgeNumber
    {
        get
        {
            return PlayerSettingRW.GetPlayerIntValue("HomeBallzBadge");
        }
        set
        {
            PlayerSettingRW.SetPlayerValue("HomeBallzBadge", value);
            // The setter saves the value first and then updates the badge. The badge shows the
            // number when the value is positive and is hidden for zero or negative values.
            var badgeTransform = ballzButton.transform.Find("Badge");
            if (value > 0)
            {
                badgeTransform.gameObject.SetActive(true);
                badgeTransform.Find("Text").GetComponent<Text>().text = value.ToString();
            }
            else
            {
                badgeTransform.gameObject.SetActive(false);
            }
        }
    }

	// Use this for initialization
	void Awake ()
    {
        // The god mode button and panel are destroyed on every Awake, so these serialized
        // references are dead afterwards.
        godmodeButton.gameObject.SetActive(false);
        Destroy(godModePanel.gameObject);
        Destroy(godmodeButton.gameObject);
	}

    void Start()
    {
        UpdateSkinBadge();

        startButton.SetActive(!autoStart);
        topButtons.SetActive(!autoStart);
        bottomButtons.SetActive(!autoStart);

        var gameController = MainGameController.Instance;

        gameController.gameHUD.gameObject.SetActive(false);
        gameController.PrepareGameSprites();

        // autoStart starts play after 0.5 s with the menu hidden. Otherwise the ad attempt runs
        // after 0.2 s.
        if (autoStart) 
        {
            this.DelayInvoke(0.5f, this.StartGame);
        }
        else 
        {
            this.DelayInvoke(0.2f, TryShowOpeningAd);
        }
        autoStart = false;
	}

    void TryShowOpeningAd()
    {
        BTAdsVideoAd videoAd;
        // When the startup video ad shows, the banner waits until OnBTAdsEvent sees the ad closed.
        // Otherwise the banner appears at once, but not on the first launch.
        if (AdManager.Instance.GetBTAds().ShowStartupVideoAd(out videoAd))
        {
            videoAd.OnBTAdsEvent += OnBTAdsEvent;
        }
        else if (GameInfo.LaunchTimes > 1) //allow to popup ad AFTER first launching.
        {
            AdManager.Instance.ShowAdmobBanner(AdPosition.Bottom);
        }
    }

    void OnBTAdsEvent(object sender, BTAdsEventArgs args)
    {
        if (args.AdsEventType == BTAdsEventArgs.EventType.OnCloseAd)
        {
            ((BTAdsVideoAd)sender).OnBTAdsEvent -= OnBTAdsEvent;
            AdManager.Instance.ShowAdmobBanner(AdPosition.Bottom);
        }
    }

    void UpdateSkinBadge()
    {
        var newBallSkinItems = SkinValueTaskFinishedChecker.GetValueTaskFinishedSkins(
                               MainGameController.Instance.skinPanel.BallSkins);
        var newStageItems = SkinValueTaskFinishedChecker.GetValueTaskFinishedSkins(
                            MainGameController.Instance.skinPanel.StageSkins);
        // The badge counts ball skins plus stage skins whose value tasks are finished.
        BallzBadgeNumber = newBallSkinItems.Length + newStageItems.Length;

        if (openBallz && (GameInfo.LaunchTimes > 1 || PlayerWarehouse.TotalGamePlayRounds > 0)) 
        {
            ballzButton.SetActive(true);
            // On the first launch after exactly one round with no finished skins, the badge is set
            // to 1. For example, 0 skins, LaunchTimes 1 and 1 round give a badge of 1.
            if (BallzBadgeNumber <= 0 && GameInfo.LaunchTimes == 1 && PlayerWarehouse.TotalGamePlayRounds == 1)
            {
                BallzBadgeNumber = 1;
            }
        }
        else {
            ballzButton.SetActive(false);
        }
    }

    public void OnClickSkinPanel()
    {
        MainGameController.Instance.skinPanel.ShowPanel(() =>
        {
            UpdateSkinBadge();
            if (GameInfo.LaunchTimes > 1) //allow to popup ad AFTER first launching.
            {
                AdManager.Instance.ShowAdmobBanner(AdPosition.Bottom);
            }
        });
        // The banner stays closed while the skin panel is open. The close callback recounts the
        // badge and brings the banner back after the first launch.
        AdManager.Instance.CloseAdmobBanner(false);
    }

    public static int startedGames = 0;
    public void StartGame()
    {
        if (GameController.Instance.State == GameController.GameState.PrepareThings)
        {
            // startedGames is static, so it counts games across panel instances. The tips panel
            // therefore appears only on the first start of the first launch.
            startedGames++;
            this.enabled = false;
            // Destroy takes effect at the end of the frame, so the rest of this method still runs.
            Destroy(gameObject);

            #region Codes about frist level
            PlayerWarehouse.TotalGamePlayRounds++;
            if (startedGames == 1 && GameInfo.LaunchTimes == 1)
            {
                TipsPanel.GetPanel(tipsPanelPrefab, GetComponentInParent<Canvas>()).ShowPanel(MainGameController.Instance.Play);
            }
            else
            {
                MainGameController.Instance.Play();
            }
            #endregion

        }
    }
}
