/*
 * Drives a swipe-controlled ball that paints planes by touching them, loads the next scene once
 * every listed plane is painted, and saves the level reached in PlayerPrefs. Awake reads the saved
 * level, Start jumps from scene 0 to that level, and collisions call LoadLevel. OnLevelWasLoaded
 * then sets currentLevel to the next build index and shows the completion texts. Banner and
 * interstitial ads are shown by coroutines that poll until their placement is ready.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Monetization;
using UnityEngine.Advertisements;


public class BallController : MonoBehaviour
{
    public Vector2 firstPressPos;
    public Vector2 secondPressPos;
    public Vector2 deltaSwipe;
    public float force;

    private Rigidbody rb;

    public Text levelNum;
    public Text SwipeText;
    public Text levelTextComplet;
    public Text levelTextPerfect;
    public Image fadeImage;

    public int currentLevel;
    bool testMode = false;
    /// <summary>
    /// Counts distinct listed planes painted in this scene and is compared with gameObjects.Count.
    /// </summary>
    int paintedPlanes;
    /// <summary>
    /// Cleared in OnLevelWasLoaded when scene 0 loads, which stops Start from redirecting again.
    /// </summary>
    private bool isLoaded = true;
    public List<GameObject> gameObjects = new List<GameObject>();

    string interstesialId = "LevelComplet";
    string gameId = "YOUR_UNITY_GAME_ID";
    string bannerPlacement = "banner";

    void Awake()
    {
        // Returns 0 when no level has been saved, so a first run stays on scene 0.
        currentLevel = PlayerPrefs.GetInt("level");
        Debug.Log(currentLevel);
    }
    void Start()
    { 
        rb = GetComponent<Rigidbody>();
        // Only scene 0 jumps to the saved level.
        if (SceneManager.GetActiveScene().buildIndex == 0)
        {
            if (isLoaded)
            {
                SceneManager.LoadScene(currentLevel);
            }
            levelTextComplet.enabled = false;
            levelTextPerfect.enabled = false;
            fadeImage.enabled = false;
        }

        Monetization.Initialize(gameId, testMode);
        Advertisement.Initialize(gameId, testMode);
        StartCoroutine(ShowBannerWhenReady());
    }

    // Update is called once per frame
    void Update()
    {
        // erase saved progress
        if (Input.GetKeyDown(KeyCode.Space))
        {
            PlayerPrefs.DeleteAll();
        }

        // swipe controll
        if (Input.touches.Length>0)
        {
            Touch t = Input.GetTouch(0);


            if(t.phase == TouchPhase.Began)
            {
                // The start and end points come from Input.mousePosition, not from the touch
                // itself.
                firstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                SwipeText.enabled = false;
                fadeImage.enabled = false;
                levelTextComplet.enabled = false;
                levelTextPerfect.enabled = false;
            }
            if (t.phase == TouchPhase.Ended)
            {
                secondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                deltaSwipe = secondPressPos - firstPressPos;
                // Normalizing leaves only the direction. For example, a delta of (30, 100) becomes
                // about (0.29, 0.96), which is a swipe up. A diagonal of (100, 100) becomes (0.71,
                // 0.71), which passes none of the four tests, so no force is applied.
                deltaSwipe.Normalize();
                if (deltaSwipe.y > 0 && deltaSwipe.x < 0.5f && deltaSwipe.x > -0.5f) {
                    Debug.Log("swipe up");
                    rb.AddForce(Vector3.forward * force, ForceMode.Impulse);
                }
                else if (deltaSwipe.y < 0 && deltaSwipe.x < 0.5f && deltaSwipe.x > -0.5f) {
                    Debug.Log("swipe down");
                    rb.AddForce(Vector3.back * force, ForceMode.Impulse);
                }
                else if (deltaSwipe.x > 0 && deltaSwipe.y < 0.5f && deltaSwipe.y > -0.5f) {
                    Debug.Log("swipe right");
                    rb.AddForce(Vector3.right * force, ForceMode.Impulse);
                }
                else if (deltaSwipe.x < 0 && deltaSwipe.y < 0.5f && deltaSwipe.y > -0.5f) {
                    Debug.Log("swipe left");
                    rb.AddForce(Vector3.left * force, ForceMode.Impulse);
                }
            }
        }
      
    }

    private void OnCollisionEnter(Collision collision)
    {
        gameObject.GetComponent<Renderer>().material.color = Camera.main.backgroundColor;

        // change plane color
        if (gameObjects.Contains(collision.gameObject) && collision.gameObject.GetComponent<Renderer>().material.color != Camera.main.backgroundColor)
        {
            paintedPlanes++;            
            collision.gameObject.GetComponent<Renderer>().material.color = Camera.main.backgroundColor;
            Debug.Log("num: " + paintedPlanes);
            // The level ends when the count reaches the list size, so an empty list never ends it
            // this way.
            if (paintedPlanes == gameObjects.Count)
            {
                Debug.Log("Next Level");
                LoadLevel();

            }
        }
    }

    void LoadLevel()
    {
        // Wraps past the last scene. With 5 scenes, a currentLevel of 5 becomes 0 and play returns
        // to the first scene.
        currentLevel %= SceneManager.sceneCountInBuildSettings;
        SceneManager.LoadScene(currentLevel);
        PlayerPrefs.SetInt("level", currentLevel); // save level
        PlayerPrefs.Save();
    }
  

    void OnLevelWasLoaded(int level)
    {
        // Interstitials are shown, after a one-second delay, only from build index 5 onward.
        if (SceneManager.GetActiveScene().buildIndex >= 5) {
            Invoke("ShowAd", 1f);
        }
        // The passed level is replaced by the 1-based number of the scene just loaded. The
        // completion text shows one less than that, and currentLevel becomes the index of the next
        // scene for LoadLevel.
        level = SceneManager.GetActiveScene().buildIndex +1;
        levelNum.text = "LEVEL " + level;
        fadeImage.enabled = true;
        levelTextComplet.enabled = true;
        levelTextPerfect.enabled = true;
        levelTextComplet.text = "LEVEL  " + (level-1) + "  COMPLET";
        levelTextPerfect.text = "PERFECT!";
        currentLevel = level;
        Debug.Log(currentLevel);
        if (SceneManager.GetActiveScene().buildIndex == 0)
        {
            isLoaded = false;
        }
        
    }

    #region Banner

    IEnumerator ShowBannerWhenReady() {
        // Polls every half second and has no time limit.
        while(!Advertisement.IsReady(bannerPlacement)) {
            yield return new WaitForSeconds(0.5f);
        }
        Advertisement.Banner.Show(bannerPlacement);
    }

    #endregion

#region VIDEO

        public void ShowAd()
        {
            StartCoroutine(ShowAdWhenReady());
        }



        IEnumerator ShowAdWhenReady() {
        while(!Monetization.IsReady(interstesialId)) {
            yield return new WaitForSeconds(0.25f);
        }

        // If the placement content isn't a ShowAdPlacementContent, the cast yields null and no ad
        // is shown.
        ShowAdPlacementContent ad = Monetization.GetPlacementContent(interstesialId) as ShowAdPlacementContent;

        if(ad != null) {
            ad.Show();
        }
    }
#endregion
}
