/*
 * Holds at most one spawned player car. Loading a new one destroys the previous car, places the
 * clone at CarPos and returns it inactive, with HR_PlayerHandler enabled only when canOpera is
 * true.
 */
using UnityEngine;

public class SpawnerCar : MonoBehaviour {
    [SerializeField]
    private Transform CameraTrans;
    [SerializeField]
    private Transform CarPos;
    public GameObject currCarObj { get; private set; }
    public void DestroyCar()
    {
        if(null != currCarObj)
        {
            GameObject.Destroy(currCarObj);
            currCarObj = null;
        }
    }

    /// <summary>
    /// Shows or hides the car and CameraTrans together, so a car must already have been spawned.
    /// </summary>
    public void SetCarActiveState(bool flag)
    {
        currCarObj.gameObject.SetActive(flag);
        CameraTrans.gameObject.SetActive(flag);
    }

    public GameObject SpawnerPlayerCar(string prefabFullPath,bool canOpera = false)
    {
        if (string.IsNullOrEmpty(prefabFullPath))
        {
            return null;
        }
        DestroyCar();

        GameObject carObj = Resources.Load(prefabFullPath) as GameObject;
        // The prefab asset is deactivated so that the clone is created inactive, and the asset is
        // then turned back on.
        carObj.SetActive(false);
        currCarObj = GameObject.Instantiate(carObj);
        carObj.SetActive(true);
        // Parenting with a zero local position puts the clone at CarPos. Unparenting with the
        // default world-stays setting keeps that pose and makes the clone a root object.
        currCarObj.transform.SetParent(CarPos, false);
        currCarObj.transform.localPosition = Vector3.zero;
        currCarObj.transform.SetParent(null);

        currCarObj.GetComponent<HR_PlayerHandler>().enabled = canOpera;



        return currCarObj;
    }
}
