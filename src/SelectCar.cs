/*
 * Runs the car selection screen, showing one car prefab at a time on a spinning platform. Next and
 * previous buttons step through Cars and wrap around at both ends, and each step shows whether
 * that car is locked. Unlocks are stored in PlayerPrefs under "facebookcar" plus the car index,
 * and car 0 is always open. Selecting a car saves its index and fades into the level, and watching
 * a rewarded ad unlocks the car currently shown.
 */
using UnityEngine;
using UnionAssets.FLE;


public class SelectCar : MonoBehaviour {
    public GameObject[] Cars;
    public Transform CarPlatform;
    private int selectedCar;
    private GameObject LoadedCar;
    public float CarPlatformSpeed = 10f;
    public GameObject LockedCarObject;
    public GameObject SelectCarObject;
    public GameObject BtnLogin;
    public GameObject BtnVungle;
    private GameObject uiRoot;

    void Start ()
    {
        UM_AdManager.instance.Init();
        if (UnityEngine.Advertisements.Advertisement.isSupported)
        {
            UnityEngine.Advertisements.Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        }

        uiRoot = GameObject.Find("UI Root");
        LoadCar(0);
    }
	
    void LoadCar(int carid)
    {
        CarFacebookControl(carid);
        // The car spawns 3 units above the platform and becomes its child, so it spins along with
        // the platform.
        LoadedCar = Instantiate(Cars[carid], new Vector3(CarPlatform.transform.position.x, CarPlatform.position.y + 3, CarPlatform.transform.position.z), Quaternion.identity) as GameObject;
        LoadedCar.transform.parent = CarPlatform;
        // Turns the car half a turn about the world vertical axis.
        LoadedCar.transform.Rotate(new Vector3(0, 180, 0), Space.World);
        selectedCar = carid;
    }

    void CarFacebookControl(int carid)
    {
        if (carid != 0)
        {
            // A missing key reads as "false", so a car stays locked until its flag has been set to
            // "true".
            if (PlayerPrefs.GetString("facebookcar" + carid.ToString(), "false") == "true")
            {
                SelectCarObject.SetActive(true);
                LockedCarObject.SetActive(false);
            }
            else
            {
                SelectCarObject.SetActive(false);
                LockedCarObject.SetActive(true);
                // For a locked car, the ad button is shown and the login button hidden. The
                // unlocked branches do not change these buttons.
                BtnVungle.SetActive(true);
                BtnLogin.SetActive(false);
            }
            
        }
        else
        {
            SelectCarObject.SetActive(true);
            LockedCarObject.SetActive(false);
        }
    }

    void Update()
    {
        // Spins the platform about world up at CarPlatformSpeed degrees per second.
        CarPlatform.transform.Rotate(new Vector3(0, 10f, 0), Time.deltaTime * CarPlatformSpeed, Space.World);
    }

    // BUTTONS
    public void BtnNextCar()
    {
        // With 3 cars, moving on from index 2 gives 3, which is past Length-1, so the list wraps
        // to car 0.
        selectedCar = selectedCar + 1;
        if (selectedCar <= Cars.Length-1)
        {
            Destroy(LoadedCar);
            LoadCar(selectedCar);
        }
        else
        {
            Destroy(LoadedCar);
            LoadCar(0);
        }
    }

    public void BtnPrevCar()
    {
        // Going back from car 0 gives -1, which wraps to the last car.
        selectedCar = selectedCar - 1;
        if (selectedCar >=0)
        {
            Destroy(LoadedCar);
            LoadCar(selectedCar);
        }
        else
        {
            Destroy(LoadedCar);
            LoadCar(Cars.Length -1);
        }
    }
    public void BtnSelectCar()
    {
        UM_AdManager.instance.StartInterstitialAd();
        // The index is saved before the level loads. The level name is "Level" followed by the
        // MadLevel arguments.
        PlayerPrefs.SetInt("selectedCar", selectedCar);
        AutoFade.LoadLevel("Level" + MadLevelManager.MadLevel.arguments, 2, 2, Color.black);
    }

    public void BtnWatchAd()
    {
        UnityEngine.Advertisements.Advertisement.Show("rewardedVideoZone", new UnityEngine.Advertisements.ShowOptions
        {
            resultCallback = result =>
            {
                OpenTheLockedCar();
                
            }
        });
    }

    public void OpenTheLockedCar()
    {
        // Unlocks the car shown now, and the unlock persists in PlayerPrefs.
        PlayerPrefs.SetString("facebookcar" + selectedCar.ToString(), "true");
        SelectCarObject.SetActive(true);
        LockedCarObject.SetActive(false);
    }
}
