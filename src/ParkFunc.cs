/*
 * Acts as a parking trigger. While the player stays inside, it fills GameManager's ParkImage bar,
 * and at 0.99 it either hands control to NextCarLoad or, if NextParkPoint is unset, completes the
 * level. A handover disables the current Loader, makes NextCarLoad the Loader, and repoints the
 * RCC scene manager, minimap and camera to it. The handover then bumps parkindex and switches
 * ramps by level. Leaving the trigger hides and empties the bar. All shared progress lives on
 * GameManager.instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParkFunc : MonoBehaviour
{

    public GameObject LastParkingPoint;
    public GameObject NextParkPoint;

    public GameObject NextCarLoad;

    public GameObject upramp, downramp;

    public static ParkFunc instance;

    void OnEnable()
    {
        instance = this;
    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            GameManager.instance.ParkImage.gameObject.SetActive(true);

            // OnTriggerStay runs once per physics step while overlapping. At 0.005 per step, about
            // 198 steps reach 0.99, which is roughly four seconds at a 0.02 s fixed step.
            GameManager.instance.ParkImage.gameObject.transform.GetChild(0).GetComponent<Image>().fillAmount += 0.005f;

            if (GameManager.instance.ParkImage.gameObject.transform.GetChild(0).GetComponent<Image>().fillAmount >= 0.99f)
            {
                if (NextParkPoint != null)
                {

                    // CurrentParkingPoint is the target that TruckFunctionality's Arrow turns
                    // toward.
                    GameManager.instance.CurrentParkingPoint = NextParkPoint;

                    GameManager.instance.Loader.GetComponent<RCC_CarControllerV3>().canControl = false;

                    GameManager.instance.Loader.transform.GetChild(1).gameObject.SetActive(false);

                    // In levels 12 and 14 the outgoing vehicle's Person is hidden, and in level 14
                    // the incoming one's is shown.
                    if(GameManager.instance.LevelNos==12 || GameManager.instance.LevelNos == 14)
                    {
                        GameManager.instance.Loader.GetComponent<QuadPhysics>().Person.SetActive(false);
                    }


                    GameManager.instance.Loader = NextCarLoad;

                    if (GameManager.instance.LevelNos == 14)
                    {
                        NextCarLoad.GetComponent<QuadPhysics>().Person.SetActive(true);
                    }

                    // In these levels the next vehicle is placed at LoadingPositions[parkindex]
                    // before parkindex is incremented, so the first park in level 3 uses
                    // LoadingPositions[0]. Other levels use NextCarLoad where it already stands.
                    if (GameManager.instance.LevelNos == 0 || GameManager.instance.LevelNos == 3 || GameManager.instance.LevelNos == 6 || GameManager.instance.LevelNos == 9 || GameManager.instance.LevelNos == 12)
                    {
                        NextCarLoad.transform.position = GameManager.instance.Levels[GameManager.instance.LevelNos].LoadingPositions[GameManager.instance.parkindex].transform.position;

                        NextCarLoad.transform.rotation = GameManager.instance.Levels[GameManager.instance.LevelNos].LoadingPositions[GameManager.instance.parkindex].transform.rotation;

                        NextCarLoad.SetActive(true);
                    }
                    NextCarLoad.GetComponent<RCC_CarControllerV3>().canControl = true;

                    RCC_SceneManager.Instance.activePlayerVehicle = NextCarLoad.GetComponent<RCC_CarControllerV3>();

                    bl_MiniMap.instance.m_Target = NextCarLoad;

                    GameManager.instance.RccCam.GetComponent<RCC_Camera>().playerCar = NextCarLoad.GetComponent<RCC_CarControllerV3>();

                    // The coroutine belongs to this component, so deactivating this object stops
                    // it.
                    StartCoroutine(GameManager.instance.waitforNextPark());

                    GameManager.instance.ParkImage.gameObject.SetActive(false);
                    // Disabling the collider stops this point from triggering a second handover.
                    GetComponent<BoxCollider>().enabled = false;
                    GameManager.instance.parkindex++;

                    GameManager.instance.CarParkedText.text = GameManager.instance.parkindex.ToString();

                    // The ramp flips after 2 parks in most levels, after 1 in levels 9 and 11, and
                    // after 3 in levels 12 and 14. Example: the third park in level 12 makes
                    // parkindex 3 and enables upramp.
                    if (GameManager.instance.parkindex >= 2 && GameManager.instance.LevelNos != 9 && GameManager.instance.LevelNos != 11 && GameManager.instance.LevelNos != 12 && GameManager.instance.LevelNos != 14)
                    {
                        Debug.Log("First");
                        upramp.SetActive(true);
                        downramp.SetActive(false);
                    }
                    else if (GameManager.instance.parkindex >= 1 && GameManager.instance.LevelNos == 9)
                    {
                        Debug.Log("Second");
                        upramp.SetActive(true);
                        downramp.SetActive(false);
                    }
                    else if (GameManager.instance.parkindex >= 1 && GameManager.instance.LevelNos == 11)
                    {
                        Debug.Log("Second");
                        upramp.SetActive(true);
                        downramp.SetActive(false);
                    }
                    else if (GameManager.instance.parkindex >= 3 && GameManager.instance.LevelNos == 12)
                    {
                        Debug.Log("Third");
                        upramp.SetActive(true);
                        downramp.SetActive(false);
                    }
                    else if (GameManager.instance.parkindex >= 3 && GameManager.instance.LevelNos == 14)
                    {
                        Debug.Log("Fourth");
                        upramp.SetActive(true);
                        downramp.SetActive(false);
                    }


                }
                else if (NextParkPoint == null)
                {

                    GameManager.instance.LevelCompleteFunc();
                    GameManager.instance.Loader.GetComponent<RCC_CarControllerV3>().canControl = false;


                    Debug.Log("LevelComplete");
                    GameManager.instance.ParkImage.gameObject.SetActive(false);
                    // The whole parent of the last point is deactivated once the level completes.
                    gameObject.transform.parent.gameObject.SetActive(false);
                }
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            GameManager.instance.ParkImage.gameObject.SetActive(false);
            // The fill is reset, so partial progress is lost when the player drives out.
            GameManager.instance.ParkImage.gameObject.transform.GetChild(0).GetComponent<Image>().fillAmount = 0;
        }
    }

}
