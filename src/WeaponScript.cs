/*
 * Groups settings into three nested serializable classes, each held in a field initialised with
 * the behaviour, so none starts null; there are no methods.
 */
using UnityEngine;

public class WeaponScript : MonoBehaviour {

	[System.Serializable]
	public class MachineGun
	{
		public GameObject muzzleFlash;
		public AudioClip fireSound;
		public AudioClip reloadSound;
		public float reloadTime;
		public bool SniperBolt;
	}

	[System.Serializable]
	public class Recoil
	{
		public float recoilPower;
		public float shakeAmount;
	}

	[System.Serializable]
	public class Aiming
	{
		public Vector3 aimPosition;
	}

	public MachineGun machineGun = new MachineGun();
	public Recoil CameraRecoil = new Recoil();
	public Aiming Aim = new Aiming();

}
