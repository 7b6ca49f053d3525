/*
 * Shows the Russian or the English tutorial UI according to MENU.Rus_Eng, or neither once the
 * PlayerPrefs key "end" holds 1; End_ increments that value and stores it.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {
	int saveEnd;
	public GameObject UI_Rus;
	public GameObject UI_Eng;
	// Use this for initialization
	void Start () {
		saveEnd = PlayerPrefs.GetInt ("end");
		if(saveEnd==1){
			UI_Rus.SetActive(false);
			UI_Eng.SetActive(false);
		}
		else if(MENU.Rus_Eng==true){
			UI_Rus.SetActive(true);
			UI_Eng.SetActive(false);
		}
		else {
			UI_Rus.SetActive(false);
			UI_Eng.SetActive(true);
		}
	}
	//Проигралось однажды, запоминаем
	public void End_ () {
		saveEnd+=1;
		PlayerPrefs.SetInt ("end",saveEnd);
	}
}
