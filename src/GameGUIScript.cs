/*
 * Runs one level of a grid puzzle in Unity. It reads the player name, settings and a level file
 * from text files under ./Players and ./LevelsGame1, builds the board of tiles, roads, treasures
 * and spotlights, and places the chosen character. A program comes in as typed command words or
 * through icon buttons: InputDo checks it with Parse and Fits, compiles it into the 100-cell
 * integer list mem, and Update then runs one instruction each time the walk coroutine has set
 * completed back to true. Taking the last treasure, or sending a program with no commands left,
 * ends the level, writes the score files and shows the win or loss canvas. The help features run a
 * best-first search over TemplatePlane cells and play the route back as arrows or as real moves.
 * Start must load the settings before building the grid, because the settings pick the level index
 * and bind the character that BuildGrid moves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.ThirdPerson;
using System.IO;
using UnityEngine.EventSystems;
using UnityStandardAssets.Cameras;


/// <summary>
/// One MonoBehaviour holds the UI wiring, file I/O, the command compiler and interpreter, and the
/// path search. Most methods pass data through fields rather than parameters, so the order of
/// Awake, Start, Update, OnGUI and the UI callbacks decides what each method sees.
/// </summary>
public class GameGUIScript : MonoBehaviour
{
    public Image HelpImage;
    /// <summary>
    /// Marker placed on the cell in front of a treasure during the arrow help; it is parked at
    /// (999, 999, 999) at other times.
    /// </summary>
    public GameObject TreasureTexture;
    /// <summary>
    /// Arrow marker laid on each route cell during the arrow help; its Y rotation is set to point
    /// at the next cell.
    /// </summary>
    public GameObject ArrowTexture;

    public Button SettingsButton;                   //Ovladanie v hracej ploche
    public Button ExitButton;
    public Button WalkButton;
    public Button LeftButton;
    public Button RightButton;
    public Button GetButton;
    public Button CycleButton;
    /// <summary>
    /// SetIconProgrammingType moves this button one button width right of CycleButton when the icon
    /// buttons are shown, or onto WalkButton's spot when they are hidden.
    /// </summary>
    public Button StopButton;
    public Button BigHelpButton;
    public Button HelpButton_Experiment;
    public Button HelpButton;
    public Button RepeatLevelButton;
    public Button StopHelpButton;

    /// <summary>
    /// Top-down camera kept 20 units above the character. It is on when the 3D camera setting is
    /// off, and during the arrow help.
    /// </summary>
    public Camera handCamera2D;

    /// <summary>
    /// Playable characters and their winner models. LoadPersons puts them into parallel lists of
    /// fifteen entries indexed by PersonID, so list index 13 is Person_15 and index 14 is
    /// Person_16.
    /// </summary>
    public GameObject Person_1;
    public GameObject Person_Winner_1;

    public GameObject Person_2;
    public GameObject Person_Winner_2;

    public GameObject Person_3;
    public GameObject Person_Winner_3;

    public GameObject Person_4;
    public GameObject Person_Winner_4;

    public GameObject Person_5;
    public GameObject Person_Winner_5;

    public GameObject Person_6;
    public GameObject Person_Winner_6;

    public GameObject Person_7;
    public GameObject Person_Winner_7;
    public GameObject Person_8;
    public GameObject Person_Winner_8;

    public GameObject Person_9;
    public GameObject Person_Winner_9;

    public GameObject Person_10;
    public GameObject Person_Winner_10;

    public GameObject Person_11;
    public GameObject Person_Winner_11;

    public GameObject Person_12;
    public GameObject Person_Winner_12;

    public GameObject Person_13;
    public GameObject Person_Winner_13;

    public GameObject Person_15;
    public GameObject Person_Winner_15;

    public GameObject Person_16;
    public GameObject Person_Winner_16;

    /// <summary>
    /// Prefabs instantiated once per cell by SetPlane and SetRoad at the cell's world position.
    /// </summary>
    public GameObject Plane_Template;
    public GameObject PlaneRoad_Template;
    public Canvas ExitMenu;
    public Canvas WinMenu;
    public Canvas LooseMenu;
    public Canvas SettingsMenu;
    /// <summary>
    /// Canvas of the repeat editor. While it is open, cycleMenuSelected makes the icon button
    /// handlers add icons instead of running commands.
    /// </summary>
    public Canvas CycleMeu;

    /// <summary>
    /// Cells per side of the square board. BuildGrid overwrites it from the level file's SizeGrid=
    /// line and sizes Planes with it.
    /// </summary>
    public System.Int32 SizeGrid = 10;

    public GameObject Treasure;
    public GameObject GodRays;
    /// <summary>
    /// Prefab that SetSpotLight places over a cell. GetTreasure removes a treasure only when one of
    /// these stands on the character's own cell.
    /// </summary>
    public GameObject SpotLight;

    /// <summary>
    /// Added to Animators in the same order as the Person fields, so Animators[PersonID] is the
    /// animator the win sequence drives.
    /// </summary>
    public Animator animator_1;
    public Animator animator_2;
    public Animator animator_3;
    public Animator animator_4;
    public Animator animator_5;
    public Animator animator_6;
    public Animator animator_7;
    public Animator animator_8;
    public Animator animator_9;
    public Animator animator_10;
    public Animator animator_11;
    public Animator animator_12;
    public Animator animator_13;
    public Animator animator_15;
    public Animator animator_16;
    /// <summary>
    /// Effect shown on a win; BuildGrid hides it and places it over cell (1, 1).
    /// </summary>
    public GameObject FireWorks;

    /// <summary>
    /// Text input for typed programs. Its change listener drives autocompletion, and the up and
    /// down arrow keys replace its text with entries from the history.
    /// </summary>
    public InputField InputFieldText;
    public ScrollRect InputReport;
    public Scrollbar InputScrollBarVertic;
    /// <summary>
    /// Log of accepted programs and messages; AddToReport appends one line per call.
    /// </summary>
    public Text Report;

    /// <summary>
    /// Shows the number of commands left; it is hidden when the level allows unlimited commands.
    /// </summary>
    public Text textAttempts;
    public GameObject imageAttempts;

    /// <summary>
    /// Countdown text. Update strips its own prefix and reads the text back to decide when to stop
    /// counting, so the prefix written there and the one removed there must match.
    /// </summary>
    public Text textTime;
    public GameObject imageTime;
    /// <summary>
    /// Set by the stop button. Each help coroutine checks it before every step, and once it is set
    /// ends the run and restores the board.
    /// </summary>
    private Boolean StopHelpMenu = false;

    /// <summary>
    /// Repeat count that ApplyRepeat puts into the generated program.
    /// </summary>
    public Slider RepeatSlider;
    public Text LabelRepeatText;

    public Image image;
    /// <summary>
    /// Icon templates cloned into the repeat editor and the help panel.
    /// </summary>
    public Button WalkButton_Clone;
    public Button LeftButton_Clone;
    public Button RightButton_Clone;
    public Button GetTreasureButton_Clone;

    /// <summary>
    /// Settings controls. LoadSettings sets them from the settings file and SaveSettingsToList
    /// writes their states back.
    /// </summary>
    public Toggle HelperToggle;
    public Toggle Camera3DToggle;
    public Toggle IconTypeToggle;
    public Toggle ProgrammingTextTypeToggle;
    public Toggle ToolTipToggle;
    public Dropdown ProgrammingLangDropdown;
    /// <summary>
    /// Cheat-sheet labels that SetProgrammingLanguage fills with the current command words.
    /// </summary>
    public Text HelperProgrammingNameText;
    public Text HelperGoText;
    public Text HelperLeftText;
    public Text HelperLeftSideText;
    public Text HelperRightText;
    public Text HelperRightSideText;
    public Text HelperGetText;
    public Text HelperRepeatText;
    public Canvas Helper;

    /// <summary>
    /// Awake replaces this with the source kept from the first level, so volume changes reach the
    /// music that is actually playing.
    /// </summary>
    public AudioSource Music;

    public Text MusicVolemuTextPercent;
    public Slider MusicVolumeSlider;

    public Text EffectsVolemuTextPercent;
    public Slider EffectsVolumeSlider;

    public Text GameSpeedText;
    public Slider GameSpeedSlider;
    /// <summary>
    /// Place badges on the end canvas; AddToSkore leaves exactly one of the three active.
    /// </summary>
    public GameObject imageThirdPlace;
    public GameObject imageSecondPlace;
    public GameObject imageFirstPlace;
    public Text SkoreText;

    /// <summary>
    /// Tooltip images. Start saves their positions so that EnableTriggerButtons can put them back
    /// after DisableTriggerButtons has moved them away.
    /// </summary>
    public GameObject ToolTipImageLeft;
    public GameObject ToolTipImageMiddle;
    public GameObject ToolTipImageRight;

    /// <summary>
    /// Active character, picked by PersonID in LoadSettings and made visible there.
    /// </summary>
    private GameObject Person;
    private GameObject Person_Winner;
    /// <summary>
    /// Index into Persons, Persons_Winner and Animators; 0 to 14 are valid for the fifteen entries
    /// LoadPersons adds.
    /// </summary>
    private int PersonID = 2;
    private List<GameObject> Persons;
    private List<GameObject> Persons_Winner;
    private List<Animator> Animators;
    private float DefaultPersonPosition_X = 0f;
    /// <summary>
    /// Winner models wait 500 units below the board until the win sequence moves one of them onto
    /// the character's spot.
    /// </summary>
    private float DefaultPersonPosition_Y = -500f;
    private float DefaultPersonPosition_Z = 0f;



    /// <summary>
    /// Volumes from 0 to 1 as set by the sliders. They are shown as percentages and saved by
    /// SaveSettingsToList.
    /// </summary>
    private double MusicVolume = 1;
    private double EffectsVolume = 1;
    /// <summary>
    /// World point the board is centred on. BuildGrid derives the world position of cell (0, 0)
    /// from it; cell X grows along +x and cell Z along -z.
    /// </summary>
    System.Int32 GridCenterPosition_X = 20;
    System.Int32 GridCenterPosition_Z = 40;
    /// <summary>
    /// Size of one grid cell in world units. Several places turn a world position back into a cell
    /// by dividing by it.
    /// </summary>
    System.Int32 width = 2;
    /// <summary>
    /// Heights of tiles, treasures and the character; Walk and movePlayer keep the character on
    /// Height_Y while it moves.
    /// </summary>
    float Height_Y = 4.6f;
    float Treasure_Y = 5.0f;
    float PersonY = 4.7f;
    /// <summary>
    /// False while movePlayer runs. Walk, Left, Right, GetTreasure and the interpreter in Update do
    /// nothing until it is true again, which keeps commands from overlapping.
    /// </summary>
    Boolean completed = true;

    /// <summary>
    /// Controller of the active character, bound in LoadSettings; its transform position is what
    /// all grid calculations read as the character's place.
    /// </summary>
    ThirdPersonCharacter thirdPersonScript;
    /// <summary>
    /// Follow camera of the 3D rig. LoadSettings aims it at the character, and the win sequence
    /// aims it at the winner model.
    /// </summary>
    public UnityStandardAssets.Cameras.AutoCam cameraMulti { get; private set; }
    Transform playerTransform;
    Transform playerTransform_Winner;

    GameObject handCamera3D;


    /// <summary>
    /// World coordinates of cell (0, 0). With SizeGrid 10, X = 20 - 5 * 2 = 10 and Z = 40 + 5 * 2 =
    /// 50, so cell (3, 2) sits at world x 16, z 46.
    /// </summary>
    int GridStartPosition_X;
    int GridStartPosition_Z;
    /// <summary>
    /// Facing of the character: 0 is +z world (cell Z decreasing), 1 is +x (cell X increasing), 2
    /// is -z and 3 is -x. Right adds one, Left subtracts one, and both wrap within 0 to 3.
    /// </summary>
    int side = 0;
    /// <summary>
    /// Program counter into mem for the interpreter in Update.
    /// </summary>
    int pocitadlo = 0;
    /// <summary>
    /// Commands left in this level: -1 means unlimited, 0 means the next valid program loses, and a
    /// loss sets -2 so AddToSkore records 0 points.
    /// </summary>
    int numberOfAttempts = -1;
    /// <summary>
    /// Time limit of the level in seconds, or -1 when it has none.
    /// </summary>
    int gameTime = -1;
    #region Buttons
    private int ButtonPositionX;
    private int ButtonPositionY;

     /// <summary>
     /// Repeat editor grid. Icons sit 50 pixels apart, 11 to a row, and rows run from 0 down to -4,
     /// because AddToImageButton stops once the row reaches -5. That allows 55 icons.
     /// </summary>
     int buttonSize = 50;
     int buttonMaxX = 11;
     int buttonMaxY = -5;
    /// <summary>
    /// Icons currently shown, in list order. Each name has the form
    /// ButtonClone{index}#{X}#{Y}#{type}, which RemoveButton and ApplyRepeat parse. The help replay
    /// adds its icons to this same list.
    /// </summary>
    List<UnityEngine.UI.Button> Buttons;
    List<UnityEngine.UI.Button> ButtonOfClone;

    #endregion

    #region GameCucleControl
    /// <summary>
    /// True while the repeat editor is open; the icon button handlers check it.
    /// </summary>
    bool cycleMenuSelected;
    #endregion
    #region GameCucleControl

    /// <summary>
    /// History cursor into WroteCommands. Each accepted program sets it to Count, so the first up
    /// arrow afterwards shows the newest program.
    /// </summary>
    int selectedCommand = -1;
    /// <summary>
    /// Accepted programs in order. They are saved to Commands.txt and reloaded into the report at
    /// the next Start.
    /// </summary>
    List<String> WroteCommands;
    #endregion

    #region SettingsText

    /// <summary>
    /// Per-player files under ./Players/&lt;name&gt;/, with the paths built in Start from the name
    /// read from PlayerName.txt.
    /// </summary>
    String SettingsPath = null;
    String SkorePath = null;
    String CommandsPath = null;
    String LanguagesPath = null;
    String PlayerDirectory = null;
    String PlayerNamePath = null;
    /// <summary>
    /// Line buffer shared by LoadSettings, SetProgrammingLanguage and SaveSettingsToList; each of
    /// them refills or clears it before using it.
    /// </summary>
    List<String> SettingsLines = null;


    #endregion

    #region GameSpeedSettingsText
    String GameSpeedSettingsPath = null;
    List<String> GameSpeedSettingsLines = null;
    #endregion

    #region LevelGame
    /// <summary>
    /// Index into the level file list from Directory.GetFiles. It carries over between scene loads
    /// through the LevelIndex= line of the settings file.
    /// </summary>
    int LevelIndex = 0;
    String ProgrammingLanguage = String.Empty;
    String PlayerName = String.Empty;
    String LevelPathDir = null;
    /// <summary>
    /// Level file chosen by BuildGrid; AddToSkore writes the Skore= line back into it.
    /// </summary>
    String LevelFullPath = null;
    List<string> LevelPaths = new List<string>();
    #endregion

   

    /// <summary>
    /// Autocomplete words, each with a trailing space, built by SetProgrammingLanguage.
    /// possibleWords holds indices into this array.
    /// </summary>
    String[] dictionary = null;
    System.Collections.ArrayList possibleWords = null;

    #region AutoCompleting

    /// <summary>
    /// Caret position as it was at the end of the last Update. The change listener reads it, so
    /// there it is the caret from before the newest keystroke.
    /// </summary>
    int caretPosition = 0;

    #endregion

    /// <summary>
    /// Start cell of the character. BuildGrid resets it to (2, 4) before reading the PersonX= and
    /// PersonZ= lines.
    /// </summary>
    int PersonX = 2;
    int PersonZ = 4;

    #region GameLogicFenaly

    /// <summary>
    /// WINNER or LOOSER says how the level ended, and END makes Update run the matching end
    /// sequence only once.
    /// </summary>
    bool WINNER = false;
    bool LOOSER = false;

    /// <summary>
    /// True until the first Update; SetGameSpeed does not write the speed file while it is set.
    /// </summary>
    bool FirstTime = true;
    bool END = false;
    /// <summary>
    /// Remaining-time thresholds computed in BuildGrid. More than timeFirst seconds left means
    /// green and 500 points, more than timeSecond means orange and 300.
    /// </summary>
    int timeFirst;
    int timeSecond;
    /// <summary>
    /// Sum of all scores in the player's score file, read once by LoadSkore.
    /// </summary>
    int TotalSkore = 0;

    /// <summary>
    /// Tooltip positions saved in Start and used by EnableTriggerButtons.
    /// </summary>
    float ToolTipLeftX;
    float ToolTipLeftY;
    float ToolTipMiddleX;
    float ToolTipMiddleY;
    float ToolTipRightX;
    float ToolTipRightY;
    #endregion

    #region CompilerSystem

    /// <summary>
    /// Indices into the Commands word list. They are not the opcodes that Compile writes into mem.
    /// </summary>
    const int GO = 0;
    const int LEFT = 1;
    const int LEFTSIDE = 2;
    const int RIGHT = 3;
    const int RIGHTSIDE = 4;
    const int REPEAT = 5;
    const int REPEATBEGIN = 6;
    const int REPEATEND = 7;
    const int GETAPPLE = 8;
    #endregion

    /// <summary>
    /// Time.time at the end of Start; the countdown and the score measure elapsed seconds from
    /// here.
    /// </summary>
    float Time_start;

    /// <summary>
    /// Cell nodes of the board, indexed [X, Z]. BuildGrid rebuilds them from the level file, and
    /// the path search and GetTreasure read and change them.
    /// </summary>
    TemplatePlane[,] Planes;

    /// <summary>
    /// Scanner state: input is the program text, index the position of the next character, look the
    /// current character ('\0' at the end) and token the current word.
    /// </summary>
    int index;
    string input;
    /// <summary>
    /// Next mem cell that Compile writes. The interpreter reuses it to hold the target cell of
    /// opcode 4.
    /// </summary>
    int adr;
    /// <summary>
    /// Program memory of 100 cells, created by Reset. Code grows upward from cell 0, and repeat
    /// counters grow downward from cell 99.
    /// </summary>
    List<int> mem;
    /// <summary>
    /// Lowest cell the code may reach in Fits: 99, or the lowest repeat counter cell in use.
    /// </summary>
    int lastCell;
    /// <summary>
    /// True when no program runs. InputDo only accepts input while it is true, Reset clears it, and
    /// the interpreter sets it again when it reads a 0.
    /// </summary>
    Boolean terminate;
    char look;
    string token;

    /// <summary>
    /// Command words indexed by the constants above; SetProgrammingLanguage may replace them from a
    /// language file.
    /// </summary>
    List<string> Commands;

    /// <summary>
    /// Set by InputDo after compiling. On the next Update the program counter goes to cell 0 and
    /// the flag is cleared.
    /// </summary>
    bool run;



    #region Help

    /// <summary>
    /// Next free icon slot in the help panel's single row.
    /// </summary>
    int ButtonHelpPositionX = 0;
    /// <summary>
    /// Character position and facing saved before a help run, so they can be put back afterwards.
    /// </summary>
    float TemporaryPersonX;
    float TemporaryPersonZ;
    int TemporarysPersonSide;

    /// <summary>
    /// Treasures hidden during a help run; they are shown again when it ends.
    /// </summary>
    List<TemplatePlane> Treasures;
    #endregion


    #region Singleton
    /// <summary>
    /// Static, so it survives scene reloads. The first Awake starts the music and stores it in
    /// PlayingMusic, later levels reuse that source, and ExitGame clears the flag.
    /// </summary>
    static bool AudioBegin = false;
    static AudioSource PlayingMusic;
    #endregion

    private void Start()
    {
        LanguagesPath = "./Languages/";
        PlayerNamePath = "./Players/PlayerName.txt";

        LevelPathDir = "./LevelsGame1/";

        // Everything that follows depends on ./Players/PlayerName.txt; File.ReadAllText throws
        // when it does not exist.
        PlayerName = File.ReadAllText(PlayerNamePath);

        PlayerDirectory = "./Players/" + PlayerName;
        SkorePath = "./Players/" + PlayerName + "/Skore.txt";
        SettingsPath = "./Players/" + PlayerName + "/Settings.txt";
        GameSpeedSettingsPath = "./Players/" + PlayerName + "/GameSpeed.txt";
        CommandsPath = "./Players/" + PlayerName + "/Commands.txt";

        imageTime.SetActive(false);

        Persons = new List<GameObject>();
        Animators = new List<Animator>();

        Persons_Winner = new List<GameObject>();
        // The lists must be filled before LoadSettings, which indexes them with PersonID.
        LoadPersons();

        // Parks the help markers far off the board until a help run places them.
        TreasureTexture.transform.position = new Vector3(999, 999, 999);
        ArrowTexture.transform.position = new Vector3(999, 999, 999);

        handCamera2D = handCamera2D.GetComponent<Camera>();
        handCamera2D.enabled = true;
        
        // Finds the 3D rig by its scene name and keeps its AutoCam so the follow target can be
        // changed.
        handCamera3D = GameObject.Find("MultipurposeCameraRig");
        cameraMulti = handCamera3D.GetComponent<AutoCam>();

        ButtonPositionX = 0;
        ButtonPositionY = 0;
        cycleMenuSelected = false;
        Buttons = new List<UnityEngine.UI.Button>();
        ButtonOfClone = new List<UnityEngine.UI.Button>();
        // The position in ButtonOfClone is the icon type stored in icon names: 0 walk, 1 left, 2
        // right, 3 take.
        ButtonOfClone.Add(WalkButton_Clone);
        ButtonOfClone.Add(LeftButton_Clone);
        ButtonOfClone.Add(RightButton_Clone);
        ButtonOfClone.Add(GetTreasureButton_Clone);

        pocitadlo = 0;

        FirstTime = true;
        WINNER = false;
        LOOSER = false;


        END = false;
        // Reset fills mem with 100 zero cells and clears terminate. The first Update therefore
        // reads the 0 in cell 0, sets terminate, and the game is ready for input.
        mem = new List<int>();
        Reset();
        WroteCommands = new List<String>();

        Commands = new List<string>();
        // Default words. Their order must match the constants GO to GETAPPLE, because every lookup
        // goes by index.
        Commands.Add("dopredu");            //GO
        Commands.Add("vlavo");              //LEFT
        Commands.Add("vlavobok");           //LEFTSIDE
        Commands.Add("vpravo");             //RIGHT
        Commands.Add("vpravobok");          //RIGHTSIDE
        Commands.Add("opakuj");             //REPEAT
        Commands.Add("[");                  //REPEATBEGIN
        Commands.Add("]");                  //REPEATEND
        Commands.Add("zobrat");             //GETAPPLE

        // Saved before LoadSettings, which may call DisableTriggerButtons and move the tooltips
        // away.
        ToolTipLeftX = ToolTipImageLeft.transform.position.x;
        ToolTipLeftY = ToolTipImageLeft.transform.position.y;

        ToolTipMiddleX = ToolTipImageMiddle.transform.position.x;
        ToolTipMiddleY = ToolTipImageMiddle.transform.position.y;

        ToolTipRightX = ToolTipImageRight.transform.position.x;
        ToolTipRightY = ToolTipImageRight.transform.position.y;

        //Nastavenie UI Texts
        Report.text = String.Empty;
        InputScrollBarVertic.value = 0;

        SettingsLines = new System.Collections.Generic.List<String>();

        LevelPaths = new List<string>();

        // The order matters: LoadSettings binds the character and sets LevelIndex and
        // ProgrammingLanguage, LoadLanguages picks the language, and SetProgrammingLanguage builds
        // dictionary, which BuildGrid does not need but possibleWords below does.
        LoadSettings();
        LoadSkore();
        LoadLanguages();
        SetProgrammingLanguage();


        //for autocompleting
        InputFieldText.onValueChange.AddListener(delegate
        {
            ValueChangeCheck();
        });

        // dictionary was built by SetProgrammingLanguage just above, so it is set here.
        possibleWords = new System.Collections.ArrayList(dictionary.Length);
        caretPosition = InputFieldText.caretPosition;
        BuildGrid();
        SetDefaultCanvases();

        GameSpeedSettingsLines = new System.Collections.Generic.List<String>();
        LoadGameSpeedSettings();
        LoadCommands();

        // Starts the clock for the countdown and scoring; time spent loading before this line is
        // not counted.
        Time_start = Time.time;
    }

    /// <summary>
    /// Unity runs Awake before Start, so Music already refers to the surviving source when
    /// LoadSettings sets its volume.
    /// </summary>
    private void Awake()
    {
        if (!AudioBegin)
        {
            Music.Play();
            Music.loop = true;
            // Keeps the music playing across scene loads, so repeating or advancing a level does
            // not restart it.
            DontDestroyOnLoad(Music);
            PlayingMusic = Music;
            AudioBegin = true;
        }
        else
        {
            // A repeated or next level sets the volume of the source that kept playing.
            Music = PlayingMusic;
        }
    }
    #region Postavy

    /// <summary>
    /// Fills Persons, Animators and Persons_Winner in step, so one index selects a matching
    /// character, animator and winner model.
    /// </summary>
    void LoadPersons()
    {
        Persons.Add(Person_1);
        Animators.Add(animator_1);
        Persons_Winner.Add(Person_Winner_1);
        
        Persons.Add(Person_2);
        Animators.Add(animator_2);
        Persons_Winner.Add(Person_Winner_2);

        Persons.Add(Person_3);
        Animators.Add(animator_3);
        Persons_Winner.Add(Person_Winner_3);

        Persons.Add(Person_4);
        Animators.Add(animator_4);
        Persons_Winner.Add(Person_Winner_4);

        Persons.Add(Person_5);

        Animators.Add(animator_5);
        Persons_Winner.Add(Person_Winner_5);

        Persons.Add(Person_6);

        Animators.Add(animator_6);
        Persons_Winner.Add(Person_Winner_6);

        Persons.Add(Person_7);
        Animators.Add(animator_7);
        Persons_Winner.Add(Person_Winner_7);

        Persons.Add(Person_8);
        Animators.Add(animator_8);
        Persons_Winner.Add(Person_Winner_8);

        Persons.Add(Person_9);
        Animators.Add(animator_9);
        Persons_Winner.Add(Person_Winner_9);

        Persons.Add(Person_10);
        Animators.Add(animator_10);
        Persons_Winner.Add(Person_Winner_10);

        Persons.Add(Person_11);
        Animators.Add(animator_11);
        Persons_Winner.Add(Person_Winner_11);

        Persons.Add(Person_12);
        Animators.Add(animator_12);
        Persons_Winner.Add(Person_Winner_12);


        Persons.Add(Person_13);
        Animators.Add(animator_13);
        Persons_Winner.Add(Person_Winner_13);

        Persons.Add(Person_15);
        Animators.Add(animator_15);
        Persons_Winner.Add(Person_Winner_15);

        Persons.Add(Person_16);
        Animators.Add(animator_16);
        Persons_Winner.Add(Person_Winner_16);

        SetDefaultPersonsPosition();
    }
    /// <summary>
    /// Hides every character until LoadSettings activates the chosen one, and parks every winner
    /// model below the board.
    /// </summary>
    void SetDefaultPersonsPosition()
    {
        foreach (GameObject p in Persons)
        {
            p.SetActive(false);
        }

        foreach (GameObject p in Persons_Winner)
        {
            p.transform.position = new Vector3(DefaultPersonPosition_X, DefaultPersonPosition_Y, DefaultPersonPosition_Z);
        }
        
    }
    #endregion
    /// <summary>
    /// OnGUI can see more than one event per press, so only KeyUp events are used, giving one
    /// history step per release.
    /// </summary>
    void OnGUI()
    {   //AK je input hore alebo dole = posun sa o 1 v histórií v dive kód
        Event e = Event.current;
        if (e.isKey)
        {
            if (e.type.Equals(EventType.KeyUp) )       
            {
                switch (e.keyCode)
                {
                    case KeyCode.UpArrow:
                        SetCommandUp();
                        break;
                    case KeyCode.DownArrow:
                        SetCommandDown();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Each frame it runs at most one program instruction or, once the program has stopped, the win
    /// or loss sequence; then it updates the countdown and handles Tab completion.
    /// </summary>
    void Update()
    {
        // Resets the report scroll on the first frame, after the UI has been laid out.
        if (FirstTime)
        {
            FirstTime = false;
            InputScrollBarVertic.value = 0;
        }

        // A running program has terminate false.
        if (!terminate)
        {
            // The first frame after InputDo only moves the counter to cell 0; execution starts on
            // the following frame.
            if (run)
            {
                pocitadlo = 0;
                run = false;
            }
            else if (completed)
            {
                // Runs only once the last walk has finished. Opcodes: 1 walk n cells, 2 turn left
                // by degrees, 3 turn right by degrees, 4 set a cell, 5 decrement and loop, 6 take
                // a treasure; anything else, such as the closing 0, stops the program.
                switch (mem[pocitadlo])
                {
                    case 1:
                        {
                            pocitadlo++;
                            // Walk checks road, treasure and bounds for the destination cell only.
                            // A rejected walk just logs, and the program continues with the next
                            // instruction.
                            Walk(mem[pocitadlo]);
                            pocitadlo++;
                        }
                        break;
                    case 2:
                        {
                            pocitadlo++;
                            // Degrees become quarter turns: 90 gives 1, 180 gives 2, and 360 gives
                            // 4 % 4 = 0. Math.Round on decimal rounds halves to even, so 45 gives
                            // 0 and 135 gives 2.
                            Int32 t = Convert.ToInt32(Math.Round((decimal)mem[pocitadlo] / 90)) % 4;
                            Left(t);
                            pocitadlo++;
                        }
                        break;
                    case 3:
                        {
                            pocitadlo++;
                            Int32 t = Convert.ToInt32(Math.Round((decimal)mem[pocitadlo] / 90)) % 4;
                            Right(t);
                            pocitadlo++;
                        }
                        break;
                    case 4:
                        {
                            pocitadlo++;
                            // Opcode 4, addr, value: stores a repeat count into its counter cell
                            // before the loop body runs.
                            adr=mem[pocitadlo];
                            pocitadlo++;
                            mem[adr] = mem[pocitadlo];
                            pocitadlo++;
                        }
                        break;
                    case 5:
                        {
                            // Opcode 5, addr, target, then one spare cell. It decrements the
                            // counter and jumps to target while the counter stays above 0, else
                            // steps past all four cells. The test comes after the body, so a count
                            // of 2 runs the body twice and a count of 0 or 1 runs it once.
                            pocitadlo++;
                            adr = mem[pocitadlo];
                            mem[adr]= mem[adr]-1;
                            if (mem[adr]<=0)
                            {
                                // From the counter cell, three steps pass the target cell and the
                                // spare cell that Compile leaves.
                                pocitadlo++;pocitadlo++;
                                pocitadlo++;
                            }else
                            {
                                pocitadlo++;pocitadlo = mem[pocitadlo];
                            }
                        }
                        break;
                    case 6:
                        {
                            // completed is true here, so GetTreasure acts, and it may set WINNER
                            // and END.
                            GetTreasure();
                            pocitadlo++;
                        }
                        break;

                    default:
                        {
                            // The closing 0 from Poke(0), or any cell Reset left at 0, ends the
                            // program; the end sequences below then run on later frames.
                            terminate = true; 
                        }
                        break;
                }
            }
        }
        else
        {
            // Runs once because END is cleared. GetTreasure sets WINNER while the program runs, so
            // the win sequence starts only after the program has stopped.
            if (WINNER && END)
            {
                AddToSkore();
                END = false;
                AddToReport("Vyhral si!");
                handCamera2D.enabled = false;

                // Aims the follow camera at the winner model, moves that model to where the
                // character stands, and hides the character.
                cameraMulti.SetTarget(playerTransform_Winner.transform);
                playerTransform_Winner.transform.position = new Vector3(thirdPersonScript.transform.position.x, PersonY, thirdPersonScript.transform.position.z);

                Person.SetActive(false);
                imageAttempts.SetActive(false);
                imageTime.SetActive(false);

                Animators[PersonID].SetBool("ISPlay", true);
                HideAll();
                // Random.Range with int bounds excludes the upper bound, so the trigger name is
                // one of "1" to "34".
                String condition = UnityEngine.Random.Range(1, 35).ToString();
                Animators[PersonID].SetTrigger(condition);

                FireWorks.SetActive(true);

                WinMenu.enabled = true;
            }
            if (LOOSER && END)
            {
                // -2 marks the loss, so AddToSkore records 0 points.
                numberOfAttempts = -2;
                AddToSkore();
                END = false;
                AddToReport("PREHRAL si!");
                handCamera2D.enabled = false;
                HideAll();
                LooseMenu.enabled = true;
            }
            // Keeps the winner model at character height whenever its animator is in the IDDLE
            // state.
            if(Animators[PersonID].GetCurrentAnimatorStateInfo(0).IsName("IDDLE"))
            {
                playerTransform_Winner.transform.position = new Vector3(playerTransform_Winner.transform.position.x, PersonY, playerTransform_Winner.transform.position.z);
            }
        }
        // Counts down while a time limit exists and the shown number has not reached 0; the prefix
        // is removed before the comparison.
        if ((gameTime != -1) && (textTime.text.Replace("Zostávajúci čas: ", String.Empty) != "0"))
        {
            // Colour by seconds left: with Time=100 the thresholds are 67 and 34, so 80 left is
            // green, 50 is orange and 30 is red.
            int actualTime = (int)(Time.time - Time_start);
            textTime.color = Color.red;
            if ((gameTime - actualTime) > timeSecond)
            {
                textTime.color = new Color32(255, 153, 0, 255);
            }
            if ((gameTime - actualTime) > timeFirst)
            {
                textTime.color = new Color32(58, 95, 11, 255);
            }
            textTime.text = "Zostávajúci čas: " + (gameTime - actualTime).ToString();
        }

        // Replaces the partial word before the caret with the first match, which is the first
        // dictionary word that starts with it, in the order GO, LEFT, RIGHT, LEFTSIDE, RIGHTSIDE,
        // GETAPPLE, REPEAT.
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            if (possibleWords.Count != 0)
            {
                string sText = dictionary[(int)possibleWords[0]];
                spacePosition = -1;
                // Finds the last space before the caret, or -1 when the word starts the text.
                for (int i = caretPosition - 1; i >= 0; i--)
                {
                    if (InputFieldText.text[i] == ' ')
                    {
                        spacePosition = i;
                        break;
                    }
                }
                
                    // Removes the typed prefix. For the text "opak" with the caret at 4,
                    // spacePosition is -1, so characters 0 to 3 go.
                    InputFieldText.text = InputFieldText.text.Remove(spacePosition + 1, caretPosition - spacePosition - 1);

                    // The repeat word also gets its brackets: "opak" becomes "opakuj  [  ]", and
                    // the caret lands at -1 + 7 + 1 = 7, after "opakuj ", where the count is
                    // typed.
                    if (sText == Commands[REPEAT] + " ")
                    {
                        InputFieldText.text = InputFieldText.text.Insert(spacePosition + 1,
                                sText + " " + Commands[REPEATBEGIN] + "  " + Commands[REPEATEND] );
                    }
                    else
                    {
                        InputFieldText.text = InputFieldText.text.Insert(spacePosition + 1,
                                sText);
                    }                   
                    InputFieldText.caretPosition = spacePosition + sText.Length + 1;
            }
        }

        // Stored for ValueChangeCheck and the next Tab, which both need the caret from before the
        // latest edit.
        caretPosition = InputFieldText.caretPosition;
    }
    /// <summary>
    /// Scores the finished level, updates the player's score file and the level file, and fills the
    /// score text on the end canvas.
    /// </summary>
    void AddToSkore()
    {
        imageFirstPlace.SetActive(false);
        imageSecondPlace.SetActive(false);
        imageThirdPlace.SetActive(true);
        // Base score 100 with the third-place badge; the branches below may raise it.
        int Skore = 100;
        String Commands = string.Empty;
        int ActTime = (int)(Time.time - Time_start);
        // All programs of this level, joined with ||, become the fourth field of the score line.
        foreach (String Com in WroteCommands)
        {
            Commands += Com + "||";
        }
        // With unlimited commands (-1), the time left decides. For Time=100 finished after 20 s,
        // 80 > 67 gives 500. With no time limit, gameTime is -1, the remainder is negative and the
        // score stays 100.
        if (numberOfAttempts == -1)
        {
                if ((gameTime - ActTime) > timeSecond)
                {
                    imageThirdPlace.SetActive(false);
                    imageSecondPlace.SetActive(true);
                    Skore = 300;
                }
                if ((gameTime - ActTime) > timeFirst)
                {
                    imageSecondPlace.SetActive(false);
                    imageThirdPlace.SetActive(false);
                    imageFirstPlace.SetActive(true);
                    Skore = 500;
                }
        }else if (numberOfAttempts == -2)
            {
                Skore = 0;
            }else
            {
                // With limited commands, the count left after the last program decides: Attempts=5
                // solved with 3 programs leaves 2, which gives 500; 1 left gives 300, and 0 left
                // keeps 100.
                if(numberOfAttempts == 1)
                {
                    imageThirdPlace.SetActive(false);
                    imageSecondPlace.SetActive(true);
                    Skore = 300;
                }
                if (numberOfAttempts >= 2)
                {
                    imageSecondPlace.SetActive(false);
                    imageThirdPlace.SetActive(false);
                    imageFirstPlace.SetActive(true);
                    Skore = 500;
                }
        }
        // Score lines read Scena1#level#seconds#programs#score. Only the line for this level is
        // replaced, and only by a higher score; lines for other levels are written back unchanged.
        int LastSkore = 0;
        Boolean isLevel = false;
        if (File.Exists(SkorePath))
        {
            List<String> skorelines = new List<string>(System.IO.File.ReadAllLines(SkorePath));
            for (int i = 0; i < skorelines.Count; i++)
            {
                String[] card = skorelines[i].Split('#');
                String Map = card[0];
                if (Map == "Scena1")
                {
                    int LevelInt = Convert.ToInt32(card[1]);
                    if (LevelInt == LevelIndex)
                    {
                        LastSkore = Convert.ToInt32(card[4]);
                        if (LastSkore < Skore)
                        {
                            // '#' in the programs becomes '$', so the line still splits into five
                            // fields.
                            skorelines[i] = "Scena1" + "#" + LevelIndex + "#" + (Time.time - Time_start) + "#" + Commands.Replace('#', '$') + "#" + Skore.ToString();
                        }else
                        {
                            // A score not above the saved one adds nothing: LastSkore = Skore
                            // makes the gain 0. A saved 300 replaced by a new 500 gives a gain of
                            // 200.
                            LastSkore = Skore;
                        }
                        isLevel = true;
                        break;
                    }
                }
            }
            if (!isLevel)
            {
                skorelines.Add("Scena1" + "#" + LevelIndex + "#" + (Time.time - Time_start) + "#" + Commands.Replace('#','$') + "#" + Skore.ToString());
            }
        
            System.IO.File.WriteAllLines(SkorePath, skorelines.ToArray());
        }
        else
        {
            List<String> skorelines = new List<string>();
            skorelines.Add("Scena1" + "#" + LevelIndex + "#" + (Time.time - Time_start) + "#" + Commands.Replace('#', '$') + "#" + Skore.ToString());
            System.IO.File.WriteAllLines(SkorePath, skorelines.ToArray());
        }
        
        // Shows the old total, the gain and the new total, for example 800, + 200 and 1000.
        SkoreText.text = TotalSkore.ToString() + "\n+       " + (Skore - LastSkore).ToString() + "\n------------\n" + (TotalSkore + (Skore - LastSkore)).ToString();
        isLevel = false;
        
        // Updates the Skore= line of the level file.
        List<String> levellines = new List<string>(System.IO.File.ReadAllLines(LevelFullPath));
        for (int i = 0;i < levellines.Count;i++)
        {
            if (levellines[i].Contains("Skore="))
            {
                levellines[i] = "Skore=" + Skore.ToString();
                isLevel = true;
                break;
            }
        }
        // The line is appended when the level file has none. The current score is written even
        // when it is lower than an earlier one.
        if (!isLevel)
        {
            levellines.Add("Skore=" + Skore.ToString());
        }
        System.IO.File.WriteAllLines(LevelFullPath, levellines.ToArray());
    }
    /// <summary>
    /// Hides every control for the end and help screens. ShowAll brings them back partly directly
    /// and partly through LoadSettings.
    /// </summary>
    void HideAll()
    {
        WalkButton.gameObject.SetActive(false);
        RightButton.gameObject.SetActive(false);
        LeftButton.gameObject.SetActive(false);
        CycleButton.gameObject.SetActive(false);
        GetButton.gameObject.SetActive(false);

        SettingsButton.gameObject.SetActive(false);
        ExitButton.gameObject.SetActive(false);
        StopButton.gameObject.SetActive(false);
        BigHelpButton.gameObject.SetActive(false);
        HelpButton.gameObject.SetActive(false);
        HelpButton_Experiment.gameObject.SetActive(false);
        RepeatLevelButton.gameObject.SetActive(false);


        InputFieldText.gameObject.SetActive(false);
        InputReport.gameObject.SetActive(false);
        GameSpeedSlider.gameObject.SetActive(false);
        Helper.enabled = false;

        ToolTipImageLeft.SetActive(false);
        ToolTipImageMiddle.SetActive(false);
        ToolTipImageRight.SetActive(false); 

        HelpImage.gameObject.SetActive(false);
    }
    /// <summary>
    /// Shows only the controls that are always visible. LoadSettings then reapplies the toggles,
    /// turning the icon buttons, text input, helper and tooltips back on as the settings file says;
    /// it also rereads LevelIndex and rebinds the character.
    /// </summary>
    void ShowAll()
    {
        LoadSettings();
        SettingsButton.gameObject.SetActive(true);
        ExitButton.gameObject.SetActive(true);
        HelpButton.gameObject.SetActive(true);
        RepeatLevelButton.gameObject.SetActive(true);
        BigHelpButton.gameObject.SetActive(true);
        HelpButton_Experiment.gameObject.SetActive(true);
        GameSpeedSlider.gameObject.SetActive(true);
    }
  



    /// <summary>
    /// Saves the incremented LevelIndex in the settings file and reloads the scene, so Start picks
    /// it up. When no file exists at that index, it exits to the start menu.
    /// </summary>
    public void NextLevel()
    {
        LevelIndex += 1;
        LevelPaths.Clear();
        LevelPaths.AddRange(Directory.GetFiles(LevelPathDir, "*.txt"));
        if (LevelPaths.Count > LevelIndex)
        {
            SaveSettingsToList();
            SceneManager.LoadScene("Game1");
        }else
        {
            ExitGame();
        }

    }

    /// <summary>
    /// Start rereads LevelIndex from the settings file, which holds the index of this level, so the
    /// same level loads again.
    /// </summary>
    public void RepeatLevel()
    {
        SceneManager.LoadScene("Game1");
    }

    /// <summary>
    /// Turns a cell into road: destroys the tile SetPlane named "Plane X Z" and places a road tile.
    /// A treasure cell keeps its treasure node, so Walk still treats it as blocked and the search
    /// still treats it as a target.
    /// </summary>
    void SetRoad(int X, int Z)
    {
        GameObject ToDestroy = GameObject.Find("Plane " + X.ToString() + " " + Z.ToString());
        DestroyObject(ToDestroy);

        GameObject road;
        road = (GameObject)Instantiate(PlaneRoad_Template, new Vector3(GridStartPosition_X + X * width, Height_Y, GridStartPosition_Z - Z * width), Quaternion.identity);
        road.name = "Road " + X.ToString() + " " + Z.ToString();
        road.tag = "Road";

        if (!Planes[X,Z].isTreasure)
        {
            Planes[X, Z] = new TemplatePlane(X, Z, null, null, road);
        }
     }

    /// <summary>
    /// Places a spotlight named "SpotLight X Z", turned 90 degrees about X so it points down;
    /// GetTreasure looks it up by that name on the character's cell.
    /// </summary>
    void SetSpotLight(int X, int Z ,int indexTreasure)
    {
        GameObject tempSpotlight;
        tempSpotlight = (GameObject)Instantiate(SpotLight, new Vector3(GridStartPosition_X + X * width, 9.0f, GridStartPosition_Z - Z * width), Quaternion.identity);
        tempSpotlight.transform.Rotate(90, 0, 0);
        tempSpotlight.name = "SpotLight " + X.ToString() + " " + Z.ToString();
        tempSpotlight.tag = "SpotLight";
    }
    /// <summary>
    /// Places a treasure turned 90 degrees per side step. The name "Treasure x z n" lets
    /// GetTreasure recover the cell, and the node's side decides in AddNeighbour which road cell
    /// can reach it.
    /// </summary>
    void SetTreasure(int x, int z, int sideTreasure, int indexTreasure)
    {
        GameObject treasureTemp;
        treasureTemp = (GameObject)Instantiate(Treasure, new Vector3(GridStartPosition_X + x * width, Treasure_Y, GridStartPosition_Z - z * width), Quaternion.identity);
        for (int k = 0; k < sideTreasure; k++)
        {
            treasureTemp.transform.Rotate(0, 90, 0);
        }
        treasureTemp.name = "Treasure " + x.ToString() + " " + z.ToString()+ " "+ indexTreasure.ToString();
        treasureTemp.tag = "Treasure";
        Planes[x, z] = new TemplatePlane(x, z,null,treasureTemp,null, sideTreasure);
    }
    /// <summary>
    /// Places a plain tile. Its node is neither road nor treasure, so the search never enters it.
    /// </summary>
    void SetPlane(int X, int Z)
    {
        GameObject plane;
        plane = (GameObject)Instantiate(Plane_Template, new Vector3(GridStartPosition_X + X * width, Height_Y, GridStartPosition_Z - Z * width), Quaternion.identity);
        plane.name = "Plane " + X.ToString() + " " + Z.ToString() ;
        plane.tag = "Plane";
        Planes[X, Z] = new TemplatePlane(X, Z, plane, null, null);
    }
    /// <summary>
    /// Reads the level file chosen by LevelIndex line by line and builds the board, then places the
    /// character, the fireworks and the 2D camera. Keys are found with Contains after spaces are
    /// removed, and a line that throws is skipped by the empty catch.
    /// </summary>
    void BuildGrid()
    {
        PersonX = 2;
        PersonZ = 4;

        LevelPaths.Clear();
        LevelPaths.AddRange(Directory.GetFiles(LevelPathDir, "*.txt"));
        // LevelIndex has to be below the file count here; NextLevel checks this before reloading.
        if (LevelPaths.Count > 0)
        {
            LevelFullPath = LevelPaths[LevelIndex];
        }
        
        if (File.Exists(LevelFullPath)) 
        {
            List<String> lines = new List<string>(System.IO.File.ReadAllLines(LevelFullPath));

            int IndexTreasure = 0;
            foreach (String lin in lines)
            {
                try
                {
                    String l = lin.Replace(" ", String.Empty);
                    // SizeGrid= creates Planes and all the plain tiles, so it must come before any
                    // SetTreasure= or SetRoad= line, since those write into Planes.
                    if (l.Contains("SizeGrid="))
                    {
                        SizeGrid = Convert.ToInt32(l.Replace("SizeGrid=", String.Empty));
                        GridStartPosition_X = GridCenterPosition_X - ((SizeGrid / 2) * width);
                        GridStartPosition_Z = GridCenterPosition_Z + ((SizeGrid / 2) * width);
                        Planes = new TemplatePlane[SizeGrid, SizeGrid];
                        for (int i = 0; i < SizeGrid; i++)
                        {
                            for (int j = 0; j < SizeGrid; j++)
                            {
                                SetPlane(i, j);
                            }
                        }
                    }
                    if (l.Contains("PersonX="))
                    {
                        PersonX = Convert.ToInt32(l.Replace("PersonX=", String.Empty));
                    }

                    if (l.Contains("PersonZ="))
                    {
                        PersonZ = Convert.ToInt32(l.Replace("PersonZ=", String.Empty));
                    }
                    if (l.Contains("Side="))
                    {
                        side = Convert.ToInt32(l.Replace("Side=", String.Empty));
                    }
                    if (l.Contains("SetTreasure="))
                    {
                        IndexTreasure++;
                        // SetTreasure=x#z#side: SetTreasure=3#2#1 puts a treasure on cell (3, 2)
                        // facing side 1. IndexTreasure numbers the treasures from 1 for their
                        // names.
                        string[] x_y = l.Replace("SetTreasure=", String.Empty).Split('#');

                        SetTreasure(Convert.ToInt32(x_y[0]), Convert.ToInt32(x_y[1]), Convert.ToInt32(x_y[2]), IndexTreasure);
                    }
                    if (l.Contains("Attempts="))
                    {
                        // Attempts=-1 shows ∞ and hides the counter.
                        numberOfAttempts = Convert.ToInt32(l.Replace("Attempts=", String.Empty));
                        textAttempts.text = "Počet príkazov: " + numberOfAttempts.ToString();
                        if (numberOfAttempts == (-1))
                        {
                            textAttempts.text = "∞";
                            imageAttempts.SetActive(false);
                        }


                    }
                    if (l.Contains("Time="))
                    {
                        // Time=-1 shows ∞ and hides the clock; any other value also sets the
                        // colour and score thresholds.
                        gameTime = Convert.ToInt32(l.Replace("Time=", String.Empty));
                        textTime.text = gameTime.ToString();
                        imageTime.SetActive(true);
                        if (gameTime == (-1))
                        {
                            textTime.text = "∞";
                            imageTime.SetActive(false);
                        }else
                        {
                            // Splits the time into thirds for colours and scoring. Time=100 gives
                            // Third 33, timeFirst 67 and timeSecond 34.
                            int Third = gameTime / 3;
                            timeFirst = gameTime - Third;
                            timeSecond = timeFirst - Third;

                        }
                    }
                    if (l.Contains("SetRoad="))
                    {
                        // SetRoad=x#z with grid indices.
                        string[] x_y = l.Replace("SetRoad=", String.Empty).Split('#');

                        SetRoad(Convert.ToInt32(x_y[0]), Convert.ToInt32(x_y[1]));
                    }
                    if (l.Contains("SetSpotlight="))
                    {
                        // SetSpotlight=x#z. The spotlight must stand on the cell from which the
                        // treasure is taken, because GetTreasure looks on the character's own
                        // cell.
                        string[] x_y = l.Replace("SetSpotlight=", String.Empty).Split('#');

                        SetSpotLight(Convert.ToInt32(x_y[0]), Convert.ToInt32(x_y[1]), IndexTreasure);
                    }
                    if (l.Contains("SetPlane="))
                    {
                        string[] x_y = l.Replace("SetPlane=", String.Empty).Split('#');
                    }
                }
                catch (Exception)
                {

                }
            }
        }
        // Needs thirdPersonScript, which LoadSettings binds. The character is then turned by side
        // quarter turns from its scene rotation.
        thirdPersonScript.transform.position = new Vector3(GridStartPosition_X + PersonX * width, PersonY, GridStartPosition_Z - PersonZ * width);
        for (int k = 0; k < side; k++)
        {
            thirdPersonScript.transform.Rotate(0, 90, 0);
        }

        FireWorks.SetActive(false);
        // Fireworks go over cell (1, 1) and stay hidden until a win.
        FireWorks.transform.position = new Vector3(GridStartPosition_X + width, Treasure_Y, GridStartPosition_Z - width);

        // The 2D camera goes 20 units above the character, the same offset that movePlayer keeps.
        if (handCamera2D != null)
        {
            handCamera2D.transform.position = new Vector3(thirdPersonScript.transform.position.x, 20, thirdPersonScript.transform.position.z);
        }
    }
    /// <summary>
    /// Sets completed false so nothing else moves, drives ThirdPersonCharacter.Move every frame
    /// until the character is within 0.3 units of dest, then snaps it to dest and sets completed
    /// true.
    /// </summary>
    IEnumerator movePlayer(Vector3 dest, Vector3 move)
    {
        completed = false;
        float journeyLength = Vector3.Distance(playerTransform.position, dest);

        // Holds the axis that does not change, posz when moving along x and posx otherwise; it is
        // applied again every frame to keep the character on its row or column.
        float posx = 0.0f;
        float posz = 0.0f;
        if (playerTransform.position.x != dest.x)
        {
            posz = playerTransform.position.z;
        }
        else
        {
            posx = playerTransform.position.x;
        }
        
        // At speed multiplier 4 the animated walk is skipped and the character jumps straight to
        // dest.
        if (thirdPersonScript.m_AnimSpeedMultiplier != 4 ) //AK nema root motion
        {
            // The loop also ends when the distance grows by more than 0.5 in one frame, for
            // example after passing dest.
            float journeyLength_OLD = journeyLength + 0.5f;
            while (journeyLength > 0.3f && journeyLength<= journeyLength_OLD)
            {
                journeyLength_OLD = journeyLength + 0.5f;
                journeyLength = Vector3.Distance(playerTransform.position, dest);
                if (posx != 0.0f)
                {
                    thirdPersonScript.transform.position = new Vector3(posx, Height_Y, playerTransform.position.z);
                }
                else
                {
                    thirdPersonScript.transform.position = new Vector3(playerTransform.position.x, Height_Y, posz);
                }
                
                thirdPersonScript.Move(move, false, false);
                if (handCamera2D != null)
                {
                    handCamera2D.transform.position = new Vector3(thirdPersonScript.transform.position.x, 20, thirdPersonScript.transform.position.z);
                }
                 yield return null;
            }
            // Calls Move with a zero vector 100 times in the same frame before the final snap.
            for(int i = 0; i < 100; i++)
            {
                thirdPersonScript.Move(Vector3.zero, false, false);
            }
        }
        // The snap puts the character exactly on the cell centre, whatever the animation did.
        thirdPersonScript.transform.position = dest;
        completed = true;

        if (handCamera2D != null)
        {
            handCamera2D.transform.position = new Vector3(thirdPersonScript.transform.position.x, 20, thirdPersonScript.transform.position.z);
        }
    }

    /// <summary>
    /// Removes the clicked icon from the repeat editor and closes the gap. Every later icon is
    /// destroyed and recreated one slot earlier, renamed with its new index, and the append cursor
    /// moves back one slot.
    /// </summary>
    public void RemoveButton(String name)
    {
        String[] remove = name.Replace("ButtonClone", String.Empty).Split('#');
        int removedIndex = Convert.ToInt32(remove[0]);
        int X = Convert.ToInt32(remove[1]);
        int Y = Convert.ToInt32(remove[2]);
        
        // Steps the cursor back. From column 0 it goes to column 10 of the row above; rows count
        // downward, so Y grows by 1.
        if(ButtonPositionX == 0)
        {
            ButtonPositionX = buttonMaxX - 1;
            ButtonPositionY += 1;
        }else
            ButtonPositionX -= 1;

        int length = Buttons.Count;
        List<int> after_remove = new List<int>();
        // Keeps the types of the icons after the removed one, read from the fourth field of each
        // name.
        for ( int i = removedIndex + 1; i < length; i++)
        {
            String[] part = Buttons[i].name.Replace("ButtonClone", String.Empty).Split('#');
            after_remove.Add( Convert.ToInt32(part[3]));
        }
        
            // Destroys from the end down to the removed index, so the indices still to visit stay
            // valid.
            for (int i = length - 1; i >= (removedIndex); i--)
            {
                Destroy(GameObject.Find(Buttons[i].name));
                Buttons.Remove(Buttons[i]);        
            }
            int index = 0;
            // Recreates the kept icons starting at the removed icon's slot. With five icons in row
            // 0 and index 2 removed, the old icons 3 and 4 come back at columns 2 and 3 as indices
            // 2 and 3.
            for (int i = removedIndex; i < length - 1; i++)
            {

                Button ImageButton = Instantiate(ButtonOfClone[after_remove[index]], new Vector3((130 + X * buttonSize), (-165 + Y * buttonSize), 11), Quaternion.identity);
                ImageButton.enabled = true;
                ImageButton.name = "ButtonClone" + i + "#" + X + "#" + Y + "#" + after_remove[index];
                ImageButton.transform.SetParent(image.transform, false);
                ImageButton.onClick.AddListener(() => { RemoveButton(ImageButton.name); });
                Buttons.Add(ImageButton);
                if(after_remove[index] == 0)
                {
                    // Walk icons are turned 270 degrees about Z.
                    ImageButton.transform.Rotate(0, 0, 270);
                }
                X += 1;
                if (X == buttonMaxX)
                {
                    Y -= 1; X = 0;
                }
                index += 1;
            }
        
    }

    /// <summary>
    /// Appends an icon of the given type at the cursor and advances it, wrapping after 11 columns
    /// to the next row down. Once the cursor reaches row -5, further icons are ignored.
    /// </summary>
    private void AddToImageButton(int index)
    {

        if (ButtonPositionY != buttonMaxY)
        {
            Button ImageButton = Instantiate(ButtonOfClone[index], new Vector3((130 + ButtonPositionX * buttonSize), (-165 + ButtonPositionY * buttonSize), 11), Quaternion.identity);
            ImageButton.enabled = true;
            ImageButton.name = "ButtonClone" + Buttons.Count + "#" + ButtonPositionX + "#" + ButtonPositionY + "#" + index;
            ImageButton.transform.SetParent(image.transform, false);
            // A click on the icon removes it; the name passed on carries its index, slot and type.
            ImageButton.onClick.AddListener(() => { RemoveButton(ImageButton.name); });
            Buttons.Add(ImageButton);
            if (index == 0)
            {
                ImageButton.transform.Rotate(0, 0, 270);
            }
            ButtonPositionX += 1;
            if (ButtonPositionX == buttonMaxX)
            {
                ButtonPositionY -= 1;
                ButtonPositionX = 0;
            }
        }
    }

    #region AutoCompleting



    /// <summary>
    /// Collects the indices of dictionary words that start with the word under the caret, ignoring
    /// case. Typing l into "dopredu 1 v": the old caret is 11 and the space is at 9, so the word is
    /// "vl", which matches "vlavo " and "vlavobok " at indices 1 and 3.
    /// </summary>
    void ValueChangeCheck()
    {
        possibleWords.Clear();
        // After a deletion at the end, the text is shorter than the old caret, so the match list
        // stays empty.
        if (caretPosition != -1 && InputFieldText.text.Length > caretPosition)
        {
            string input = string.Empty;
            spacePosition = -1;
            for (int i = caretPosition - 1; i >= 0; i--)
            {
                if (InputFieldText.text[i] == ' ')
                {
                    spacePosition = i;
                    break;
                }
            }
            if (spacePosition != -1)
            {
                input = InputFieldText.text.Substring(spacePosition + 1, caretPosition - spacePosition);
            }
            else
            {
                // With no space before the caret, the whole text is the word.
                input = InputFieldText.text;
                spacePosition = -1;
            }

            for (int i = 0; i < dictionary.Length; i++)
            {
                if (dictionary[i].StartsWith(input, true, null))
                {
                    possibleWords.Add(i);
                }
            }
        }
    }
    #endregion


    /// <summary>
    /// Applies the player's settings file line by line to the UI and the game state. It also binds
    /// the active character, so BuildGrid, Walk and the speed settings need a PersonID= line to
    /// have been read. Lines are matched with Contains after spaces are removed.
    /// </summary>
    public void LoadSettings()
    {
        // LevelIndex falls back to 0 when the file has no LevelIndex= line.
        LevelIndex = 0;

        if (File.Exists(SettingsPath))
        {
            IconTypeToggle.enabled = true;
            Camera3DToggle.enabled = true;
            ProgrammingLangDropdown.enabled = true;
            SettingsLines = new List<string>(System.IO.File.ReadAllLines(SettingsPath));
            foreach (string l in SettingsLines)
            {
                String line = l.Replace(" ", String.Empty);
                if (line.Contains("Camera3D="))
                {
                    Camera3DToggle.isOn = Convert.ToBoolean(line.Replace("Camera3D=", String.Empty));
                    if (Camera3DToggle.isOn)
                    {
                        handCamera2D.enabled = false;                       
                    }
                    else
                    {
                        handCamera2D.enabled = true;
                    }
                }
                if (line.Contains("LevelIndex="))
                {
                    LevelIndex = Convert.ToInt32(line.Replace("LevelIndex=", String.Empty));
                }
                if (line.Contains("IconType="))
                {
                    IconTypeToggle.isOn = Convert.ToBoolean(line.Replace("IconType=", String.Empty));
                    SetIconProgrammingType();
                }
                if (line.Contains("CMDType="))
                {
                    ProgrammingTextTypeToggle.isOn = Convert.ToBoolean(line.Replace("CMDType=", String.Empty));
                    SetCMDProgrammingType();
                }
                if (line.Contains("ProgrammingLanguage="))
                {
                    ProgrammingLanguage = line.Replace("ProgrammingLanguage=", String.Empty);
                    
                }
                if (line.Contains("Helper="))
                {
                    HelperToggle.isOn = Convert.ToBoolean(line.Replace("Helper=", String.Empty));
                    // SaveSettingsToList writes Helper= after CMDType=, so this line decides last:
                    // the helper canvas stays shown only when both toggles are on.
                    if (HelperToggle.isOn && ProgrammingTextTypeToggle.isOn)
                    {
                        Helper.enabled = true;
                    }
                    else
                    {
                        Helper.enabled = false;
                    }
                }
                if (line.Contains("ToolTip="))
                {
                    ToolTipToggle.isOn = Convert.ToBoolean(line.Replace("ToolTip=", String.Empty));
                                      
                    if (ToolTipToggle.isOn)
                    {
                        EnableTriggerButtons();
                    }
                    else
                    {
                        DisableTriggerButtons();
                    }
                }
                if (line.Contains("PersonID="))
                {
                    PersonID = Convert.ToInt32(line.Replace("PersonID=", String.Empty));
                    // Shows the chosen character and points the controller, the transforms and the
                    // follow camera at it.
                    Person = Persons[PersonID];
                    Person_Winner = Persons_Winner[PersonID];
                    Person.SetActive(true);
                    thirdPersonScript = Person.GetComponent<ThirdPersonCharacter>();
                    playerTransform = Person.GetComponent<Transform>();
                    playerTransform_Winner = Person_Winner.GetComponent<Transform>();

                    cameraMulti.SetTarget(thirdPersonScript.transform);
                }  
                if (line.Contains("MusicVolume="))
                {
                    MusicVolume = Convert.ToDouble(line.Replace("MusicVolume=", String.Empty));
                    Music.volume = (float)MusicVolume;
                    MusicVolemuTextPercent.text = Math.Round(MusicVolume * 100, 0).ToString() + "%";
                    MusicVolumeSlider.value = (float)MusicVolume;
                }
                if (line.Contains("EffectsVolume="))
                {
                    EffectsVolume = Convert.ToDouble(line.Replace("EffectsVolume=", String.Empty));

                    // Only objects tagged SoundEffect that exist at this moment get the volume.
                    GameObject[] Sounds = GameObject.FindGameObjectsWithTag("SoundEffect");
                    foreach (GameObject Sound in Sounds)
                    {
                        AudioSource audio_from_tag = Sound.GetComponent<AudioSource>();
                        audio_from_tag.volume = (float)EffectsVolume;
                    }
                    EffectsVolemuTextPercent.text = Math.Round(EffectsVolume * 100, 0).ToString() + "%";
                    EffectsVolumeSlider.value = (float)EffectsVolume;

                }

            }
        }
    }
    /// <summary>
    /// Moves the tooltips back to the positions saved in Start.
    /// </summary>
    public void EnableTriggerButtons()
    {
        ToolTipImageLeft.transform.position = new Vector3(ToolTipLeftX, ToolTipLeftY, 0f);
        ToolTipImageMiddle.transform.position = new Vector3(ToolTipMiddleX, ToolTipMiddleY, 0);
        ToolTipImageRight.transform.position = new Vector3(ToolTipRightX, ToolTipRightY, 0);
    }
    /// <summary>
    /// Hides the tooltips by moving them to -9999 on x and z while keeping y, rather than
    /// deactivating them.
    /// </summary>
    public void DisableTriggerButtons()
    {
        ToolTipImageLeft.transform.position = new Vector3(-9999, ToolTipImageLeft.transform.position.y, -9999);
        ToolTipImageMiddle.transform.position = new Vector3(-9999, ToolTipImageMiddle.transform.position.y, -9999);
        ToolTipImageRight.transform.position = new Vector3(-9999, ToolTipImageRight.transform.position.y, -9999);
    }
    /// <summary>
    /// Rewrites the settings file from the current controls, in the order LoadSettings expects, and
    /// saves the command history alongside it.
    /// </summary>
    public void SaveSettingsToList()
    {
        SettingsLines.Clear();

        SettingsLines.Add("Camera3D=" + Camera3DToggle.isOn.ToString());
        SettingsLines.Add("LevelIndex=" + LevelIndex);
        SettingsLines.Add("IconType=" + IconTypeToggle.isOn.ToString());
        SettingsLines.Add("CMDType=" + ProgrammingTextTypeToggle.isOn.ToString());
        SettingsLines.Add("ProgrammingLanguage=" + ProgrammingLangDropdown.options[ProgrammingLangDropdown.value].text);
        SettingsLines.Add("Helper=" + HelperToggle.isOn.ToString());
        SettingsLines.Add("ToolTip=" + ToolTipToggle.isOn.ToString());
        SettingsLines.Add("PersonID=" + PersonID);
        SettingsLines.Add("MusicVolume=" + MusicVolume);
        SettingsLines.Add("EffectsVolume=" + EffectsVolume);

        System.IO.File.WriteAllLines(SettingsPath, SettingsLines.ToArray());
        System.IO.File.WriteAllLines(CommandsPath, WroteCommands.ToArray());
    }
    /// <summary>
    /// Applies the saved speed to both the animation and the move multiplier; needs the character
    /// bound by LoadSettings.
    /// </summary>
    public void LoadGameSpeedSettings()
    {
        if (File.Exists(GameSpeedSettingsPath))
        {
            GameSpeedSettingsLines = new List<string>(System.IO.File.ReadAllLines(GameSpeedSettingsPath));
            foreach (string l in GameSpeedSettingsLines)
            {
                String line = l.Replace(" ", String.Empty);
                if (line.Contains("GameSpeed="))
                {
                    thirdPersonScript.m_AnimSpeedMultiplier = Convert.ToInt32(line.Replace("GameSpeed=", String.Empty));
                    thirdPersonScript.m_MoveSpeedMultiplier = Convert.ToInt32(line.Replace("GameSpeed=", String.Empty));
                    GameSpeedText.text = "Rýchlosť hry " +((int)thirdPersonScript.m_MoveSpeedMultiplier).ToString()+"x";
                    GameSpeedSlider.value = (int)thirdPersonScript.m_MoveSpeedMultiplier;

                }
            }
        }
    }
    /// <summary>
    /// Stores the animation multiplier cast to int, so a fractional slider value is saved
    /// truncated.
    /// </summary>
    public void SaveGameSpeedSettingsToList()
    {
        GameSpeedSettingsLines.Clear();

        GameSpeedSettingsLines.Add("GameSpeed=" + ((int)thirdPersonScript.m_AnimSpeedMultiplier).ToString());

        System.IO.File.WriteAllLines(GameSpeedSettingsPath, GameSpeedSettingsLines.ToArray());
        
    }
    /// <summary>
    /// Slider callback: one value drives both multipliers, and at 4 movePlayer jumps instead of
    /// animating. The file is written only after the first frame.
    /// </summary>
    public void SetGameSpeed()
    {
        thirdPersonScript.m_AnimSpeedMultiplier = GameSpeedSlider.value;
        thirdPersonScript.m_MoveSpeedMultiplier = GameSpeedSlider.value;
        GameSpeedText.text = "Rýchlosť hry " + ((int)thirdPersonScript.m_MoveSpeedMultiplier).ToString() + "x";
        if (!FirstTime)
        {
            SaveGameSpeedSettingsToList();
        }
    }
    /// <summary>
    /// The new volume is saved only when SaveSettingsToList runs.
    /// </summary>
    public void SetMusicVolume()
    {
        MusicVolume = MusicVolumeSlider.value;
        MusicVolemuTextPercent.text = Math.Round(MusicVolume * 100, 0).ToString() + "%";
        Music.volume = (float)MusicVolume;
    }
    public void SetEffectsVolume()
    {
        EffectsVolume = EffectsVolumeSlider.value;
        EffectsVolemuTextPercent.text = Math.Round(EffectsVolume * 100, 0).ToString() + "%";

        GameObject[] Sounds = GameObject.FindGameObjectsWithTag("SoundEffect");
        foreach (GameObject Sound in Sounds)
        {
            AudioSource audio_from_tag = Sound.GetComponent<AudioSource>();
            audio_from_tag.volume = (float)EffectsVolume;
        }
    }
    /// <summary>
    /// Adds the fifth field of every line that contains '#' to TotalSkore, across all levels;
    /// without the file the total stays 0.
    /// </summary>
    private void LoadSkore()
    {
        if (File.Exists(SkorePath))
        {
            List<String> skorelines = new List<string>(System.IO.File.ReadAllLines(SkorePath));
            foreach (String line in skorelines)
            {
                if (line.Contains("#"))
                {
                    String[] card = line.Split('#');
                    TotalSkore += Convert.ToInt32(card[4]);
                }
            }
        }
    }
    /// <summary>
    /// Text mode shows the input, the report and the helper canvas; a Helper= line read later may
    /// turn the helper off again.
    /// </summary>
    private void SetCMDProgrammingType()
    {
        if (ProgrammingTextTypeToggle.isOn)
        {
            InputFieldText.gameObject.SetActive(true);
            InputReport.gameObject.SetActive(true);
            Helper.enabled = true;
        }
        else
        {
            InputFieldText.gameObject.SetActive(false);
            InputReport.gameObject.SetActive(false);
            Helper.enabled = false;
        }
    }
    private void SetIconProgrammingType()
    {
        if (IconTypeToggle.isOn)
        {
            WalkButton.gameObject.SetActive(true);
            RightButton.gameObject.SetActive(true);
            LeftButton.gameObject.SetActive(true);
            CycleButton.gameObject.SetActive(true);
            GetButton.gameObject.SetActive(true);
            // Puts StopButton one button width right of the cycle button.
            StopButton.transform.position = new Vector3 (CycleButton.transform.position.x + buttonSize,CycleButton.transform.position.y,CycleButton.transform.position.z);
        }
        else
        {
            WalkButton.gameObject.SetActive(false);
            RightButton.gameObject.SetActive(false);
            LeftButton.gameObject.SetActive(false);
            CycleButton.gameObject.SetActive(false);
            GetButton.gameObject.SetActive(false);
            StopButton.transform.position = new Vector3(WalkButton.transform.position.x, WalkButton.transform.position.y, WalkButton.transform.position.z);

        }
    }
    /// <summary>
    /// Fills the language dropdown with the .txt names in ./Languages/ and selects the saved
    /// ProgrammingLanguage, or index 1 when there is no match. ProgrammingLanguage then takes the
    /// selected option's text, which SetProgrammingLanguage uses.
    /// </summary>
    private void LoadLanguages()
    {
        String[] LanguagesPaths = Directory.GetFiles(LanguagesPath, "*.txt");

        ProgrammingLangDropdown.options.Clear();
        int Value = 1;
        int ValueCounter = 0;
        foreach (String lang in LanguagesPaths)
        {
            // Strips the folder prefix and the extension, so ./Languages/X.txt becomes X.
            String name = lang.Replace(LanguagesPath, String.Empty).Replace(".txt",String.Empty);
            ProgrammingLangDropdown.options.Add(new Dropdown.OptionData() { text = name });
            if (ProgrammingLanguage == name)
            {
                Value = ValueCounter;
            }
            ValueCounter++;
        }
        ProgrammingLangDropdown.value = 1;
        ProgrammingLangDropdown.value = Value;
        ProgrammingLanguage = ProgrammingLangDropdown.options[ProgrammingLangDropdown.value].text;
    }
    /// <summary>
    /// Replaces command words from the chosen language file. Lines are matched with Contains after
    /// spaces are removed.
    /// </summary>
    private void SetProgrammingLanguage()
    {
        String LanguageFileName = LanguagesPath + ProgrammingLanguage + ".txt"; 
        HelperProgrammingNameText.text = ProgrammingLanguage;
        if (File.Exists(LanguageFileName))
        {
            SettingsLines = new List<string>(System.IO.File.ReadAllLines(LanguageFileName));
            foreach (string l in SettingsLines)
            {
                String line = l.Replace(" ", String.Empty);
                if (line.Contains("GO="))
                {
                    Commands[GO] = line.Replace("GO=", String.Empty).ToLower();
                    HelperGoText.text = Commands[GO] + " XY";
                }
                if (line.Contains("Left="))
                {
                    Commands[LEFT] = line.Replace("Left=", String.Empty).ToLower();
                    HelperLeftText.text = Commands[LEFT] + " XY";
                }
                if (line.Contains("LeftSide="))
                {
                    Commands[LEFTSIDE] = line.Replace("LeftSide=", String.Empty).ToLower();
                    HelperLeftSideText.text = Commands[LEFTSIDE];
                }
                if (line.Contains("Right="))
                {
                    Commands[RIGHT] = line.Replace("Right=", String.Empty).ToLower();
                    HelperRightText.text = Commands[RIGHT] + " XY";
                }
                if (line.Contains("RightSide="))
                {
                    Commands[RIGHTSIDE] = line.Replace("RightSide=", String.Empty).ToLower();
                    HelperRightSideText.text = Commands[RIGHTSIDE];
                }
                if (line.Contains("Get="))
                {
                    Commands[GETAPPLE] = line.Replace("Get=", String.Empty).ToLower();
                    HelperGetText.text = Commands[GETAPPLE];
                }
                if (line.Contains("Repeat="))
                {
                    // Repeat=word#open#close. The three parts are lowercased like the other
                    // words, and Scan only builds words from a–z.
                    String[] rep = line.Replace("Repeat=", String.Empty).Split('#');
                    Commands[REPEAT] = rep[0].ToLower();
                    Commands[REPEATBEGIN] = rep[1].ToLower();
                    Commands[REPEATEND] = rep[2].ToLower();

                    HelperRepeatText.text = Commands[REPEAT] + " XY " + Commands[REPEATBEGIN] + " " + Commands[REPEATEND];
                }
            }
        }
        // Built once the words are final. The order decides which match Tab takes first, and the
        // trailing space ends the word on insertion.
        dictionary = new string[] { Commands[GO] + " ", Commands[LEFT] + " ", Commands[RIGHT] + " ", Commands[LEFTSIDE] + " ", Commands[RIGHTSIDE] + " ", Commands[GETAPPLE] + " ", Commands[REPEAT] + " " };
    }
    /// <summary>
    /// Restores the history from Commands.txt into WroteCommands and the report, and puts the
    /// history cursor past the end.
    /// </summary>
    private void LoadCommands()
    {
        if (File.Exists(CommandsPath))
        {
            WroteCommands = new List<string>(System.IO.File.ReadAllLines(CommandsPath));
            foreach (String l in WroteCommands)
            {
                AddToReport(l);
            }
            selectedCommand = WroteCommands.Count;
        }
    }
    /// <summary>
    /// Slider callback that shows the count ApplyRepeat will use.
    /// </summary>
    public void SetLabelRepeatCount()
    {
        LabelRepeatText.text = "Počet Opakovaní:" + RepeatSlider.value.ToString();
    }
    /// <summary>
    /// Turns the editor's icons into one text program and runs it: walk adds GO 1, left adds LEFT
    /// 90, right adds RIGHT 90, and take adds the GETAPPLE word. With the default words, a count of
    /// 3 and the icons walk, left give "opakuj 3 [ dopredu 1 vlavo 90 ]". The icons stay in the
    /// editor.
    /// </summary>
    public void ApplyRepeat()
    {
        int length = Buttons.Count;

        String Command = Commands[REPEAT] +" "+ RepeatSlider.value + " " + Commands[REPEATBEGIN] + " ";

        for (int i = 0; i < length; i++)
        {
            String[] part = Buttons[i].name.Replace("ButtonClone", String.Empty).Split('#');
            
             switch (part[3])
            {
                case "0":
                    Command += Commands[GO] + " 1 ";
                    break;
                case "1":
                    Command += Commands[LEFT] + " 90 ";
                    break;
                case "2":
                    Command += Commands[RIGHT] + " 90 ";
                    break;
                case "3":
                    Command += Commands[GETAPPLE] + " ";
                    break;
            }
        }
        Command += Commands[REPEATEND];
        InputDo(Command);
        cycleMenuSelected = false;
        CycleMeu.enabled = false;
    }
    /// <summary>
    /// Closes every menu canvas and leaves repeat editor mode; each menu opener starts from this
    /// state.
    /// </summary>
    public void SetDefaultCanvases()
    {
        ExitMenu.enabled = false;
        WinMenu.enabled = false;
        LooseMenu.enabled = false;
        CycleMeu.enabled = false;
        SettingsMenu.enabled = false;
        cycleMenuSelected = false;
    }
    /// <summary>
    /// Acts only on the frame the mouse button is released. It saves, rereads the file to apply it,
    /// rebuilds the language choice and command words, then closes the menus.
    /// </summary>
    public void SaveSettingsPress()
    {
        if (Input.GetMouseButtonUp(0))
        {
            SaveSettingsToList();
            LoadSettings();
            LoadLanguages();
            SetProgrammingLanguage();
            SetDefaultCanvases();
        }
    }
    public void SettingsMenuPressed()
    {
        SetDefaultCanvases();
        SettingsMenu.enabled = true;
    }
    public void CycleMenuPresses()
    {
        SetDefaultCanvases();
        CycleMeu.enabled = true;
        cycleMenuSelected = true;
    }
    public void ExitMenuPressed()
    {
        SetDefaultCanvases();
        ExitMenu.enabled = true;
    }

    /// <summary>
    /// Stops and removes every AudioSource, including the kept music, and clears AudioBegin so the
    /// next game scene starts the music again.
    /// </summary>
    public void ExitGame()
    {
        AudioSource[] allAudioSources = FindObjectsOfType<AudioSource>();
        foreach (AudioSource audioS in allAudioSources)
        {
            audioS.Stop();
            DestroyImmediate(audioS);
        }

        AudioBegin = false;
        DestroyObject(Music);
        SceneManager.LoadScene("StartMenu");
    }

    /// <summary>
    /// Icon button handlers run their command at once or, with the repeat editor open, add an icon
    /// of type 0 to 3.
    /// </summary>
    public void GetTreasureButton()
    {
        if (!cycleMenuSelected)
        {
            InputDo(Commands[GETAPPLE]);
        }
        else
            AddToImageButton(3);
    }
    /// <summary>
    /// GO 1 walks one cell forward.
    /// </summary>
    public void Walk()
    {
        if (!cycleMenuSelected)
        {
            InputDo(Commands[GO] + " 1");
        }
        else
            AddToImageButton(0);

    }
    /// <summary>
    /// LEFTSIDE compiles to a 90 degree left turn, as RIGHTSIDE does to the right.
    /// </summary>
    public void Left()
    {
        if (!cycleMenuSelected)
        {
            InputDo(Commands[LEFTSIDE]);
        }
        else
            AddToImageButton(1);
    }
    public void Right()
    {
        if (!cycleMenuSelected)
        {
            InputDo(Commands[RIGHTSIDE]);
        }
        else
            AddToImageButton(2);

    }


    /// <summary>
    /// Also focuses the input field and scrolls the report to value 0.
    /// </summary>
    void AddToReport(String Rep)
    {
        InputScrollBarVertic.value = 0;
        InputFieldText.Select();   // keď vložím input už sa nedá manuálne klikať po tlačidlách
        InputFieldText.ActivateInputField();
        Report.text += "\n --> " + Rep;
    }

    /// <summary>
    /// Moves back in the history and stops at the first entry. With three programs the cursor
    /// starts at 3, so the first press shows the last program.
    /// </summary>
    void SetCommandUp()
    {
        selectedCommand--;

        if (selectedCommand <= -1)
        {
            selectedCommand = 0;
        }
        if (WroteCommands.Count != 0)
        {
            InputFieldText.text = WroteCommands[selectedCommand];
        }
        InputScrollBarVertic.value = 0;

    }
    /// <summary>
    /// Moves forward and stops at the last entry. With an empty history the cursor becomes -1 and
    /// the text stays as it is.
    /// </summary>
    void SetCommandDown()
    {
        selectedCommand++;
        if (selectedCommand >= WroteCommands.Count)
        {
            selectedCommand = WroteCommands.Count - 1;
        }
        if (WroteCommands.Count != 0)
        {
            InputFieldText.text = WroteCommands[selectedCommand];
        }
        InputScrollBarVertic.value = 0;

    }
    /// <summary>
    /// Shared by the Tab handling in Update and by ValueChangeCheck: index of the space before the
    /// current word, or -1 when there is none.
    /// </summary>
    int spacePosition = -1;

    /// <summary>
    /// Takes the treasure on the cell in front of the character when a spotlight stands on the
    /// character's own cell, turns that cell into road, and declares a win when no treasure is
    /// left.
    /// </summary>
    public void GetTreasure()
    {

        if (completed)
        {
            // The cell in front comes from side, with the same mapping Walk uses.
            Vector3 NewPos_TEMP = new Vector3();
            if(side == 0)
            {
                NewPos_TEMP = new Vector3(thirdPersonScript.transform.position.x, Height_Y, thirdPersonScript.transform.position.z + width);
            }
            if(side == 1)
            {
                NewPos_TEMP = new Vector3(thirdPersonScript.transform.position.x + width, Height_Y, thirdPersonScript.transform.position.z);
            }
            if(side == 2)
            {
                NewPos_TEMP = new Vector3(thirdPersonScript.transform.position.x, Height_Y, thirdPersonScript.transform.position.z - width);
            }
            if(side == 3)
            {
                NewPos_TEMP = new Vector3(thirdPersonScript.transform.position.x - width, Height_Y, thirdPersonScript.transform.position.z);
            }
            float checkNewPosX = Mathf.Abs(NewPos_TEMP.x);
            float checkNewPosZ = Mathf.Abs(NewPos_TEMP.z);
            int CountTreasures = 0;
            // Counts the remaining treasures while checking them. A destroyed one is subtracted by
            // hand, because Unity removes destroyed objects only at the end of the frame.
            GameObject[] TreasureCountObjects = GameObject.FindGameObjectsWithTag("Treasure");
            foreach (GameObject Treas in TreasureCountObjects)
            {
                CountTreasures += 1;
                float checkPosX = Mathf.Abs(Treas.transform.position.x);
                float checkPosZ = Mathf.Abs(Treas.transform.position.z);
                // Closer than one cell width on both axes counts as the same cell. Absolute values
                // are compared, so this assumes the grid does not cross world 0.
                if (Mathf.Abs(checkPosX - checkNewPosX) < width && Mathf.Abs(checkPosZ - checkNewPosZ) < width)
                {
                    // The character's cell: x = 16 with the grid starting at 10 gives (16 - 10) /
                    // 2 = 3.
                    int i = (int)(Person.transform.position.x - GridStartPosition_X) / width;
                    int j = (int)(GridStartPosition_Z - Person.transform.position.z) / width;
                    string[] aktX_Y = Treas.name.Split(' ');

                    GameObject SpotLight = GameObject.Find("SpotLight " + i.ToString() + " " + j.ToString());
                    if (SpotLight != null)
                    {
                        DestroyObject(SpotLight);
                        DestroyObject(Treas);
                        CountTreasures -= 1;

                        // The treasure's cell comes from its name; from now on the search treats
                        // it as road.
                        Planes[Convert.ToInt32(aktX_Y[1]), Convert.ToInt32(aktX_Y[2])].isTreasure = false;
                        Planes[Convert.ToInt32(aktX_Y[1]), Convert.ToInt32(aktX_Y[2])].isRoad = true;
                    }
                }
            }
           

            // No treasure left sets the win flags; Update shows the win once the program has
            // stopped.
            if (CountTreasures == 0)
            {
                WINNER = true;
                END = true;


            }
        }
    }



    /// <summary>
    /// Best-first search from cell (l, k) to a treasure. It rebuilds the neighbour lists, tries the
    /// treasure cells in array order and returns the first one it reaches, with parent links back
    /// to the start, or null when none is reachable. Callers pass Planes, and the prices are reset
    /// on Planes itself.
    /// </summary>
    TemplatePlane TestGridRoadPersonToTreasures(int l, int k, TemplatePlane[,] Planes_lokal)
    {
        for (int i = 0; i < SizeGrid; i++)
        {
            for (int j = 0; j < SizeGrid; j++)
            {
                TemplatePlane plane = Planes_lokal[i, j];
                plane.Neighbours = new List<Neighbour>();
                // Only road cells get neighbours, so the search never leaves a plain tile or a
                // treasure cell, and it reaches a treasure only from the road cell that treasure
                // faces.
                if (plane.isRoad)
                {
                    if (j != 0)
                    {
                        plane.AddNeighbour(Planes_lokal[i, j - 1], 10);
                    }
                    if (j != (SizeGrid - 1))
                    {
                        plane.AddNeighbour(Planes_lokal[i, j + 1], 10);
                    }
                    if (i != 0)
                    {
                        plane.AddNeighbour(Planes_lokal[i - 1, j], 10);
                    }
                    if (i != (SizeGrid - 1))
                    {
                        plane.AddNeighbour(Planes_lokal[i + 1, j], 10);
                    }
                }
            }
        }

        TemplatePlane pociatok = Planes_lokal[l, k];
        // Old routes are cleared once; prices are reset for each treasure tried.
        foreach (TemplatePlane t in Planes_lokal)
        {
            t.parent = null;
        }
        for (int i = 0; i < SizeGrid; i++)
        {
            for (int j = 0; j < SizeGrid; j++)
            {
                TemplatePlane plane = Planes_lokal[i, j];
                if (plane.isTreasure)
                {

                    TemplatePlane ciel = plane;

                    for (int p = 0; p < SizeGrid; p++)
                    {
                        for (int n = 0; n < SizeGrid; n++)
                        {
                            Planes[p, n].price = int.MaxValue;
                        }
                    }
                    // The start costs nothing, so sums stay small and the start gets no parent.
                    pociatok.price = 0;
                    pociatok.heuristicka_cena = pociatok.VzdialenostKCielu(ciel);

                    SortedPriorityQueueWithHeuristicPrice S = new SortedPriorityQueueWithHeuristicPrice();
                    S.Add(pociatok);
                    // Takes the node with the lowest cost-plus-estimate and relaxes its neighbours
                    // with a step cost of 10.
                    while (S.length() != 0)
                    {
                        TemplatePlane U = S.min();
                        S.remove_min();

                        if (U == ciel)
                        {
                            return ciel;
                        }
                        foreach (Neighbour N in U.Neighbours)
                        {
                            int M = U.price + U.GetPrice(N.n);

                            // A cheaper route replaces the neighbour's price, estimate and parent;
                            // a node already in the queue is not added twice.
                            if (N.n.price > M)
                            {
                                N.n.price = M;

                                N.n.heuristicka_cena = M + N.n.VzdialenostKCielu(ciel);
                                N.n.parent = U;
                                if (!S.data.Contains(N.n))
                                {
                                    S.Add(N.n);
                                }
                            }
                        }
                    }

                }
            }
        }

        return null;
    }



    /// <summary>
    /// Shows the route from the character's cell to the first reachable treasure as arrows, through
    /// ShowRoad.
    /// </summary>
    public void Help()
    {


        TemporaryPersonX = Person.transform.position.x;
        TemporaryPersonZ = Person.transform.position.z;
        // Grid cell of the character, with the same conversion GetTreasure uses.
        int i = (int)(Person.transform.position.x - GridStartPosition_X) / width;
        int j = (int)(GridStartPosition_Z - Person.transform.position.z) / width;

        TemplatePlane Parent = TestGridRoadPersonToTreasures(i, j, Planes);
        if (Parent != null)
        {
            TemplatePlane sofar = Parent.parent;
            List<TemplatePlane> Road = new List<TemplatePlane>();
            // Walks parent links from treasure to start. Road is in treasure-to-start order and
            // ends with the start cell. The Contains check ends the walk if a link cycle appears.
            while (sofar != null)
            {
                if (Road.Contains(Parent))
                    break;
                Road.Add(Parent);
                Parent = sofar;
                sofar = sofar.parent;
            }
            Road.Add(Parent);
            StartCoroutine(ShowRoad(Road));
        }
    }

    /*
     1část: vytvorenie všetkých ciest
     2. spustenie algoritmu pre nalezenie najkratšej a ak je viac rovnako dlhych -> najdenie tej najkratšej čo má najmenej príkazov
     
     */
    public void BigHelp_Experiment()
    {
        // Saves the position and facing, then starts the replay help from the character's cell.
        TemporaryPersonX = Person.transform.position.x;
        TemporaryPersonZ = Person.transform.position.z;

        TemporarysPersonSide = side;
        int i = (int)(Person.transform.position.x - GridStartPosition_X) / width;
        int j = (int)(GridStartPosition_Z - Person.transform.position.z) / width;

        Treasures = new List<TemplatePlane>();
        StopHelpMenu = false;
        StartCoroutine(BigShowRoad_Experiment(i, j));
    }
    /// <summary>
    /// One left step on a saved side value, where 0 wraps to 3; TemporaryRight wraps 3 to 0.
    /// </summary>
    int TemporaryLeft(int TSide)
    {
        TSide -= 1;
        if (TSide == -1)
            TSide = 3;
        return TSide;
    }
    int TemporaryRight(int TSide)
    {
        TSide += 1;
        if (TSide == 4)
            TSide = 0;
        return TSide;
    }
    /// <summary>
    /// Collects one route per reachable treasure, each starting at the character's current cell. A
    /// found treasure is flagged neither treasure nor road so the next recursive search picks
    /// another one; the caller restores these flags. Each route is ordered treasure first and start
    /// last.
    /// </summary>
    List<List<TemplatePlane>> GetRoads(List<List<TemplatePlane>> Roads)
    {
        int l = (int)(Person.transform.position.x - GridStartPosition_X) / width;
        int k = (int)(GridStartPosition_Z - Person.transform.position.z) / width;
        TemplatePlane Parent = TestGridRoadPersonToTreasures(l, k, Planes);
        
        if (Parent != null)
        {
            TemplatePlane P = Parent.parent;
            List<TemplatePlane> Road = new List<TemplatePlane>();
            Road.Add(Parent);
            while (P != null)
            {
                Parent = P;
                P = P.parent;
                if (Road.Contains(Parent))
                    break;
                Road.Add(Parent);
            }
            // Hides this treasure from the next search.
            Road[0].isTreasure = false;
            Road[0].isRoad = false;
            if (Road.Count != 1)
            {
                // Drops the last cell when it is not the start (l, k).
                if ((Road[(Road.Count - 1)].x != l) || (Road[(Road.Count - 1)].y != k))
                {
                    Road.Remove(Road[(Road.Count - 1)]);
                }
            }
            Roads.Add(Road);
            GetRoads(Roads);
        }
        return Roads;
    }

    /// <summary>
    /// Simulates each route from the start cell and the current side, counting its WALK, turn and
    /// GET steps, and returns the route with the fewest; on a tie the later route wins.
    /// </summary>
    List<TemplatePlane> GetRoadWithMinCommands(List<List<TemplatePlane>> Roads)
    {
        int l = (int)(Person.transform.position.x - GridStartPosition_X) / width;
        int k = (int)(GridStartPosition_Z - Person.transform.position.z) / width;

        List<TemplatePlane> FinalRoad = new List<TemplatePlane>();
        int MINCommands = 999;
        for (int i = 0; i < Roads.Count; i++)
        {
            List<TemplatePlane> Road = Roads[i];   
            List<String> CommandsRoad = new List<String>();
            int NewPersonSide = 0;

            int SidePlayer = side;

            int TemporaryPersonI = l;
            int TemporaryPersonJ = k;

            // Follows the route from start (last) to treasure (index 0). At each cell it first
            // steps onto that cell if it is not already there, using the facing left by the
            // previous turn, then turns toward the next cell.
            for (int j = Road.Count - 1; j >= 0; j--)
            {
                if (Road.Count != 1 && j != 0)
                {
                    // Direction to the next cell: Z index up is side 2 and down is 0, X index up
                    // is 1 and down is 3, matching Walk.
                    if (Road[j].x == Road[j - 1].x)
                    {
                        if (Road[j].y < Road[j - 1].y)
                            NewPersonSide = 2;
                        if (Road[j].y > Road[j - 1].y)
                            NewPersonSide = 0;
                    }
                    if (Road[j].y == Road[j - 1].y)
                    {
                        if (Road[j].x < Road[j - 1].x)
                            NewPersonSide = 1;
                        if (Road[j].x > Road[j - 1].x)
                            NewPersonSide = 3;
                    }




                    if ((TemporaryPersonI != Road[j].x) || (TemporaryPersonJ != Road[j].y))
                    {
                        switch (SidePlayer)
                        {
                            case 0:
                                TemporaryPersonJ--;
                                break;
                            case 1:
                                TemporaryPersonI++;
                                break;
                            case 2:
                                TemporaryPersonJ++;
                                break;
                            case 3:
                                TemporaryPersonI--;
                                break;
                        }
                        CommandsRoad.Add("WALK," + TemporaryPersonI + "," + TemporaryPersonJ + ":" + Road[j].x + "," + Road[j].y);
                    }
                    // Turn choice: one step left or right when the sides differ by 1, two lefts
                    // when they are opposite, and the 0/3 wrap as one left or one right. Facing 3
                    // and needing 0 gives one RIGHT.
                    if ((SidePlayer - NewPersonSide) == 1)
                    {
                        SidePlayer = TemporaryLeft(SidePlayer);
                        CommandsRoad.Add("LEFT,");
                    }
                    else
                    if ((NewPersonSide - SidePlayer) == 1)
                    {
                        SidePlayer = TemporaryRight(SidePlayer);
                        CommandsRoad.Add("RIGHT,");
                    }
                    else
                    if (Math.Abs(SidePlayer - NewPersonSide) == 2)
                    {
                        SidePlayer = TemporaryLeft(SidePlayer);
                        CommandsRoad.Add("LEFT,");
                        SidePlayer = TemporaryLeft(SidePlayer);
                        CommandsRoad.Add("LEFT,");
                    }
                    else if (SidePlayer == 0 && NewPersonSide == 3)
                    {
                        SidePlayer = TemporaryLeft(SidePlayer);
                        CommandsRoad.Add("LEFT,");
                    }
                    else if (SidePlayer == 3 && NewPersonSide == 0)
                    {
                        SidePlayer = TemporaryRight(SidePlayer);
                        CommandsRoad.Add("RIGHT,");
                    }
                }
                // GET is counted only when the route ends on a cell still flagged as treasure; the
                // caller restored those flags before this call.
                if (j == 0 && Road[j].isTreasure)
                {
                    CommandsRoad.Add("GET");
                }
            }
            // <= lets a later route with the same count replace the earlier one.
            if (CommandsRoad.Count <= MINCommands)
            {
                FinalRoad = Roads[i];
                MINCommands = CommandsRoad.Count;
            }
        }
        return FinalRoad;
    }
    /// <summary>
    /// Adds a non-clickable icon to the single row on HelpImage at x = 35 + 50 * slot; it goes into
    /// Buttons like the editor icons.
    /// </summary>
    void AddToHelpImageButton(int index)
    {

        Button ImageButton = Instantiate(ButtonOfClone[index], new Vector3((35 + ButtonHelpPositionX * buttonSize), (-35), 11), Quaternion.identity);
        ImageButton.enabled = true;
        ImageButton.name = "ButtonClone" + Buttons.Count + "#" + ButtonHelpPositionX + "#" + 0 + "#" + index;
        ImageButton.transform.SetParent(HelpImage.transform, false);
        Buttons.Add(ImageButton);
        if (index == 0)
        {
            ImageButton.transform.Rotate(0, 0, 270);
        }
        ButtonHelpPositionX += 1;
    }
    /// <summary>
    /// Replay help: picks the route with the fewest commands among those from the character's cell,
    /// performs it with real Walk, Left and Right calls while adding matching icons, hides the
    /// treasure reached, then starts itself again from the new cell. With no route left, or after
    /// stop, it restores treasures, facing, position and controls.
    /// </summary>
    IEnumerator BigShowRoad_Experiment(int l, int k)
    {
        List<List<TemplatePlane>> Roads = GetRoads(new List<List<TemplatePlane>>());
        foreach (List<TemplatePlane> Road in Roads)
        {
            // Restores the flags GetRoads cleared on every found treasure.
            Road[0].isTreasure = true;
            Road[0].isRoad = false;
        }

        if (Roads.Count != 0 && !StopHelpMenu)
        {
            List<TemplatePlane> Road = GetRoadWithMinCommands(Roads);

            StopHelpButton.gameObject.SetActive(true);
            HideAll();
            HelpImage.gameObject.SetActive(true);
                        
            if (Road.Count != 1)
            {
                if ((Road[(Road.Count - 1)].x != l) || (Road[(Road.Count - 1)].y != k))
                {
                    Road.Remove(Road[(Road.Count - 1)]);
                }
            }

            
            List<String> CommandsRoad = new List<String>();
            int NewPersonSide = 0;
            // Pauses before the first step; StopHelpMenu is checked before each step.
            yield return new WaitForSeconds(2f);
            for (int j = Road.Count - 1; j >= 0; j--)
            {
                // Current cell from the character's real position, since Walk moves it.
                l = (int)(Person.transform.position.x - GridStartPosition_X) / width;
                k = (int)(GridStartPosition_Z - Person.transform.position.z) / width;

                if (StopHelpMenu == false)
                {


                    if (j != 0)
                    {
                        if (Road[j].x == Road[j - 1].x)
                        {
                            if (Road[j].y < Road[j - 1].y)
                                NewPersonSide = 2;
                            else
                                NewPersonSide = 0;
                        }
                        if (Road[j].y == Road[j - 1].y)
                        {
                            if (Road[j].x < Road[j - 1].x)
                                NewPersonSide = 1;
                            else
                                NewPersonSide = 3;
                        }

                        if ((l != Road[j].x) || (k != Road[j].y))
                        {
                            AddToHelpImageButton(0);
                            Walk(1);
                            // Waits for movePlayer to finish before turning.
                            while (!completed)
                            {
                                yield return new WaitForSeconds(1f);
                            }
                            yield return new WaitForSeconds(3f);
                        }
                        if ((side - NewPersonSide) == 1)
                        {
                            Left(1);
                            AddToHelpImageButton(1);
                            yield return new WaitForSeconds(3f);
                        }
                        else
                        if ((NewPersonSide - side) == 1)
                        {
                            Right(1);
                            AddToHelpImageButton(2);
                            yield return new WaitForSeconds(3f);
                        }
                        else
                        if (Math.Abs(side - NewPersonSide) == 2)
                        {

                            // A half turn is a single Left(2) call but is shown as two left icons.
                            Left(2);
                            AddToHelpImageButton(1);
                            yield return new WaitForSeconds(3f);
                            AddToHelpImageButton(1);
                            yield return new WaitForSeconds(3f);
                        }
                        else if (side == 0 && NewPersonSide == 3)
                        {

                            Left(1);
                            AddToHelpImageButton(1);
                            yield return new WaitForSeconds(3f);
                        }
                        else if (side == 3 && NewPersonSide == 0)
                        {

                            Right(1);
                            AddToHelpImageButton(2);
                            yield return new WaitForSeconds(3f);
                        }
                        // Clears the icon row when the next icon would pass the screen width: a
                        // width of 1280 gives (1280 - 35) / 50 = 24 slots.
                        if (ButtonHelpPositionX >= ((Screen.width-35) / buttonSize))
                        {
                            yield return new WaitForSeconds(2f);
                            ButtonHelpPositionX = 0;
                            // Destroys every icon in Buttons, including any the repeat editor
                            // added.
                            for (int i = Buttons.Count - 1; i >= 0; i--)
                            {
                                Destroy(GameObject.Find(Buttons[i].name));

                            }
                            Buttons.Clear();
                        }
                    }
                    else
                    {
                        if (Road[j].isTreasure)
                        {
                            AddToHelpImageButton(3);


                            yield return new WaitForSeconds(2f);

                            // Hides the treasure reached and makes its cell road, so the next
                            // search aims at another one; the treasure is recorded for restoring.
                            Planes[Road[j].x, Road[j].y].Treasure.SetActive(false);
                            Planes[Road[j].x, Road[j].y].isTreasure = false;
                            Planes[Road[j].x, Road[j].y].isRoad = true;
                            Treasures.Add(Planes[Road[j].x, Road[j].y]);
                            yield return new WaitForSeconds(2f);
                        }
                    }
                }else
                {
                    break;
                }
            }
            // The next round starts from the cell the character ended on.
            StartCoroutine(BigShowRoad_Experiment(l, k));
        }
        else
        {
            foreach (TemplatePlane DestroyedTreasure in Treasures)
            {
                DestroyedTreasure.Treasure.SetActive(true);
                DestroyedTreasure.isTreasure = true;
                DestroyedTreasure.isRoad = false;
            }

            for (int i = Buttons.Count - 1; i >= 0; i--)
            {
                Destroy(GameObject.Find(Buttons[i].name));

            }
            Buttons.Clear();

            // Turns back to the saved side with the same turn rules.
            if ((side - TemporarysPersonSide) == 1)
            {
                Left(1);
            }
            else
            if ((TemporarysPersonSide - side) == 1)
            {
                Right(1);
            }
            else
            if (Math.Abs(side - TemporarysPersonSide) == 2)
            {
                Left(2);
            }
            else if (side == 0 && TemporarysPersonSide == 3)
            {
                Left(1);

            }
            else if (side == 3 && TemporarysPersonSide == 0)
            {
                Right(1);
            }
            SetDefaultCanvases();
            ButtonHelpPositionX = 0;
            HelpImage.gameObject.SetActive(false);
            // Puts the character back on its saved spot; the board flags were restored above.
            Person.transform.position = new Vector3(TemporaryPersonX, Height_Y, TemporaryPersonZ);
            StopHelpButton.gameObject.SetActive(false);
            ShowAll();
        }
    }


    /// <summary>
    /// Arrow help for all treasures in turn: saves the position, clears the restore list and starts
    /// BigShowRoad from the character's cell.
    /// </summary>
    public void BigHelp()
    {
        

        TemporaryPersonX = Person.transform.position.x;
        TemporaryPersonZ = Person.transform.position.z;
        int l = (int)(Person.transform.position.x - GridStartPosition_X) / width;
        int k = (int)(GridStartPosition_Z - Person.transform.position.z) / width;
        Treasures = new List<TemplatePlane>();
        StopHelpMenu = false;
        StartCoroutine(BigShowRoad(l, k));
    }
   
    /// <summary>
    /// Shows the route to the next treasure as arrows, hides that treasure, and starts again from
    /// the last arrow cell until no treasure is reachable or stop is pressed; it then restores
    /// treasures, position, camera and controls.
    /// </summary>
    IEnumerator BigShowRoad(int l, int k)
    {
        TemplatePlane Parent = TestGridRoadPersonToTreasures(l, k, Planes);

        if (Parent != null && !StopHelpMenu)
        {
            TemplatePlane sofar = Parent.parent;
            List<TemplatePlane> Road = new List<TemplatePlane>();
            while (sofar != null)
            {
                if (Road.Contains(Parent))
                    break;
                Road.Add(Parent);
                Parent = sofar;
                sofar = sofar.parent;
            }
            Road.Add(Parent);
            handCamera2D.enabled = true;
            StopHelpButton.gameObject.SetActive(true);
            HideAll();
            float offBoardX = 50;
            float offBoardZ = 50;
            // Moves the character to world (50, 50) so it does not cover the arrows; its position
            // is restored at the end.
            Person.transform.position = new Vector3(offBoardX, Height_Y, offBoardZ);
            if (Road.Count != 1)
            {
                if ((Road[(Road.Count - 1)].x != l) || (Road[(Road.Count - 1)].y != k))
                {
                    Road.Remove(Road[(Road.Count - 1)]);
                }
            }
            for (int i = Road.Count - 1; i >= 0; i--)
            {
                if (StopHelpMenu == false)
                {

                    if (i != 0)
                    {
                        handCamera2D.transform.position = new Vector3(GridStartPosition_X + Road[i].x * width, 20, GridStartPosition_Z - Road[i].y * width);
                        // Arrow yaw by the next cell: larger Z index 270, smaller 90, larger X
                        // index 180, smaller 0.
                        if (Road[i].x == Road[i - 1].x)
                        {
                            if (Road[i].y < Road[i - 1].y)
                                ArrowTexture.transform.eulerAngles = new Vector3(90f, 270f, 0);
                            else
                                ArrowTexture.transform.eulerAngles = new Vector3(90f, 90f, 0);
                        }
                        if (Road[i].y == Road[i - 1].y)
                        {
                            if (Road[i].x < Road[i - 1].x)
                                ArrowTexture.transform.eulerAngles = new Vector3(90f, 180f, 0);
                            else
                                ArrowTexture.transform.eulerAngles = new Vector3(90f, 0, 0);
                        }
                        ArrowTexture.transform.position = new Vector3(GridStartPosition_X + Road[i].x * width, 4.7f, GridStartPosition_Z - Road[i].y * width);
                        yield return new WaitForSeconds(3f);

                        ArrowTexture.transform.position = new Vector3(999, 999, 999);
                        // Remembers the last arrow cell; after the loop it is the cell in front of
                        // the treasure, where the next search starts.
                        l = Road[i].x;
                        k = Road[i].y;
                    }
                    else
                    {
                        if (Road[i].isTreasure)
                        {
                            if (Road.Count != 1)
                            {
                                // The treasure marker goes on the cell in front of the treasure; a
                                // one-cell route uses the saved character position instead.
                                TreasureTexture.transform.position = new Vector3(GridStartPosition_X + Road[i + 1].x * width, 4.7f, GridStartPosition_Z - Road[i + 1].y * width);

                            }
                            else
                            {
                                TreasureTexture.transform.position = new Vector3(TemporaryPersonX, 4.7f, TemporaryPersonZ);
                            }
                                yield return new WaitForSeconds(3f);

                            TreasureTexture.transform.position = new Vector3(999, 999, 999);
                            Planes[Road[i].x, Road[i].y].Treasure.SetActive(false);
                            Planes[Road[i].x, Road[i].y].isTreasure = false;
                            Planes[Road[i].x, Road[i].y].isRoad = true;
                            Treasures.Add(Planes[Road[i].x, Road[i].y]);
                            yield return new WaitForSeconds(3f);

                        }
                    }
                }
                else
                {
                    break;
                }
            }
            // Next round from the cell in front of the treasure just shown.
            StartCoroutine(BigShowRoad(l, k));
        }
        else
        {
            foreach (TemplatePlane DestroyedTreasure in Treasures)
            {
                DestroyedTreasure.Treasure.SetActive(true);
                DestroyedTreasure.isTreasure = true;
                DestroyedTreasure.isRoad = false;
            }
            SetDefaultCanvases();
            Person.transform.position = new Vector3(TemporaryPersonX, Height_Y, TemporaryPersonZ);
            handCamera2D.transform.position = new Vector3(thirdPersonScript.transform.position.x, 20, thirdPersonScript.transform.position.z);

            handCamera2D.enabled = false;
            StopHelpButton.gameObject.SetActive(false);
            ShowAll();
        }
    }

    /// <summary>
    /// Hides the controls and the character, shows an arrow on each cell from start to treasure for
    /// 3 seconds, then the treasure marker, and restores everything; stop ends it early.
    /// </summary>
    IEnumerator ShowRoad(List<TemplatePlane> Road)
    {
        StopHelpMenu = false;
        handCamera2D.enabled = true;
        StopHelpButton.gameObject.SetActive(true);
        HideAll();
        float offBoardX = 50;
        float offBoardZ = 50;
        Person.transform.position = new Vector3(offBoardX, Height_Y, offBoardZ);
        for (int i = Road.Count - 1; i >= 0; i--)
        {
            if (StopHelpMenu == false)
            {

                if (i != 0)
                {
                    if (Road[i].x == Road[i - 1].x)
                    {
                        if (Road[i].y < Road[i - 1].y)
                            ArrowTexture.transform.eulerAngles = new Vector3(90f, 270f, 0);
                        else
                            ArrowTexture.transform.eulerAngles = new Vector3(90f, 90f, 0);
                    }
                    if (Road[i].y == Road[i - 1].y)
                    {
                        if (Road[i].x < Road[i - 1].x)
                            ArrowTexture.transform.eulerAngles = new Vector3(90f, 180f, 0);
                        else
                            ArrowTexture.transform.eulerAngles = new Vector3(90f, 0, 0);
                    }
                    handCamera2D.transform.position = new Vector3(GridStartPosition_X + Road[i].x * width, 20, GridStartPosition_Z - Road[i].y * width);
                    ArrowTexture.transform.position = new Vector3(GridStartPosition_X + Road[i].x * width, 4.7f, GridStartPosition_Z - Road[i].y * width);
                    yield return new WaitForSeconds(3f);

                    ArrowTexture.transform.position = new Vector3(999, 999, 999);
                }
                else
                {
                    if (Road[i].isTreasure)
                    {
                        if (Road.Count != 1)
                        {
                            TreasureTexture.transform.position = new Vector3(GridStartPosition_X + Road[i + 1].x * width, 4.7f, GridStartPosition_Z - Road[i + 1].y * width);

                        }
                        else
                        {
                            TreasureTexture.transform.position = new Vector3(TemporaryPersonX, 4.7f, TemporaryPersonZ);
                        }
                        yield return new WaitForSeconds(3f);

                        TreasureTexture.transform.position = new Vector3(999, 999, 999);
                    }
                }
            }else
            {
                break;
            }
        }
        SetDefaultCanvases();
        Person.transform.position = new Vector3(TemporaryPersonX, Height_Y, TemporaryPersonZ);
        handCamera2D.enabled = false;
        StopHelpButton.gameObject.SetActive(false);
        ShowAll();
    }
    /// <summary>
    /// The running help coroutine ends at its next step check.
    /// </summary>
    public void StopHelpMenuPressed()
    {
        StopHelpMenu = true;
    }
    /// <summary>
    /// Starts a walk of multiple cells forward when the destination is a road cell without a
    /// treasure inside the board, and logs ERROR otherwise. Only the destination is checked, and
    /// nothing happens while a walk is running.
    /// </summary>
    public void Walk(int multiple)
    {
        if (completed)
        {
            Vector3 dest = new Vector3();
            Vector3 move = new Vector3();
            if (side == 0)
            {
                dest = new Vector3(thirdPersonScript.transform.position.x, Height_Y, thirdPersonScript.transform.position.z + width * multiple);
                move = new Vector3(800, Height_Y, 800);
            }
            if (side == 1)
            {
                dest = new Vector3(thirdPersonScript.transform.position.x + width * multiple, Height_Y, thirdPersonScript.transform.position.z);
                move = new Vector3(800, Height_Y, 800);
            }
            if (side == 2)
            {
                dest = new Vector3(thirdPersonScript.transform.position.x, Height_Y, thirdPersonScript.transform.position.z - width * multiple);
                move = new Vector3(800, Height_Y, -800);
            }
            if (side == 3)
            {
                dest = new Vector3(thirdPersonScript.transform.position.x - width * multiple, Height_Y, thirdPersonScript.transform.position.z);
                move = new Vector3(-800, Height_Y, 800);
            }
            // With SizeGrid 10 and the start at (10, 50), x must be from 10 to below 30 and z
            // above 30 up to 50, which covers cells 0 to 9; the 0.01 margins let the first row and
            // column pass the strict comparisons.
            int GridFinishPosition_X = GridStartPosition_X + SizeGrid * width;
            int GridFinishPosition_Z = GridStartPosition_Z - SizeGrid * width;
            bool IsRoad = false;
            float checkNewPosX = Mathf.Abs(dest.x);
            float checkNewPosZ = Mathf.Abs(dest.z);
            GameObject[] RoadObjects = GameObject.FindGameObjectsWithTag("Road");
            foreach (GameObject Road in RoadObjects)
            {
                float checkPosX = Mathf.Abs(Road.transform.position.x);
                float checkPosZ = Mathf.Abs(Road.transform.position.z);
                // Counts as the same cell when within one width on both axes, with absolute values
                // compared as in GetTreasure.
                if (Mathf.Abs(checkPosX - checkNewPosX) < width && Mathf.Abs(checkPosZ - checkNewPosZ) < width)
                {
                    IsRoad = true;
                }
            }
            bool IsTreasure = false;
            checkNewPosX = Mathf.Abs(dest.x);
            checkNewPosZ = Mathf.Abs(dest.z);
            GameObject[] TreasureObjects = GameObject.FindGameObjectsWithTag("Treasure");
            foreach (GameObject Treas in TreasureObjects)
            {
                float checkPosX = Mathf.Abs(Treas.transform.position.x);
                float checkPosZ = Mathf.Abs(Treas.transform.position.z);
                if (Mathf.Abs(checkPosX - checkNewPosX) < width && Mathf.Abs(checkPosZ - checkNewPosZ) < width)
                {
                    IsTreasure = true;
                }
            }
            if (!IsTreasure && IsRoad && dest.x < GridFinishPosition_X && dest.x + 0.01f > GridStartPosition_X && dest.z < GridStartPosition_Z + 0.01f && dest.z > GridFinishPosition_Z)
            {

                StartCoroutine(movePlayer(dest, move));
            }
            else
            {
                Debug.Log("ERROR");
            }
        }
    }

    /// <summary>
    /// Fresh 100 zero cells and terminate false. A zero is the stop opcode, so cells that were
    /// never written also end the program.
    /// </summary>
    void Reset()
    {
        mem = new List<int>();
        for (int i = 0; i < 100; i++)
        {
            mem.Add(0);
        }
        terminate = false;
    }
    /// <summary>
    /// Turns the model by 90 * multiple and moves side the same number of steps: side 3 with
    /// Right(1) gives 0. It is ignored while a walk runs.
    /// </summary>
    public void Right(int multiple)
    {
        if (completed)
        {
            thirdPersonScript.transform.Rotate(0, 90 * multiple, 0);
            multiple = multiple % 4;
            side = side + multiple;
            side = side % 4;
            // Only a negative multiple can make side negative here.
            if (side < 0)
                side = side * (-1);
        }
    }
    /// <summary>
    /// C# % keeps the sign, so the negatives are mapped back: side 0 with Left(1) gives -1, which
    /// becomes 3.
    /// </summary>
    public void Left(int multiple)
    {
        if (completed)
        {
            thirdPersonScript.transform.Rotate(0, (-90) * multiple, 0);
            multiple = multiple % 4;
            side = side - multiple;
            side = side % 4;
            if (side == (-1))
            {
                side = 3;
            }
            if (side == (-2))
            {
                side = 2;
            }
            if (side == (-3))
            {
                side = 1;
            }
        }
    }
    /// <summary>
    /// The interpreter stops before its next instruction; a walk already started finishes.
    /// </summary>
    public void STOP()
    {
        terminate = true;
    }
    /// <summary>
    /// Runs a command built by a button. The text is parsed twice: first to check it and its size,
    /// then, after the scanner is reset, to compile it into mem. Input is ignored while a program runs
    /// (terminate false), after a win, or on the frame a mouse button goes down.
    /// </summary>
    public void InputDo(string inp_text)
    {

        if (!WINNER && !Input.GetMouseButtonDown(0) && !Input.GetMouseButtonDown(1) && !Input.GetMouseButtonDown(2) && terminate)
        {
            index = 0;
            input = inp_text;
            Next();
            Scan();
            Reset();
            adr = 0;
            // Parse checks the syntax from the primed token, and Fits compiles a trial copy to
            // check the size.
            if (Parse() && Fits())
            {
             // With no commands left, a valid program loses instead of running; -1 means unlimited
             // and never decreases.
             if(numberOfAttempts == 0)
                {
                    END = true;
                    LOOSER = true;
                }
                else
                {
                    if(numberOfAttempts != -1)
                    {
                        numberOfAttempts -= 1;
                        textAttempts.text = "Počet príkazov: " + numberOfAttempts.ToString();
                    }
                    // The scanner is primed again because Parse and Fits used up the input.
                    index = 0;
                    input = inp_text;
                    AddToReport(inp_text);
                    Next();
                    Scan();
                    Reset();
                    adr = 0;
                    // Repeat counters start at cell 99 and go one cell lower per nesting level.
                    Compile(99);
                    Poke(0);// end of program
                    WroteCommands.Add(inp_text);
                    run = true;
                    selectedCommand = WroteCommands.Count;
                }
            }
            else
            {
                AddToReport("Zly format");
                Debug.Log("Zly format");
            }
        }
    }
    /// <summary>
    /// Same as InputDo(string) for the text field, except that the text is lowercased first so
    /// typed capitals can match, and empty text is ignored.
    /// </summary>
    public void InputDo()
    {
        String inp_text = InputFieldText.text.ToLower();

        if (!WINNER && !Input.GetMouseButtonDown(0) && !Input.GetMouseButtonDown(1) && !Input.GetMouseButtonDown(2) && terminate && inp_text != string.Empty)
        {
            
            index = 0;
            input = inp_text;
            Next();
            Scan();
            Reset();
            adr = 0;

            
            if (Parse() && Fits())
            {
                Debug.Log(inp_text);

                if (numberOfAttempts == 0)
                {
                    END = true;
                    LOOSER = true;
                }
                else
                {
                    if (numberOfAttempts != -1)
                    {
                        numberOfAttempts -= 1;
                        textAttempts.text = "Počet príkazov: " + numberOfAttempts.ToString();
                    }
                    index = 0;
                    input = inp_text;
                    AddToReport(inp_text);
                    Next();
                    Scan();
                    Reset();
                    adr = 0;
                    Compile(99);
                    Poke(0);// end of program
                    WroteCommands.Add(inp_text);
                    run = true;
                    selectedCommand = WroteCommands.Count;
                }
            }
            else
            {
                AddToReport("Zly format");
                Debug.Log("Zly format");
            }
        }
    }
    /// <summary>
    /// Recursive check of the grammar: a program is a sequence of GO, LEFT or RIGHT with a number;
    /// LEFTSIDE, RIGHTSIDE or GETAPPLE alone; or REPEAT number [ program ]. It returns true at the
    /// end of input or at a ] left for the caller. "dopredu 2 vpravobok" passes; "dopredu vlavo"
    /// fails on the missing number.
    /// </summary>
    bool Parse()
    {
        while (true)
        {
            token = token.ToLower();
            if (IsIn(token))
            {
                Scan();
                if (!isNumber(token))
                {
                    return false;
                }

                Scan();
            }
            else if (IsInWithoutNumber(token))
            {
                Scan();
            }
            else if (token == Commands[REPEAT])
            {
                Scan();
                if (!isNumber(token))
                {
                    return false;
                }

                Scan();
                if (token != Commands[REPEATBEGIN])
                {
                    return false;
                }

                Scan();

                // Nested body; when it returns, the token has to be the closing bracket.
                if (!Parse())
                {
                    return false;
                }
                if (token != Commands[REPEATEND])
                {
                    return false;
                }
                Scan();
            }
            else if (token == Commands[REPEATEND])
            {
                return true;
            }
            else if (token == string.Empty)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Reads one character into look and advances index; past the end look is '\0'.
    /// </summary>
    void Next()
    {
        if (input.Length <= index)
        {
            look = '\0';
        }
        else
        {
            look = input[index];
            index++;
        }
    }
    /// <summary>
    /// Skips spaces, then reads a run of digits, a run of a–z letters, or one other character; at
    /// the end token is empty. "opakuj 2 [" yields opakuj, 2 and [.
    /// </summary>
    void Scan()
    {
        while (look == ' ')
        {
            Next();
        }
        token = string.Empty;
        if (Char.IsNumber(look))
        {
            while (Char.IsNumber(look))
            {
                token += look; Next();
            }
        }
        else if (look >= 'a' && look <= 'z')
        {
            while (look >= 'a' && look <= 'z')
            {
                token += look; Next();
            }
        }
        else if (look != '\0')
        {
            token += look; Next();
        }
    }
    /// <summary>
    /// Compiles the input once without running it: the code before its closing 0 must end below
    /// the lowest repeat counter cell, or below cell 99 without a repeat, else it would overwrite
    /// a counter or run past the 100 cells. The memory is cleared again afterwards.
    /// </summary>
    bool Fits()
    {
        lastCell = mem.Count - 1;
        index = 0;
        Next();
        Scan();
        Compile(99);
        // Compiling "opakuj 2 [ dopredu 1 ]" ends with adr 9 and lastCell 99, so it fits.
        bool fits = adr <= lastCell;
        Reset();
        return fits;
    }
    /// <summary>
    /// Writes only inside mem but always advances adr, so Fits can detect an oversize program from
    /// adr alone.
    /// </summary>
    void Poke(int code)
    {
        if (adr < mem.Count)
        {
            mem[adr] = code;
        }
        adr++;
    }
    /// <summary>
    /// Commands that Parse requires to be followed by a number.
    /// </summary>
    bool IsIn(string S)
    {
        S = S.ToLower();
        if (S == Commands[GO]) { return true; }
        if (S == Commands[RIGHT]) { return true; }
        if (S == Commands[LEFT]) { return true; }
        return false;
    }
    /// <summary>
    /// Commands that take no number.
    /// </summary>
    bool IsInWithoutNumber(string S)
    {
        S = S.ToLower();
        if (S == Commands[RIGHTSIDE]) { return true; }
        if (S == Commands[LEFTSIDE]) { return true; }
        if (S == Commands[GETAPPLE]) { return true; }
        return false;
    }

    /// <summary>
    /// TryParse rejects values outside the int range, so an oversize count fails Parse.
    /// </summary>
    bool isNumber(string S)
    {
        int x;
        return Int32.TryParse(S, out x);
    }
    /// <summary>
    /// Writes code for the token stream into mem at adr until a token that starts no command, such
    /// as ] or the end of input. counter is the cell for this level's repeat counters; nested loops
    /// use counter - 1. "opakuj 2 [ dopredu 1 ]" gives 4 99 2, 1 1, 5 99 3 and a spare cell in
    /// cells 0 to 8, and InputDo's 0 goes to cell 9.
    /// </summary>
    void Compile(int counter)
    {
        while (true)
        {
            if (token == Commands[GO])
            {
                Scan();
                Poke(1);
                // The catch puts in a default amount when the token is not a number; Parse has
                // already required a number before InputDo compiles.
                try
                {
                    Poke(Convert.ToInt32(token));
                    Scan();
                }
                catch
                {
                    Poke(1); //dopredu 1 - defaultne
                }
            }
            else if (token == Commands[LEFT])
            {
                Scan();
                Poke(2);
                try
                {
                    Poke(Convert.ToInt32(token));
                    Scan();
                }
                catch
                {
                    Poke(90); //vlavo - defaultne
                }
            }
            else if (token == Commands[LEFTSIDE])
            {
                Scan();
                Poke(2);
                Poke(90);
            }

            else if (token == Commands[RIGHT])
            {
                Scan();
                Poke(3);
                try
                {
                    Poke(Convert.ToInt32(token));
                    Scan();
                }
                catch
                {
                    Poke(90);
                }//vpravo - defaultne
            }
            else if (token == Commands[RIGHTSIDE])
            {
                Scan();
                Poke(3);
                Poke(90);
            }

            else if (token == Commands[REPEAT])
            {
                Scan();
                Poke(4);
                Poke(counter);
                // Tracks the lowest counter cell for Fits.
                lastCell = Math.Min(lastCell, counter);
                Poke(Convert.ToInt32(token)); Scan();
                //Cykly
                if (token == Commands[REPEATBEGIN])
                {
                    Scan();
                    int bodyStart = adr;
                    // [
                    Compile(counter - 1);
                    // Druhé ]
                    Poke(5);
                    Poke(counter);

                    Poke(bodyStart);
                    // Spare cell that the interpreter steps over when the loop ends.
                    adr++;
                    if (token == Commands[REPEATEND])
                    {
                        Scan();
                    }
                }
            }
            else if (token == Commands[GETAPPLE])
            {
                Scan();
                Poke(6);
            }
            else break;
        }
    }


    #region GameLogic
    /// <summary>
    /// Edge of the search graph: the target node and the step cost.
    /// </summary>
    public class Neighbour
    {
        public TemplatePlane n;
        public int price;
        public Neighbour(TemplatePlane _n, int _price)
        {
            n = _n;
            price = _price;
        }
    }
    /// <summary>
    /// Node for one board cell: grid x and y, road and treasure flags, a treasure's facing side,
    /// and the search fields price (cost so far), heuristicka_cena (cost plus estimate) and parent.
    /// </summary>
    public class TemplatePlane
    {
        public int price;
        public TemplatePlane parent;
        public List<Neighbour> Neighbours;
        public double heuristicka_cena;
        public bool isRoad;
        public bool isTreasure;
        public bool isPerson;
        public GameObject Ground;
        public GameObject Treasure;
        public GameObject SpotLight;
        public float HeightTreasureY;
        public TemplatePlane(int x, int y, GameObject Plane, GameObject Treasure, GameObject Road, int side = -1)
        {
            this.x = x;
            this.y = y;
            this.isTreasure = this.isRoad = this.isPerson = false;
            if (Plane != null)
            {
                this.Ground = Plane;
            }
            if (Treasure != null)
            {
                this.Treasure = Treasure;
                this.isTreasure = true;
            }
            if (Road != null)
            {
                this.isRoad = true;
            }
            // side stays -1 unless SetTreasure passes a facing.
            this.side = side;
            heuristicka_cena = 0;
            Neighbours = new List<Neighbour>();
        }
        public int x
        {
            set;
            get;
        }
        public int y
        {
            set;
            get;
        }
        public int side
        {
            set;
            get;
        }




        /// <summary>
        /// Step cost to a neighbour, or 0 when it is not one.
        /// </summary>
        public int GetPrice(TemplatePlane sused)
        {
            foreach (Neighbour n in Neighbours)
            {
                if (sused == n.n)
                {
                    return n.price;
                }

            }
            return 0;
        }
        /// <summary>
        /// Adds N when it is road, or when it is a treasure that faces this cell: side 0 only from
        /// the cell with y one larger, 1 from x one smaller, 2 from y one smaller, 3 from x one
        /// larger. Adding also resets N's price to int.MaxValue.
        /// </summary>
        public void AddNeighbour(TemplatePlane N, int price)
        {
            if (N.isTreasure)
            {
                switch (N.side)
                {
                    case 0: { if (N.y == (y - 1) && N.x == x) { N.price = int.MaxValue; Neighbours.Add(new Neighbour(N, price)); } } break;
                    case 1: { if (N.x == (x + 1) && N.y == y) { N.price = int.MaxValue; Neighbours.Add(new Neighbour(N, price)); } } break;
                    case 2: { if (N.y == (y + 1) && N.x == x) { N.price = int.MaxValue; Neighbours.Add(new Neighbour(N, price)); } } break;
                    case 3: { if (N.x == (x - 1) && N.y == y) { N.price = int.MaxValue; Neighbours.Add(new Neighbour(N, price)); } } break;
                }
            }
            else if (N.isRoad)
            {
                N.price = int.MaxValue;
                Neighbours.Add(new Neighbour(N, price));
            }
        }
        /// <summary>
        /// 10 * (dx + dy) - 10 * min(dx, dy) equals 10 * max(dx, dy); dx 3 and dy 1 give 30. With
        /// steps of 10 in four directions this never exceeds the real cost.
        /// </summary>
        public double VzdialenostKCielu(TemplatePlane ciel)
        {
            int VzdialenostX = Math.Abs(x - ciel.x);
            int VzdialenostY = Math.Abs(y - ciel.y);
            return 10 * (VzdialenostX + VzdialenostY) - 10 * Math.Min(VzdialenostX, VzdialenostY);
        }
    }
    /// <summary>
    /// List kept in ascending order of heuristicka_cena, so min returns the front.
    /// </summary>
    class SortedPriorityQueueWithHeuristicPrice
    {
        public List<TemplatePlane> data;
        public SortedPriorityQueueWithHeuristicPrice()
        {
            data = new List<TemplatePlane>();
        }
        public int length()
        {
            return data.Count;
        }
        /// <summary>
        /// Scans from the back and inserts after equal values, so ties leave in the order they
        /// arrived. Adding 30 to [20, 30, 40] gives [20, 30, 30, 40], with the new node third.
        /// </summary>
        public void Add(TemplatePlane tempVrch)
        {
            int i = length();
            while (i >= 1 && tempVrch.heuristicka_cena < data[i - 1].heuristicka_cena)
            {
                i--;
            }
            data.Insert(i, tempVrch);
        }
        /// <summary>
        /// Compares references, not cell coordinates.
        /// </summary>
        public Boolean Contains(TemplatePlane vrchol)
        {
            foreach (TemplatePlane v in data)
            {
                if (v == vrchol)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Returns null on an empty queue.
        /// </summary>
        public TemplatePlane min()
        {

            if (data.Count == 0)
            {
                return null;
            }
            return data[0];
        }
        public void remove_min()
        {
            if (length() != 0)
            {
                data.RemoveAt(0);
            }
        }
    }
    #endregion
}
