/*
 * Drives the player main menu by switching canvases and cameras between start, player-list,
 * character-choice and exit views. It keeps one folder per player under ./Players. A new player
 * passes through ConfirmNewPlayer, then character browsing, then AcceptCharIndex, which writes
 * PlayerName.txt and a fresh Settings.txt and loads the StartMenu scene. Choosing an existing
 * player cycles through folder names with wraparound. For each one it rebuilds the file paths,
 * rereads PersonID from Settings.txt and shows that player's character model and summed score.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerMenu_GUI : MonoBehaviour
{
	/// <summary>
	/// Character models indexed by PersonID; character browsing wraps over indices 0 to 14.
	/// </summary>
	public GameObject[] Winners;

	public Canvas ExitMenu;
	public Canvas PlayerMenu;
	public Canvas SelectPlayerMenu;
	public Canvas SelectCharMenu;

	public Camera SelectPlayerCamera;
	public Camera StartedCamera;
	public Camera SelectCharCamera;

	public Text PlayerNameText;
	public Text PlayerExistWarningText;
	public Text SelectPlayerNameText;
	public Text SelectPlayerSkoreText;
	public Text NoSelectPlayersText;

	public GameObject ExitText;
	GameObject SelectPlayerChar;

	public AudioSource Music;

	/// <summary>
	/// Folder names under Players, rebuilt each time the player list opens; PlayerID indexes into
	/// it.
	/// </summary>
	List<string> PlayersNames;
	int PlayerID;
	string SettingsPath;
    string LevelGame1Path;
    string LevelGame2Path;
    string LevelGame3Path;
	string LanguagesPath;
	string GameSpeedPath;
	string SkorePath;
	string PlayerNamePath;
	string PlayersDirectory;
	string PlayerDirectory;
	string PlayerName;
	string TotalSkoreText;
	double MusicVolume = 1;
	double EffectsVolume = 1;

	List<string> SettingsLines;
	/// <summary>
	/// PersonID is the committed character index, and PersonIDTemp is the one being browsed;
	/// AcceptCharIndex copies PersonIDTemp into PersonID.
	/// </summary>
	int PersonID;
	int PersonIDTemp;

	int startPosition_X = 50;
	float startPosition_Y = 2.5f;
	int startPosition_Z = 14;
	/// <summary>
	/// Camera x for character 0; each higher index moves the camera one unit toward negative x, so
	/// index 3 gives 52.
	/// </summary>
	float DefaultCameraPosition_X = 55f;

	void Start()
	{
		// Paths are relative to the working directory and use forward slash separators.
		PlayersDirectory = "." + @"/Players";
		PlayerNamePath = "." + @"/Players/PlayerName.txt";
		if (!Directory.Exists(PlayersDirectory))
		{
			Directory.CreateDirectory(PlayersDirectory);
		}
		SetDefaultCanvases();
		PlayerMenu.enabled = true;
		PlayersNames = new List<string>();
		SettingsLines = new List<string>();
		Music.Play();
	}

	void Update()
	{
		
	}

	/// <summary>
	/// Resets to the start view: player menu canvas and started camera on, every other canvas and
	/// camera off, exit text shown. Other menu handlers call this first and then switch on their
	/// own view.
	/// </summary>
	public void SetDefaultCanvases()
	{
		SelectPlayerMenu.enabled = false;
		SelectCharMenu.enabled = false;
		ExitMenu.enabled = false;
		PlayerMenu.enabled = true;
		ExitText.gameObject.SetActive(true);
		SelectPlayerCamera.enabled = false;
		SelectCharCamera.enabled = false;
		StartedCamera.enabled = true;
	}

	/// <summary>
	/// Sets PersonID and PersonIDTemp from the line containing "PersonID=" after all spaces are
	/// removed, so "Person ID = 7" yields 7. If the file is missing, both keep their earlier
	/// values. A non-integer remainder makes Convert.ToInt32 throw.
	/// </summary>
	public void LoadSettings()
	{
		if (File.Exists(SettingsPath))
		{
			SettingsLines = new List<string>(File.ReadAllLines(SettingsPath));

			foreach (string line in SettingsLines)
			{
				string Line_WithoutSpaces = line.Replace(" ", string.Empty);
				if (Line_WithoutSpaces.Contains("PersonID="))
				{
					PersonIDTemp = PersonID = Convert.ToInt32(Line_WithoutSpaces.Replace("PersonID=", string.Empty));
				}
			}
		}
	}

	/// <summary>
	/// Adds the fifth '#'-separated field of each line containing '#'; a line like "a#b#c#d#12"
	/// adds 12. Lines without '#' are skipped. A '#' line with fewer than five fields throws.
	/// </summary>
	void LoadSkore()
	{
		if (File.Exists(SkorePath))
		{
			int TotalSkore = 0;
			List<string> lines = new List<string>(File.ReadAllLines(SkorePath));
			foreach (string line in lines)
			{
				if (line.Contains("#"))
				{
					String[] DataLine = line.Split('#');
					TotalSkore += Convert.ToInt32(DataLine[4]);
				}
			}
			TotalSkoreText = "SKORE: " + TotalSkore.ToString();
		}
	}

	/// <summary>
	/// Overwrites the player's Settings.txt with defaults plus the chosen PersonID. The player
	/// folder must already exist, and AcceptCharIndex creates it just before calling this.
	/// </summary>
	void CreateSettings()
	{
		SettingsPath = "." + @"/Players/" + PlayerName + @"/Settings.txt";
		SettingsLines.Clear();
		SettingsLines.Add("Camera3D=True");
		SettingsLines.Add("LevelIndex=0");
		SettingsLines.Add("IconType=True");
		SettingsLines.Add("CMDType=True");
		SettingsLines.Add("ProgrammingLanguage=Slovak");
		SettingsLines.Add("Helper=True");
		SettingsLines.Add("PersonID=" + PersonID);
		SettingsLines.Add("MusicVolume=1");
		SettingsLines.Add("EffectsVolume=1");
		File.WriteAllLines(SettingsPath, SettingsLines.ToArray());
	}

	public void AcceptCharIndex()
	{
		if (!Directory.Exists(PlayersDirectory))
		{
			Directory.CreateDirectory(PlayersDirectory);
		}
		// PlayerName.txt holds only the last accepted name; each call overwrites it.
		File.WriteAllText(PlayerNamePath, PlayerName);

		if (!Directory.Exists(PlayerDirectory))
		{
			Directory.CreateDirectory(PlayerDirectory);
		}

		// Every AudioSource in the scene is stopped and its component destroyed before the scene
		// switch.
		AudioSource[] musics = FindObjectsOfType<AudioSource>();
		foreach (AudioSource music in musics)
		{
			music.Stop();
			DestroyImmediate(music);
		}
		DestroyObject(Music);

		// Commits the browsed character before CreateSettings writes it to disk.
		PersonID = PersonIDTemp;
		CreateSettings();
		SceneManager.LoadScene("StartMenu");
	}

	/// <summary>
	/// Steps back through characters, wrapping from 0 to 14, and moves the camera to match.
	/// </summary>
	public void SelectCharPrevious()
	{
		PersonIDTemp--;
		if(PersonIDTemp == -1)
		{
			PersonIDTemp = 14;
		}
		SelectCharCamera.transform.position = new Vector3(DefaultCameraPosition_X - PersonIDTemp, SelectCharCamera.transform.position.y, SelectCharCamera.transform.position.z);
	}

	/// <summary>
	/// Steps forward through characters, wrapping from 14 to 0.
	/// </summary>
	public void SelectCharNext()
	{
		PersonIDTemp++;
		if(PersonIDTemp == 15)
		{
			PersonIDTemp = 0;
		}
		SelectCharCamera.transform.position = new Vector3(DefaultCameraPosition_X - PersonIDTemp, SelectCharCamera.transform.position.y, SelectCharCamera.transform.position.z);
	}

	public void SelectCharMenuPressed()
	{
		// Browsing starts at the committed character; PersonID itself changes only in
		// AcceptCharIndex.
		PersonIDTemp = PersonID;
		SetDefaultCanvases();
		SelectCharMenu.enabled = true;
		PlayerMenu.enabled = false;
		StartedCamera.enabled = false;
		SelectCharCamera.enabled = true;
		SelectPlayerCamera.enabled = false;
		SelectCharCamera.transform.position = new Vector3(DefaultCameraPosition_X - PersonIDTemp, SelectCharCamera.transform.position.y, SelectCharCamera.transform.position.z);
	}

	public void ExitMenuPressed()
	{
		SetDefaultCanvases();
		ExitMenu.enabled = true;
	}

	public void ExitGame()
	{
		Application.Quit();
	}

	public void SetExitButtonVisible()
	{
	}

	public void SelectPlayerMenuPressed()
	{
		PlayersNames.Clear();
		string[] dirs = Directory.GetDirectories(PlayersDirectory);
		foreach (string dir in dirs)
		{
			DirectoryInfo info = new DirectoryInfo(dir);
			PlayersNames.Add(info.Name);
		}
		// With no player folders, only the notice appears and the start view stays.
		if (PlayersNames.Count == 0)
		{
			NoSelectPlayersText.gameObject.SetActive(true);
		}
		else
		{
			PlayerMenu.enabled = false;
			SelectPlayerMenu.enabled = true;
			StartedCamera.enabled = false;
			SelectCharCamera.enabled = false;
			SelectPlayerCamera.enabled = true;
			// -1 makes the following SelectNextPlayer land on index 0.
			PlayerID = -1;
			SelectNextPlayer();
		}
	}

	/// <summary>
	/// Moves to the previous player, wrapping from index 0 to the last. It rebuilds that player's
	/// paths and rereads PersonID, which keeps its earlier value if Settings.txt is missing. It
	/// then swaps the shown model for a new instance of Winners[PersonID].
	/// </summary>
	public void SelectPreviousPlayer()
	{
		PlayerID--;
		if (PlayerID == -1)
		{
			PlayerID = PlayersNames.Count - 1;
		}
		PlayerName = PlayersNames[PlayerID];
		PlayerDirectory = "." + @"/Players/" + PlayerName;
		SkorePath = "." + @"/Players/" + PlayerName + @"/Skore.txt";
		SettingsPath = "." + @"/Players/" + PlayerName + @"/Settings.txt";
		GameSpeedPath = "." + @"/Players/" + PlayerName + @"/GameSpeed.txt";
		LoadSettings();
		if (SelectPlayerChar != null)
		{
			// Destroying the old instance leaves only one model on display.
			Destroy(SelectPlayerChar);
		}
		SelectPlayerChar = Instantiate(Winners[PersonID], new Vector3(660, 317, 0), Quaternion.identity);
		SelectPlayerChar.gameObject.SetActive(true);
		SelectPlayerChar.name = "Selected Player";
		SelectPlayerChar.transform.localScale = new Vector3(0.16f, 0.16f, 0.16f);
		// Turns the model half a turn about y so it faces the other way.
		SelectPlayerChar.transform.Rotate(0, -180, 0);

		// Without a score file the label shows a score of 0.
		SelectPlayerSkoreText.text = "SKORE: 0";
		if (File.Exists(SkorePath))
		{
			LoadSkore();
			SelectPlayerSkoreText.text = TotalSkoreText;
		}
		SelectPlayerNameText.text = PlayerName;
	}

	/// <summary>
	/// Same steps as SelectPreviousPlayer, but wraps from the last index to 0.
	/// </summary>
	public void SelectNextPlayer()
	{
		PlayerID++;
		if (PlayerID == PlayersNames.Count)
		{
			PlayerID = 0;
		}
		PlayerName = PlayersNames[PlayerID];
		PlayerDirectory = "." + @"/Players/" + PlayerName;
		SkorePath = "." + @"/Players/" + PlayerName + @"/Skore.txt";
		SettingsPath = "." + @"/Players/" + PlayerName + @"/Settings.txt";
		GameSpeedPath = "." + @"/Players/" + PlayerName + @"/GameSpeed.txt";
		LoadSettings();
		if (SelectPlayerChar != null)
		{
			Destroy(SelectPlayerChar);
		}
		SelectPlayerChar = Instantiate(Winners[PersonID], new Vector3(660, 317, 0), Quaternion.identity);
		SelectPlayerChar.gameObject.SetActive(true);
		SelectPlayerChar.name = "Selected Player";
		SelectPlayerChar.transform.localScale = new Vector3(0.16f, 0.16f, 0.16f);
		SelectPlayerChar.transform.Rotate(0, -180, 0);

		SelectPlayerSkoreText.text = "SKORE: 0";
		if (File.Exists(SkorePath))
		{
			LoadSkore();
			SelectPlayerSkoreText.text = TotalSkoreText;
		}
		SelectPlayerNameText.text = PlayerName;
	}

	/// <summary>
	/// Hides both notices first. A non-empty name with no existing folder resets the character to 0
	/// and opens character selection; the folder itself is created later in AcceptCharIndex. An
	/// existing folder shows the warning instead, and an empty name does nothing more.
	/// </summary>
	public void ConfirmNewPlayer()
	{
		NoSelectPlayersText.gameObject.SetActive(false);
		PlayerExistWarningText.gameObject.SetActive(false);
		if (PlayerNameText.text != string.Empty)
		{
			PlayerName = PlayerNameText.text;
			PlayerDirectory = "." + @"/Players/" + PlayerName;
			if (!Directory.Exists(PlayerDirectory))
			{
				PersonID = 0;
				PersonIDTemp = 0;
				PlayerMenu.enabled = false;
				SelectCharMenuPressed();
			}
			else
			{
				PlayerExistWarningText.gameObject.SetActive(true);
			}
		}
	}
}
