/*
 * Applies the silencer and optic upgrades saved in PlayerPrefs to one weapon when the scene
 * starts. Start first sets the unupgraded look, either by hiding the Silencer and Optica models
 * or, when either is unassigned, by giving both materials the shared shader. It then reads the two
 * saved values for this id, and for each one that equals id it changes sound, recoil, damage, aim
 * and visuals on the referenced scripts.
 */
using UnityEngine;

public class Game_Upgrade : MonoBehaviour {

	public int id;
	public int SilencerInt;
	public int OpticaInt;

	public GameObject Silencer;
	public GameObject Optica;

	public string ShaderScope="Transparent/Cutout/Diffuse";
	public Material Scope;
	public Material Sil;

	public GameObject ScopeGO;
	
	public SniperScope SniperScope;
	public WeaponScript Script;

	public AudioClip SilencerAudio;
	public AudioClip ReloadAudio;

	public float AimX;
	public float AimY;
	public float AimZ;
	public bool Damage_PlusMinus;
	public Bullet Bullet_Script;
	public WeaponAnimation Animation_Reload_Script;
	public string NameAnimReload;
	public float Time_reload;
	void Start () {
		if (Silencer != null && Optica!=null) {
			Silencer.SetActive (false);		
			Optica.SetActive(false);
		} else {
			Scope.shader=Shader.Find("Custom/SHADOW_TEXTURE");Sil.shader=Shader.Find("Custom/SHADOW_TEXTURE");
		}
		if (SniperScope != null) {SniperScope.enabled = false;}
		if(ScopeGO!= null){ScopeGO.SetActive(false);}
		// Keys are suffixed with id, so weapon 3 reads "SilencerInt3"; a missing key reads as 0.
		SilencerInt = PlayerPrefs.GetInt ("SilencerInt" + id);
		OpticaInt = PlayerPrefs.GetInt ("OpticaInt" + id);
		if (SilencerInt==id) {
			Script.machineGun.muzzleFlash=null;
			// Recoil power and shake each drop by a twentieth, so a power of 40 becomes 38.
			Script.CameraRecoil.recoilPower -= Script.CameraRecoil.recoilPower / 20; 
			Script.CameraRecoil.shakeAmount -=Script.CameraRecoil.shakeAmount / 20;
			Script.machineGun.fireSound=SilencerAudio;
			// Damage_PlusMinus picks the sign of the tenth: 50 damage becomes 45 when false and 55
			// when true.
			if(Damage_PlusMinus == false)
				Bullet_Script.damage-=Bullet_Script.damage / 10;
			else
				Bullet_Script.damage+=Bullet_Script.damage / 10;
			
			if(Silencer!=null && Optica!=null){
			Silencer.SetActive(true);
			}
			else{
				Sil.shader=Shader.Find("Mobile/Diffuse");
			}
			
		}
		if (OpticaInt==id) {
			// An AimX of 0 keeps the existing x, while y and z are always overwritten.
			if(AimX!=0)
				Script.Aim.aimPosition.x =AimX;
			Script.Aim.aimPosition.y =AimY;
			Script.Aim.aimPosition.z =AimZ;

			if(Silencer!=null && Optica!=null){
				Optica.SetActive(true);
			}
			else{
				Scope.shader=Shader.Find(ShaderScope);
			}

			if (SniperScope != null) {
				SniperScope.enabled = true;
			}
			
			if(ScopeGO!= null){
			ScopeGO.SetActive(true);
			}
			if (Animation_Reload_Script != null) {
				Script.machineGun.reloadSound=ReloadAudio;	
				Script.machineGun.reloadTime=Time_reload;
				Animation_Reload_Script.Reload = NameAnimReload; Script.machineGun.SniperBolt=true;}
		}
	}
}
