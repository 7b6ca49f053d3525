/*
 * Fills a set of static UI strings in Russian or English, chosen by MENU.Rus_Eng when Start runs.
 * Both branches assign every field, so no field is left null after Start. All of them are null
 * before the first Start. The fields are static, so the chosen language stays for any code reading
 * them until another Language component's Start runs.
 */
using UnityEngine;
using LitJson;

public class Language : MonoBehaviour 
{
	/// <summary>
	/// Every field is static, so code can read the current text without holding a reference to this
	/// component.
	/// </summary>
	public static string NoRoomsText;
	
	public static string CreateRoomText;
	public static string MapNameText;
	public static string JoinRoomText;
	
	public static string RoomNameText;
	public static string MaxPlayersText;
	public static string MaxTimeText;
	public static string GameModeText;
	public static string BackText;
	public static string NextText;
	
	public static string DrawText;
	public static string WinText;
	public static string WinerText;
	
	
	public static string TeamText;
	public static string PlayText;
	public static string LeaveText;
	public static string KillsText;
	public static string DeathsText;
	public static string SpectatorsText;
	
	public static string All_Players;
	public static string Team1;
	public static string Team2;
	public static string Kill;
	public static string Conect;
	
	public static string left;	
	public static string Join;
	public static string Fail;
	public static string Battle;
	
	//Лоадер
	public static string RoomName;
	public static string Loading;
	public static string Conecting;
	public static string RandomRoom;
	public static string NoConnect;

	public static string Refresh;

	
	void Start()
	{
		// Only true picks Russian; any other value gives English.
		if (MENU.Rus_Eng == true) 
		{
			DrawText = "Ничья! Перезапуск...";
			// WinText and WinerText begin with a space, and KillsText, DeathsText and Join end
			// with one, so text placed next to them needs no separator of its own. The English
			// branch keeps the same spacing.
			WinText = " Победили! Перезапуск...";
			WinerText = " Выиграл! Перезапуск...";
			NoRoomsText = "Нет созданных комнат!";
			CreateRoomText = "Создать комнату";
			MapNameText = "Имя карты";
			JoinRoomText = "Присоединиться";
			RoomNameText = "Имя Комнаты";
			MaxPlayersText = "Макс игроков";
			// MaxTimeText labels the time in minutes in both languages.
			MaxTimeText = "Макс время(min)";
			GameModeText = "Игровой режим";
			BackText = "Назад";
			NextText = "Создать";
			TeamText = "Команда";
			PlayText = "Играть";
			LeaveText = "Покинуть";
			KillsText = "Убито: ";
			DeathsText = "Смертей: ";
			SpectatorsText = "Наблюдатели";
			
			//Лоадер
			RoomName = "Комната";
			Loading = "Загрузка!!! Пожалуйста подождите!";
			Conecting = "Загрузка!";
			All_Players = "Игроки";
			Team1 = "Рейдеры";
			Team2 = "Альянс";
			RandomRoom = "Рандом";
			Kill = "Убил";
			Conect = "Подключился";
			
			Join = "Присоединился к ";
			left = "Струсил";
			Fail = "Cамоубийца";
			Battle = "бою";
			
			NoConnect = "Заполнена";
			Refresh = "Обновить";
		}
		else 
		{
			DrawText = "Draw! Restarting...";
			WinText = " Won! Restarting...";
			WinerText = " is Winner! Restarting...";
			NoRoomsText = "No Rooms Created!";
			CreateRoomText = "Create Room";
			MapNameText = "Map Name";
			JoinRoomText = "Join";
			RoomNameText = "Room Name";
			MaxPlayersText = "Max Players";
			MaxTimeText = "Max Time(min)";
			GameModeText = "Game Mode";
			BackText = "Back";
			NextText = "Create";
			TeamText = "Team";
			PlayText = "Play";
			LeaveText = "Leave";
			KillsText = "Kills: ";
			DeathsText = "Deaths: ";
			SpectatorsText = "Spectators";
			
			//Лоадер
			RoomName = "Room";
			Loading = "Loading!!! Please wait!";
			Conecting = "Loading!";
			All_Players = "Players";
			Team1 = "Raiders";
			Team2 = "Needs";
			RandomRoom = "Random";
			
			Kill = "Kill";
			Conect = "Connect";
			Join = "He joined ";
			left = "Quail";
			Fail = "Suicide";
			Battle = "Fight";
			
			NoConnect = "Completed";
			Refresh = "Refresh";
		}
		
	}
}
