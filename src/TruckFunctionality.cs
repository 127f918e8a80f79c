/*
 * At Start, enables the car group for the current level: LevelNos 1, 4, 7, 10 and 13 map to
 * Level2Cars through Level14Cars. Every frame it turns Arrow toward GameManager's current parking
 * point.
 */
using UnityEngine;

public class TruckFunctionality : MonoBehaviour
{

    public GameObject Level2Cars;
    public GameObject Level5Cars;
    public GameObject Level8Cars;
    public GameObject Level11Cars;
    public GameObject Level14Cars;
    public GameObject Arrow;
    void Start()
    {
        if (GameManager.instance.LevelNos == 1)
        {
            Level2Cars.SetActive(true);
        }
        if (GameManager.instance.LevelNos == 4)
        {
            Level5Cars.SetActive(true);
        }
        if (GameManager.instance.LevelNos == 7)
        {
            Level8Cars.SetActive(true);
        }
        if (GameManager.instance.LevelNos == 10)
        {
            Level11Cars.SetActive(true);
        }
        if (GameManager.instance.LevelNos == 13)
        {
            Level14Cars.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // ParkFunc moves CurrentParkingPoint after each park, so the arrow follows it; while it is
        // null the arrow keeps its last heading.
        if (GameManager.instance.CurrentParkingPoint != null)
        {
            Arrow.transform.LookAt(GameManager.instance.CurrentParkingPoint.transform);
        }
    }
}
