/*
 * Runs a car showroom in which carindex picks the shown entry of Cars, CarSpec and Price. The
 * arrows and CarSelect move carindex and refresh the price, the arrow buttons and the Select/Buy
 * choice. Ownership is stored per car as the PlayerPrefs key "Car" plus the index, set to 1, and
 * car 0 is marked owned on every enable. Buying opens UnLockDialoge if Earning covers the price,
 * otherwise InsufficientCashDialoge. UnlockYes then deducts the price and marks the car owned.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class VehicleSelectionScript : MonoBehaviour
{
    public GameObject UnLockDialoge;
    public GameObject InsufficientCashDialoge;
    public GameObject[] Cars;
    /// <summary>
    /// Cars, Price and CarSpec are all indexed by the same carindex, so each needs one entry per
    /// car.
    /// </summary>
    public int[] Price;
    public GameObject[] CarSpec;
    public Text PriceText;
    public Text EarningText;
    public GameObject LeftBtn;
    public GameObject RightBtn;
    public int carindex = 0;
    public GameObject Hand;

    public GameObject Buybtn;


    public GameObject selectbtn;


    void OnEnable()
    {
        // The hint hand stays hidden once HandTouched has stored "Hand" as 1.
        if (PlayerPrefs.GetInt("Hand") == 1)
        {
            Hand.SetActive(false);

        }
        // The starting car is always owned, so the player never sees Buy for it.
        PlayerPrefs.SetInt("Car" + 0, 1);
        EarningText.text = PlayerPrefs.GetInt("Earning") + "$";
        PriceText.text = Price[carindex].ToString() + "$";
        Cars[carindex].SetActive(true);
        CarSpec[carindex].SetActive(true);
    }

    public void HandTouched()
    {
        PlayerPrefs.SetInt("Hand", 1);
        Hand.SetActive(false);
    }

    void Update()
    {

    }

    public void LeftBtnFun()
    {

        if (carindex > 0)
        {
            Cars[carindex].SetActive(false);
            carindex--;
            Cars[carindex].SetActive(true);
            // After the decrement, carindex + 1 is the car just left. Example: moving from 2 to 1
            // hides CarSpec[2] and shows CarSpec[1].
            CarSpec[carindex + 1].SetActive(false);
            CarSpec[carindex].SetActive(true);
            PriceText.text = Price[carindex] + "$";
            RightBtn.SetActive(true);
        }

        // Index 0 is the first car, so the left arrow hides.
        if (carindex < 1)
        {
            LeftBtn.SetActive(false);
            RightBtn.SetActive(true);
        }


        // A missing key reads 0, so cars never bought show Buy instead of Select.
        if (PlayerPrefs.GetInt("Car" + carindex) != 1)
        {
            selectbtn.SetActive(false);
            Buybtn.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Car" + carindex) == 1)
        {
            selectbtn.SetActive(true);
            Buybtn.SetActive(false);
        }
    }

    public void RightBtnFun()
    {
        if (carindex < Cars.Length - 1)
        {
            Cars[carindex].SetActive(false);
            carindex++;
            Cars[carindex].SetActive(true);
            CarSpec[carindex - 1].SetActive(false);
            CarSpec[carindex].SetActive(true);
            PriceText.text = Price[carindex] + "$";
            LeftBtn.SetActive(true);
        }
        // The last index hides the right arrow; with five cars that is index 4.
        if (carindex == Cars.Length - 1)
        {
            RightBtn.SetActive(false);
            LeftBtn.SetActive(true);
        }


        if (PlayerPrefs.GetInt("Car" + carindex) != 1)
        {
            selectbtn.SetActive(false);
            Buybtn.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Car" + carindex) == 1)
        {
            selectbtn.SetActive(true);
            Buybtn.SetActive(false);
        }
    }

    public void CarSelect(int carno)
    {
        Cars[carindex].SetActive(false);
        CarSpec[carindex].SetActive(false);
        // The price written here is replaced after carindex changes.
        PriceText.text = Price[carindex] + "$";
        carindex = carno;
        Cars[carindex].SetActive(true);
        CarSpec[carindex].SetActive(true);
        PriceText.text = Price[carindex] + "$";

        // The arrow layout uses fixed bounds: 0 hides Left, 4 hides Right, and 1 to 3 show both.
        // Any other number leaves both arrows as they were.
        if (carno == 0)
        {
            LeftBtn.SetActive(false);
            RightBtn.SetActive(true);
        }
        else if (carno == 4)
        {
            RightBtn.SetActive(false);
            LeftBtn.SetActive(true);
        }
        else if (carno > 0 && carno < 4)
        {
            LeftBtn.SetActive(true);
            RightBtn.SetActive(true);
        }

        if (PlayerPrefs.GetInt("Car" + carindex) != 1)
        {
            selectbtn.SetActive(false);
            Buybtn.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Car" + carindex) == 1)
        {
            selectbtn.SetActive(true);
            Buybtn.SetActive(false);
        }
    }


    public void SelectBtn()
    {

        if (PlayerPrefs.GetInt("Car" + carindex) == 1)
        {

            // LoadSceneAsync does not switch scenes at once, so "Vehicle" is still saved in this
            // call.
            SceneManager.LoadSceneAsync("Level Selection");
            PlayerPrefs.SetInt("Vehicle", carindex);
        }
        else if (PlayerPrefs.GetInt("Car" + carindex) != 1)
        {
            // The first branch wins at equality, so a car can be bought with exactly its price;
            // the later <= test only matters below the price.
            if (PlayerPrefs.GetInt("Earning") >= Price[carindex])
            {
                UnLockDialoge.SetActive(true);
                // Punches the dialog's first child to 1.3 on x and y for a bounce.
                iTween.PunchScale(UnLockDialoge.transform.GetChild(0).gameObject, iTween.Hash("x", 1.3f, "y", 1.3f));
            }
            else if (PlayerPrefs.GetInt("Earning") <= Price[carindex])
            {
                InsufficientCashDialoge.SetActive(true);
                iTween.PunchScale(InsufficientCashDialoge.transform.GetChild(0).gameObject, iTween.Hash("x", 1.3f, "y", 1.3f));
            }
        }

    }

    public void UnlockYes()
    {
        PlayerPrefs.SetInt("Car" + carindex, 1);
        UnLockDialoge.SetActive(false);
        // There is no second balance check here; the dialog that calls this only opens after
        // Earning >= Price[carindex].
        PlayerPrefs.SetInt("Earning", PlayerPrefs.GetInt("Earning") - Price[carindex]);
        EarningText.text = PlayerPrefs.GetInt("Earning") + "$";
        selectbtn.SetActive(true);
        Buybtn.SetActive(false);
    }

    public void BuyBtn()
    {

        // Uses the same affordability test as SelectBtn's unowned branch.
        if (PlayerPrefs.GetInt("Earning") >= Price[carindex])
        {
            UnLockDialoge.SetActive(true);
            iTween.PunchScale(UnLockDialoge.transform.GetChild(0).gameObject, iTween.Hash("x", 1.3f, "y", 1.3f));
        }
        else if (PlayerPrefs.GetInt("Earning") <= Price[carindex])
        {
            InsufficientCashDialoge.SetActive(true);
            iTween.PunchScale(InsufficientCashDialoge.transform.GetChild(0).gameObject, iTween.Hash("x", 1.3f, "y", 1.3f));
        }
    }


    public void Back()
    {
        SceneManager.LoadSceneAsync("Main Menu");
    }
}
