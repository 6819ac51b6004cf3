/*
 * Runs a round of the meteor game. Awake resets GameData time, planet lives and shield, and stops
 * every coroutine. StartLevel begins a loop that fires a random small-meteor Generator at
 * intervals from a Constants curve. Update fires a volley from all small generators after each 30
 * s of run time, alternating single and double volleys, and the IsShooting flag holds the random
 * loop while a volley runs. When planet lives reach zero, it saves the time, reports it to
 * analytics and tells GameUI_Logic to show the end screen; any change in lives shakes the camera.
 */
using System.Collections;
using UnityEngine;
using Lean;
using Facebook.Unity;
using DG.Tweening;

public class Game_Logic : MonoBehaviour
{
    Analitics analitics;
    private HighscoresController highscoresController;
    private GameUI_Logic gameUILogic;
    private Constants constants;
    private Progress_Logic progressLogic;

    /// <summary>
    /// Spawn settings for one meteor size: speed range, delay range between batches, batch-count
    /// upper bound and start X range.
    /// </summary>
    [System.Serializable]
    public struct GeneraterProperties
    {
        public float minSpeed;
        public float maxSpeed;

        public float mingenerateTime;
        public float maxngenerateTime;

        public float maxCount;

        public float minStartX;
        public float maxStartX;
    }

    /// <summary>
    /// Each array holds small, middle and big settings in that order; Awake copies the three
    /// entries of generaterProperties_1 into the per-size fields.
    /// </summary>
    public GeneraterProperties[] generaterProperties_1 = new GeneraterProperties[3];
    public GeneraterProperties[] generaterProperties_2 = new GeneraterProperties[3];
    public GeneraterProperties[] generaterProperties_3 = new GeneraterProperties[3];

    public GameObject[] smallMeteor;

    public SpriteRenderer Splash;
    public float[] Timestamp;

    private GeneraterProperties smallMeteoritProperties;
    private GeneraterProperties middleMeteoritProperties;
    private GeneraterProperties bigMeteoritProperties;
    
    GameObject Envirement;

    public Object SplashEffect;
    public Object SmallMeteorPrefab;
    public Object MiddleMeteorPrefab;
    public Object BigMeteorPrefab;

    private Vector2 EnvirementPosition;
    private Vector3 CameraPosition;

    /// <summary>
    /// Public so GameUI_Logic's timer can stop counting and fill the end screen; it is set once
    /// when lives reach zero and cleared by Awake.
    /// </summary>
    public bool EndGame = false;

    /// <summary>
    /// Run time at the last volley; Update measures 30 s from it.
    /// </summary>
    private float TimeBuffer;

    /// <summary>
    /// While true, the random spawn loop idles, so volleys are not mixed with single random spawns.
    /// </summary>
    private bool IsShooting = false;
    private bool MakeShoot = false;

    public  int ShotsCount;

    /// <summary>
    /// Lives seen on the previous frame; any difference starts a camera shake.
    /// </summary>
    private float LivesBuffer = 0;

    public void Awake()
    {
        #region Analitics
        if (analitics == null)
        {
            analitics = this.gameObject.GetComponent<Analitics>();
        }
        #endregion

        #region HightScores
        if (highscoresController == null)
        {
            highscoresController = this.gameObject.GetComponent<HighscoresController>();
        }
        #endregion

        #region UI_Logic
        if (gameUILogic == null)
        {
            gameUILogic = this.gameObject.GetComponent<GameUI_Logic>();
        }
        #endregion

        #region Constants
        if (constants == null)
        {
            constants = this.gameObject.GetComponent<Constants>();
        }
        #endregion

        #region Progress_Logic
        if (progressLogic == null)
        {
            progressLogic = this.gameObject.GetComponent<Progress_Logic>();
        }
        #endregion

        Envirement = GameObject.Find("Envirement");

        // Ends any spawn loop, volley, shake or end-game coroutine left from the previous run, so
        // a retry starts from a single fresh spawn loop.
        StopAllCoroutines();
        IsShooting = false;

        ShotsCount = 0;
        // The wave timer compares against TimeBuffer, so it counts from the start of the new run.
        TimeBuffer = 0f;

        #region GeneratorProperties
        smallMeteoritProperties = generaterProperties_1[0];
        middleMeteoritProperties = generaterProperties_1[1];
        bigMeteoritProperties = generaterProperties_1[2];
        #endregion

        Splash.material.color = new Color(1f, 1f, 1f, 0f);

        GameData.CurrentTime = 0f;
        GameData.current_planet_lives = GameData.max_planet_Lives;
        GameData.current_shield_lenght = GameData.max_shield_Lenght;

        LivesBuffer = GameData.current_planet_lives;

        // CameraDribble shakes around this saved position.
        CameraPosition = Camera.main.transform.position;

        EnvirementPosition = Envirement.transform.position;

        EndGame = false;

        StopCoroutine(OnEndGame());
        StopCoroutine(GenerateSmallMeteorits());
    }

