/*
 * Adds siren lights to a car on demand. The first OpenSiren builds them from the attachableSiren
 * prefab, placing a front copy at the headlights and a rear copy at the brake lights under two
 * holder objects on the chassis. Later calls only switch the holders on, and CloseSiren switches
 * them off. isInit is set after the first attempt even when it fails, so a car without enough
 * lights never retries, and both methods then stop at the null check.
 */
using UnityEngine;
using System.Linq;

public class SirenModeHand : MonoBehaviour 
{

	private GameObject attachedFrontSiren = null;
	private GameObject attachedRearSiren = null;

	/// <summary>
	/// True once InitSiren has been attempted, whether or not it created the holders.
	/// </summary>
	private bool isInit;

	public void OpenSiren(){
		if (!isInit)
		{
			InitSiren();
			isInit = true;
		}
		if (attachedFrontSiren == null || attachedRearSiren == null)
		{
			return;
		}
		attachedFrontSiren.SetActive (true);
		attachedRearSiren.SetActive (true);


	}

	private void InitSiren()
	{
		// Lights are collected with inactive ones included; the sirens are placed on the first two
		// lights of each type, in hierarchy order.
		RCC_Light[] allRccLights =  GetComponentsInChildren<RCC_Light>(true);
		var headLights = allRccLights.Where(m => m.lightType == RCC_Light.LightType.HeadLight).ToList();
		var brakeLights = allRccLights.Where(m => m.lightType == RCC_Light.LightType.BrakeLight).ToList();

		//If there is not enough head or brake light for siren attachment, return.
		if(headLights.Count < 2 || brakeLights.Count < 2){
			Debug.LogError("Vehicle is missing headlights or brakelights! In order to use sirens, you need to create at least two headlights and two brakelights for your vehicles.");
			return;
		}
        RCC_CarControllerV3 car = GetComponent<RCC_CarControllerV3>();

        //Creating empty gameobject for attaching sirens.
        attachedFrontSiren = new GameObject ("Front Siren Lights");
		attachedRearSiren = new GameObject ("Rear Siren Lights");

		//Parenting them to the vehicle.
        attachedFrontSiren.transform.SetParent(car.chassis.transform,false);
        attachedRearSiren.transform.SetParent(car.chassis.transform, false);

		//Instantiating sirens.
		GameObject frontSiren = Instantiate (HR_HighwayRacerProperties.Instance.attachableSiren, car.transform.position , transform.rotation);
		// The rear copy is turned 180 degrees about y, so the same local offsets below come out
		// mirrored in world space.
		GameObject rearSiren = Instantiate (HR_HighwayRacerProperties.Instance.attachableSiren, car.transform.position, transform.rotation * Quaternion.Euler(0f, 180f, 0f));

		//Getting all mesh filters from the siren meshes.
		MeshFilter[] frontSirenMeshFilters = frontSiren.GetComponentsInChildren<MeshFilter> ();
		MeshFilter[] rearSirenMeshFilters = rearSiren.GetComponentsInChildren<MeshFilter> ();

		// Only the first two mesh filters of each copy are moved, so the prefab needs at least
		// two. Each one is snapped onto a light, and then its local x is forced to +0.25 or -0.25
		// by the sign it had before the move, while z moves 0.1 along the local axis. Example: a
		// mesh at local x -0.3 takes the else branch and ends at x -0.25.
		for(int i = 0; i < 2; i++)
		{
			//Parenting front siren to the front of the vehicle.
			frontSiren.transform.SetParent (attachedFrontSiren.transform, true);

			//Placing siren mesh to the one of the two headlights.
			if(frontSirenMeshFilters[i].transform.localPosition.x >= 0f)
			{
				frontSirenMeshFilters [i].transform.position = headLights [i].transform.position;
				frontSirenMeshFilters [i].transform.localPosition = new Vector3 (0.25f, frontSirenMeshFilters [i].transform.localPosition.y, frontSirenMeshFilters [i].transform.localPosition.z + 0.1f);

			}else
			{
				frontSirenMeshFilters [i].transform.position = headLights [i].transform.position;
				frontSirenMeshFilters [i].transform.localPosition = new Vector3(-0.25f, frontSirenMeshFilters [i].transform.localPosition.y, frontSirenMeshFilters [i].transform.localPosition.z + 0.1f);

			}
		}

		for(int i = 0; i < 2; i++)
		{
			//Parenting rear siren to the rear of the vehicle.
			rearSiren.transform.SetParent (attachedRearSiren.transform, true);

			//Placing siren mesh to the one of the two taillights.
			if(rearSirenMeshFilters[i].transform.localPosition.x >= 0f){
				rearSirenMeshFilters [i].transform.position = brakeLights [i].transform.position;
				rearSirenMeshFilters [i].transform.localPosition = new Vector3 (0.25f, rearSirenMeshFilters [i].transform.localPosition.y, rearSirenMeshFilters [i].transform.localPosition.z + 0.1f);

			}else{
				rearSirenMeshFilters [i].transform.position = brakeLights [i].transform.position;
				rearSirenMeshFilters [i].transform.localPosition = new Vector3(-0.25f, rearSirenMeshFilters [i].transform.localPosition.y, rearSirenMeshFilters [i].transform.localPosition.z + 0.1f);

			}
		}

	}

	public void CloseSiren(){
		// Before OpenSiren has run there is nothing to hide.
		if (!isInit)
		{
			return;
		}
		if (attachedFrontSiren == null || attachedRearSiren == null)
		{
			return;
		}
		attachedFrontSiren.SetActive (false);
		attachedRearSiren.SetActive (false);
	}
}
