/*
 * Drives the game's on-screen state from components found by GetComponent on the same object:
 * Game_Logic, HighscoresController, Advertisement, Progress_Logic and SaveState. Button handlers
 * (OnStart, OnContinueFromTutorial, OnRetry, OnExit, OnPause) flip flags and shared GameData
 * values. Update reads those flags every frame to set Time.timeScale, toggle the HUD, Menu, start
 * and end screens, and refresh the sound icons, login text and shield and planet fill bars.
 * Game_Logic calls OnEndScreen when the planet runs out of lives, after which Update shows one
 * advertisement and the end screen. Timer advances GameData.CurrentTime only while a run is live.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityStandardAssets.ImageEffects;
using Facebook.Unity;

public class GameUI_Logic : MonoBehaviour 
{
    /// <summary>
    /// Latch that lets Update show a single advertisement per end screen; it is cleared after the
    /// ad call and set again on every frame where IsEndScreen is false.
    /// </summary>
    private bool CanShowAdvertisment = true;

    private HighscoresController highscoresController;
    private Game_Logic gameLogic;
    private Advertisement advertisment;
    private Progress_Logic progressLogic;
    private SaveState saveState;
    public BloomOptimized bloomEffect;

    public GameObject InputModel;
    
    //MUSIC
    public Sprite[] Sound;
    public Image[] SoundIcons;
    //MUSIC

    //BUTTONS
    public Button FacebookOnStart;
    public Button FacebookOnEnd;   
    //BUTTONS
    
    //FACEBOOK
    public GameObject FBLoginText;
    //FACEBOOK

    public Slider score;
    public Slider bestScore;
    public Text scoretext;
    public Text bestScoreText;

    //PAUSE MENU
    public GameObject HUD;
    public GameObject Menu;
    public GameObject EndScreen;
    public GameObject StartScreen;
    public GameObject Tutorial;
    public BlurOptimized Blur;
    
    public Image Shield;
    public Image Planet;

    /// <summary>
    /// Toggled by OnPause; Update turns it into timeScale 0 only once GameData.InStart is false, so
    /// it has no effect on the start screen.
    /// </summary>
    private bool IsPaused = false;
    /// <summary>
    /// Set by OnEndScreen and cleared by OnRetry and OnExit; while true, Update re-applies the
    /// end-screen layout every frame.
    /// </summary>
    private bool IsEndScreen = false;
    //PAUSE MENU

    //TIMER
    public Text Minutes;
    public Text Seconds;

    //END SCREEN
    public Text EndScreenTimeMinutes;
    public Text EndScreenTimeSeconds;

    public Text NoEnergy;
    /// <summary>
    /// Guards the low-energy flash so only one fade sequence runs at a time; it is cleared when the
    /// fade-out completes.
    /// </summary>
    private bool StartShow = false;

    public Text BestTime;
    public Text ShaerModel;
    
    //TIMER

    //FACEBOOK
    private int BestScoreValue;
    Color WhiteColor;
    /// <summary>
    /// Half-transparent white used to dim both login buttons once the player is logged in.
    /// </summary>
    Color WhiteAlphaColor;
    //FACEBOOK

    public void Awake()
    {
        // The tutorial flag defaults to on when the key is missing, so a fresh install plays it;
        // OnContinueFromTutorial stores 0 to turn it off for later launches.
        GameData.PlayTutorial = PlayerPrefs.GetInt("Tutorial", 1) == 1;

        if (highscoresController == null)
        {
            highscoresController = this.gameObject.GetComponent<HighscoresController>();
        }

        if (gameLogic == null)
        {
            gameLogic = this.gameObject.GetComponent<Game_Logic>();
        }

        if (advertisment == null)
        {
            advertisment = this.gameObject.GetComponent<Advertisement>();
        }

        if (progressLogic == null)
        {
            progressLogic = this.gameObject.GetComponent<Progress_Logic>();
        }

        if(saveState == null)
        {
            saveState = this.gameObject.GetComponent<SaveState>();
        }

        WhiteColor = Color.white;
        WhiteAlphaColor = new Color(WhiteColor.r, WhiteColor.g, WhiteColor.b, 0.5f);
        
        // Initialises DOTween with recycling off and safe mode on, logging only errors, before any
        // tween in this class is created.
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);
        IsEndScreen = false;
        // InStart is set just before the check, so every scene load begins on the start screen
        // with time running.
        GameData.InStart = true;

        Time.timeScale = 1;

        if (GameData.InStart)
        {
            Blur.enabled = true;
            IsPaused = false;
            Time.timeScale = 1;
            if (HUD != null)
            {
                HUD.SetActive(false);
            }
            if (Menu != null)
            {
                Menu.SetActive(false);
            }
            if (StartScreen != null)
            {
                StartScreen.SetActive(true);
            }
        }

        // The out-of-energy label starts fully transparent; Update fades it in and out while the
        // shield is low.
        NoEnergy.color = new Color(NoEnergy.color.r, NoEnergy.color.g, NoEnergy.color.b, 0);
    }

    public void Start()
    {
        // Bloom stays on only for devices with more than two processor cores.
        bloomEffect.enabled = SystemInfo.processorCount > 2;
        highscoresController.GetAdvMode();
    }

    void Update () 
    {
        // At a shield of 3 or less, the label fades to full alpha over 0.25 s and back to zero
        // over 1 s; because StartShow clears only at the very end, the flash repeats about every
        // 1.25 s while the shield stays low.
        if (GameData.current_shield_lenght <= 3f && StartShow == false)
        {
            StartShow = true;

            float alpha = 0;

            // alpha is a local captured by both tweens, so the fade-out starts from the value the
            // fade-in reached.
            DOTween.To(() => alpha, x => alpha = x, 1, 0.25f).SetEase(Ease.InOutBounce).OnUpdate(() =>
            {
                NoEnergy.color = new Color(NoEnergy.color.r, NoEnergy.color.g, NoEnergy.color.b, alpha);
            }).OnComplete(() => {

                DOTween.To(() => alpha, x => alpha = x, 0, 1).SetEase(Ease.InOutBounce).OnUpdate(() =>
                {
                    NoEnergy.color = new Color(NoEnergy.color.r, NoEnergy.color.g, NoEnergy.color.b, alpha);
                }).OnComplete(() => {

                    StartShow = false;
                });
            });
        }

        #region MUSIC
        // Sound index 0 is shown when muted and index 1 when not; both SoundIcons entries always
        // get the same sprite.
        if (Sound_Logic.mute == true)
        {
            SoundIcons[0].sprite = Sound[0];
            SoundIcons[1].sprite = Sound[0];
        }
        else
        {
            SoundIcons[0].sprite = Sound[1];
            SoundIcons[1].sprite = Sound[1];
        }
        #endregion

        #region FACEBOOK
        // Logged out: both login buttons are clickable and opaque. Logged in: they are disabled
        // and dimmed, and the text reports the best-score percentage.
        if (FB.IsLoggedIn == false)
        {
            if (FBLoginText != null)
            {
                FBLoginText.GetComponent<Text>().text = "login to compare results";
            }
            FacebookOnStart.interactable = true;
            FacebookOnEnd.interactable = true;

            FacebookOnStart.gameObject.GetComponent<Image>().color = WhiteColor;
            FacebookOnEnd.gameObject.GetComponent<Image>().color = WhiteColor;
        }
        else
        {
            if (BestScoreValue == 0)
            {
                FBLoginText.GetComponent<Text>().text = "Keep trying";
            }
            else if(BestScoreValue == 100)
            {
                FBLoginText.GetComponent<Text>().text = "You are #1";
            }
            else
            {
                FBLoginText.GetComponent<Text>().text = "You are better than " + BestScoreValue + " %";   
            }

            FacebookOnStart.interactable = false;
            FacebookOnEnd.interactable = false;

            FacebookOnStart.gameObject.GetComponent<Image>().color = WhiteAlphaColor;
            FacebookOnEnd.gameObject.GetComponent<Image>().color = WhiteAlphaColor;
        }
        #endregion

        #region PAUSE
        // The pause flag only matters during a run. On the start screen with the tutorial pending,
        // none of these branches fire, so the timeScale 0 set by OnStart for the tutorial holds.
        if (IsPaused == true && GameData.InStart == false)
        {
            Time.timeScale = 0;  // это трогать не надо!! 
        }
        else if (GameData.InStart == false)
        {
            Time.timeScale = 1; // это трогать не надо!! 
        }

       // While on the start screen with no tutorial pending, the start layout is reasserted every
       // frame; this is how OnExit, which only sets InStart, gets back to the start screen with
       // the end screen hidden.
       if (GameData.InStart == true && GameData.PlayTutorial == false)
        {
            Time.timeScale = 1;
            Blur.enabled = true;
            IsPaused = false;
            if (HUD != null)
            {
                HUD.SetActive(false);
            }
            if (Menu != null)
            {
                Menu.SetActive(false);
            }
            if (StartScreen != null)
            {
                StartScreen.SetActive(true);
            }

            EndScreen.SetActive(false);
        }        
        #endregion

        #region ENDGAME        
        // OnEndScreen only raises the flag; the layout and the single advertisement are applied
        // here. InputModel is switched on here and switched off again by OnStart,
        // OnContinueFromTutorial and OnRetry.
        if (IsEndScreen == true)
        {
            if (CanShowAdvertisment == true)
            {
                advertisment.ShowAdvertisment();
                CanShowAdvertisment = false;
            }

            InputModel.SetActive(true);

            if (HUD != null)
            {
                HUD.SetActive(false);
            }
            if (Menu != null)
            {
                Menu.SetActive(false);
            }

            EndScreen.SetActive(true);
        }
        else
        {
            CanShowAdvertisment = true;
        }
        #endregion

        // Both bars show the current-to-maximum ratio taken from GameData, which Game_Logic resets
        // to full on each Awake.
        Shield.fillAmount = GameData.current_shield_lenght / GameData.max_shield_Lenght;
        Planet.fillAmount = GameData.current_planet_lives / GameData.max_planet_Lives;

        Timer();
    }

    /// <summary>
    /// Tweens the slider from its current value to value over 3 s with an InOutBack ease, which
    /// overshoots before settling, and rewrites the text with the truncated slider value on each
    /// tween update.
    /// </summary>
    public void SetScore(int value)
    {
        DOTween.To(() => score.value, x => score.value = x, value, 3).SetEase(Ease.InOutBack).OnUpdate(() =>
        {
            scoretext.text = ((int)score.value).ToString();
        });
    }

    /// <summary>
    /// Stores the value for Update's login text, then animates the best-score slider the same way
    /// SetScore does.
    /// </summary>
    public void SetBestScore(int value)
    {
        BestScoreValue = value;
        DOTween.To(() => bestScore.value, x => bestScore.value = x, value, 3).SetEase(Ease.InOutBack).OnUpdate(() =>
        {
            bestScoreText.text = ((int)bestScore.value).ToString();
        });
    }

    /// <summary>
    /// Adds frame time only during a live run, meaning neither on the start screen nor after
    /// EndGame. A pause also stops it, since Time.deltaTime is scaled and becomes 0 at timeScale 0.
    /// </summary>
    private void Timer()
    {
        if (gameLogic.EndGame == false && GameData.InStart == false)
        {
            GameData.CurrentTime += Time.deltaTime;
        }

        // Minutes is the minutes component of the TimeSpan, so hours are dropped: 75.4 s shows 01
        // and 15, and 3700 s shows 01 and 40.
        System.TimeSpan time = System.TimeSpan.FromSeconds(GameData.CurrentTime);
        string minutes = time.Minutes.ToString();
        
        // Pads single digits, so 7 becomes "07".
        if(minutes.Length == 1)
        {
            minutes = "0" + time.Minutes.ToString();
        }

        string seconds = time.Seconds.ToString();

        if (seconds.Length == 1)
        {
            seconds = "0" + time.Seconds.ToString();
        }

        Minutes.text = minutes;
        Seconds.text = seconds;

        // Once the game is over, the end screen mirrors the frozen run time and shows the best
        // time stored by Progress_Logic.
        if(gameLogic.EndGame)
        {
            BestTime.text = GetTime(progressLogic.BestTime);
            EndScreenTimeMinutes.text = minutes;
            EndScreenTimeSeconds.text = seconds;
        }
    }

    /// <summary>
    /// Formats a number of seconds as "MM : SS" with the same padding as Timer, e.g. 125 becomes
    /// "02 : 05".
    /// </summary>
    string GetTime(float time)
    {
        System.TimeSpan _time = System.TimeSpan.FromSeconds(time);
        string _minutes = _time.Minutes.ToString();

        if (_minutes.Length == 1)
        {
             _minutes = "0" + _time.Minutes.ToString();
        }

        string _seconds = _time.Seconds.ToString();

        if (_seconds.Length == 1)
        {
            _seconds = "0" + _time.Seconds.ToString();
        }

        return _minutes + " : " + _seconds;
    }

    #region On_END
    /// <summary>
    /// Called from Game_Logic's end-game coroutine; it blurs the scene and raises the flag that
    /// Update uses to show the end screen.
    /// </summary>
    public void OnEndScreen()
    {
        Blur.enabled = true;
        IsEndScreen = true;
    }
    #endregion

    #region BUTTONS    
    /// <summary>
    /// With the tutorial pending, time is frozen and the tutorial is shown instead of starting, and
    /// OnContinueFromTutorial later starts the run. Otherwise Game_Logic.Awake resets the run
    /// before StartLevel begins spawning, and clearing InStart leaves the start screen.
    /// </summary>
    public void OnStart()
    {
        if (GameData.PlayTutorial)
        {
            InputModel.SetActive(true);
            Time.timeScale = 0;
            Blur.enabled = false;
            if (HUD != null)
            {
                HUD.SetActive(false);
            }
            if (Menu != null)
            {
                Menu.SetActive(false);
            }
            if (StartScreen != null)
            {
                StartScreen.SetActive(false);
            }

            if (Tutorial != null)
            {
                Tutorial.SetActive(true);
            }
        }
        else
        {
            InputModel.SetActive(false);
            Time.timeScale = 1;
            gameLogic.Awake();
            gameLogic.StartLevel();
            GameData.InStart = false;
            IsPaused = false;
            Blur.enabled = false;
            if (HUD != null)
            {
                HUD.SetActive(true);
            }
            if (Menu != null)
            {
                Menu.SetActive(true);
            }
            if (StartScreen != null)
            {
                StartScreen.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Runs the same start sequence as OnStart's second branch, and also clears the tutorial flag
    /// both in memory and in PlayerPrefs.
    /// </summary>
    public void OnContinueFromTutorial()
    {
        InputModel.SetActive(false);
        GameData.PlayTutorial = false;
        Time.timeScale = 1;
        gameLogic.Awake();
        gameLogic.StartLevel();
        GameData.InStart = false;
        IsPaused = false;
        Blur.enabled = false;
        if (HUD != null)
        {
            HUD.SetActive(true);
        }
        if (Menu != null)
        {
            Menu.SetActive(true);
        }
        if (StartScreen != null)
        {
            StartScreen.SetActive(false);
        }

        if (Tutorial != null)
        {
            Tutorial.SetActive(false);
        }

        PlayerPrefs.SetInt("Tutorial", 0);
    }

    /// <summary>
    /// Saved positions are restored before Game_Logic.Awake resets lives, shield, time and waves
    /// and StartLevel restarts spawning; clearing IsEndScreen lets Update re-arm the advertisement
    /// latch.
    /// </summary>
    public void OnRetry()
    {
        InputModel.SetActive(false);

        Blur.enabled = false;
        IsEndScreen = false;
        
        saveState.RestorePositions();
        gameLogic.Awake();
        gameLogic.StartLevel();

        GameData.InStart = false;

        Blur.enabled = false;
        if (HUD != null)
        {
            HUD.SetActive(true);
        }
        if (Menu != null)
        {
            Menu.SetActive(true);
        }
        if (StartScreen != null)
        {
            StartScreen.SetActive(false);
        }

        EndScreen.SetActive(false);
    }

    /// <summary>
    /// The login call does not wait for a result, so a coroutine polls for it afterwards.
    /// </summary>
    public void OnSubmintScore()
    {
        FB.LogInWithPublishPermissions(new[] { "publish_actions" });
        StartCoroutine(SubmintScoresAfterLogin());
    }

    /// <summary>
    /// Checks once per second for up to five checks and submits the score through
    /// HighscoresController as soon as a login is seen; if none appears, it ends without
    /// submitting.
    /// </summary>
    IEnumerator SubmintScoresAfterLogin()
    {
        int counter = 0;
        do
        {
            counter++;

            yield return new WaitForSeconds(1f);

            if (FB.IsLoggedIn)
            {
                highscoresController.SetScore();
                StopCoroutine(SubmintScoresAfterLogin());
                yield break;
            }
        }
        while (counter < 5);
    }

    /// <summary>
    /// Only flips the flag; Update applies the matching time scale on the next frame.
    /// </summary>
    public void OnPause()
    {
        IsPaused = !IsPaused;
    }

    public void OnSound()
    {
        Sound_Logic.mute = !Sound_Logic.mute;
    }

    /// <summary>
    /// Removes every object tagged Meteorite and sets InStart so that Update draws the start
    /// screen. Game_Logic.Awake then resets the run and, through StopAllCoroutines, halts its
    /// spawning.
    /// </summary>
    public void OnExit()
    {
        GameObject[] TemporaryMeteorites = GameObject.FindGameObjectsWithTag("Meteorite");
        foreach (GameObject meteor in TemporaryMeteorites)
        {
            GameObject.DestroyObject(meteor);
        }

        GameData.InStart = true;
        IsEndScreen = false;
        gameLogic.Awake();
        saveState.RestorePositions();
    }
    #endregion
}