    public void StartLevel()
    {
        StartCoroutine(GenerateSmallMeteorits());
    }
    
    public void Update()
    {
        if (Envirement == null)
        {
            Envirement = GameObject.Find("Envirement");
        }

        // Example: with TimeBuffer 0, CurrentTime 30.02 fires the first volley, a single one
        // because ShotsCount is 0, and moves TimeBuffer to 30.02. The next fires past 60.02 and is
        // a double, since odd counts pick DoubleShotSmall.
        if ((GameData.CurrentTime - TimeBuffer) > 30f &&  GameData.InStart == false)
        {
            if (ShotsCount % 2 != 0)
            {
                StartCoroutine(DoubleShotSmall());
            }
            else
            {
                StartCoroutine(ShotSmall(false));
            }
            MakeShoot = true;
            
            TimeBuffer = GameData.CurrentTime;
            ShotsCount++;
        }

        // EndGame makes this run once per round; the time is saved before the end screen reads
        // Progress_Logic.BestTime.
        if (GameData.current_planet_lives <= 0 && EndGame == false)
        {
            progressLogic.SaveTime();

            EndGame = true;
            analitics.SendTimetoAnalitics();
            StartCoroutine(OnEndGame());
        }

        // A gain or a loss both start a shake, and copying the new value means each change
        // triggers it once.
        if(LivesBuffer - GameData.current_planet_lives != 0)
        {
            StartCoroutine(CameraDribble());
            LivesBuffer = GameData.current_planet_lives;
        }
    }

    #region END_GAME
    
    /// <summary>
    /// The score is submitted only when the player is already logged in, then the UI takes over.
    /// </summary>
    IEnumerator OnEndGame()
    {
        if (FB.IsLoggedIn)
        {
            highscoresController.SetScore();
        }
        gameUILogic.OnEndScreen();
        yield return null;
    }

