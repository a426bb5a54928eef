/*
 * Runs the start menu scene. Start builds per-player paths from the name in
 * ./Players/PlayerName.txt and writes default settings, score, speed, language and level files
 * whose marker files are missing. It then fills the three level dropdowns and the language
 * dropdown, and applies Settings.txt to the controls. Settings.txt holds Key=value lines:
 * LoadSettings reads them and SaveSettingsToList rewrites the whole file, and every play button
 * and the character confirmation call SaveSettingsToList. Score lines are '#'-separated and feed
 * both the level dropdown marks and the total score, while Update keeps the chosen character
 * dancing.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

/// <summary>
/// All of this state lives only for one load of the scene. OpenFile and every scene switch discard
/// it, and Start rebuilds it from the files on disk.
/// </summary>
public class StartMenu : MonoBehaviour
{
    /// <summary>
    /// Indexed by PersonID, in step with Winners, so entry i animates character i. Update and
    /// SaveSettingsPress both index it with PersonID, and the character picker can reach ids 0 to
    /// 14, so every reachable id needs an entry here and in Winners.
    /// </summary>
    public Animator[] animator;

    /// <summary>
    /// Character objects indexed by PersonID. The chosen one stands at the start position and is
    /// the hand-held camera's target, and SaveSettingsPress parks all the others at (36, -232,
    /// 200).
    /// </summary>
    public GameObject[] Winners;

    /// <summary>
    /// Both camera components are fetched again from handCamera whenever the character changes,
    /// then aimed at Winners[PersonID].transform.
    /// </summary>
    public HandHeldCam cameraMulti { get; private set; }
    public TargetFieldOfView cameraMultiTarget { get; private set; }

    /// <summary>
    /// Menus are shown and hidden by toggling Canvas.enabled, so their GameObjects stay active
    /// while the canvas is not drawn.
    /// </summary>
    public Canvas ExitMenu;
    public Canvas PlayGameMenu;

    public Canvas SelectCharMenu;
    /// <summary>
    /// SetDefaultCanvases enables DanceCamera and disables SelectCharCamera, and only
    /// SelectCharMenuPressed swaps them.
    /// </summary>
    public Camera DanceCamera;
    public Camera SelectCharCamera;
    public Canvas SettingsMenu;
    public Canvas SkoreMenu;
    public Canvas SelectCreatingLevelMenu;
    public Canvas MainMenu;

    /// <summary>
    /// These toggles are saved by SaveSettingsToList under the keys Helper, Camera3D, IconType and
    /// CMDType (ProgrammingTextTypeToggle), and LoadSettings restores them from the same keys.
    /// </summary>
    public Toggle HelperToggle;
    public Toggle Camera3DToggle;
    public Toggle IconTypeToggle;
    public Toggle ProgrammingTextTypeToggle;

    /// <summary>
    /// Saved and restored under the key ToolTip.
    /// </summary>
    public Toggle ToolTipToggle;
    /// <summary>
    /// Its options are the .txt file names in ./Languages/ without the extension, and the selected
    /// option's text is saved as ProgrammingLanguage.
    /// </summary>
    public Dropdown ProgrammingLangDropdown;

    /// <summary>
    /// An option's position is the level file's position in the array from Directory.GetFiles.
    /// PlayScenePressed_N stores that position as LevelIndex, and LoadLevelsGame1/2 compare it with
    /// field 1 of score lines.
    /// </summary>
    public Dropdown Game1_Dropdown;
    public Dropdown Game2_Dropdown;
    public Dropdown Game3_Dropdown;

    public Image PlayImage;
    public Image SettingsImage;
    public Image SelectCharImage;
    public GameObject ExitImage;

    /// <summary>
    /// Started in Start, and its volume comes from the MusicVolume setting.
    /// </summary>
    public AudioSource Music;

    /// <summary>
    /// Shows MusicVolume times 100, rounded and followed by a percent sign.
    /// </summary>
    public Text MusicVolemuTextPercent;
    public Slider MusicVolumeSlider;

    public Text EffectsVolemuTextPercent;
    public Slider EffectsVolumeSlider;

    /// <summary>
    /// SkorePresses fills it with the raw lines of Skore.txt, one per line.
    /// </summary>
    public Text SkoreContetnt;
    /// <summary>
    /// Must carry both a HandHeldCam and a TargetFieldOfView component, because LoadSettings and
    /// SaveSettingsPress look up both and call SetTarget on them.
    /// </summary>
    public GameObject handCamera;

    /// <summary>
    /// LoadSkore writes the sum of all score lines here, only at startup.
    /// </summary>
    public Text TotalSkoreText;

    /// <summary>
    /// All paths are relative, so they resolve against the working directory of the running
    /// process. Start sets the per-player ones under ./Players/&lt;name&gt;/.
    /// </summary>
    private string SettingsPath;

    /// <summary>
    /// Folder paths end in '/', so appending "Level01.txt" builds a file path directly. Removing
    /// the folder text from a path returned by GetFiles then leaves just the file name.
    /// </summary>
    private string LevelGame1Path;
    private string LevelGame2Path;
    private string LevelGame3Path;

    private string LanguagesPath;
    private string GameSpeedPath;
    private string SkorePath;
    private string PlayerNamePath;

    private string PlayerDirectory;
    private string PlayerName;

    /// <summary>
    /// Scratch buffer shared by LoadSettings, SaveSettingsToList and CreateSettings. Each of them
    /// replaces or clears its contents, so it only ever holds the last settings file read or
    /// written.
    /// </summary>
    private List<string> SettingsLines;

    /// <summary>
    /// LoadSettings resets this to 0 before parsing, so a settings file without a LevelIndex line
    /// leaves it at 0.
    /// </summary>
    private int LevelIndex = 0;
    /// <summary>
    /// Read from Settings.txt, then used by LoadLanguages to choose the dropdown option.
    /// LoadLanguages then overwrites it with the text of the option actually selected.
    /// </summary>
    private string ProgrammingLanguage;
    /// <summary>
    /// PersonID is the committed character. PersonIDTemp is the one being browsed in the picker,
    /// and it becomes PersonID only inside SaveSettingsPress.
    /// </summary>
    private int PersonID = 0;
    private int PersonIDTemp;

    /// <summary>
    /// Stored as doubles and cast to float wherever an AudioSource or slider takes them.
    /// </summary>
    private double MusicVolume = 1;
    private double EffectsVolume = 1;

    /// <summary>
    /// The picker camera's X is this value minus PersonIDTemp, so each character is one unit
    /// further along: id 0 gives X 55 and id 14 gives X 41.
    /// </summary>
    private float DefaultCameraPosition_X = 55f;
    /// <summary>
    /// The spot where the chosen character stands. Update snaps it back here before every new
    /// dance, and SaveSettingsPress places a newly chosen character here.
    /// </summary>
    private int startPosition_X = 50;
    private float startPosition_Y = 2.5f;
    private int startPosition_Z =14;


    // Use this for initialization
    void Start()
    {
        LanguagesPath = "./Languages/";
        PlayerNamePath = "./Players/PlayerName.txt";


        LevelGame1Path = "./LevelsGame1/";
        LevelGame2Path = "./LevelsGame2/";
        LevelGame3Path = "./LevelsGame3/";

        // The player name is the whole text of PlayerName.txt, used unchanged as a folder name. If
        // the file is missing, ReadAllText throws and the rest of Start does not run.
        PlayerName = File.ReadAllText(PlayerNamePath);
        PlayerDirectory = "./Players/" + PlayerName;
        SkorePath = "./Players/" + PlayerName + "/Skore.txt";
        SettingsPath = "./Players/" + PlayerName + "/Settings.txt";
        GameSpeedPath = "./Players/" + PlayerName + "/GameSpeed.txt";

        // Runs before any file work, so the main menu and dance camera are already set even if a
        // later step throws.
        SetDefaultCanvases();

        // Must exist before SetDefaultSettingsLevels, because CreateSettings clears and fills this
        // list when Settings.txt is missing.
        SettingsLines = new List<string>();

        // Has to run before the loaders. They call Directory.GetFiles, which throws on a missing
        // folder, and the default-level writers are what create those folders on first run.
        SetDefaultSettingsLevels();

        LoadLevelsGame1();
        LoadLevelsGame2();
        LoadLevelsGame3();

        // Comes before LoadLanguages, which picks the language option from the ProgrammingLanguage
        // value read here. LoadSettings also aims the camera at the saved character.
        LoadSettings();
        LoadSkore();


        // Music.volume was already set by LoadSettings, so playback starts at the saved level.
        Music.Play();
        LoadLanguages();


    }

    /// <summary>
    /// Resets the menu to its home state: every submenu canvas hidden, MainMenu shown, the four
    /// main icons active, dance camera on and picker camera off. The menu handlers call this first
    /// and then enable their own canvas, so those handlers show one submenu at a time.
    /// </summary>
    public void SetDefaultCanvases()
    {
        ExitMenu.enabled = false;
        PlayGameMenu.enabled = false;

        SettingsMenu.enabled = false;

        SelectCharMenu.enabled = false;
        SelectCreatingLevelMenu.enabled = false;
        MainMenu.enabled = true;

        PlayImage.gameObject.SetActive(true);
        SettingsImage.gameObject.SetActive(true);
        SelectCharImage.gameObject.SetActive(true);
        ExitImage.gameObject.SetActive(true);
        SkoreMenu.enabled = false;


        DanceCamera.enabled = true;
        SelectCharCamera.enabled = false;

    }

    // Update is called once per frame
    void Update()
    {
        // The flag is cleared once a dance plays, so the next block fires one random dance trigger
        // each time the animator comes back to IDDLE, however many frames it stays there.
        if (!animator[PersonID].GetCurrentAnimatorStateInfo(0).IsName("IDDLE"))
        {
            animator[PersonID].SetBool("ISPlay", false);
        }


        if (animator[PersonID].GetCurrentAnimatorStateInfo(0).IsName("IDDLE") && !animator[PersonID].GetBool("ISPlay"))
        {
            animator[PersonID].SetBool("ISPlay", true);

            // Before each new dance the character is put back at the start position with the fixed
            // local rotation (-15, 78, -48), so every dance begins from the same place and pose.
            Winners[PersonID].transform.position = new Vector3(startPosition_X, startPosition_Y, startPosition_Z);
            Winners[PersonID].transform.localEulerAngles = new Vector3(-15f, 78f, -48f);

            // Random.Range with int arguments excludes the upper bound, so the trigger name is one
            // of "1" to "34". The controller needs a trigger with each of those names.
            string targetDance = UnityEngine.Random.Range(1, 35).ToString();
            animator[PersonID].SetTrigger(targetDance);
        }

    }

    /// <summary>
    /// Applies Settings.txt to the controls and fields, then aims the hand-held camera at
    /// Winners[PersonID]. Lines are matched by substring, so key order does not matter and a later
    /// duplicate key overwrites an earlier one. If the file is missing, parsing is skipped and
    /// controls keep their current state. Convert.ToBoolean accepts True/False in any letter case
    /// and throws on other text, and the numeric converts throw on non-numbers; an exception skips
    /// the remaining lines and the camera targeting.
    /// </summary>
    public void LoadSettings()
    {
        
        LevelIndex = 0;
        if (File.Exists(SettingsPath))
        {
            IconTypeToggle.enabled = true;
            Camera3DToggle.enabled = true;
            ProgrammingLangDropdown.enabled = true;
            SettingsLines = new List<string>(File.ReadAllLines(SettingsPath));
            foreach (string settingsLine in SettingsLines)
            {
                // Removing all spaces lets "MusicVolume = 0.5" match just like "MusicVolume=0.5".
                string settingsTemp = settingsLine.Replace(" ", String.Empty);
                if (settingsTemp.Contains("Camera3D="))
                {

                    Camera3DToggle.isOn = Convert.ToBoolean(settingsTemp.Replace("Camera3D=", String.Empty));
                }
                if (settingsTemp.Contains("LevelIndex="))
                {
                    // Applied to the field only; nothing in this class reads LevelIndex back
                    // except SaveSettingsToList, which writes it out again.
                    LevelIndex = Convert.ToInt32(settingsTemp.Replace("LevelIndex=", String.Empty));

                }
                if (settingsTemp.Contains("IconType="))
                {
                    IconTypeToggle.isOn = Convert.ToBoolean(settingsTemp.Replace("IconType=", String.Empty));
                }
                if (settingsTemp.Contains("CMDType="))
                {
                    ProgrammingTextTypeToggle.isOn = Convert.ToBoolean(settingsTemp.Replace("CMDType=", String.Empty));
                }
                if (settingsTemp.Contains("ProgrammingLanguage="))
                {
                    // Stored as text. LoadLanguages later picks the dropdown option whose file
                    // name equals this value.
                    ProgrammingLanguage = settingsTemp.Replace("ProgrammingLanguage=", String.Empty);
                }
                
                if (settingsTemp.Contains("Helper="))
                {
                    HelperToggle.isOn = Convert.ToBoolean(settingsTemp.Replace("Helper=", String.Empty));
                }
                if (settingsTemp.Contains("ToolTip="))
                {
                    ToolTipToggle.isOn = Convert.ToBoolean(settingsTemp.Replace("ToolTip=", String.Empty));
                }
                if (settingsTemp.Contains("PersonID="))
                {

                    PersonID = Convert.ToInt32(settingsTemp.Replace("PersonID=", String.Empty));
                    // Copying it here makes the picker open on the saved character.
                    PersonIDTemp = PersonID;

                }
                if (settingsTemp.Contains("MusicVolume="))
                {
                    MusicVolume = Convert.ToDouble(settingsTemp.Replace("MusicVolume=", String.Empty));
                    Music.volume = (float)MusicVolume;
                    MusicVolemuTextPercent.text = Math.Round((MusicVolume * 100), 0).ToString() + "%";
                    MusicVolumeSlider.value = (float)MusicVolume;
                }

                if (settingsTemp.Contains("EffectsVolume="))
                {
                    EffectsVolume = Convert.ToDouble(settingsTemp.Replace("EffectsVolume=", String.Empty));
                    // Only active objects tagged SoundEffect are found. Each of them must have an
                    // AudioSource, because otherwise GetComponent gives null and setting volume on
                    // it throws.
                    GameObject[] soundEffects = GameObject.FindGameObjectsWithTag("SoundEffect");
                    foreach (var soundEffect in soundEffects)
                    {
                        AudioSource audioEffect = soundEffect.GetComponent<AudioSource>();

                        audioEffect.volume = (float)EffectsVolume;

                    }
                    EffectsVolemuTextPercent.text = Math.Round((EffectsVolume * 100), 0).ToString() + "%";
                    EffectsVolumeSlider.value = (float)EffectsVolume;
                }
            }
        }


        // Runs whether or not a settings file existed, using whatever PersonID is current.
        cameraMulti = handCamera.GetComponent<HandHeldCam>();
        cameraMulti.SetTarget(Winners[PersonID].transform);

        cameraMultiTarget = handCamera.GetComponent<TargetFieldOfView>();
        cameraMultiTarget.SetTarget(Winners[PersonID].transform);


    }

    /// <summary>
    /// Rebuilds Settings.txt from the current controls and fields as ten Key=value lines, replacing
    /// the whole file. Bools are written as True/False, which LoadSettings reads back with
    /// Convert.ToBoolean. The values are saved immediately, but they only reach the controls again
    /// on the next LoadSettings.
    /// </summary>
    public void SaveSettingsToList()
    {
        SettingsLines.Clear();
        SettingsLines.Add("Camera3D=" + Camera3DToggle.isOn);
        SettingsLines.Add("LevelIndex=" + LevelIndex);
        SettingsLines.Add("IconType=" + IconTypeToggle.isOn);
        SettingsLines.Add("CMDType=" + ProgrammingTextTypeToggle.isOn);
        // Indexing options by the dropdown value needs at least one option, which LoadLanguages
        // provides once a language file exists.
        SettingsLines.Add("ProgrammingLanguage=" + ProgrammingLangDropdown.options[ProgrammingLangDropdown.value].text);
        SettingsLines.Add("Helper=" + HelperToggle.isOn);
        SettingsLines.Add("ToolTip=" + ToolTipToggle.isOn);
        SettingsLines.Add("PersonID=" + PersonID);
        SettingsLines.Add("MusicVolume=" + MusicVolume);
        SettingsLines.Add("EffectsVolume=" + EffectsVolume);


        File.WriteAllLines(SettingsPath, SettingsLines.ToArray());

    }

    /// <summary>
    /// Slider callback. Copies the slider into MusicVolume and updates the label and music source
    /// right away, but the value reaches disk only on the next SaveSettingsToList. Math.Round
    /// rounds halves to even, so 0.125 shows 12% while 0.456 shows 46%.
    /// </summary>
    public void SetMusicVolume()
    {
        MusicVolume = MusicVolumeSlider.value;
        MusicVolemuTextPercent.text = Math.Round((MusicVolume * 100), 0).ToString() + "%";
        Music.volume = (float)MusicVolume;

    }

    /// <summary>
    /// Works like SetMusicVolume but for every active object tagged SoundEffect. Sources activated
    /// later keep their own volume until this or LoadSettings runs again.
    /// </summary>
    public void SetEffectsVolume()
    {
        EffectsVolume = EffectsVolumeSlider.value;
        EffectsVolemuTextPercent.text = Math.Round((EffectsVolume * 100), 0).ToString() + "%";
        GameObject[] soundEffects = GameObject.FindGameObjectsWithTag("SoundEffect");
        foreach (var soundEffect in soundEffects)
        {
            AudioSource audioEffect = soundEffect.GetComponent<AudioSource>();

            audioEffect.volume = (float)EffectsVolume;

        }

    }

    private void LoadLanguages()
    {
        string[] languageFiles = Directory.GetFiles(LanguagesPath, "*.txt");

        ProgrammingLangDropdown.options.Clear();
        // Starting at 1 means that when no file name equals ProgrammingLanguage, the second option
        // is requested instead of the first.
        int index = 1;
        int index2 = 0;
        foreach (string languageFile in languageFiles)
        {
            // GetFiles returns paths that begin with the folder text given to it, so
            // "./Languages/Slovak.txt" is reduced to "Slovak".
            string languageName = languageFile.Replace(LanguagesPath, String.Empty).Replace(".txt", String.Empty);

            ProgrammingLangDropdown.options.Add(new Dropdown.OptionData() { text = languageName });


            if (ProgrammingLanguage == languageName)
            {
                index = index2;
            }
            index2++;
        }
        // Assigning a value the dropdown already holds does nothing, so setting 1 first makes the
        // final assignment actually refresh the caption for the rebuilt option list.
        ProgrammingLangDropdown.value = 1;
        ProgrammingLangDropdown.value = index;
        // Syncs the field with what is actually shown, so a saved language with no matching file
        // is replaced by the selected option's name.
        ProgrammingLanguage = ProgrammingLangDropdown.options[ProgrammingLangDropdown.value].text;
    }

    /// <summary>
    /// Lists every .txt file in ./LevelsGame1/ with a three-square mark taken from Skore.txt. A
    /// score line matches a level when field 0 is "Scena1" and field 1 equals the file's position
    /// in the array. Field 4 then picks the mark: 100 gives one filled square, 300 two and 500
    /// three. If no line matches, skore stays 0 and the level gets the empty mark. For example, a
    /// line whose fields are Scena1, 2, …, …, 300 marks the third file ■■□.
    /// </summary>
    private void LoadLevelsGame1()
    {
        string[] levelNames = Directory.GetFiles(LevelGame1Path, "*.txt");

        Game1_Dropdown.options.Clear();
        int levelPosition = 0;
        foreach (string levelName in levelNames)
        {
            string levelTitle = levelName.Replace(LevelGame1Path, String.Empty).Replace(".txt", String.Empty);
          
            int skore=0;
            // Entries are added only inside this check. Start first creates an empty Skore.txt
            // when it is missing, so the branch is taken after a normal startup.
            if (File.Exists(SkorePath))
            {
                // The whole score file is read again for each level file. Lines without '#' are
                // skipped, and a '#' line needs at least five fields because field 4 is read.
                List<string> SkoreLines = new List<string>(File.ReadAllLines(SkorePath));
                foreach (string SkoreLine in SkoreLines)
                {
                    if (SkoreLine.Contains("#"))
                    {
                        var SkoreItems = SkoreLine.Split('#');
                        string sceneTag = SkoreItems[0];
                        if (sceneTag == "Scena1")
                        {
                            int levelIndex = Convert.ToInt32(SkoreItems[1]);
                            if (levelIndex == levelPosition)
                            {
                                skore = Convert.ToInt32(SkoreItems[4]);
                                if (skore == 100)
                                    Game1_Dropdown.options.Add(new Dropdown.OptionData() { text = (levelTitle + " ■□□") });
                                if (skore==300)
                                    Game1_Dropdown.options.Add(new Dropdown.OptionData() { text = (levelTitle + " ■■□") });
                                if (skore == 500)
                                    Game1_Dropdown.options.Add(new Dropdown.OptionData() { text = (levelTitle + " ■■■") });
                            }
                            
                        }
                    }
                }
                if (skore == 0)
                    Game1_Dropdown.options.Add(new Dropdown.OptionData() { text = (levelTitle + " □□□") });
            }
            levelPosition++;
        }
        // Same caption refresh as in LoadLanguages: assigning 1 and then 0 leaves the first level
        // selected and redrawn.
        Game1_Dropdown.value = 1;
        Game1_Dropdown.value = 0;
    }
    /// <summary>
    /// Same as LoadLevelsGame1, but for ./LevelsGame2/ and score lines tagged "Scena2".
    /// </summary>
    private void LoadLevelsGame2()
    {
        string[] levelNames = Directory.GetFiles(LevelGame2Path, "*.txt");

        Game2_Dropdown.options.Clear();
        int levelPosition = 0;
        foreach (string levelName in levelNames)
        {
            string levelTitle = levelName.Replace(LevelGame2Path, String.Empty).Replace(".txt", String.Empty);

            int skore = 0;
            if (File.Exists(SkorePath))
            {
                List<string> SkoreLines = new List<string>(File.ReadAllLines(SkorePath));
                foreach (string SkoreLine in SkoreLines)
                {
                    if (SkoreLine.Contains("#"))
                    {
                        var SkoreItems = SkoreLine.Split('#');
                        string sceneTag = SkoreItems[0];
                        if (sceneTag == "Scena2")
                        {
                            int levelIndex = Convert.ToInt32(SkoreItems[1]);
                            if (levelIndex == levelPosition)
                            {
                                skore = Convert.ToInt32(SkoreItems[4]);
                                if (skore == 100)
                                    Game2_Dropdown.options.Add(new Dropdown.OptionData() { text = (levelTitle + " ■□□") });
                                if (skore == 300)
                                    Game2_Dropdown.options.Add(new Dropdown.OptionData() { text = (levelTitle + " ■■□") });
                                if (skore == 500)
                                    Game2_Dropdown.options.Add(new Dropdown.OptionData() { text = (levelTitle + " ■■■") });
                            }

                        }
                    }
                }
                if (skore == 0)
                    Game2_Dropdown.options.Add(new Dropdown.OptionData() { text = (levelTitle + " □□□") });
            }
            levelPosition++;
        }
        Game2_Dropdown.value = 1;
        Game2_Dropdown.value = 0;
    }

    /// <summary>
    /// Lists game 3 levels by file name only; no score marks are read for them.
    /// </summary>
    private void LoadLevelsGame3()
    {
        string[] levelNames = Directory.GetFiles(LevelGame3Path, "*.txt");

        Game3_Dropdown.options.Clear();
        foreach (string levelName in levelNames)
        {
            string levelTitle = levelName.Replace(LevelGame3Path, String.Empty).Replace(".txt", String.Empty);
            Game3_Dropdown.options.Add(new Dropdown.OptionData() { text = levelTitle });

        }
        Game3_Dropdown.value = 1;
        Game3_Dropdown.value = 0;
    }

    /// <summary>
    /// Imports content from a fixed source folder: level files for all three games, the current
    /// player's Settings.txt and the language files. Each file is copied over the local file of the
    /// same name. Only files directly inside each folder are copied, not subfolders. Afterwards the
    /// StartMenu scene is reloaded, so Start rebuilds the dropdowns and settings from the new
    /// files. Nothing happens when the source folder does not exist.
    /// </summary>
    public void OpenFile()
    {
        string sourceDirectory = @"C:\EST";
        if (Directory.Exists(sourceDirectory))
        {

            // Each source path is the source root followed by the local relative path, with
            // Application.persistentDataPath removed from that relative path.
            string sourceDirectoryLevelGame1 = sourceDirectory + LevelGame1Path.Replace(Application.persistentDataPath, string.Empty);
            if (Directory.Exists(sourceDirectoryLevelGame1))
            {
                DirectoryInfo dir = new DirectoryInfo(sourceDirectoryLevelGame1);
                FileInfo[] files = dir.GetFiles();

                foreach (FileInfo file in files)
                {
                    string temppath = Path.Combine(LevelGame1Path, file.Name);
                    // CopyTo with overwrite set to true replaces existing files. The target folder
                    // must already exist, and SetDefaultSettingsLevels ensures it does during
                    // Start.
                    file.CopyTo(temppath, true);
                }
            }
            string sourceDirectoryLevelGame2 = sourceDirectory + LevelGame2Path.Replace(Application.persistentDataPath, string.Empty);
            if (Directory.Exists(sourceDirectoryLevelGame2))
            {
                DirectoryInfo dir = new DirectoryInfo(sourceDirectoryLevelGame2);
                FileInfo[] files = dir.GetFiles();

                foreach (FileInfo file in files)
                {
                    string temppath = Path.Combine(LevelGame2Path, file.Name);
                    file.CopyTo(temppath, true);
                }
            }

            string sourceDirectoryLevelGame3 = sourceDirectory + LevelGame3Path.Replace(Application.persistentDataPath, string.Empty);
            if (Directory.Exists(sourceDirectoryLevelGame3))
            {
                DirectoryInfo dir = new DirectoryInfo(sourceDirectoryLevelGame3);
                FileInfo[] files = dir.GetFiles();

                foreach (FileInfo file in files)
                {
                    string temppath = Path.Combine(LevelGame3Path, file.Name);
                    file.CopyTo(temppath, true);
                }
            }

            string fileSettings = sourceDirectory + SettingsPath.Replace(Application.persistentDataPath, string.Empty);
            if (File.Exists(fileSettings))
            {

                FileInfo fileConfig = new FileInfo(fileSettings);
                // The copied settings take effect through LoadSettings when Start runs again after
                // the reload below.
                fileConfig.CopyTo(SettingsPath, true);
            }

            string directoryLanguages = sourceDirectory + LanguagesPath.Replace(Application.persistentDataPath, string.Empty);
            if (Directory.Exists(directoryLanguages))
            {
                DirectoryInfo dir = new DirectoryInfo(directoryLanguages);
                FileInfo[] files = dir.GetFiles();

                foreach (FileInfo file in files)
                {
                    string temppath = Path.Combine(LanguagesPath, file.Name);
                    file.CopyTo(temppath, true);
                }
            }

            // Reloading the scene runs Start again, which rereads every file copied above.
            SceneManager.LoadScene("StartMenu");


        }

    }
    /// <summary>
    /// Writes the first Settings.txt for a new player. PersonID=1 selects character 1, and
    /// ProgrammingLanguage=Slovak matches the file that CreateDefaultLanguage writes, so
    /// LoadLanguages finds it. SaveSettingsToList later rewrites the file with its full set of
    /// keys.
    /// </summary>
    private void CreateSettings()
    {

        SettingsLines.Clear();
        SettingsLines.Add("Camera3D=True");
        SettingsLines.Add("LevelIndex=0");
        SettingsLines.Add("IconType=True");
        SettingsLines.Add("CMDType=True");
        SettingsLines.Add("ProgrammingLanguage=Slovak");
        SettingsLines.Add("Helper=True");

        SettingsLines.Add("PersonID=1");

        SettingsLines.Add("MusicVolume=1");
        SettingsLines.Add("EffectsVolume=1");


        File.WriteAllLines(SettingsPath, SettingsLines.ToArray());
    }

    /// <summary>
    /// Writes the default language file as Key=word lines, one per command key. The Repeat value
    /// alone contains '#' separators.
    /// </summary>
    private void CreateDefaultLanguage()
    {
        if (!Directory.Exists(LanguagesPath))
            Directory.CreateDirectory(LanguagesPath);

        List<string> defaultLines = new List<string>();

        defaultLines.Clear();
        defaultLines.Add("GO=dopredu");
        defaultLines.Add("Left=vlavo");
        defaultLines.Add("LeftSide=vlavobok");
        defaultLines.Add("Right=vpravo");
        defaultLines.Add("RightSide=vpravobok");
        defaultLines.Add("Repeat=opakuj#[#]");
        defaultLines.Add("Get=zobrat");
        defaultLines.Add("Set=polozit");

        // Overwrites any existing file of that name, but SetDefaultSettingsLevels calls this only
        // when the file is missing.
        File.WriteAllLines(LanguagesPath + "Slovak.txt", defaultLines.ToArray());



    }

    /// <summary>
    /// Writes ten starter levels, Level01 to Level10, for game 1. Each is a list of Key=value
    /// lines: grid size, start cell and facing, Attempts and Time, then SetRoad cells and
    /// SetTreasure/SetSpotlight lines. The numbers are zero-padded, so "Level10" sorts after
    /// "Level09" in a text sort.
    /// </summary>
    private void CreateDefaultLevel1()
    {
        if (!Directory.Exists(LevelGame1Path))
            Directory.CreateDirectory(LevelGame1Path);

        List<string> defaultLines = new List<string>();

        defaultLines.Clear();

        defaultLines.Add("SizeGrid="+3);//velkost
        defaultLines.Add("PersonX="+1);// pozicia robota v riadku
        defaultLines.Add("PersonZ=" + 0);//pozicia robota v stlpci
        defaultLines.Add("Side=" + 2);//pozicia robota 1=sever,2=vychod,3=juh,4=zapad
        defaultLines.Add("SetTreasure=" + 1+"#"+ 1 + "#"+2);
        defaultLines.Add("SetSpotlight=" + 1 + "#" + 0);//nastavenie reflektoru1 v riadku-0 v stlpci
        // Every game 1 level writes both Attempts and Time, with -1 in one of them. Level07 is the
        // only one with a positive Attempts value and Time=-1.
        defaultLines.Add("Attempts=-1");
        defaultLines.Add("Time=" + 15);//15s
        defaultLines.Add("SetRoad=" + 1 + "#" + 0);// nastavenie cesty1 v riadku-0 v stlpci
        defaultLines.Add("SetRoad=" + 1 + "#" + 1);// nastavenie cesty1 v riadku-1 v stlpci


        File.WriteAllLines(LevelGame1Path + "Level01.txt", defaultLines.ToArray());
        
        defaultLines.Clear();

        defaultLines.Add("SizeGrid=" + 3);//velkost
        defaultLines.Add("PersonX=" + 1);// pozicia robota v riadku
        defaultLines.Add("PersonZ=" + 0);//pozicia robota v stlpci
        defaultLines.Add("Side=" + 2);//pozicia robota 1=sever,2=vychod,3=juh,4=zapad
        defaultLines.Add("SetTreasure=" + 1 + "#" + 2 + "#" + 2);//nastavenie pokladu1 v riadku-2 v stlpci
        defaultLines.Add("SetSpotlight=" + 1 + "#" + 1);//nastavenie reflektoru1 v riadku-1 v stlpci
        defaultLines.Add("Attempts=-1");
        defaultLines.Add("Time=" + 21);
        defaultLines.Add("SetRoad=" + 1 + "#" + 0);// nastavenie cesty1 v riadku-0 v stlpci
        defaultLines.Add("SetRoad=" + 1 + "#" + 1);// nastavenie cesty1 v riadku-1 v stlpci
        defaultLines.Add("SetRoad=" + 1 + "#" + 2);// nastavenie cesty1 v riadku-2 v stlpci


        File.WriteAllLines(LevelGame1Path + "Level02.txt", defaultLines.ToArray());
        defaultLines.Clear();

        defaultLines.Add("SizeGrid=" + 3);//velkost
        defaultLines.Add("PersonX=" + 1);// pozicia robota v riadku
        defaultLines.Add("PersonZ=" + 0);//pozicia robota v stlpci
        defaultLines.Add("Side=" + 3);//pozicia robota 1=sever,2=vychod,3=juh,4=zapad
        defaultLines.Add("SetTreasure=" + 1 + "#" + 2 + "#" + 2);//nastavenie pokladu1 v riadku-2 v stlpci
        defaultLines.Add("SetSpotlight=" + 1 + "#" + 1);//nastavenie reflektoru1 v riadku-1 v stlpci
        defaultLines.Add("Attempts=-1");
        defaultLines.Add("Time=" + 21);
        defaultLines.Add("SetRoad=" + 1 + "#" + 0);// nastavenie cesty1 v riadku-0 v stlpci
        defaultLines.Add("SetRoad=" + 1 + "#" + 1);// nastavenie cesty1 v riadku-1 v stlpci
        defaultLines.Add("SetRoad=" + 1 + "#" + 2);// nastavenie cesty1 v riadku-2 v stlpci


        File.WriteAllLines(LevelGame1Path + "Level03.txt", defaultLines.ToArray());

        defaultLines.Clear();

        // Levels 04 to 08 use a grid of size 5 and start at PersonX 2. From Level05 on, each level
        // places two or more SetTreasure/SetSpotlight pairs.
        defaultLines.Add("SizeGrid=" + 5);//velkost
        defaultLines.Add("PersonX=" + 2);// pozicia robota v riadku
        defaultLines.Add("PersonZ=" + 0);//pozicia robota v stlpci
        defaultLines.Add("Side=" + 3);//pozicia robota 1=sever,2=vychod,3=juh,4=zapad
        defaultLines.Add("SetTreasure=" + 2 + "#" + 4 + "#" + 2);
        defaultLines.Add("SetSpotlight=" + 2 + "#" + 3);
        defaultLines.Add("Attempts=-1");
        defaultLines.Add("Time=" + 30);
        defaultLines.Add("SetRoad=" + 2 + "#" + 0);
        defaultLines.Add("SetRoad=" + 2 + "#" + 1);
        defaultLines.Add("SetRoad=" + 2 + "#" + 2);
        defaultLines.Add("SetRoad=" + 2 + "#" + 3);
        defaultLines.Add("SetRoad=" + 2 + "#" + 4);



        File.WriteAllLines(LevelGame1Path + "Level04.txt", defaultLines.ToArray());
        defaultLines.Clear();

        defaultLines.Add("SizeGrid=" + 5);//velkost
        defaultLines.Add("PersonX=" + 2);// pozicia robota v riadku
        defaultLines.Add("PersonZ=" + 0);//pozicia robota v stlpci
        defaultLines.Add("Side=" + 2);//pozicia robota 1=sever,2=vychod,3=juh,4=zapad
        defaultLines.Add("SetTreasure=" + 3 + "#" + 4 + "#" + 1);
        defaultLines.Add("SetSpotlight=" + 2 + "#" + 4);

        defaultLines.Add("SetTreasure=" + 1 + "#" + 2 + "#" + 3);//nastavenie pokladu1 v riadku-2 v stlpci
        defaultLines.Add("SetSpotlight=" + 2 + "#" + 2);

        defaultLines.Add("Attempts=-1");
        defaultLines.Add("Time=" + 51);
        defaultLines.Add("SetRoad=" + 2 + "#" + 0);
        defaultLines.Add("SetRoad=" + 2 + "#" + 1);
        defaultLines.Add("SetRoad=" + 2 + "#" + 2);
        defaultLines.Add("SetRoad=" + 2 + "#" + 3);
        defaultLines.Add("SetRoad=" + 2 + "#" + 4);
        defaultLines.Add("SetRoad=" + 1 + "#" + 2);// nastavenie cesty1 v riadku-2 v stlpci
        defaultLines.Add("SetRoad=" + 3 + "#" + 4);


        File.WriteAllLines(LevelGame1Path + "Level05.txt", defaultLines.ToArray());

        defaultLines.Clear();

        defaultLines.Add("SizeGrid=" + 5);//velkost
        defaultLines.Add("PersonX=" + 2);// pozicia robota v riadku
        defaultLines.Add("PersonZ=" + 0);//pozicia robota v stlpci
        defaultLines.Add("Side=" + 2);//pozicia robota 1=sever,2=vychod,3=juh,4=zapad
        defaultLines.Add("SetTreasure=" + 2 + "#" + 2 + "#" + 2);
        defaultLines.Add("SetSpotlight=" + 2 + "#" + 1);

        defaultLines.Add("SetTreasure=" + 2 + "#" + 4 + "#" + 2);
        defaultLines.Add("SetSpotlight=" + 2 + "#" + 3);

        defaultLines.Add("Attempts=-1");
        defaultLines.Add("Time=" + 36);
        defaultLines.Add("SetRoad=" + 2 + "#" + 0);
        defaultLines.Add("SetRoad=" + 2 + "#" + 1);
        defaultLines.Add("SetRoad=" + 2 + "#" + 2);
        defaultLines.Add("SetRoad=" + 2 + "#" + 3);
        defaultLines.Add("SetRoad=" + 2 + "#" + 4);



        File.WriteAllLines(LevelGame1Path + "Level06.txt", defaultLines.ToArray());

        defaultLines.Clear();

        defaultLines.Add("SizeGrid=" + 5);//velkost
        defaultLines.Add("PersonX=" + 2);// pozicia robota v riadku
        defaultLines.Add("PersonZ=" + 0);//pozicia robota v stlpci
        defaultLines.Add("Side=" + 2);//pozicia robota 1=sever,2=vychod,3=juh,4=zapad
        defaultLines.Add("SetTreasure=" + 2 + "#" + 2 + "#" + 2);
        defaultLines.Add("SetSpotlight=" + 2 + "#" + 1);

        defaultLines.Add("SetTreasure=" + 2 + "#" + 4 + "#" + 2);
        defaultLines.Add("SetSpotlight=" + 2 + "#" + 3);

        defaultLines.Add("Attempts=5");
        defaultLines.Add("Time=-1");
        defaultLines.Add("SetRoad=" + 2 + "#" + 0);
        defaultLines.Add("SetRoad=" + 2 + "#" + 1);
        defaultLines.Add("SetRoad=" + 2 + "#" + 2);
        defaultLines.Add("SetRoad=" + 2 + "#" + 3);
        defaultLines.Add("SetRoad=" + 2 + "#" + 4);



        File.WriteAllLines(LevelGame1Path + "Level07.txt", defaultLines.ToArray());

        defaultLines.Clear();

        defaultLines.Add("SizeGrid=" + 5);//velkost
        defaultLines.Add("PersonX=" + 2);// pozicia robota v riadku
        defaultLines.Add("PersonZ=" + 0);//pozicia robota v stlpci
        defaultLines.Add("Side=" + 3);//pozicia robota 1=sever,2=vychod,3=juh,4=zapad

        defaultLines.Add("Time=" + 75);//75s

        defaultLines.Add("Attempts=-1");
        defaultLines.Add("SetRoad=" + 1 + "#" + 0);// nastavenie cesty1 v riadku-0 v stlpci
        defaultLines.Add("SetRoad=" + 1 + "#" + 1);// nastavenie cesty1 v riadku-1 v stlpci
        defaultLines.Add("SetRoad=" + 1 + "#" + 2);// nastavenie cesty1 v riadku-2 v stlpci
        defaultLines.Add("SetRoad=" + 1 + "#" + 3);
        defaultLines.Add("SetRoad=" + 1 + "#" + 4);


        defaultLines.Add("SetRoad=" + 2 + "#" + 0);
        defaultLines.Add("SetRoad=" + 2 + "#" + 1);

        defaultLines.Add("SetTreasure=" + 2 + "#" + 1 + "#" + 0);
        defaultLines.Add("SetSpotlight=" + 2 + "#" + 2 + "#" + 0);

        defaultLines.Add("SetRoad=" + 2 + "#" + 2);
        defaultLines.Add("SetRoad=" + 2 + "#" + 3);


        defaultLines.Add("SetTreasure=" + 2 + "#" + 3 + "#" + 0);
        defaultLines.Add("SetSpotlight=" + 2 + "#" + 4 + "#" + 0);



        defaultLines.Add("SetRoad=" + 2 + "#" + 4);

        defaultLines.Add("SetRoad=" + 3 + "#" + 0);
        defaultLines.Add("SetRoad=" + 3 + "#" + 1);
        defaultLines.Add("SetRoad=" + 3 + "#" + 2);
        defaultLines.Add("SetRoad=" + 3 + "#" + 3);
        defaultLines.Add("SetRoad=" + 3 + "#" + 4);



        File.WriteAllLines(LevelGame1Path + "Level08.txt", defaultLines.ToArray());
        defaultLines.Clear();

        // Levels 09 and 10 grow to grid size 7 with the start at PersonX 3. Level10 places the
        // most SetTreasure lines of all the defaults.
        defaultLines.Add("SizeGrid=" + 7);//velkost
        defaultLines.Add("PersonX=" + 3);// pozicia robota v riadku
        defaultLines.Add("PersonZ=" + 0);//pozicia robota v stlpci
        defaultLines.Add("Side=" + 1);//pozicia robota 1=sever,2=vychod,3=juh,4=zapad

        defaultLines.Add("Time=" + 81);

        defaultLines.Add("Attempts=-1");
        defaultLines.Add("SetRoad=" + 1 + "#" + 1);
        defaultLines.Add("SetRoad=" + 1 + "#" + 2);

        defaultLines.Add("SetTreasure=" + 1 + "#" + 2 + "#" + 2);
        defaultLines.Add("SetSpotlight=" + 1 + "#" + 1);

        defaultLines.Add("SetRoad=" + 1 + "#" + 3);
        defaultLines.Add("SetRoad=" + 2 + "#" + 1);

        defaultLines.Add("SetRoad=" + 2 + "#" + 3);

        defaultLines.Add("SetRoad=" + 3 + "#" + 0);
        defaultLines.Add("SetRoad=" + 3 + "#" + 1);
        defaultLines.Add("SetRoad=" + 3 + "#" + 2);
        defaultLines.Add("SetRoad=" + 3 + "#" + 3);

        defaultLines.Add("SetTreasure=" + 3 + "#" + 3 + "#" + 1);
        defaultLines.Add("SetSpotlight=" + 2 + "#" + 3);


        defaultLines.Add("SetRoad=" + 4 + "#" + 1);
        defaultLines.Add("SetRoad=" + 4 + "#" + 3);

        defaultLines.Add("SetRoad=" + 5 + "#" + 1);
        defaultLines.Add("SetRoad=" + 5 + "#" + 2);

        defaultLines.Add("SetTreasure=" + 5 + "#" + 2 + "#" + 0);
        defaultLines.Add("SetSpotlight=" + 5 + "#" + 3);

        defaultLines.Add("SetRoad=" + 5 + "#" + 3);


        File.WriteAllLines(LevelGame1Path + "Level09.txt", defaultLines.ToArray());


        defaultLines.Clear();

        defaultLines.Add("SizeGrid=" + 7);//velkost
        defaultLines.Add("PersonX=" + 3);// pozicia robota v riadku
        defaultLines.Add("PersonZ=" + 0);//pozicia robota v stlpci
        defaultLines.Add("Side=" + 2);//pozicia robota 1=sever,2=vychod,3=juh,4=zapad

        defaultLines.Add("Time=" + 222);

        defaultLines.Add("Attempts=-1");
        defaultLines.Add("SetRoad=" + 1 + "#" + 1);
        defaultLines.Add("SetRoad=" + 1 + "#" + 2);

        defaultLines.Add("SetTreasure=" + 1 + "#" + 2 + "#" + 2);
        defaultLines.Add("SetSpotlight=" + 1 + "#" + 1);

        defaultLines.Add("SetRoad=" + 1 + "#" + 3);
        defaultLines.Add("SetRoad=" + 1 + "#" + 4);


        defaultLines.Add("SetTreasure=" + 1 + "#" + 4 + "#" + 0);
        defaultLines.Add("SetSpotlight=" + 1 + "#" + 5);

        defaultLines.Add("SetRoad=" + 1 + "#" + 5);
        defaultLines.Add("SetRoad=" + 1 + "#" + 6);

        defaultLines.Add("SetTreasure=" + 1 + "#" + 6 + "#" + 3);
        defaultLines.Add("SetSpotlight=" + 2 + "#" + 6);

        defaultLines.Add("SetRoad=" + 2 + "#" + 1);
        defaultLines.Add("SetRoad=" + 2 + "#" + 3);
        defaultLines.Add("SetRoad=" + 2 + "#" + 6);


        defaultLines.Add("SetRoad=" + 3 + "#" + 0);
        defaultLines.Add("SetRoad=" + 3 + "#" + 1);
        defaultLines.Add("SetRoad=" + 3 + "#" + 2);
        defaultLines.Add("SetRoad=" + 3 + "#" + 3);

        defaultLines.Add("SetTreasure=" + 3 + "#" + 3 + "#" + 1);
        defaultLines.Add("SetSpotlight=" + 2 + "#" + 3);

        defaultLines.Add("SetRoad=" + 3 + "#" + 4);
        defaultLines.Add("SetRoad=" + 3 + "#" + 5);

        defaultLines.Add("SetRoad=" + 3 + "#" + 6);

        defaultLines.Add("SetTreasure=" + 3 + "#" + 6 + "#" + 2);
        defaultLines.Add("SetSpotlight=" + 3 + "#" + 5);



        defaultLines.Add("SetRoad=" + 4 + "#" + 1);
        defaultLines.Add("SetRoad=" + 4 + "#" + 3);
        defaultLines.Add("SetRoad=" + 4 + "#" + 6);

        defaultLines.Add("SetRoad=" + 5 + "#" + 1);
        defaultLines.Add("SetRoad=" + 5 + "#" + 2);

        defaultLines.Add("SetTreasure=" + 5 + "#" + 2 + "#" + 0);
        defaultLines.Add("SetSpotlight=" + 5 + "#" + 3);


        defaultLines.Add("SetRoad=" + 5 + "#" + 3);

        defaultLines.Add("SetRoad=" + 5 + "#" + 4);
        defaultLines.Add("SetTreasure=" + 5 + "#" + 4 + "#" + 0);
        defaultLines.Add("SetSpotlight=" + 5 + "#" + 5);

        defaultLines.Add("SetRoad=" + 5 + "#" + 5);
        defaultLines.Add("SetRoad=" + 5 + "#" + 6);

        defaultLines.Add("SetTreasure=" + 5 + "#" + 6 + "#" + 1);
        defaultLines.Add("SetSpotlight=" + 4 + "#" + 6);




        File.WriteAllLines(LevelGame1Path + "Level10.txt", defaultLines.ToArray());
    }
    /// <summary>
    /// Writes seven game 2 levels built from SetRoad, SetApple (three '#' fields) and SetSpotlight
    /// lines. Level01 and Level04 use the compact "Key=value" form and have no Time line. The other
    /// five put spaces around '='. Concatenating a negative int gives text such as "Time = -1".
    /// </summary>
    private void CreateDefaultLevel2()
    {
        if (!Directory.Exists(LevelGame2Path))
            Directory.CreateDirectory(LevelGame2Path);

        List<string> defaultLines = new List<string>();
        
        
        defaultLines.Clear();
        defaultLines.Add("SizeGrid=" + 3);   //velkost
        defaultLines.Add("PersonX=" + 1);       //riadok robota
        defaultLines.Add("PersonZ=" + 0);       // stlpec robota
        defaultLines.Add("Side=" + 2);       //smer robota : Sever=1, Východ=2, Juh=3, Západ=4
        defaultLines.Add("Attempts=8");       //pocet krokov

        defaultLines.Add("SetRoad=" + 1 + "#" + 0);          //nastavenie polička 1 riadok - 0 stlpec
        defaultLines.Add("SetRoad=" + 1 + "#" + 1);          //nastavenie polička 1 riadok - 1 stlpec
        defaultLines.Add("SetRoad=" + 1 + "#" + 2);

        defaultLines.Add("SetApple=" + 6 + "#" + 1 + "#" + 2);   //nastavenie apple 6 je nekonecno ,riadok1 - stlpec 2
        defaultLines.Add("SetSpotlight=" + 1 + "#" + 2);     //nastavenie polaička smeru reflektoru 1 riadok - 2 stlpec


        File.WriteAllLines(LevelGame2Path + "Level01.txt", defaultLines.ToArray());


        defaultLines.Clear();
        defaultLines.Add("SizeGrid = " + 3);   //velkost
        defaultLines.Add("PersonX = " + 1);     //riadok robota
        defaultLines.Add("PersonZ = " + 0);     // stlpec robota
        defaultLines.Add("Side = " + 2);        //smer robota : Sever=1, Východ=2, Juh=3, Západ=4
        defaultLines.Add("Time = " + -1);       //casovy limit
        defaultLines.Add("Attempts = " + 9);    //pocet krokov

        defaultLines.Add("SetRoad = " + 0 + "#" + 0);     //nastavenie polička 0 riadok - 0 stlpec
        defaultLines.Add("SetApple = " + 1 + "#" + 0 + "#" + 0);
        defaultLines.Add("SetSpotlight = " + 0 + "#" + 0);


        defaultLines.Add("SetRoad = " + 0 + "#" + 1);     //nastavenie polička 0 riadok - 1 stlpec
        defaultLines.Add("SetApple = " + 1 + "#" + 0 + "#" + 1);   //nastavenie apple 1 Jabĺčko,riadok0 - stlpec 1
        defaultLines.Add("SetSpotlight = " + 0 + "#" + 1);    //nastavenie polaička smeru reflektoru 1 riadok0 - stlpec 1

        defaultLines.Add("SetRoad = " + 1 + "#" + 0 );     //nastavenie polička 1 riadok - 0 stlpec
        defaultLines.Add("SetApple = " + 1 + "#" + 1 + "#" + 0);   //nastavenie apple 1 Jablko,riadok1 - stlpec 0
        defaultLines.Add("SetSpotlight = " + 1 + "#" + 0);    //nastavenie polaička smeru reflektoru 1 riadok1 - stlpec 0

        defaultLines.Add("SetRoad = " + 1 + "#" + 1);     //nastavenie polička 1 riadok - 1 stlpec
        defaultLines.Add("SetApple = " + 1 + "#" + 1 + "#" + 1);   //nastavenie apple 1 Jabĺčko, riadok1 - stlpec 1
        defaultLines.Add("SetSpotlight = " + 1 + "#" + 1);    //nastavenie polaička smeru reflektoru 1 riadok1 - stlpec 1

        File.WriteAllLines(LevelGame2Path + "Level02.txt", defaultLines.ToArray());

        defaultLines.Clear();
        defaultLines.Add("SizeGrid = " + 3);
        defaultLines.Add("PersonX = " + 2);
        defaultLines.Add("PersonZ = " + 0);
        defaultLines.Add("Side = " + 2);
        defaultLines.Add("Time = -1");
        defaultLines.Add("Attempts = 12");

        defaultLines.Add("SetRoad = " + 0 + "#" + 0);
        defaultLines.Add("SetApple = " + 1 + "#" + 0 + "#" + 0);
        defaultLines.Add("SetSpotlight = " + 0 + "#" + 0);

        defaultLines.Add("SetRoad = " + 0 + "#" + 1);

        defaultLines.Add("SetRoad = " + 0 + "#" + 2);
        defaultLines.Add("SetApple = " + 1 + "#" + 0 + "#" + 2);
        defaultLines.Add("SetSpotlight = " + 0 + "#" + 2);

        defaultLines.Add("SetRoad = " + 1 + "#" + 0);

        defaultLines.Add("SetRoad = " + 1 + "#" + 2);

        defaultLines.Add("SetRoad = " + 2 + "#" + 0 );
        defaultLines.Add("SetApple = " + 1 + "#" + 2 + "#" + 0);
        defaultLines.Add("SetSpotlight = " + 2 + "#" + 0);

        defaultLines.Add("SetRoad = " + 2 + "#" + 1);

        defaultLines.Add("SetRoad = " + 2 + "#" + 2);
        defaultLines.Add("SetApple = " + 1 + "#" + 2 + "#" + 2);
        defaultLines.Add("SetSpotlight = " + 2 + "#" + 2);

        File.WriteAllLines(LevelGame2Path + "Level03.txt", defaultLines.ToArray());

        // Level04 repeats Level01's grid, road and apple layout but writes Attempts=4 instead of
        // 8.
        defaultLines.Clear();
        defaultLines.Add("SizeGrid=" + 3);
        defaultLines.Add("PersonX=" + 1);
        defaultLines.Add("PersonZ=" + 0);
        defaultLines.Add("Side=" + 2);
        defaultLines.Add("Attempts=4");

        defaultLines.Add("SetRoad=" + 1 + "#" + 0);
        defaultLines.Add("SetRoad=" + 1 + "#" + 1);
        defaultLines.Add("SetRoad=" + 1 + "#" + 2);

        defaultLines.Add("SetApple=" + 6 + "#" + 1 + "#" + 2);
        defaultLines.Add("SetSpotlight=" + 1 + "#" + 2);


        File.WriteAllLines(LevelGame2Path + "Level04.txt", defaultLines.ToArray());

        // Level05 repeats Level02's layout with Attempts 3 instead of 9.
        defaultLines.Clear();
        defaultLines.Add("SizeGrid = " + 3);   //velkost
        defaultLines.Add("PersonX = " + 1);     //riadok robota
        defaultLines.Add("PersonZ = " + 0);     // stlpec robota
        defaultLines.Add("Side = " + 2);        //smer robota : Sever=1, Východ=2, Juh=3, Západ=4
        defaultLines.Add("Time = " + -1);       //casovy limit
        defaultLines.Add("Attempts = " + 3);    //pocet krokov

        defaultLines.Add("SetRoad = " + 0 + "#" + 0);     //nastavenie polička 0 riadok - 0 stlpec
        defaultLines.Add("SetApple = " + 1 + "#" + 0 + "#" + 0);
        defaultLines.Add("SetSpotlight = " + 0 + "#" + 0);


        defaultLines.Add("SetRoad = " + 0 + "#" + 1);     //nastavenie polička 0 riadok - 1 stlpec
        defaultLines.Add("SetApple = " + 1 + "#" + 0 + "#" + 1);   //nastavenie apple 1 Jabĺčko,riadok0 - stlpec 1
        defaultLines.Add("SetSpotlight = " + 0 + "#" + 1);    //nastavenie polaička smeru reflektoru 1 riadok0 - stlpec 1

        defaultLines.Add("SetRoad = " + 1 + "#" + 0);     //nastavenie polička 1 riadok - 0 stlpec
        defaultLines.Add("SetApple = " + 1 + "#" + 1 + "#" + 0);   //nastavenie apple 1 Jablko,riadok1 - stlpec 0
        defaultLines.Add("SetSpotlight = " + 1 + "#" + 0);    //nastavenie polaička smeru reflektoru 1 riadok1 - stlpec 0

        defaultLines.Add("SetRoad = " + 1 + "#" + 1);     //nastavenie polička 1 riadok - 1 stlpec
        defaultLines.Add("SetApple = " + 1 + "#" + 1 + "#" + 1);   //nastavenie apple 1 Jabĺčko, riadok1 - stlpec 1
        defaultLines.Add("SetSpotlight = " + 1 + "#" + 1);    //nastavenie polaička smeru reflektoru 1 riadok1 - stlpec 1

        File.WriteAllLines(LevelGame2Path + "Level05.txt", defaultLines.ToArray());

        // Level06 repeats Level03's layout with Attempts 3 instead of 12.
        defaultLines.Clear();
        defaultLines.Add("SizeGrid = " + 3);
        defaultLines.Add("PersonX = " + 2);
        defaultLines.Add("PersonZ = " + 0);
        defaultLines.Add("Side = " + 2);
        defaultLines.Add("Time = " + -1);       //casovy limit
        defaultLines.Add("Attempts = " + 3);    //pocet krokov

        defaultLines.Add("SetRoad = " + 0 + "#" + 0);
        defaultLines.Add("SetApple = " + 1 + "#" + 0 + "#" + 0);
        defaultLines.Add("SetSpotlight = " + 0 + "#" + 0);

        defaultLines.Add("SetRoad = " + 0 + "#" + 1);

        defaultLines.Add("SetRoad = " + 0 + "#" + 2);
        defaultLines.Add("SetApple = " + 1 + "#" + 0 + "#" + 2);
        defaultLines.Add("SetSpotlight = " + 0 + "#" + 2);

        defaultLines.Add("SetRoad = " + 1 + "#" + 0);

        defaultLines.Add("SetRoad = " + 1 + "#" + 2);

        defaultLines.Add("SetRoad = " + 2 + "#" + 0);
        defaultLines.Add("SetApple = " + 1 + "#" + 2 + "#" + 0);
        defaultLines.Add("SetSpotlight = " + 2 + "#" + 0);

        defaultLines.Add("SetRoad = " + 2 + "#" + 1);

        defaultLines.Add("SetRoad = " + 2 + "#" + 2);
        defaultLines.Add("SetApple = " + 1 + "#" + 2 + "#" + 2);
        defaultLines.Add("SetSpotlight = " + 2 + "#" + 2);

        File.WriteAllLines(LevelGame2Path + "Level06.txt", defaultLines.ToArray());

        // Level07 keeps Level06's layout but gives the four corner apples first fields of 4, 3, 2
        // and 1, going (0,0), (0,2), (2,0), (2,2).
        defaultLines.Clear();
        defaultLines.Add("SizeGrid = " + 3);
        defaultLines.Add("PersonX = " + 2);
        defaultLines.Add("PersonZ = " + 0);
        defaultLines.Add("Side = " + 2);
        defaultLines.Add("Time = " + -1);       //casovy limit
        defaultLines.Add("Attempts = " + 3);    //pocet krokov


        defaultLines.Add("SetRoad = " + 0 + "#" + 0);
        defaultLines.Add("SetApple = " + 4 + "#" + 0 + "#" + 0);
        defaultLines.Add("SetSpotlight = " + 0 + "#" + 0);

        defaultLines.Add("SetRoad = " + 0 + "#" + 1);

        defaultLines.Add("SetRoad = " + 0 + "#" + 2);
        defaultLines.Add("SetApple = " + 3 + "#" + 0 + "#" + 2);
        defaultLines.Add("SetSpotlight = " + 0 + "#" + 2);

        defaultLines.Add("SetRoad = " + 1 + "#" + 0);

        defaultLines.Add("SetRoad = " + 1 + "#" + 2);

        defaultLines.Add("SetRoad = " + 2 + "#" + 0);
        defaultLines.Add("SetApple = " + 2 + "#" + 2 + "#" + 0);
        defaultLines.Add("SetSpotlight = " + 2 + "#" + 0);

        defaultLines.Add("SetRoad = " + 2 + "#" + 1);

        defaultLines.Add("SetRoad = " + 2 + "#" + 2);
        defaultLines.Add("SetApple = " + 1 + "#" + 2 + "#" + 2);
        defaultLines.Add("SetSpotlight = " + 2 + "#" + 2);

        File.WriteAllLines(LevelGame2Path + "Level07.txt", defaultLines.ToArray());


    }
    /// <summary>
    /// Game 3 has one default level.
    /// </summary>
    private void CreateDefaultLevel3()
    {
        // The file is named Level1.txt without zero padding, and SetDefaultSettingsLevels checks
        // for that exact name.
        if (!Directory.Exists(LevelGame3Path))
            Directory.CreateDirectory(LevelGame3Path);

        List<string> defaultLines = new List<string>();
        defaultLines.Clear();
        // Only size, start cell, facing and Attempts are written; unlike the game 1 and game 2
        // defaults, there are no SetRoad lines.
        defaultLines.Add("SizeGrid=" + 25);   //velkost
        defaultLines.Add("PersonX=" + 2);       //riadok robota
        defaultLines.Add("PersonZ=" + 4);       // stlpec robota
        defaultLines.Add("Side=" + 1);       //smer robota : Sever=1, Východ=2, Juh=3, Západ=4

        defaultLines.Add("Attempts=" + -1);    //pocet krokov


        File.WriteAllLines(LevelGame3Path + "Level1.txt", defaultLines.ToArray());

    }

    /// <summary>
    /// Adds up field 4 of every '#' line, across all scenes and levels. For example, lines scoring
    /// 100 and 300 show "SKORE: 400". Without a file, the label keeps whatever text the scene gave
    /// it.
    /// </summary>
    private void LoadSkore()
    {
        if (File.Exists(SkorePath))
        {

            int skore=0;

            List<string> SkoreLines = new List<string>(File.ReadAllLines(SkorePath));
            foreach (string SkoreLine in SkoreLines)
            {
                if (SkoreLine.Contains("#"))
                {
                    var SkoreItems = SkoreLine.Split('#');

                    skore = skore + Convert.ToInt32(SkoreItems[4]);
                }
            }
            TotalSkoreText.text = "SKORE: " + skore;
        }
    }

    /// <summary>
    /// Writes a one-line GameSpeed.txt. Within this class the file is only created, never read.
    /// </summary>
    private void CreateDefaultGameSpeed()
    {
        List<string> defaultLines = new List<string>();
        defaultLines.Add("GameSpeed=1");
        File.WriteAllLines(GameSpeedPath, defaultLines.ToArray());

    }
    
    /// <summary>
    /// Seeds missing defaults. Each check tests one marker file, and the matching Create method
    /// rewrites its whole set. So deleting LevelsGame1/Level01.txt alone makes CreateDefaultLevel1
    /// overwrite Level02 to Level10 too. The player folder itself is not created here, so the first
    /// three writes need ./Players/&lt;name&gt;/ to exist already.
    /// </summary>
    private void SetDefaultSettingsLevels()
    {
        if (!File.Exists(SettingsPath))
        {
            CreateSettings();
        }

        if (!File.Exists(GameSpeedPath))
        {
            CreateDefaultGameSpeed();
        }

        if (!File.Exists(SkorePath))
        {
            // An empty file is enough for the readers: ReadAllLines then returns no lines, the
            // level marks stay empty and no total is added.
            File.WriteAllLines(SkorePath, new List<string>().ToArray());
        }


        // The language folder and file are created together inside CreateDefaultLanguage.
        if (!File.Exists(LanguagesPath + "Slovak.txt"))
        {
            CreateDefaultLanguage();

        }


        if (!File.Exists(LevelGame1Path + "Level01.txt"))
        {
            CreateDefaultLevel1();
        }

        if (!File.Exists(LevelGame2Path + "Level01.txt"))
        {
            CreateDefaultLevel2();
        }

        if (!File.Exists(LevelGame3Path + "Level1.txt"))
        {
            CreateDefaultLevel3();
        }
    }



    /// <summary>
    /// Resets to the home layout and then shows the play menu on top of the still-enabled main
    /// menu.
    /// </summary>
    public void PlayGameMenuPressed()
    {
        SetDefaultCanvases();
        PlayGameMenu.enabled = true;
    }
    public void SettingsMenuPressed()
    {
        SetDefaultCanvases();
        SettingsMenu.enabled = true;
    }

    /// <summary>
    /// Steps the browsed character forward, wrapping 14 to 0, and slides the picker camera one unit
    /// per id. From id 14, Next gives id 0 and camera X 55. PersonID does not change until
    /// SaveSettingsPress.
    /// </summary>
    public void SelectCharNext()
    {
        PersonIDTemp++;
        if (PersonIDTemp == 15)
        {
            PersonIDTemp = 0;
        }
        SelectCharCamera.transform.position = new Vector3(DefaultCameraPosition_X-PersonIDTemp, SelectCharCamera.transform.position.y, SelectCharCamera.transform.position.z);
    }

    /// <summary>
    /// Empties Skore.txt but keeps the file. TotalSkoreText and the level marks still show the old
    /// values until Start runs again.
    /// </summary>
    public void DeleteSkore()
    {
        if(File.Exists(SkorePath))
        File.WriteAllLines(SkorePath, new List<string>().ToArray());
    }

    /// <summary>
    /// The character is committed only when this is invoked in the frame the left mouse button is
    /// released, because SaveSettingsPress checks for that. SetDefaultCanvases closes the picker
    /// either way.
    /// </summary>
    public void AcceptCharIndex()
    {
            SaveSettingsPress();
            SetDefaultCanvases();
    }

    /// <summary>
    /// Steps backward with the mirror-image wrap, 0 to 14, which gives camera X 41.
    /// </summary>
    public void SelectCharPrevious()
    {
        PersonIDTemp--;
        if (PersonIDTemp == -1)
        {
            PersonIDTemp = 14;
        }
        SelectCharCamera.transform.position = new Vector3(DefaultCameraPosition_X - PersonIDTemp, SelectCharCamera.transform.position.y, SelectCharCamera.transform.position.z);
    }

    /// <summary>
    /// Browsing starts from the committed character. SetDefaultCanvases runs first and turns the
    /// main menu and dance camera on, so the lines after it must switch them off again.
    /// </summary>
    public void SelectCharMenuPressed()
    {
        PersonIDTemp = PersonID;

        SetDefaultCanvases();
        SelectCharMenu.enabled = true;
        MainMenu.enabled = false;
        DanceCamera.enabled = false;
        SelectCharCamera.enabled = true;
        SelectCharCamera.transform.position = new Vector3(DefaultCameraPosition_X - PersonIDTemp, SelectCharCamera.transform.position.y, SelectCharCamera.transform.position.z);
    }

    /// <summary>
    /// Guarded by Input.GetMouseButtonUp(0), which is true only in the frame the left button is
    /// released. Called at any other time, the method does nothing at all.
    /// </summary>
    public void SaveSettingsPress()
    {
        if (Input.GetMouseButtonUp(0))
        {

                // Commits the picked character before saving, so Settings.txt stores the new
                // PersonID. The character left keeps no dance flag, so it dances again when picked.
                animator[PersonID].SetBool("ISPlay", false);
                PersonID = PersonIDTemp;


                // Writing and then rereading applies the file's values and retargets the camera.
                // LoadLanguages rebuilds the language list and keeps the saved choice.
                SaveSettingsToList();
                LoadSettings();
                LoadLanguages();
                SetDefaultCanvases();

            // Every character is first moved out to (36, -232, 200), then only the chosen one
            // returns to the start position, so exactly that one stands in view.
            foreach (GameObject Winner in Winners)
            {
                Winner.transform.position = new Vector3(36, -232f, 200);
            }
            Winners[PersonID].transform.position = new Vector3(startPosition_X, startPosition_Y, startPosition_Z);


            // Repeats the targeting LoadSettings just did, now after the characters have moved.
            cameraMulti = handCamera.GetComponent<HandHeldCam>();
            cameraMulti.SetTarget(Winners[PersonID].transform);

            cameraMultiTarget = handCamera.GetComponent<TargetFieldOfView>();
            cameraMultiTarget.SetTarget(Winners[PersonID].transform);
        }

    }

    /// <summary>
    /// The dropdown position is written to Settings.txt as LevelIndex before the switch, because
    /// leaving the scene discards this object's fields.
    /// </summary>
    public void PlayScenePressed_1()
    {
        LevelIndex = Game1_Dropdown.value;
        SaveSettingsToList();
        SceneManager.LoadScene("Game1");
    }

    /// <summary>
    /// Hides the main menu and shows the level-creation choice in its place.
    /// </summary>
    public void SelectCreatedLevelsPressed()
    {
        SetDefaultCanvases();
        MainMenu.enabled = false;
        SelectCreatingLevelMenu.enabled = true;

    }

    /// <summary>
    /// Loads the CreateGameLevel2 scene without saving settings first, unlike the play buttons.
    /// </summary>
    public void CreatingLevelPressed()
    {
        SceneManager.LoadScene("CreateGameLevel2");
    }

    /// <summary>
    /// Loads the CreateGameLevel1 scene, likewise without saving settings.
    /// </summary>
    public void CreatingLevel1Pressed()
    {
        SceneManager.LoadScene("CreateGameLevel1");
    }

    /// <summary>
    /// Same as PlayScenePressed_1, but for the game 2 dropdown and the Game2 scene.
    /// </summary>
    public void PlayScenePressed_2()
    {
        LevelIndex = Game2_Dropdown.value;
        SaveSettingsToList();
        SceneManager.LoadScene("Game2");
    }

    /// <summary>
    /// Same pattern for game 3; its dropdown entries are plain file names.
    /// </summary>
    public void PlayScenePressed_3()
    {
        LevelIndex = Game3_Dropdown.value;
        SaveSettingsToList();
        SceneManager.LoadScene("Game3");
    }

    /// <summary>
    /// Shows the raw lines of Skore.txt. Unlike the other menu handlers it does not call
    /// SetDefaultCanvases, so the score canvas opens on top of whatever is visible. ReadAllLines
    /// throws if the file is missing.
    /// </summary>
    public void SkorePresses()
    {
        SkoreMenu.enabled = true;

        SkoreContetnt.text = (string.Empty);
        List<string> SkoreLines = new List<string>(File.ReadAllLines(SkorePath));
        foreach (string SkoreLine in SkoreLines)
        {
            SkoreContetnt.text += SkoreLine + "\n";
        }
    }

    /// <summary>
    /// Shows the exit confirmation over the home layout.
    /// </summary>
    public void ExitMenuPressed()
    {
        SetDefaultCanvases();
        ExitMenu.enabled = true;
    }

    /// <summary>
    /// Application.Quit has no effect while running inside the Unity editor.
    /// </summary>
    public void ExitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Loads the SelectPlayer scene without writing settings, so volume changes made since the last
    /// save are not kept.
    /// </summary>
    public void BackToPlayerMenu()
    {
        SceneManager.LoadScene("SelectPlayer");
    }



}
