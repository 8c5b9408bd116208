/*
 * Central UI controller, reached through the static Instance that Awake sets. Start looks up the
 * player, the background roots and the camera-follow root, then hides them along with the gameplay
 * pages. It shows either the main menu or, when IsTest is set, the zone page. StartGame and
 * StopGame switch the three scene roots on and off together. The four Intro properties build their
 * prefabs on first use, and the coin text follows GameData's soul count through NumSoulChanged.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PageManager : MonoBehaviour
{
    public bool IsTest = false;
    public static PageManager Instance;
    public ProCamera2DTransitionsFX UiCamera;
    [Header("Pages")]
    public ZonePage ZonePage;
    public GamePage GamePage;
    public ShopInGamePage ShopInGamePage;
    public ShopPage ShopPage;
    public GamePopup GamePopup;
    public ControlPage ControlPage;
    public UpgradePage UpGradePage;
    public StartPage StartPage;
    public MainMenuPage MainMenuPage;
    public PopupNotEnoughCoin NotEnoughCoin;
    public SettingPage SettingPage;
    public LoadingPage LoadingPage;
    public PopupBuyConfirm BuyConfirm;
    public HitControl HitControl;

    public GameObject NumberCoinObj;
    public Text TxtNumCoin;
    [Header("Intro & Tutorial")] 
    private Intro1 _intro1;
    private Intro1 _intro2;
    private Intro1 _intro3;
    private Intro1 _intro4;
   
    [HideInInspector] public Player Player;
    [HideInInspector] public GameObject BackgroundManager;
    [HideInInspector]  public GameObject BackgroundObject;
    [HideInInspector]  public GameObject MoveFollowXCam;

    /// <summary>
    /// On first access this loads Intros/Intro1 from Resources, parents it here, and resets its
    /// scale, because SetParent keeps the world transform by default. It then zeroes the offsets
    /// and anchored position so the rect matches its anchor area. Later calls return the cached
    /// instance. Unity's null check also turns true once the object is destroyed, so a destroyed
    /// intro is rebuilt. Intro2 to Intro4 repeat this with their own prefab paths.
    /// </summary>
    public Intro1 Intro1
    {
        get
        {
            if (_intro1 == null)
            {
                _intro1 = Instantiate(Resources.Load<GameObject>("Intros/Intro1")).GetComponent<Intro1>();
                _intro1.transform.SetParent(transform);
                _intro1.transform.localScale = Vector3.one;
                _intro1.GetComponent<RectTransform>().offsetMax = Vector2.zero;
                _intro1.GetComponent<RectTransform>().offsetMin = Vector2.zero;
                _intro1.GetComponent<RectTransform>().anchoredPosition3D = Vector2.zero;
            }
            return _intro1;
        }
    }
    public Intro1 Intro2
    {
        get
        {
            if (_intro2 == null)
            {
                _intro2 = Instantiate(Resources.Load<GameObject>("Intros/Intro2")).GetComponent<Intro1>();
                _intro2.transform.SetParent(transform);
                _intro2.transform.localScale = Vector3.one;
                _intro2.GetComponent<RectTransform>().offsetMax = Vector2.zero;
                _intro2.GetComponent<RectTransform>().offsetMin = Vector2.zero;
                _intro2.GetComponent<RectTransform>().anchoredPosition3D = Vector2.zero;
            }
            return _intro2;
        }
    }
    public Intro1 Intro3
    {
        get
        {
            if (_intro3 == null)
            {
                _intro3 = Instantiate(Resources.Load<GameObject>("Intros/Intro3")).GetComponent<Intro1>();
                _intro3.transform.SetParent(transform);
                _intro3.transform.localScale = Vector3.one;
                _intro3.GetComponent<RectTransform>().offsetMax = Vector2.zero;
                _intro3.GetComponent<RectTransform>().offsetMin = Vector2.zero;
                _intro3.GetComponent<RectTransform>().anchoredPosition3D = Vector2.zero;
            }
            return _intro3;
        }
    }

    public Intro1 Intro4
    {
        get
        {
            if (_intro4 == null)
            {
                _intro4 =  Instantiate(Resources.Load<GameObject>("Intros/Intro4")).GetComponent<Intro1>();
                _intro4.transform.SetParent(transform);
                _intro4.transform.localScale = Vector3.one;
                _intro4.GetComponent<RectTransform>().offsetMax = Vector2.zero;
                _intro4.GetComponent<RectTransform>().offsetMin = Vector2.zero;
                _intro4.GetComponent<RectTransform>().anchoredPosition3D = Vector2.zero;
            }
            return _intro4;
        }
    }

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        // The inspector reference takes priority; the scene is searched only when it is
        // unassigned.
        if (UiCamera == null)
        {
            UiCamera = FindObjectOfType<ProCamera2DTransitionsFX>();
        }
        
        // The Debug child is kept and shown only on a device whose identifier equals one of these
        // three values. On any other device it is destroyed, so later transform.Find("Debug")
        // calls return null.
        if (SystemInfo.deviceUniqueIdentifier == "fda89f2edecb26d2822088001079cbeb"
           
            || SystemInfo.deviceUniqueIdentifier == "aefe80038c7268f694e7d6326ee87b97"
            || SystemInfo.deviceUniqueIdentifier == "97393baf000ab9fe35a96d38acbfaa4d"
        ) {
            transform.Find("Debug").gameObject.SetActive(true);
        }
        else
        {
            Destroy(transform.Find("Debug").gameObject);
        }

        // These lookups run before the objects are deactivated below, because FindObjectOfType and
        // GameObject.Find skip inactive objects. StartGame and StopGame rely on the references
        // stored here.
        Player = FindObjectOfType<Player>();

        BackgroundManager = GameObject.Find("Backgrounds");

        BackgroundObject = GameObject.Find("BgObjects");

        MoveFollowXCam = GameObject.Find("MoveFollowXCam");

        if (!IsTest)
        {
            MainMenuPage.gameObject.SetActive(true);
            ZonePage.gameObject.SetActive(false);
        }
        else
        {
            MainMenuPage.gameObject.SetActive(false);
            ZonePage.gameObject.SetActive(true);
        }
        GamePage.gameObject.SetActive(false);
        ControlPage.gameObject.SetActive(false);
        ShopInGamePage.gameObject.SetActive(false);
        ShopPage.gameObject.SetActive(false);
        UpGradePage.gameObject.SetActive(false);
        GamePopup.gameObject.SetActive(false);
        Player.gameObject.SetActive(false);

        BackgroundManager.SetActive(false);
        BackgroundObject.SetActive(false);
        MoveFollowXCam.SetActive(false);

        // The text is set once from the saved balance before subscribing, so it is correct even if
        // no change event ever arrives.
        TxtNumCoin.text = GameData.NumSoul.ToString();

        GameData.NumSoulChanged += OnNumSoulChanged;
    }

    /// <summary>
    /// Activates the three scene roots found in Start; StopGame reverses exactly these three.
    /// </summary>
    public void StartGame()
    {
        BackgroundObject.SetActive(true);
        BackgroundManager.SetActive(true);
        MoveFollowXCam.SetActive(true);
    }

    public void StopGame()
    {
        BackgroundObject.SetActive(false);
        BackgroundManager.SetActive(false);
        MoveFollowXCam.SetActive(false);
    }

    public void ButtonPlusSoulClick()
    {
        ShopPage.OpenSoulShop();
    }

    /// <summary>
    /// DOText animates the label to the new balance over one second.
    /// </summary>
    void OnNumSoulChanged()
    {
        TxtNumCoin.DOText(GameData.NumSoul.ToString(), 1);
    }
}