    /// <summary>
    /// Makes five small moves toward random points within 0.2 units of the saved position, with -10
    /// added to z, about 0.01 s apart. It then makes one move back, whose Lerp factor deltaTime *
    /// 100 clamps to 1 at frame times of 0.01 s or more, placing the camera exactly on the saved
    /// position.
    /// </summary>
    IEnumerator CameraDribble()
    {
        int step = 0;

        while(step < 5)
        {
            Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, CameraPosition + new Vector3(Random.Range(-0.2f, 0.2f), Random.Range(-0.2f, 0.2f), -10f), Time.deltaTime * 10f);
            yield return new WaitForSeconds(0.01f);
            step++;
        }

        Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, CameraPosition, Time.deltaTime * 100f);
        yield return 0;
    }
    #endregion


    #region SMALL_METEORIT_LOGIC
    /// <summary>
    /// Blocks random spawns, waits 2 s, then fires each small generator straight down at speed 0.3,
    /// 0.2 s apart, and finally waits 5 s before setting IsShooting to keepShooting. With five
    /// generators this lasts 2 + 5 × 0.2 + 5 = 8 s.
    /// </summary>
    IEnumerator ShotSmall(bool keepShooting)
    {
        IsShooting = true;

        yield return new WaitForSeconds(2f);

        foreach (GameObject meteor in smallMeteor)
        {
            Generator generator = meteor.GetComponent<Generator>();
            generator.Shoot(0.3f);

            yield return new WaitForSeconds(0.2f);
        }

        yield return new WaitForSeconds(5f);

        IsShooting = keepShooting;

        yield return 0;
    }

    /// <summary>
    /// The first volley leaves IsShooting true and the second, ending about 1 s later, clears it,
    /// so the random loop stays blocked until both are done.
    /// </summary>
    IEnumerator DoubleShotSmall()
    {
        StartCoroutine(ShotSmall(true));

        yield return new WaitForSeconds(1f);

        StartCoroutine(ShotSmall(false));
    }

    /// <summary>
    /// When no volley is running and the game is live, it fires one random generator and then waits
    /// the delay that Constants.TimeSmall gives for the current run time; otherwise it checks again
    /// next frame.
    /// </summary>
    IEnumerator GenerateSmallMeteorits()
    {
        while (true)
        {
            if (IsShooting == false && EndGame == false)
            {
                // Random.Range with ints excludes the upper limit, so every generator in smallMeteor
                // can be picked.
                Generator generator = smallMeteor[Random.Range(0, smallMeteor.Length)].GetComponent<Generator>();

                generator.Shoot();
                yield return new WaitForSeconds(constants.TimeSmall.Evaluate(GameData.CurrentTime));
            }
            yield return 0;
        }
    }
    #endregion

    #region MIDDLE_METEORIT_logic
    /// <summary>
    /// After a random delay from middleMeteoritProperties, it instantiates middle meteors at y 5.67
    /// and a random X, pushing each toward a random point on y -5 between x -2.8 and 2.8 with a
    /// random speed.
    /// </summary>
    IEnumerator GenerateMiddleMeteorits()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(middleMeteoritProperties.mingenerateTime, middleMeteoritProperties.maxngenerateTime));
            
            for(int i=0; i < (int)Random.Range(1f, middleMeteoritProperties.maxCount); i++)
            {
                GameObject meteor = (GameObject)Instantiate(MiddleMeteorPrefab); //spawn all meteorits 
                Vector2 StartPosition = new Vector2(Random.Range(middleMeteoritProperties.minStartX, middleMeteoritProperties.maxStartX), 5.67f); //random start position
                Vector2 EndPosition = new Vector2(Random.Range(-2.8f, 2.8f), -5f); //random end position
                // Subtracting turns the target into a start-to-target vector, so the impulse grows
                // with the distance to travel.
                EndPosition -= StartPosition;
                meteor.transform.position = StartPosition; //set start position 
                meteor.GetComponent<Rigidbody2D>().AddForce(EndPosition * Random.Range(middleMeteoritProperties.minSpeed, middleMeteoritProperties.maxSpeed),ForceMode2D.Impulse);
            }

            yield return 0;
        }
    }
    #endregion

    #region BIG_METEORIT_logic
    /// <summary>
    /// Works like the middle loop, with the big prefab and bigMeteoritProperties.
    /// </summary>
    IEnumerator GenerateBigMeteorits()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(bigMeteoritProperties.mingenerateTime, bigMeteoritProperties.maxngenerateTime));
            
            for(int i=0; i < (int)Random.Range(1f, bigMeteoritProperties.maxCount); i++)
            {
                GameObject meteor = (GameObject)Instantiate(BigMeteorPrefab); //spawn all meteorits 
                Vector2 StartPosition = new Vector2(Random.Range(bigMeteoritProperties.minStartX, bigMeteoritProperties.maxStartX), 5.67f); //random start position
                Vector2 EndPosition = new Vector2(Random.Range(-2.8f, 2.8f), -5f); //random end position
                EndPosition -= StartPosition;
                meteor.transform.position = StartPosition; //set start position 
                meteor.GetComponent<Rigidbody2D>().AddForce(EndPosition * Random.Range(bigMeteoritProperties.minSpeed, bigMeteoritProperties.maxSpeed),ForceMode2D.Impulse);
            }

            yield return 0;
        }
    }
    #endregion
}
