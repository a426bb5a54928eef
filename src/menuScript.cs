/*
 * Runs the main menu scene by switching canvas enabled flags so the right panel is visible, and
 * keeps its state in plain key=value text files. Start creates the folders, default level files,
 * default language file and Settings.txt when they are missing. It then reads Settings.txt and
 * builds the language dropdown, so ProgrammingLanguage already holds the saved name when the
 * dropdown picks its entry. The language editor loads a language file into ten input fields and
 * writes them back with the same keys. Starting the game picks a level path, rewrites Settings.txt
 * and loads another scene.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Drives the main menu: shows one canvas at a time, loads and saves Settings.txt, edits
/// command-language files in ./Languages and starts the game or level-editor scene.
/// </summary>
public class menuScript : MonoBehaviour {

    #region Variables
    public Text BadPass;
    public InputField PasswordInput;
    public Text BadPass2;
    public InputField PasswordInput2;
    public Button createLevelButton;
    public Canvas createLevelMenu;

    public Canvas quitMenu;
    public Canvas startMenu;
    public Canvas settingsMenu;
    public Canvas loadPLMenu;
    public Canvas createPLMenu;
    public Canvas createPLPasswordMenu;

    public Dropdown dropdownLanguages;
    public Dropdown dropdownLoadPL;

    public InputField IFName;
    public InputField IFGo;
    public InputField IFLeft;
    public InputField IFLeftSide;
    public InputField IFRight;
    public InputField IFRightSide;
    public InputField IFRepeat;
    public InputField IFRepeatBegin;
    public InputField IFRepeatEnd;
    public InputField IFGetApple;

    public Button quitButton;
    public Button startButton;

    public Toggle Camera_3D_Toggle;
    public Toggle ProgrammingType_Toggle;
    public Toggle under_Togglee;
    public Toggle helper_Togglee;

    List<string> SettingsLines;
    List<string> LevelPaths;
    List<string> SettingsPL;

    static string SettingsPath = @"./Settings.txt";
    string ProgrammingLanguage;
    string LevelPath = @"./Levels/Level1.txt";
    #endregion

    #region Dependencies
    // Use this for initialization
    void Start () {
        // GetComponent<Canvas>() returns a Canvas on the same GameObject, so these lines keep the
        // inspector references; apart from the start menu, every canvas then starts hidden.
        quitMenu = quitMenu.GetComponent<Canvas>();
        settingsMenu = settingsMenu.GetComponent<Canvas>();
        startMenu = startMenu.GetComponent<Canvas>();
        quitButton = quitButton.GetComponent<Button>();
        startButton = startButton.GetComponent<Button>();
        quitMenu.enabled = false;
        startMenu.enabled = true;
        settingsMenu.enabled = false;
        createLevelMenu.enabled = false;
        loadPLMenu.enabled = false;
        createPLMenu.enabled = false;
        BadPass.enabled = false;
        BadPass2.enabled = false;
        createPLPasswordMenu.enabled = false;
        // CheckAll must run before CreateDefaultLevels, which writes into ./Levels and
        // ./LevelsUnder; File.WriteAllLines throws if those folders do not exist.
        CheckAll();
        ButtonsON();
        // Allocated here, before the defaults and LoadSettings, which read and refill these lists.
        SettingsLines = new List<string>(5);
        SettingsPL = new List<string>(9);
        LevelPaths = new List<string>(100);
        CreateDefaultLevels();
        CreateDefaultSettings();
        // LoadSettings follows CreateDefaultSettings so a first run reads the defaults just
        // written. It precedes LoadLanguages, which preselects the entry matching
        // ProgrammingLanguage.
        LoadSettings();
        LoadLanguages();
    }

    void CreateDirectory(string name)
    {
        if (!Directory.Exists(name)) {
           Directory.CreateDirectory(name);
        }
    }

    void CreateDefaultLanguage()
    {
        // Written only when missing, so edits to this language survive restarts. The Repeat value
        // holds three parts separated by '#', which LoadPL splits into three fields.
        if (!File.Exists(@"./Languages/Slovak.txt")) {
            List<string> SettingsList = new List<string>();
            SettingsList.Add("GO=dopredu");
            SettingsList.Add("Left=vlavo");
            SettingsList.Add("LeftSide=vlavobok");
            SettingsList.Add("Right=vpravo");
            SettingsList.Add("RightSide=vpravobok");
            SettingsList.Add("Repeat=opakuj#[#]");
            SettingsList.Add("GetApple=zobrat");
            File.WriteAllLines(@"./Languages/Slovak.txt", SettingsList.ToArray());
        }
    }

    void WriteToFile(List<string> Temp, string name)
    {
        File.WriteAllLines(name, Temp.ToArray());
    }

    void CreateDefaultLevels()
    {
        List<string> LevelLines = new List<string>();
        LevelLines.Add("N=4");
        LevelLines.Add("PersonX=1");
        LevelLines.Add("PersonY=1");
        LevelLines.Add("SetApple=1#1#2");
        LevelLines.Add("Attempts=-1");
        // Both folders get a Default.txt and a Level01.txt with the same five keys; the two sets
        // differ only in the SetApple value. Existing files are never overwritten.
        if (!File.Exists(@"./Levels/Default.txt")) {
            WriteToFile(LevelLines, @"./Levels/Default.txt");
        }
        if (!File.Exists(@"./Levels/Level01.txt")) {
            WriteToFile(LevelLines, @"./Levels/Level01.txt");
        }

        LevelLines.Clear();
        LevelLines.Add("N=4");
        LevelLines.Add("PersonX=1");
        LevelLines.Add("PersonY=1");
        LevelLines.Add("SetApple=1#1#1");
        LevelLines.Add("Attempts=-1");
        if (!File.Exists(@"./LevelsUnder/Default.txt")) {
            WriteToFile(LevelLines, @"./LevelsUnder/Default.txt");
        }
        if (!File.Exists(@"./LevelsUnder/Level01.txt")) {
            WriteToFile(LevelLines, @"./LevelsUnder/Level01.txt");
        }
    }


    void CreateDefaultSettings()
    {
        // Runs only on a first run. Missing keys are never added to an existing file, so
        // LoadSettings leaves a toggle at its scene value when its line is absent.
        if (!File.Exists(@"./Settings.txt")) {
            SettingsLines.Clear();
            SettingsLines.Add("Camera 3D=True");
            SettingsLines.Add("Programming Type=False");
            SettingsLines.Add("Level=./LevelsUnder/Level01.txt");
            SettingsLines.Add("LevelIndex=1");
            SettingsLines.Add("Under=True");
            SettingsLines.Add("ProgrammingLanguage=Slovak");
            SettingsLines.Add("Helper=True");
            File.WriteAllLines(SettingsPath, SettingsLines.ToArray());
        }
    }

    void CheckAll()
    {
        CreateDirectory(@"./Levels");
        CreateDirectory(@"./LevelsUnder");
        CreateDirectory(@"./Languages");
        CreateDefaultLanguage();
    }

    void ButtonsON()
    {
        startButton.enabled = true;
        quitButton.enabled = true;
    }

    void ButtonsOff()
    {
        startButton.enabled = false;
        quitButton.enabled = false;
    }

    void LoadPL()
    {

        // Keys are found by substring. "LeftSide=" does not contain "Left=", so the left and right
        // pairs do not overwrite each other. A missing file or key leaves that field's text
        // unchanged. The Name line is never read; the name field is filled from
        // ProgrammingLanguage.
        string path = @"./Languages/" + ProgrammingLanguage + ".txt";
        
        IFName.text = ProgrammingLanguage;
        if (File.Exists(path)) {
            // SettingsLines is reused here as a buffer and replaces the settings lines.
            // SaveSettingsToList clears and rebuilds it before any write, so Settings.txt on disk
            // is unaffected.
            SettingsLines = new List<string>(File.ReadAllLines(path));
            foreach (string l in SettingsLines)
            {
                if (l.Contains("GO="))
                {
                    IFGo.text = l.Replace("GO=", string.Empty);
                }
                if (l.Contains("Left="))
                {
                    IFLeft.text = l.Replace("Left=", string.Empty);
                }
                if (l.Contains("LeftSide="))
                {
                    IFLeftSide.text = l.Replace("LeftSide=", string.Empty);
                }
                if (l.Contains("Right="))
                {
                    IFRight.text = l.Replace("Right=", string.Empty);
                }
                if (l.Contains("RightSide="))
                {
                    IFRightSide.text = l.Replace("RightSide=", string.Empty);
                }
                if (l.Contains("GetApple="))
                {
                    IFGetApple.text = l.Replace("GetApple=", string.Empty);
                }
                if (l.Contains("Repeat="))
                {
                    // Expects at least two '#' separators. For example, "opakuj#[#]" yields
                    // "opakuj", "[" and "]"; with fewer parts, parts[1] or parts[2] throws.
                    string[] parts = l.Replace("Repeat=", string.Empty).Split('#');
                    IFRepeat.text = parts[0];
                    IFRepeatBegin.text = parts[1];
                    IFRepeatEnd.text = parts[2];
                }
            }
        }
    }
    #endregion

    #region CreatePL
    /// <summary>
    /// Reached from Confirm2 after a matching password; it swaps the password canvas for the editor
    /// and prefills the editor fields.
    /// </summary>
    void CreatePLMenu()
    {
        createPLMenu.enabled = true;
        createPLPasswordMenu.enabled = false;
        LoadPL();
    }

    /// <summary>
    /// A mismatch shows the BadPass2 message and keeps the password canvas open for another try.
    /// </summary>
    public void Confirm2()
    {
        if (PasswordInput2.text == "PASSWORD_PLACEHOLDER")
        {
            BadPass2.enabled = false;
            CreatePLMenu();
        }
        else
        {
            BadPass2.enabled = true;
        }
    }

    public void CreatePLPress()
    {
        createPLPasswordMenu.enabled = true;
    }

    public void SavePL()
    {
        // All ten fields must be non-empty. Otherwise nothing is written and the editor stays
        // open.
        if (IFName.text != string.Empty && IFGetApple.text != string.Empty
            && IFLeftSide.text != string.Empty && IFLeft.text != string.Empty
            && IFGo.text != string.Empty && IFRepeatEnd.text != string.Empty
            && IFRepeatBegin.text != string.Empty && IFRepeat.text != string.Empty
            && IFRight.text != string.Empty && IFRightSide.text != string.Empty)
        {
            // The file name comes straight from the name field, so saving under an existing name
            // overwrites that language file.
            string name = @"./Languages/" + IFName.text + ".txt";

            // Becomes the current language, so the next LoadLanguages or LoadPLToDropDown call
            // preselects the new file.
            ProgrammingLanguage = IFName.text;


            SettingsPL.Clear();

            SettingsPL.Add("Name=" + IFName.text);
            SettingsPL.Add("GO=" + IFGo.text);
            SettingsPL.Add("Left=" + IFLeft.text);
            SettingsPL.Add("LeftSide=" + IFLeftSide.text);
            SettingsPL.Add("Right=" + IFRight.text);
            SettingsPL.Add("RightSide=" + IFRightSide.text);
            SettingsPL.Add("GetApple=" + IFGetApple.text);
            // Joined with '#' in the order LoadPL splits it. For example, fields "opakuj", "[" and
            // "]" are written as "Repeat=opakuj#[#]" and read back unchanged.
            SettingsPL.Add("Repeat=" + IFRepeat.text + "#" + IFRepeatBegin.text + "#" + IFRepeatEnd.text);
            File.WriteAllLines(name, SettingsPL.ToArray());


            createPLMenu.enabled = false;
        }
    }
    #endregion

    #region QUIT
    public void QuitPress()
    {
        // The start and quit buttons stay disabled until NoPress or another handler calls
        // ButtonsON.
        quitMenu.enabled = true;
        ButtonsOff();
        createLevelMenu.enabled = false;
    }
    #endregion

    #region Settings
    /// <summary>
    /// Lists every .txt in ./Languages as an option and preselects the saved language. If none
    /// matches, index 0 is used.
    /// </summary>
    void LoadLanguages()
    {
        string[] files = Directory.GetFiles(@"./Languages/","*.txt");
        dropdownLanguages.options.Clear();

        int Index = 0;
        int Iter = 0;
        foreach (string s in files) {
            // Strips the folder prefix and extension. For example, "./Languages/Slovak.txt"
            // becomes "Slovak".
            string option = s.Replace(@"./Languages/", string.Empty).Replace(".txt", string.Empty);
            dropdownLanguages.options.Add(new Dropdown.OptionData() { text = option });
            if (ProgrammingLanguage == option) {
                Index = Iter;
            }
            Iter += 1;
        }
        dropdownLanguages.value = 1;
        dropdownLanguages.value = Index;
        // When no file name matched, Index stays 0 and the first listed file becomes the current
        // language.
        ProgrammingLanguage = dropdownLanguages.options[dropdownLanguages.value].text;
    }

    public void SettingsPress()
    {
        settingsMenu.enabled = true;
        LoadLanguages();
        ButtonsOff();
    }

    public void NoSettingsPress()
    {
        settingsMenu.enabled = false;
        ButtonsON();
    }

    public void LoadSettings()
    {
        // Each key is matched by substring, and "Level=" does not match "LevelIndex=…", so
        // LevelIndex is never read. Convert.ToBoolean accepts "True" or "False" in any letter case
        // and throws FormatException on other text. Keys absent from the file leave their toggle
        // or field unchanged.
        if (File.Exists(SettingsPath)) {
            SettingsLines = new List<string>(File.ReadAllLines(SettingsPath));
            foreach (string s in SettingsLines) {
                if (s.Contains("Camera 3D=")) {
                    Camera_3D_Toggle.isOn = System.Convert.ToBoolean(s.Replace("Camera 3D=", string.Empty));
                }
                if (s.Contains("Programming Type=")) {
                    ProgrammingType_Toggle.isOn = System.Convert.ToBoolean(s.Replace("Programming Type=", string.Empty));
                }
                if (s.Contains("Level=")) {
                    LevelPath = s.Replace("Level=", string.Empty);
                }
                if (s.Contains("Under=")) {
                    under_Togglee.isOn = System.Convert.ToBoolean(s.Replace("Under=", string.Empty));
                }
                if (s.Contains("ProgrammingLanguage=")) {
                    ProgrammingLanguage = s.Replace("ProgrammingLanguage=", string.Empty);
                }
                if (s.Contains("Helper="))
                {
                    helper_Togglee.isOn = System.Convert.ToBoolean(s.Replace("Helper=", string.Empty));
                }
            }

        }
    }

    /// <summary>
    /// Rewrites the whole file. LevelIndex is always written as 0, the first level, and the
    /// language is taken from the dropdown, not the field.
    /// </summary>
    public void SaveSettingsToList()
    {
        SettingsLines.Clear();
        SettingsLines.Add("Camera 3D=" + Camera_3D_Toggle.isOn.ToString());
        SettingsLines.Add("Programming Type=" + ProgrammingType_Toggle.isOn.ToString());
        SettingsLines.Add("Level=" + LevelPath);
        SettingsLines.Add("LevelIndex=0");
        SettingsLines.Add("Under=" + under_Togglee.isOn.ToString());
        SettingsLines.Add("ProgrammingLanguage=" + dropdownLanguages.options[dropdownLanguages.value].text);
        SettingsLines.Add("Helper=" + helper_Togglee.isOn.ToString());
        File.WriteAllLines(SettingsPath, SettingsLines.ToArray());
    }

    public void SavePress()
    {
        SaveSettingsToList();
        settingsMenu.enabled = false;
        ButtonsON();
    }

    /// <summary>
    /// Closes the language editor without writing anything; SavePL is the handler that writes the
    /// file.
    /// </summary>
    public void SaveProgrammingLanguage()
    {
        createPLMenu.enabled = false;
        ButtonsON();
    }
    #endregion
    #region LoadPL
    /// <summary>
    /// Builds the same file list as LoadLanguages, but for the load dialog, and leaves
    /// ProgrammingLanguage unchanged; PLLoadPress reads the chosen option.
    /// </summary>
    void LoadPLToDropDown()
    {
        string[] files = Directory.GetFiles(@"./Languages/", "*.txt");
        dropdownLoadPL.options.Clear();

        int Index = 0;
        int Iter = 0;
        foreach (string s in files) {
            string option = s.Replace(@"./Languages/", string.Empty).Replace(".txt", string.Empty);
            dropdownLoadPL.options.Add(new Dropdown.OptionData() { text = option });
            if (ProgrammingLanguage == option) {
                Index = Iter;
            }
            Iter += 1;
        }
        dropdownLoadPL.value = 1;
        dropdownLoadPL.value = Index;
    }
    public void PLLoadPress()
    {
        // Only ProgrammingLanguage and the editor fields change here; Settings.txt is not
        // rewritten.
        ProgrammingLanguage = dropdownLoadPL.options[dropdownLoadPL.value].text;
        LoadPL();
        loadPLMenu.enabled = false;
    }
    
    public void PLPress()
    {
        loadPLMenu.enabled = true;
        LoadPLToDropDown();
    }

    public void PLNoPress()
    {
        loadPLMenu.enabled = false;
    }
    #endregion

    /// <summary>
    /// A shared cancel handler that hides the quit, create-level, language-editor and password
    /// canvases and re-enables the main buttons.
    /// </summary>
    public void NoPress()
    {
        quitMenu.enabled = false;
        createLevelMenu.enabled = false;
        createPLMenu.enabled = false;
        createPLPasswordMenu.enabled = false;
        ButtonsON();
    }

    /// <summary>
    /// Picks the first file in ./Levels. When the under toggle is off, the first file in
    /// ./LevelsUnder is used instead. If the folder is empty, LevelPath stays empty.
    /// </summary>
    public void StartGame()
    {
        quitMenu.enabled = false;
        startMenu.enabled = false;
        // Cleared first, so an empty folder leaves LevelPath empty instead of keeping the path
        // read from Settings.txt.
        LevelPath = string.Empty;
        LevelPaths.Clear();
        LevelPaths.AddRange(Directory.GetFiles(@"./Levels/", "*.txt"));
        if (LevelPaths.Count > 0) {
            // This is the first entry Directory.GetFiles returns. .NET does not guarantee that
            // order, so which file comes first depends on the file system.
            LevelPath = LevelPaths[0];
        }
        if (!under_Togglee.isOn) {
            LevelPath = string.Empty;
            LevelPaths.Clear();
            LevelPaths.AddRange(Directory.GetFiles(@"./LevelsUnder/", "*.txt"));
            if (LevelPaths.Count > 0) {
                LevelPath = LevelPaths[0];
            }
        }
        // Persists the chosen LevelPath, together with LevelIndex=0, before the scene change.
        SaveSettingsToList();
        // Removes any Commands.txt left in the working folder before the game scene loads.
        if (File.Exists(@"./Commands.txt")) {
            File.Delete(@"./Commands.txt");
        }
        UnityEngine.SceneManagement.SceneManager.LoadScene("Scene_Game");
    }


    public void CreateLevelPress()
    {
        // Shows the level-editor password prompt; Confirm checks the entry and, on a match,
        // CreateLevel loads the editor scene.
        quitMenu.enabled = false;
        createLevelMenu.enabled = true;
        ButtonsON();
    }

    public void Confirm()
    {
        if (PasswordInput.text == "PASSWORD_PLACEHOLDER") {
            BadPass.enabled = false;
            CreateLevel();
        } else {
            BadPass.enabled = true;
        }
    }

    public void CreateLevel()
    {
        quitMenu.enabled = false;
        startMenu.enabled = false;
        BadPass.enabled = false;
        createLevelMenu.enabled = false;
        // Unlike StartGame, this path loads its scene without saving settings first.
        UnityEngine.SceneManagement.SceneManager.LoadScene("Scene_CreateLevel");
    }

    public void ExitGame()
    {
        // Application.Quit has no effect in the Unity editor, only in a built player.
        Application.Quit();
    }
}
