/*
 * Level-select screen. Start loads saved progress once per run, locks the buttons above the
 * unlocked level when islocked is set, and shows an interstitial. Choosing a level stores the
 * level and a session flag on GameManager, which the gameplay scene reads. It then loads the next
 * scene asynchronously while Update fills the loading slider. The back button and the Escape key
 * both load the previous scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelectionScript : MonoBehaviour {

    [Separator("Scene Panel")]
    [SerializeField]
    GameScenes nextScene;
    [SerializeField]
    GameScenes previousScene;

    [Separator("Buttons Panel")]
    [SerializeField]
    Button[] levelButton;

    [SerializeField]
    Button backButton;

    [Separator("Button BG")]
    [SerializeField]
    GameObject levelButtonBG;

    [Separator("Loading BG")]
    [SerializeField]
    Image loadingBG;
    [SerializeField]
    Image loadingSlider;

    /// <summary>
    /// Null until a level is chosen; Update polls it every frame for the loading bar.
    /// </summary>
    AsyncOperation async = null;

    [Separator("Lock / Unlock Game Level")]
    [SerializeField]
    bool islocked;

    void Awake() {
        Singleton<GameManager>.Instance.gamestate = GAMESTATE.LEVELSELECTION_STATE;
    }

    // Use this for initialization
    void Start () {
        Init();
        MethodListenerInit();
        if (!Singleton<GameManager>.Instance.initialized) {
            InitializeGame();
        }
        LevelInit();
        AdsManager.ShowAdmobInterstitialMethod();
    }

    void InitializeGame() {
        GameDataHelper.LoadProgress();
        Singleton<GameManager>.Instance.initialized = true;
    }

    // Update is called once per frame
    void Update () {
        if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {

            // Escape is the Android back button; GetKeyDown asks for the load once per press.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                SceneManager.LoadScene(previousScene.ToString());
            }
        }
        #region Loading
        if (async != null)
        {
            loadingSlider.fillAmount = async.progress;
            // LoadSceneAsync progress holds at 0.9 until the scene activates, so the bar is filled
            // to full from there.
            if (async.progress >= 0.9f)
            {
                loadingSlider.fillAmount = 1.0f;
            }
        }

        #endregion

    }

    void Init() {
        Time.timeScale = 1;
        AudioListener.pause = false;

        GameObjectState (loadingBG, false);
    }

    void MethodListenerInit() {
        backButton.onClick.AddListener (BackButtonOnClick);
   }

    void GetAllButtonsMethod() {
        levelButtonBG = GameObject.FindGameObjectWithTag("LevelButtonBG");
        levelButton = new Button[levelButtonBG.transform.childCount];
        for (int i = 0; i < levelButtonBG.transform.childCount; i++) {
            levelButton[i] = levelButtonBG.transform.GetChild(i).gameObject.GetComponent<Button>();
        }
    }

    /// <summary>
    /// Example: with unlockLevel 3, buttons 0–2 (levels 1–3) are enabled, and from button 3 on each
    /// one is disabled with its first child shown as a lock marker.
    /// </summary>
    void LevelInit() {
        for (int i = 0; i < levelButton.Length; i++) {
            if (islocked) {
                if (i < GameSaveData.Instance.unlockLevel) {
                    levelButton[i].transform.GetChild(0).gameObject.SetActive(false);
                    levelButton[i].interactable = true;
                } else {
                    levelButton[i].transform.GetChild(0).gameObject.SetActive(true);
                    levelButton[i].interactable = false;
                }
            } else {
                levelButton[i].interactable = true;
                
            }
        }
    }

    void GameObjectState(Button currentButton, bool state) {
        currentButton.gameObject.SetActive(state);
    }

    void GameObjectState(Image currentGameObject, bool state) {
        currentGameObject.gameObject.SetActive(state);
    }

    public void SelectLevelOnClick(int currentLevel) {
        // The number is 1-based, as GameController reads levelDetail at currentLevel - 1;
        // sessionStatus tells it to use this level instead of level 1.
        Singleton<GameManager>.Instance.currentLevel = currentLevel;
        Singleton<GameManager>.Instance.sessionStatus = true;
        // The interstitial is prepared before the load starts.
        AdsManager.InitializeAdmobInterstitialMethod ();
        GameObjectState(loadingBG, true);
        StartCoroutine(LoadGameIEnumerator());
    }

    IEnumerator LoadGameIEnumerator() {
        // Kept in the field so Update can show the load's progress.
        async = SceneManager.LoadSceneAsync(nextScene.ToString());
        yield return async;
    }

    public void BackButtonOnClick() {
        SceneManager.LoadScene(previousScene.ToString());
    }
}
