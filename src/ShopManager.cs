/*
 * Runs the weapon shop screen: the player picks a category, views a weapon, buys it with saved
 * cash or selects it, and then the Gameplay scene loads. Ownership is kept in PlayerPrefs under
 * the category name followed by the weapon index, with 1 meaning owned; a missing key reads as 0,
 * so weapons never saved count as locked. ChangeWeaponType sets the category that ShowWeapon, Yes
 * and ButtonCheck index into, and ShowWeapon sets the weapon index and price that Buy, Yes and
 * Select then use.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class ShopManager : MonoBehaviour
{

    public static ShopManager instance;
    public Sprite[] WeaponImages;
    public Image SelectedWeapon;
    public Animator ShopAnimator;
    public Animator ScrollViewAnimator;
    public RectTransform[] ScrollViews;
    public GameObject Scroll;
    public bool isPressed;
    [SerializeField]
    public Weapons[] _weapons;
    public Button RightButton;
    public Button LeftButton;
    public Button SelectButton;
    public Button BackButton;
    public Button BuyButton;
    public GameObject Loading;

    public GameObject[] Swords;
    public Image[] SwordsLock;

    public Slider Attack;
    public Slider Stamina;

    public int Currentweapon;
    public int WeaponTobuy;
    public int WeaponPrice;
    public TextMeshProUGUI WeaponPriceText;
    public GameObject BuyPanel;
    public GameObject insufficientCash;
    public int CurrentWeaponsType;
    public int PreviousWeaponsType;
    AsyncOperation operation;
    public GameObject prev_object;
    int WeaponSelected;
    float AttackPrevValue;
    float StaminaPrevValue;

    /// <summary>
    /// Keeps the first instance in the static field and destroys the game object of any later one.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }
    }

    void Start()
    {
        // Each time the shop opens, this resets the saved sword choice to 0, marks Sword0 owned
        // and records the first model so the first ShowWeapon call can hide it.
        PlayerPrefs.SetInt("CurrentSword", 0);
        prev_object = _weapons[0]._single_weapon[0]._weapon.gameObject;
        PlayerPrefs.SetInt("Sword0", 1);
        SetLock();
    }

    public void ChangeWeaponType(int WeaponsType)
    {
        // Hides every category's button group so that only the chosen one is visible afterwards.
        for (int i = 0; i < _weapons.Length; i++)
        {
            _weapons[i].Buttons_Parent.SetActive(false);
        }

        PreviousWeaponsType = CurrentWeaponsType;
        CurrentWeaponsType = WeaponsType;
        _weapons[CurrentWeaponsType].Buttons_Parent.SetActive(true);
    }



    public void ShowWeapon(int i)
    {
        if (prev_object != null)
        {
            prev_object.SetActive(false);
        }
        prev_object = _weapons[CurrentWeaponsType]._single_weapon[i]._weapon.gameObject;
        prev_object.SetActive(true);

        // Only an owned weapon becomes the one Select saves; viewing unowned index 3 leaves
        // Currentweapon at 0, while WeaponTobuy becomes 3 and its price is shown.
        if (PlayerPrefs.GetInt(_weapons[CurrentWeaponsType].name + i.ToString()) == 1)
        {
            Currentweapon = i;
        }
        else if (PlayerPrefs.GetInt(_weapons[CurrentWeaponsType].name + i.ToString()) == 0)
        {

            Currentweapon = 0;
            print("Weapon is " + Currentweapon);
        }
        WeaponTobuy = i;
        // Remembers the category of the viewed weapon, which Select saves instead of
        // CurrentWeaponsType.
        WeaponSelected = CurrentWeaponsType;
        WeaponPrice = _weapons[CurrentWeaponsType]._single_weapon[i].price;
        WeaponPriceText.SetText("$" + WeaponPrice.ToString());
        WeaponPriceText.gameObject.SetActive(true);
        ButtonCheck(i);

    }
    public void ShowShield(int i)
    {

    }

    /// <summary>
    /// Lock icons exist only for the first category and are offset by one because weapon 0 has
    /// none, so buying weapon 2 hides SwordsLock[1].
    /// </summary>
    private void CheckLockState(int i)
    {
        if (PlayerPrefs.GetInt(_weapons[CurrentWeaponsType].name + i.ToString()) == 1)
        {
            if (CurrentWeaponsType == 0)
            {
                if (i != 0)
                    SwordsLock[i - 1].gameObject.SetActive(false);
            }
        }
        else
        {

        }
    }

    /// <summary>
    /// Shows the lock icon of every first-category weapon whose PlayerPrefs flag reads 0, using the
    /// same offset-by-one index as CheckLockState.
    /// </summary>
    public void SetLock()
    {
        for (int i = 0; i < _weapons.Length; i++)
        {
            for (int j = 0; j < _weapons[i]._single_weapon.Length; j++)
            {
                if (PlayerPrefs.GetInt(_weapons[i].name + j.ToString()) == 0)
                {
                    if (i == 0)
                    {
                        SwordsLock[j - 1].gameObject.SetActive(true);
                    }
                }
            }
        }
    }



    /// <summary>
    /// Saves the category of the last viewed weapon and the owned index chosen by ShowWeapon, hides
    /// the buy and select controls, and starts loading Gameplay.
    /// </summary>
    public void Select()
    {
        print("CurrentWeaponType=" + CurrentWeaponsType);
        PlayerPrefs.SetInt("CurrentWeaponType", WeaponSelected);
        PlayerPrefs.SetInt("Weapon", Currentweapon);
        BuyButton.gameObject.SetActive(false);
        WeaponPriceText.gameObject.SetActive(false);
        SelectButton.gameObject.SetActive(false);
        ScrollViewAnimator.Play("Default");
        Ready();
    }



    public void Ready()
    {
        Loading.SetActive(true);
        StartCoroutine(LoadingScene("Gameplay"));
    }
    public void Back()
    {
        Loading.SetActive(true);
        StartCoroutine(LoadingScene("LevelSelection"));
    }

    IEnumerator fill(Slider slider, float val, int SliderType)
    {

        if (SliderType == 0)
        {
            while (slider.value != val)
            {
                yield return new WaitForSeconds(0.01f);
                if (AttackPrevValue < val)
                {
                    slider.value += 1;
                }
                else if (AttackPrevValue > val)
                {
                    slider.value -= 1;
                }

            }
            AttackPrevValue = val;
        }
        if (SliderType == 1)
        {
            while (slider.value != val)
            {
                yield return new WaitForSeconds(0.01f);
                if (StaminaPrevValue < val)
                {
                    slider.value += 1;
                }
                else if (StaminaPrevValue > val)
                {
                    slider.value -= 1;
                }

            }
            StaminaPrevValue = val;
        }
    }

    public void Buy()
    {
        BuyPanel.SetActive(true);
    }

    public void MoreCash()
    {

    }
    public void Yes()
    {
        // On success the weapon is flagged owned, its lock icon is hidden and the reduced balance
        // is written to the Cash key before SaveManager.Init is called; on failure the buy panel
        // closes and a warning shows.
        if (SaveManager.Instance.HaveCash(WeaponPrice))
        {
            PlayerPrefs.SetInt(_weapons[CurrentWeaponsType].name + WeaponTobuy.ToString(), 1);
            CheckLockState(WeaponTobuy);

            PlayerPrefs.SetInt("Cash", SaveManager.Instance.Cash - WeaponPrice);
            SaveManager.Instance.Init();
            BuyPanel.SetActive(false);
            BuyButton.gameObject.SetActive(false);
            WeaponPriceText.gameObject.SetActive(false);
        }
        else
        {
            StartCoroutine(Insufficient());
        }
    }
    public void No()
    {
        BuyPanel.SetActive(false);
    }

    /// <summary>
    /// Shows Buy with the price for an unowned weapon, or Select with the label OWNED for an owned
    /// one.
    /// </summary>
    public void ButtonCheck(int i)
    {
        if (PlayerPrefs.GetInt(_weapons[CurrentWeaponsType].name + i.ToString()) == 0)
        {
            SelectButton.gameObject.SetActive(false);
            BuyButton.gameObject.SetActive(true);
            WeaponPriceText.gameObject.SetActive(true);
        }
        else
        {
            SelectButton.gameObject.SetActive(true);
            BuyButton.gameObject.SetActive(false);
            WeaponPriceText.SetText("OWNED");
        }
    }

    /// <summary>
    /// Each call flips isPressed and plays the forward or reverse big-button animation; both
    /// branches then hide the buy and select controls and reset the scroll view.
    /// </summary>
    public void WeaponSelect()
    {
        if (!isPressed)
        {
            ShopAnimator.Play("BigButtonAnim");
            isPressed = true;
        }
        else
        {
            ShopAnimator.Play("RevBigButtonAnim");
            isPressed = false;
        }
        BuyButton.gameObject.SetActive(false);
        WeaponPriceText.gameObject.SetActive(false);
        SelectButton.gameObject.SetActive(false);
        ScrollViewAnimator.Play("Default");

    }
    /// <summary>
    /// ScrollViews and WeaponImages are read with the same index, so the two arrays must list
    /// categories in the same order.
    /// </summary>
    public void CategorySelect(int i)
    {
        ScrollViewAnimator.Play("Open");
        Scroll.GetComponent<ScrollRect>().content = ScrollViews[i];
        SelectedWeapon.GetComponent<Image>().sprite = WeaponImages[i];
        WeaponSelect();

    }

    [System.Serializable]
    public class Weapons
    {
        public string name;
        public WeaponType weaponType;
        public GameObject Buttons_Parent;
        public SingleWeapon[] _single_weapon;

    }
    [System.Serializable]
    public class SingleWeapon
    {
        public Button _button;
        public GameObject _weapon;

        public int price;

    }

    /// <summary>
    /// Closes the buy panel and shows the insufficient-cash notice for five seconds.
    /// </summary>
    public IEnumerator Insufficient()
    {
        BuyPanel.SetActive(false);
        insufficientCash.SetActive(true);
        yield return new WaitForSeconds(5f);
        insufficientCash.SetActive(false);
    }

    public IEnumerator LoadingScene(string scene)
    {
        // Restores normal time scale first, since WaitForSeconds counts scaled time and would
        // never finish while the game is paused.
        Time.timeScale = 1;
        yield return new WaitForSeconds(1);
        operation = SceneManager.LoadSceneAsync(scene);
        while (!operation.isDone)
        {
            float progress = Mathf.Clamp01(operation.progress / .9f);

            yield return null;
        }
    }

    public enum WeaponType
    {
        Sword
    }

}
