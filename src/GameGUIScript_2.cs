/*
 * Runs one grid puzzle scene in Unity: a character on a grid of plane and road tiles collects
 * apples, driven by typed commands or icon buttons. Accepted input is checked by Parse and Fits,
 * compiled by Compile into integer opcodes in the 100-cell mem list, and Update executes one
 * opcode per frame whenever the completed flag shows the previous move has ended. Start reads the
 * player, settings, score, language and level text files in a fixed order, and winning or losing
 * writes the score files. The help features search the Planes grid for a path to an apple and then
 * show it or replay it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using UnityStandardAssets.Cameras;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.ThirdPerson;

public class GameGUIScript_2 : MonoBehaviour
{
    #region PUBLIC_VARIABLES

    /// <summary>
    /// Grid width and height in cells. Start computes GridStartPosition from the value set before
    /// the level file is read. BuildGrid then replaces it with the level's SizeGrid= value and
    /// sizes Planes from that.
    /// </summary>
    public int SizeGrid = 10;

    /// <summary>
    /// Scales apple placement and size in SetApple. A cell offset there is x * 10 * scale, so at
    /// 0.2 it equals x * 2, the default width, and apples sit on tile centres. The model scale is
    /// scale * 400, which is 80 at 0.2.
    /// </summary>
    public float scale = 0.2f;

    public Image HelpImage;

    /// <summary>
    /// Markers that the path hints move onto a cell at height 4.7 for three seconds and then park
    /// at (999, 999, 999).
    /// </summary>
    public GameObject AppleTexture;
    public GameObject ArrowTexture;

    public Button SettingsButton;
    public Button ExitButton;
    public Button WalkButton;
    public Button LeftButton;
    public Button RightButton;
    public Button GetButton;
    public Button CycleButton;
    public Button StopButton;
    public Button BigHelpButton;
    public Button ManualButton;
    public Button HelpButton_Experiment;
    public Button HelpButton;
    public Button RepeatLevelButton;
    public Button StopHelpButton;
    public Camera handCamera2D;
    /// <summary>
    /// Indexed by PersonID. Persons holds the playable models, Persons_Winner the models shown on a
    /// win, and Animators the animators that Update drives for the win animation.
    /// </summary>
    public GameObject[] Persons;
    public GameObject[] Persons_Winner;
    public Animator[] Animators;
    /// <summary>
    /// Prefabs cloned by SetPlane and SetRoad for every tile of the grid.
    /// </summary>
    public GameObject Plane_Template;
    public GameObject PlaneRoad_Template;

    public Canvas ExitMenu;
    public Canvas WinMenu;
    public Canvas LooseMenu;
    public Canvas SettingsMenu;
    /// <summary>
    /// Canvas of the repeat builder. While it is open, cycleMenuSelected makes the command buttons
    /// add icons instead of running.
    /// </summary>
    public Canvas CycleMeu;

    public GameObject FireWorks;

    /// <summary>
    /// Text command entry. Its value-change listener, added in Start, refreshes the Tab completion
    /// candidates.
    /// </summary>
    public InputField InputFieldText;
    public ScrollRect InputReport;
    public Scrollbar InputScrollBarVertic;
    /// <summary>
    /// Log of accepted commands and messages, appended to by AddToReport.
    /// </summary>
    public Text Report;

    /// <summary>
    /// Show the commands and time remaining. BuildGrid hides the images when the level sets no
    /// limit (-1).
    /// </summary>
    public Text textAttempts;
    public GameObject imageAttempts;
    public Text textTime;
    public GameObject imageTime;

    /// <summary>
    /// Repeat count that ApplyRepeat writes into the repeat command it generates.
    /// </summary>
    public Slider RepeatSlider;
    public Text LabelRepeatText;
    public Image image;
    /// <summary>
    /// Templates for the icons placed in the cycle strip and the help strip. Start collects them in
    /// ButtonOfClone in type order: 0 walk, 1 left, 2 right, 3 get.
    /// </summary>
    public Button WalkButton_Clone;
    public Button LeftButton_Clone;
    public Button RightButton_Clone;
    public Button GetButton_Clone;

    /// <summary>
    /// Settings toggles. SaveSettingsToList writes their states, and LoadSettings restores them.
    /// </summary>
    public Toggle HelperToggle;
    public Toggle Camera3DToggle;
    public Toggle IconTypeToggle;
    public Toggle ProgrammingTextTypeToggle;
    public Toggle ToolTipToggle;

    public Dropdown ProgrammingLangDropdown;

    /// <summary>
    /// Helper panel labels that SetProgrammingLanguage fills with the loaded command words. XY
    /// marks where a number goes.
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
    /// SetDiceCount shows DiceTexture1 to DiceTexture9 for that many fruit on the character's cell.
    /// It shows DiceTexture0 for none or for more than nine.
    /// </summary>
    public Image DiceImage;
    public Sprite DiceTexture0;
    public Sprite DiceTexture1;
    public Sprite DiceTexture2;
    public Sprite DiceTexture3;
    public Sprite DiceTexture4;
    public Sprite DiceTexture5;
    public Sprite DiceTexture6;
    public Sprite DiceTexture7;
    public Sprite DiceTexture8;
    public Sprite DiceTexture9;

    /// <summary>
    /// Aple is cloned by SetApple for every fruit, and SpotLight by SetSpotLight over apple cells.
    /// </summary>
    public GameObject Aple;
    public GameObject SpotLight;

    public AudioSource Music;

    public Text MusicVolemuTextPercent;
    public Slider MusicVolumeSlider;

    public Text EffectsVolemuTextPercent;
    public Slider EffectsVolumeSlider;

    public Text GameSpeedText;
    public Slider GameSpeedSlider;

    public Text numberOfAttemptsText;

    /// <summary>
    /// AddToSkore activates exactly one of these three images for the place reached.
    /// </summary>
    public GameObject imageThirdPlace;
    public GameObject imageSecondPlace;
    public GameObject imageFirstPlace;
    public Text SkoreText;

    /// <summary>
    /// Tooltip images. Start records their positions so that the tooltip setting can move them away
    /// and back.
    /// </summary>
    public GameObject ToolTipImageLeft;
    public GameObject ToolTipImageMiddle;
    public GameObject ToolTipImageRight;

    /// <summary>
    /// AutoCam on the MultipurposeCameraRig. Its target is the playing character, and after a win
    /// it is the winner model.
    /// </summary>
    public AutoCam cameraMulti { get; private set; }
    #endregion

    #region PRIVATE_VARIABLES
    /// <summary>
    /// Set by the stop button. The help coroutines check it before each step and end early once it
    /// is true.
    /// </summary>
    bool StopHelpMenu = false;

    /// <summary>
    /// Index into Persons, Persons_Winner and Animators. LoadSettings replaces 2 with the saved
    /// PersonID and binds the character references from it.
    /// </summary>
    int PersonID = 2;
    /// <summary>
    /// Where every winner model is parked until a win moves one under the character.
    /// </summary>
    float DefaultPersonPosition_X = -2.908154f;
    float DefaultPersonPosition_Y = -256.2816f;
    float DefaultPersonPosition_Z = 187.7415f;

    /// <summary>
    /// World coordinates of the centre of cell (0, 0). Cell (X, Z) sits at x = GridStartPosition_X
    /// + X * width and z = GridStartPosition_Z - Z * width, so a higher row index lies further
    /// toward negative z. With the defaults (centre 20 and 40, SizeGrid 10, width 2) the start is
    /// (10, 50), and cell (2, 4) is at (14, 42).
    /// </summary>
    int GridStartPosition_X;
    int GridStartPosition_Z;
    /// <summary>
    /// Facing of the character, from 0 to 3. Walk moves toward +z for 0, +x for 1, -z for 2 and -x
    /// for 3, which in grid indices is Z - 1, X + 1, Z + 1 and X - 1. Right adds quarter turns
    /// modulo 4 and Left subtracts them.
    /// </summary>
    int side;
    /// <summary>
    /// Program counter into mem. Update reads the opcode at it and advances it past the operands.
    /// InputDo's run flag makes Update set it to 0 before a new program starts.
    /// </summary>
    int pocitadlo;
    List<GameObject> Aples;

    /// <summary>
    /// Original tooltip positions read in Start. EnableTriggerButtons moves the images back to them
    /// after DisableTriggerButtons has moved them off screen.
    /// </summary>
    float ToolTipLeftX;
    float ToolTipLeftY;
    float ToolTipMiddleX;
    float ToolTipMiddleY;
    float ToolTipRightX;
    float ToolTipRightY;
    /// <summary>
    /// Next free slot of the cycle-menu icon strip. X runs from 0 to buttonMaxX - 1. Each full row
    /// resets X and lowers Y by one, and AddToImageButton stops placing icons once Y reaches
    /// buttonMaxY.
    /// </summary>
    int ButtonPositionX;
    int ButtonPositionY;

    /// <summary>
    /// Icon buttons in placement order. Each name encodes ButtonClone{list index}#{slot x}#{slot
    /// y}#{type}, which RemoveButton and ApplyRepeat parse. The help strip appends to this same
    /// list.
    /// </summary>
    List<Button> Buttons;
    List<Button> ButtonOfClone;
    /// <summary>
    /// True while the repeat builder is open. The Walk, Left, Right and Get buttons then add icons
    /// to the strip instead of running their commands.
    /// </summary>
    bool cycleMenuSelected;

    /// <summary>
    /// Accepted command texts in order. They serve as the arrow-key history, as the content saved
    /// to Commands.txt, and as the ||-separated list stored with a score.
    /// </summary>
    List<string> WroteCommands;

    /// <summary>
    /// Per-player files in the player's folder under ./Players/. Start builds these paths from the
    /// name read from PlayerName.txt.
    /// </summary>
    string SettingsPath;
    string SkorePath;
    string LanguagesPath;
    string CommandsPath;

    string PlayerNamePath;
    string PlayerDirectory;
    string PlayerName;

    /// <summary>
    /// Lines of the settings file. SetProgrammingLanguage also reuses this list for the language
    /// file's lines, and SaveSettingsToList clears and rebuilds it before writing.
    /// </summary>
    List<string> SettingsLines;

    string GameSpeedSettingsPath;
    List<string> GameSpeedSettingsLines;

    /// <summary>
    /// Position in the list of .txt files found in LevelPathDir. It survives a scene reload only
    /// through the LevelIndex= line of the settings file.
    /// </summary>
    int LevelIndex;
    string ProgrammingLanguage;

    string LevelPathDir;
    string LevelFullPath;
    List<string> LevelPaths;

    /// <summary>
    /// Tab-completion candidates: each command word with a trailing space, in the order GO, LEFT,
    /// RIGHT, LEFTSIDE, RIGHTSIDE, GETAPPLE, REPEAT. Tab takes the first match, so this order
    /// decides ties; with the default words, a prefix shared by the LEFT and LEFTSIDE words
    /// completes to the LEFT word.
    /// </summary>
    string[] dictionary;
    /// <summary>
    /// Indices into dictionary whose entries start with the word being typed. ValueChangeCheck
    /// refills the list on every text change.
    /// </summary>
    ArrayList possibleWords;
    /// <summary>
    /// Caret position as of the end of the previous Update. The value-change check and the Tab
    /// handler both read it, and it is only refreshed at the end of Update.
    /// </summary>
    int caretPosition;

    GameObject Person;
    GameObject Person_Winner;
    /// <summary>
    /// Movement component of the chosen character, bound in LoadSettings. movePlayer drives it, and
    /// its two speed multipliers hold the game speed.
    /// </summary>
    [SerializeField] ThirdPersonCharacter thirdPersonScript;
    Transform playerTransform_Winner;
    Transform playerTransform;
    GameObject handCamera3D;

    /// <summary>
    /// Starting cell read from the level file. It is 2 and 4 when the file has no such lines.
    /// </summary>
    int PersonX;
    int PersonZ;
    /// <summary>
    /// Game state. WINNER or LOOSER together with END makes the next terminated Update run the win
    /// or loss sequence once and clear END. The first Update clears FirstTime.
    /// </summary>
    bool WINNER;
    bool LOOSER;
    bool FirstTime;
    bool END;

    /// <summary>
    /// Sum of the score field over every line of the player's score file, read once by LoadSkore.
    /// </summary>
    int TotalSkore;
    /// <summary>
    /// Remaining-time thresholds that BuildGrid derives from Time= by taking a third of the limit
    /// off once and then twice. For Time=90 they are 60 and 30: more than 60 seconds left earns
    /// first place, and more than 30 earns second.
    /// </summary>
    int timeFirst;
    int timeSecond;

    /// <summary>
    /// Indices into the Commands word list, not opcodes. The opcodes in mem are 1 to 6, and 0 ends
    /// the program.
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

    /// <summary>
    /// Commands still allowed. -1 means unlimited, and -2 marks a loss for AddToSkore. InputDo
    /// decrements it after each accepted command and ends the game when a command arrives with 0
    /// left.
    /// </summary>
    int numberOfAttempts = -1;
    /// <summary>
    /// Static, so they survive scene reloads. Only the first Awake starts the music, and later ones
    /// reuse PlayingMusic. ExitGame clears AudioBegin.
    /// </summary>
    static bool AudioBegin = false;
    static AudioSource PlayingMusic;

    float Height_Y = 0.1f;
    /// <summary>
    /// Value of Time.time at the end of Start. The timer and the score use Time.time minus this
    /// value as elapsed play time.
    /// </summary>
    float Time_start;

    /// <summary>
    /// World centre of the grid and the spacing between cell centres. Every cell-to-world and
    /// world-to-cell conversion uses width.
    /// </summary>
    int GridCenterPosition_X = 20;
    int GridCenterPosition_Z = 40;
    int width = 2;

    double MusicVolume = 1d;
    double EffectsVolume = 1d;
    /// <summary>
    /// False while movePlayer is moving the character. Until it is true again, Update executes no
    /// opcode, and Walk, Left, Right and Get do nothing, so one move never starts over another.
    /// </summary>
    bool completed = true;
    /// <summary>
    /// In 3D mode, a fruit whose distance to the character minus its own height falls below
    /// FruitDistance is raised to FruitHeight. Other fruit are put back at 0.5.
    /// </summary>
    float FruitHeight = 3f;
    float FruitDistance = 0.1f;
    /// <summary>
    /// Level time limit in seconds, read from Time=. -1 means no limit and keeps the timer off.
    /// </summary>
    int gameTime = -1;
    /// <summary>
    /// Icon spacing in pixels, the number of icons per row, and the row index at which the cycle
    /// strip is full.
    /// </summary>
    int buttonSize = 50;
    int buttonMaxX = 11;
    int buttonMaxY = -5;
    /// <summary>
    /// History cursor for the arrow keys. SetCommandUp and SetCommandDown keep it between 0 and
    /// WroteCommands.Count - 1, and each accepted command sets it to Count.
    /// </summary>
    int selectedCommand = -1;
    int spacePosition = -1;
    float PersonY = 0.2f;

    /// <summary>
    /// Path-search model of the grid, indexed [x, z]. SetPlane, SetRoad and SetApple each replace a
    /// cell with a new TemplatePlane. Help and Get flip isApple and isRoad as apples are taken.
    /// </summary>
    TemplatePlane[,] Planes;

    /// <summary>
    /// Extra fruit that BigHelp_Experiment spawns far off the board for the length of its demo.
    /// </summary>
    GameObject TempoRaryApple;
    int ButtonHelpPositionX;
    /// <summary>
    /// Character position and facing saved before a help run and restored when the run ends.
    /// </summary>
    float TemporaryPersonX;
    float TemporaryPersonZ;
    int TemporarysPersonSide;
    /// <summary>
    /// Cells whose apples a help run has treated as taken, kept so they can be restored at its end.
    /// </summary>
    List<TemplatePlane> Apples;

    /// <summary>
    /// Scanner and compiler state. index is the next read position in input, look the current
    /// character and token the current token. adr is the next mem address that Poke writes; Update
    /// also reuses adr as a scratch address.
    /// </summary>
    int index;
    string input;
    int adr;
    /// <summary>
    /// Program memory of 100 cells, which Reset refills with zeros. Code fills it from address 0
    /// upward, and repeat counters take cells from 99 downward.
    /// </summary>
    List<int> mem;
    /// <summary>
    /// Lowest mem address that program code may reach. Fits starts it at 99, and Compile lowers it
    /// to each repeat counter cell it allocates.
    /// </summary>
    int lastCell;
    /// <summary>
    /// True when no program is running. Update interprets mem only while it is false, and InputDo
    /// accepts input only while it is true. Reset clears it, and opcode 0 or STOP sets it.
    /// </summary>
    bool terminate;
    char look;
    string token;
    /// <summary>
    /// Command words indexed by the GO to GETAPPLE constants. Start fills them with defaults, and
    /// the language file replaces them key by key.
    /// </summary>
    List<string> Commands;
    /// <summary>
    /// Set by InputDo after compiling. The next Update resets pocitadlo to 0 and clears the flag,
    /// so execution starts one frame later.
    /// </summary>
    bool run;
    #endregion

    #region PRIVATE_CLASSES
    /// <summary>
    /// Open list for the path search. It is kept sorted ascending by heuristicka_cena, so index 0
    /// always holds the cheapest estimate.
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

        public void Add(TemplatePlane tempVrch)
        {
            // Walks back from the end past every entry with a strictly greater estimate, so a new
            // entry lands after equal ones and ties leave in insertion order. For example, with
            // estimates [20, 30, 30] a new 30 goes in at index 3.
            int length = this.length();
            while (length > 0 && tempVrch.heuristicka_cena < this.data[length - 1].heuristicka_cena)
            {
                length -= 1;
            }
            this.data.Insert(length, tempVrch);
        }

        public bool Contains(TemplatePlane vrchol)
        {
            foreach (TemplatePlane i in data)
            {
                if (i == vrchol)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns null when the queue is empty. remove_min likewise does nothing on an empty
        /// queue.
        /// </summary>
        public TemplatePlane min()
        {
            if (this.data.Count == 0)
            {
                return null;
            }

            return this.data[0];
        }

        public void remove_min()
        {
            if (this.length() != 0)
            {
                this.data.RemoveAt(0);
            }
        }
    }

    /// <summary>
    /// One edge of the path graph: the cell it leads to and the cost of the step.
    /// </summary>
    public class Neighbour
    {
        public TemplatePlane n;
        public int price;
        public Neighbour(TemplatePlane _n, int _price)
        {
            this.n = _n;
            this.price = _price;
        }
    }

    /// <summary>
    /// Path-search node for one grid cell. x is the column and y the row, which is the grid's Z
    /// index. price holds the best known cost from the start, heuristicka_cena that cost plus the
    /// estimate to the target, and parent the previous cell on the best path.
    /// </summary>
    public class TemplatePlane
    {
        public int x { get; set; }
        public int y { get; set; }
        /// <summary>
        /// Number of apples on an apple cell. It is -1 by default for cells that are not apples.
        /// </summary>
        public int Count { get; set; }
        public int price;
        public TemplatePlane parent;
        public List<Neighbour> Neighbours;
        public double heuristicka_cena;
        public bool isRoad;
        public bool isApple;
        public bool isPerson;
        public GameObject Ground;
        public GameObject Apple;
        /// <summary>
        /// The three object arguments only act as flags. A non-null Apple marks the cell as an
        /// apple and is destroyed at once, a non-null Road marks it as road, and Plane is kept as
        /// Ground.
        /// </summary>
        public TemplatePlane(int x, int y, GameObject Plane, GameObject Apple, GameObject Road, int Count = -1)
        {
            this.x = x;
            this.y = y;
            this.isApple = this.isRoad = this.isPerson = false;
            if (Plane != null)
            {
                this.Ground = Plane;
            }
            if (Apple != null)
            {
                Destroy(Apple);
                this.isApple = true;
            }
            if (Road != null)
            {
                this.isRoad = true;
            }
            this.Count = Count;
            this.heuristicka_cena = 0;
            Neighbours = new List<Neighbour>();
        }

        /// <summary>
        /// Returns the cost of the edge to the given cell, or 0 when that cell is not a neighbour.
        /// </summary>
        public int GetPrice(TemplatePlane sused)
        {
            foreach (var i in this.Neighbours)
            {
                if (sused == i.n)
                {
                    return i.price;
                }
            }
            return 0;
        }

        /// <summary>
        /// Adds an edge only toward road cells and toward apple cells whose Count is not zero; no
        /// other cell is walkable. The target's price is set to int.MaxValue here, and the search
        /// resets all prices again before it runs.
        /// </summary>
        public void AddNeighbour(TemplatePlane N, int price)
        {
            if (N.isApple)
            {
                if (N.Count != 0)
                {
                    N.price = int.MaxValue;
                    this.Neighbours.Add(new Neighbour(N, price));
                }

            }
            else if (N.isRoad)
            {
                N.price = int.MaxValue;
                this.Neighbours.Add(new Neighbour(N, price));
            }
        }

        /// <summary>
        /// Estimate to the target: 10 * (dx + dy) - 10 * min(dx, dy), which equals 10 times the
        /// larger of the two distances. For dx = 3 and dy = 1 that is 40 - 10 = 30. Each grid step
        /// costs 10, so on four-way moves the estimate never exceeds the true cost.
        /// </summary>
        public double VzdialenostKCielu(TemplatePlane ciel)
        {
            int deltaX = System.Math.Abs(this.x - ciel.x);
            int deltaY = System.Math.Abs(this.y - ciel.y);
            return 10 * (deltaX + deltaY) - 10 * System.Math.Min(deltaX, deltaY); //heuristicka cena
        }

    }
    #endregion

    /// <summary>
    /// The order of these calls matters. LoadSettings binds Person and reads ProgrammingLanguage.
    /// LoadLanguages then selects that language, and SetProgrammingLanguage builds dictionary
    /// before possibleWords is sized from it. BuildGrid comes last because it needs Person,
    /// LevelIndex and the grid start.
    /// </summary>
    void Start()
    {
        LanguagesPath = "./Languages/";

        PlayerNamePath = "./Players/PlayerName.txt";
        LevelPathDir = "./LevelsGame2/";

        // Reads the player name from PlayerName.txt. Every per-player path below is built from it.
        PlayerName = File.ReadAllText(PlayerNamePath);
        PlayerDirectory = "./Players/" + PlayerName;

        SkorePath = "./Players/" + PlayerName + "/Skore.txt";
        SettingsPath = "./Players/" + PlayerName + "/Settings.txt";
        GameSpeedSettingsPath = "./Players/" + PlayerName + "/GameSpeed.txt";
        CommandsPath = "./Players/" + PlayerName + "/Commands.txt";

        imageTime.SetActive(false);

        SetDefaultPersonsPosition();
        // Computed with the SizeGrid set before the level file is read, so the level's SizeGrid=
        // changes only the number of cells. For example, centre 20 and 40 with SizeGrid 10 and
        // width 2 give 10 and 50.
        GridStartPosition_X = GridCenterPosition_X - (SizeGrid / 2) * width;
        GridStartPosition_Z = GridCenterPosition_Z + (SizeGrid / 2) * width;

        // Replaces the assigned camera with the Camera component found on the same object.
        handCamera2D = handCamera2D.GetComponent<Camera>();
        handCamera2D.enabled = true;
        handCamera3D = GameObject.Find("MultipurposeCameraRig");
        cameraMulti = handCamera3D.GetComponent<AutoCam>();

        ButtonPositionX = 0;
        ButtonPositionY = 0;
        cycleMenuSelected = false;
        Buttons = new List<Button>();
        ButtonOfClone = new List<Button>();
        ButtonOfClone.Add(WalkButton_Clone);
        ButtonOfClone.Add(LeftButton_Clone);
        ButtonOfClone.Add(RightButton_Clone);
        ButtonOfClone.Add(GetButton_Clone);

        pocitadlo = 0;

        FirstTime = true;

        WINNER = false;
        LOOSER = false;
        END = false;

        mem = new List<int>();
        // Fills mem with 100 zeros and clears terminate. The first Update therefore reads opcode 0
        // at address 0 and sets terminate, which InputDo requires before it takes any input.
        Reset();
        WroteCommands = new List<string>();
        // Default words, in the order of the GO to GETAPPLE constants. The repeat brackets are
        // single characters, which Scan returns as one-character tokens.
        Commands = new List<string>();
        Commands.Add("dopredu");
        Commands.Add("vlavo");
        Commands.Add("vlavobok");
        Commands.Add("vpravo");
        Commands.Add("vpravobok");
        Commands.Add("opakuj");
        Commands.Add("[");
        Commands.Add("]");
        Commands.Add("zobrat");


        ToolTipLeftX = ToolTipImageLeft.transform.position.x;
        ToolTipLeftY = ToolTipImageLeft.transform.position.y;

        ToolTipMiddleX = ToolTipImageMiddle.transform.position.x;
        ToolTipMiddleY = ToolTipImageMiddle.transform.position.y;

        ToolTipRightX = ToolTipImageRight.transform.position.x;
        ToolTipRightY = ToolTipImageRight.transform.position.y;

        Report.text = string.Empty;
        InputScrollBarVertic.value = 0;

        Aples = new List<GameObject>();
        SettingsLines = new List<string>();
        LevelPaths = new List<string>();


        LoadSettings();
        LoadSkore();
        LoadLanguages();
        SetProgrammingLanguage();

        // setup the update callback, so that the word suggestions change when the text changes
        InputFieldText.onValueChange.AddListener(a => { ValueChangeCheck(); });
        // Sized from dictionary, so SetProgrammingLanguage must already have run.
        possibleWords = new ArrayList(dictionary.Length);
        caretPosition = InputFieldText.caretPosition;

        BuildGrid();
        SetDefaultCanvases();

        GameSpeedSettingsLines = new List<string>();
        LoadGameSpeedSettings();
        LoadCommands();

        Time_start = Time.time;
    }

    /// <summary>
    /// Runs before Start, on every load of the scene.
    /// </summary>
    private void Awake()
    {
        if (!AudioBegin)
        {
            Music.Play();
            Music.loop = true;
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

    /// <summary>
    /// Hides every playable model, so only the one LoadSettings activates is shown. Also parks the
    /// winner models at the default position.
    /// </summary>
    private void SetDefaultPersonsPosition()
    {
        foreach (GameObject o in Persons)
        {
            o.SetActive(false);
        }
        foreach (GameObject o in Persons_Winner)
        {
            o.transform.position = new Vector3(DefaultPersonPosition_X, DefaultPersonPosition_Y, DefaultPersonPosition_Z);
        }
    }

    /// <summary>
    /// The Up and Down arrow keys page through the command history into the input field.
    /// </summary>
    private void OnGUI()
    {
        Event e = Event.current;
        if (e.isKey)
        {
            if (e.type == EventType.KeyDown)
            {
                switch (e.keyCode)
                {
                    case KeyCode.UpArrow:
                        SetCommandUp();
                        break;
                    case KeyCode.DownArrow:
                        SetCommandDown();
                        break;
                    default:
                        break;
                }
            }

        }
    }

    /// <summary>
    /// Each frame, while a program runs (terminate is false), executes at most one opcode, and only
    /// once completed shows that the last move has ended. When no program runs, it plays the win or
    /// loss sequence once. It then updates the timer and handles Tab completion.
    /// </summary>
    void Update()
    {
        // Resets the report scrollbar on the first frame. Clearing FirstTime also lets
        // SetGameSpeed save from then on.
        if (FirstTime)
        {
            FirstTime = false;
            InputScrollBarVertic.value = 0;
        }

        if (!terminate)
        {
            // A new program was just compiled: restart at address 0 and execute from the next
            // frame on.
            if (run)
            {
                pocitadlo = 0;
                run = false;
            }
            else
            {
                if (completed)
                {
                    // Opcode layout: 1 n walks n cells; 2 a and 3 a turn left or right by a
                    // degrees; 4 c v stores v into counter cell c; 5 c t decrements cell c and
                    // jumps to t while it stays above 0; 6 takes the apples. 0 or any other value
                    // stops the program.
                    switch (mem[pocitadlo])
                    {
                        case 1:
                            pocitadlo++;
                            Walk(mem[pocitadlo]);
                            pocitadlo++;
                            break;
                        case 2:
                            pocitadlo++;
                            // Converts degrees to quarter turns, rounded and taken modulo 4. 90
                            // gives 1, 270 gives 3, 450 gives 1, and 360 gives 0, which turns
                            // nothing.
                            int polohaLeft = Convert.ToInt32(Math.Round((double)mem[pocitadlo] / 90)) % 4;
                            Left(polohaLeft);
                            pocitadlo++;
                            break;
                        case 3:
                            pocitadlo++;
                            int polohaRight = Convert.ToInt32(Math.Round((double)mem[pocitadlo] / 90)) % 4;
                            Right(polohaRight);
                            pocitadlo++;
                            break;
                        case 4:
                            pocitadlo++;
                            adr = mem[pocitadlo];
                            pocitadlo++;
                            mem[adr] = mem[pocitadlo];
                            pocitadlo++;
                            break;
                        // Once the counter reaches 0 or below, the program counter moves from the
                        // opcode to opcode + 4, past the counter, the target and the spare cell
                        // Compile skips. Otherwise it jumps to the body start. A loop set to N
                        // runs its body N times, and once for N = 0. For example, REPEAT 2 [ GO 1
                        // ] compiles to 4 99 2, 1 1, 5 99 3, a spare cell, then 0 at address 9;
                        // the character walks twice and stops at 9.
                        case 5:
                            pocitadlo++;
                            adr = mem[pocitadlo];
                            mem[adr] = mem[adr] - 1;
                            if (mem[adr] <= 0)
                            {
                                pocitadlo++;
                                pocitadlo++;
                                pocitadlo++;
                            }
                            else
                            {
                                pocitadlo++;
                                pocitadlo = mem[pocitadlo];
                            }
                            break;
                        case 6:
                            Get();
                            pocitadlo++;
                            break;
                        // Opcode 0 is the end mark written by InputDo's Poke(0). Cells that Reset
                        // zeroed stop the program the same way.
                        default:
                            terminate = true;
                            break;
                    }
                }
            }
        }
        else
        {
            // Runs once per win because END is cleared. The score is saved first. The camera then
            // follows the winner model moved to the character's spot, the controls are hidden, and
            // a random trigger from 1 to 34 picks the celebration, since Range excludes 35.
            if (WINNER && END)
            {
                AddToSkore();

                END = false;
                AddToReport("Vyhral si!");

                handCamera2D.enabled = false;
                cameraMulti.SetTarget(Person_Winner.transform);
                Person_Winner.transform.position = new Vector3(Person.transform.position.x, PersonY, Person.transform.position.z);
                Person.SetActive(false);
                imageAttempts.SetActive(false);
                imageTime.SetActive(false);
                Animators[PersonID].SetBool("ISPlay", true);
                HideAll();
                string trigger = UnityEngine.Random.Range(1, 35).ToString();
                Animators[PersonID].SetTrigger(trigger);
                FireWorks.SetActive(true);
                WinMenu.enabled = true;
            }

            // Setting -2 makes AddToSkore record a score of 0.
            if (LOOSER && END)
            {
                numberOfAttempts = -2;
                AddToSkore();

                END = false;
                AddToReport("PREHRAL si!");
                handCamera2D.enabled = false;
                HideAll();
                LooseMenu.enabled = true;
            }

            // While the winner's animator is in its IDDLE state, its height is held at PersonY.
            if (Animators[PersonID].GetCurrentAnimatorStateInfo(0).IsName("IDDLE"))
            {
                playerTransform_Winner.transform.position = new Vector3(playerTransform_Winner.transform.position.x, PersonY, playerTransform_Winner.transform.position.z);
            }
        }

        // Counts down only while a limit is set and the label does not yet read 0. The colour
        // follows the same thresholds as the score: green above timeFirst, orange above
        // timeSecond, red otherwise. With Time=90 and 40 seconds elapsed, 50 seconds remain and
        // the text is orange.
        if(gameTime != - 1)
        {
            if (textTime.text.Replace("Zostávajúci čas: ", string.Empty) != "0")
            {
                int time = (int)(Time.time - Time_start);

                textTime.color = Color.red;
                if ((gameTime - time) > timeSecond)
                {
                    textTime.color = new Color32(255, 153, 0, 255);
                }
                if ((gameTime - time) > timeFirst)
                {
                    textTime.color = new Color32(58, 95, 11, 255);
                }

                textTime.text = "Zostávajúci čas: " + (gameTime - time).ToString();
            }
        }

        if (Input.GetKeyDown(KeyCode.Tab))
        {
            if (possibleWords.Count != 0)
            {
                // replace the current word with our suggestion
                string wordToComplete = dictionary[(int)possibleWords[0]];


                // replace the current one word just before the caratPos
                spacePosition = -1;
                for (int i = caretPosition - 1; i >= 0; i--)
                {
                    if (InputFieldText.text[i] == ' ')
                    {
                        spacePosition = i;
                        break;
                    }
                }

                // replace the word from here until the current carat position by
                // our prediction
                InputFieldText.text = InputFieldText.text.Remove(spacePosition + 1, caretPosition - spacePosition - 1);

                // The repeat word also gets its bracket pair: the word, a space, the open bracket,
                // two spaces and the close bracket, leaving gaps for the count and the body. From
                // the text "opa" with the caret at 3, spacePosition is -1, and with the default
                // repeat word of 7 characters the caret lands at -1 + 7 + 1 = 7, right where the
                // count goes.
                if (wordToComplete == Commands[REPEAT] + " ")
                {
                    InputFieldText.text = InputFieldText.text.Insert(spacePosition + 1, wordToComplete + " " + Commands[REPEATBEGIN] + "  " + Commands[REPEATEND]);
                }
                else
                {
                    InputFieldText.text = InputFieldText.text.Insert(spacePosition + 1, wordToComplete);
                }


                // set the caret to the end of the new word
                InputFieldText.caretPosition = spacePosition + wordToComplete.Length + 1;
            }
        }

        // update our text box selection
        caretPosition = InputFieldText.caretPosition;

    }

    /// <summary>
    /// Scores the finished level. The score is 100 by default; with unlimited commands it is 300 or
    /// 500 by time left, with limited commands it depends on commands left, and after a loss it is
    /// 0. The best score per level is kept in Skore.txt, and the new score is also written into the
    /// level file.
    /// </summary>
    void AddToSkore()
    {
        imageFirstPlace.SetActive(false);
        imageSecondPlace.SetActive(false);
        imageThirdPlace.SetActive(true);

        int currentSkore = 100;
        string commands = string.Empty;
        int time = (int)(Time.time - Time_start);

        foreach (string Command in WroteCommands)
        {
            commands += Command + "||";
        }

        // With unlimited commands the place comes from the time left. With Time=90 (thresholds 60
        // and 30), finishing after 20 seconds leaves 70 and scores 500, and finishing after 40
        // seconds leaves 50 and scores 300. With no time limit, gameTime - time is negative and
        // the score stays 100.
        if (numberOfAttempts == -1)
        {
            if ((gameTime - time) > timeSecond)
            {
                imageThirdPlace.SetActive(false);
                imageSecondPlace.SetActive(true);
                currentSkore = 300;
            }
            if ((gameTime - time) > timeFirst)
            {
                imageSecondPlace.SetActive(false);
                imageThirdPlace.SetActive(false);
                imageFirstPlace.SetActive(true);
                currentSkore = 500;
            }
        }
        else if (numberOfAttempts == -2)
        {
            currentSkore = 0;
        }
        else
        {
            // With limited commands, 1 command left scores 300, 2 or more score 500, and none
            // scores 100.
            if (numberOfAttempts == 1)
            {
                imageThirdPlace.SetActive(false);
                imageSecondPlace.SetActive(true);
                currentSkore = 300;
            }
            if (numberOfAttempts >= 2)
            {
                imageSecondPlace.SetActive(false);
                imageThirdPlace.SetActive(false);
                imageFirstPlace.SetActive(true);
                currentSkore = 500;
            }
        }

        //snazime sa nacit skore

        int olderSkore = 0;
        Boolean foundComparation = false;
        // Each line has the form Scena2#level#seconds#commands#score. The commands are joined with
        // || and any # in them becomes $, so splitting on # still yields five fields. Only the
        // first line for this level is examined, and it is replaced only by a higher score.
        if (File.Exists(SkorePath))
        {
            List<string> PlayerScore = new List<string>(File.ReadAllLines(SkorePath));
            for (int i = 0; i < PlayerScore.Count; i++)
            {

                string[] splitLine = PlayerScore[i].Split('#');
                string scene = splitLine[0];
                if (scene == "Scena2")
                {
                    int Level = Convert.ToInt32(splitLine[1]);
                    if (Level == LevelIndex)
                    {
                        olderSkore = Convert.ToInt32(splitLine[4]);
                        if (olderSkore < currentSkore)
                        {
                            PlayerScore[i] = "Scena2" + "#" + LevelIndex + "#" + (Time.time - Time_start) + "#" + commands.Replace('#', '$') + "#" + currentSkore.ToString();
                        }
                        else
                        {
                            // No improvement: olderSkore takes the new score, so the gain shown
                            // below is 0.
                            olderSkore = currentSkore;
                        }
                        foundComparation = true;
                        break;
                    }

                }

            }

            if (!foundComparation)
            {
                PlayerScore.Add("Scena2" + "#" + LevelIndex + "#" + (Time.time - Time_start) + "#" + commands.Replace('#', '$') + "#" + currentSkore.ToString());
            }
            File.WriteAllLines(SkorePath, PlayerScore.ToArray());
        }
        else
        {
            List<string> PlayerScore = new List<string>();
            PlayerScore.Add("Scena2" + "#" + LevelIndex + "#" + (Time.time - Time_start) + "#" + commands.Replace('#', '$') + "#" + currentSkore.ToString());
            File.WriteAllLines(SkorePath, PlayerScore.ToArray());
        }

        // Shows the stored total, the gain over the previous best for this level, and their sum. A
        // total of 800 with an old best of 300 and a new 500 shows 800, +200 and 1000. TotalSkore
        // itself is not changed here.
        SkoreText.text = TotalSkore.ToString() + "\n+       " + (currentSkore - olderSkore).ToString() + "\n------------\n" + (TotalSkore + (currentSkore - olderSkore)).ToString();
        foundComparation = false;

        // Writes the latest score, not the best, into the level file's first Skore= line, or
        // appends such a line.
        List<string> levelLines = new List<string>(File.ReadAllLines(LevelFullPath));
        for (int i = 0; i < levelLines.Count; i++)
        {
            if (levelLines[i].Contains("Skore="))
            {
                levelLines[i] = "Skore=" + currentSkore.ToString();
                foundComparation = true;
                break;
            }
        }
        if (!foundComparation)
        {
            levelLines.Add("Skore=" + currentSkore.ToString());
        }
        File.WriteAllLines(LevelFullPath, levelLines.ToArray());
    }

    /// <summary>
    /// Hides every control for the win, loss and help screens. ShowAll brings back only some of
    /// them.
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
        RepeatLevelButton.gameObject.SetActive(false);
        InputFieldText.gameObject.SetActive(false);
        InputReport.gameObject.SetActive(false);
        DiceImage.gameObject.SetActive(false);
        GameSpeedSlider.gameObject.SetActive(false);
        BigHelpButton.gameObject.SetActive(false);
        ManualButton.gameObject.SetActive(false);
        HelpButton.gameObject.SetActive(false);
        HelpButton_Experiment.gameObject.SetActive(false);
        Helper.enabled = false;
        ToolTipImageLeft.SetActive(false);
        ToolTipImageMiddle.SetActive(false);
        ToolTipImageRight.SetActive(false);
        HelpImage.gameObject.SetActive(false);
    }


    /// <summary>
    /// Calls LoadSettings first. When the settings file has the matching lines, that re-applies the
    /// saved modes, so the icon buttons, the input field, the helper and the 2D camera come back as
    /// configured. The remaining controls are shown directly below.
    /// </summary>
    void ShowAll()
    {
        LoadSettings();
        SettingsButton.gameObject.SetActive(true);
        ExitButton.gameObject.SetActive(true);
        HelpButton.gameObject.SetActive(true);
        RepeatLevelButton.gameObject.SetActive(true);
        BigHelpButton.gameObject.SetActive(true);
        ManualButton.gameObject.SetActive(true);
        HelpButton_Experiment.gameObject.SetActive(true);
        GameSpeedSlider.gameObject.SetActive(true);
        DiceImage.gameObject.SetActive(true);
    }


    /// <summary>
    /// Moves on by saving the increased LevelIndex to the settings file and reloading the scene,
    /// whose Start reads the index back. When no level file exists at that index, it leaves for the
    /// start menu instead.
    /// </summary>
    public void NextLevel()
    {
        LevelIndex++;

        LevelPaths.Clear();
        LevelPaths.AddRange(Directory.GetFiles(LevelPathDir, "*.txt"));
        if (LevelPaths.Count > LevelIndex)
        {
            SaveSettingsToList();
            SceneManager.LoadScene("Game2");
        }
        else
        {
            ExitGame();
        }
    }

    /// <summary>
    /// Reloads without saving, so Start reads the unchanged LevelIndex and builds the same level
    /// again.
    /// </summary>
    public void RepeatLevel()
    {
        SceneManager.LoadScene("Game2");
    }

    /// <summary>
    /// Turns cell (X, Z) into road. It finds the plane tile SetPlane created by its name and
    /// removes it, clones the road prefab at the same spot, and tags the clone Road, the tag Walk
    /// searches for.
    /// </summary>
    void SetRoad(int X, int Z)
    {
        GameObject oldPlane = GameObject.Find("Plane " + X.ToString() + " " + Z.ToString());
        Destroy(oldPlane);
        GameObject RoadPlane = (GameObject)Instantiate(PlaneRoad_Template, new Vector3(GridStartPosition_X + X * width, Height_Y, GridStartPosition_Z - Z * width), Quaternion.identity);
        RoadPlane.name = "Road " + X.ToString() + " " + Z.ToString();
        RoadPlane.tag = "Road";
        Planes[X, Z] = new TemplatePlane(X, Z, null, null, RoadPlane);
    }

    void SetPlane(int X, int Z)
    {
        GameObject newPlane = (GameObject)Instantiate(Plane_Template, new Vector3(GridStartPosition_X + X * width, Height_Y, GridStartPosition_Z - Z * width), Quaternion.identity);
        newPlane.name = "Plane " + X.ToString() + " " + Z.ToString();
        newPlane.tag = "Plane";
        Planes[X, Z] = new TemplatePlane(X, Z, newPlane, null, null);
    }

    /// <summary>
    /// Rotating 90 degrees about x turns the light's forward axis straight down onto the cell.
    /// </summary>
    void SetSpotLight(int X, int Z)
    {
        GameObject Spot = (GameObject)Instantiate(SpotLight, new Vector3(GridStartPosition_X + X * width, 5, GridStartPosition_Z - Z * width), Quaternion.identity);
        Spot.transform.Rotate(90, 0, 0);
        Spot.name = "SpotLight " + X.ToString() + " " + Z.ToString();
        Spot.tag = "SpotLight";
    }


    /// <summary>
    /// Reads the current level file line by line. The keys may come in any order, except that
    /// SizeGrid= must come first, because it creates Planes and the plane tiles that SetRoad and
    /// SetApple replace. Each line is parsed in its own try with an empty catch, so a line that
    /// throws stops at that point without a message.
    /// </summary>
    void BuildGrid()
    {
        PersonX = 2;
        PersonZ = 4;


        LevelPaths.Clear();
        LevelPaths.AddRange(Directory.GetFiles(LevelPathDir, "*.txt"));
        // If there are no level files, LevelFullPath stays unset, File.Exists returns false and no
        // level lines are read.
        if (LevelPaths.Count > 0)
        {
            LevelFullPath = LevelPaths[LevelIndex];
        }


        if (File.Exists(LevelFullPath))
        {

            List<string> levelLines = new List<string>(File.ReadAllLines(LevelFullPath));
            foreach (string line in levelLines)
            {
                // Spaces are stripped first, so "Size Grid = 10" reads like "SizeGrid=10".
                string temp = line.Replace(" ", string.Empty);
                try
                {
                    if (temp.Contains("SizeGrid="))
                    {
                        SizeGrid = Convert.ToInt32(temp.Replace("SizeGrid=", string.Empty));

                        Planes = new TemplatePlane[SizeGrid, SizeGrid];

                        for (int i = 0; i < SizeGrid; i++)
                        {
                            for (int j = 0; j < SizeGrid; j++)
                            {
                                SetPlane(i, j);
                            }
                        }

                    }

                    if (temp.Contains("PersonX="))
                    {
                        PersonX = Convert.ToInt32(temp.Replace("PersonX=", string.Empty));
                    }
                    if (temp.Contains("PersonZ="))
                    {
                        PersonZ = Convert.ToInt32(temp.Replace("PersonZ=", string.Empty));
                    }
                    if (temp.Contains("Side="))
                    {
                        side = Convert.ToInt32(temp.Replace("Side=", string.Empty));
                    }
                    if (temp.Contains("Attempts="))
                    {
                        numberOfAttempts = Convert.ToInt32(temp.Replace("Attempts=", string.Empty));
                        textAttempts.text = "Počet príkazov: " + numberOfAttempts.ToString();

                        if (numberOfAttempts == -1)
                        {
                            textAttempts.text = "∞";
                            imageAttempts.SetActive(false);
                        }
                    }

                    if (temp.Contains("Time="))
                    {
                        gameTime = Convert.ToInt32(temp.Replace("Time=", string.Empty));

                        textTime.text = gameTime.ToString();
                        imageTime.SetActive(true);

                        if(gameTime == -1)
                        {
                            textTime.text = "∞";
                            imageTime.SetActive(false);
                        }
                        else
                        {
                            // Splits the limit into thirds. Time=90 gives temptimeFirst 30,
                            // timeFirst 60 and timeSecond 30.
                            int temptimeFirst = gameTime / 3;
                            timeFirst = gameTime - temptimeFirst;
                            timeSecond = timeFirst - temptimeFirst;
                        }
                    }

                    if (temp.Contains("SetRoad="))
                    {
                        // Format SetRoad=X#Z, in cells.
                        string[] coordinates = temp.Replace("SetRoad=", string.Empty).Split('#');

                        SetRoad(Convert.ToInt32(coordinates[0]), Convert.ToInt32(coordinates[1]));
                    }

                    if (temp.Contains("SetApple="))
                    {
                        // Format SetApple=count#X#Z, where the first field is the number of
                        // apples, not a coordinate. SetApple=3#4#5 puts three apples on cell (4,
                        // 5).
                        string[] coordinates = temp.Replace("SetApple=", string.Empty).Split('#');

                        SetApple(Convert.ToInt32(coordinates[0]), Convert.ToInt32(coordinates[1]), Convert.ToInt32(coordinates[2]));
                    }

                    if (temp.Contains("SetSpotlight="))
                    {
                        // Format SetSpotlight=X#Z, in cells.
                        string[] coordinates = temp.Replace("SetSpotlight=", string.Empty).Split('#');

                        SetSpotLight(Convert.ToInt32(coordinates[0]), Convert.ToInt32(coordinates[1]));
                    }

                    if (temp.Contains("SetPlane="))
                    {
                        string[] coordinates = temp.Replace("SetPlane=", string.Empty).Split('#');
                    }
                }
                catch
                {
                }

            }
        }

        // Places the character on its start cell and turns it a quarter turn per Side value. side
        // itself already holds that facing.
        Person.transform.position = new Vector3(GridStartPosition_X + PersonX * width, PersonY, GridStartPosition_Z - PersonZ * width);

        for (int i = 0; i < side; i++)
        {
            Person.transform.Rotate(0, 90, 0);
        }



        FireWorks.SetActive(false);
        // The fireworks are placed over cell (1, 1) at height 2 and stay hidden until a win.
        FireWorks.transform.position = new Vector3(GridStartPosition_X + 1 * width, 2, GridStartPosition_Z - 1 * width);




        // The 2D camera looks down from height 20 above the character.
        if (handCamera2D != null)
        {
            handCamera2D.transform.position = new Vector3(Person.transform.position.x, 20, Person.transform.position.z);
        }

        // Applies the fruit-lifting rule once for the start position, before any move.
        foreach (GameObject Fruit in GameObject.FindGameObjectsWithTag("Fruit"))
        {
            float dist = Vector3.Distance(playerTransform.position, Fruit.transform.position);
            if ((dist - Fruit.transform.position.y) < FruitDistance && Camera3DToggle.isOn == true)
            {
                Fruit.transform.position = new Vector3(Fruit.transform.position.x, FruitHeight, Fruit.transform.position.z);
            }
            else
            {
                Fruit.transform.position = new Vector3(Fruit.transform.position.x, 0.5f, Fruit.transform.position.z);
            }
        }
        SetDiceCount();

    }

    /// <summary>
    /// Coroutine behind Walk. It clears completed, steers the ThirdPersonCharacter toward dest
    /// frame by frame while pinning the coordinate of the axis it does not move along, then snaps
    /// to dest, sets completed again and refreshes fruit heights and the dice. At game speed 4 the
    /// walk is skipped and the character jumps straight to dest.
    /// </summary>
    IEnumerator movePlayer(Vector3 dest, Vector3 move)
    {
        completed = false;
        float journeyLength = Vector3.Distance(playerTransform.position, dest);
        float posx = 0, posz = 0;

        // A move along x keeps z fixed at its start value; otherwise x is kept. The move vector
        // only has to point the right way on the moving axis, because the other coordinate is
        // pinned every frame.
        if (playerTransform.position.x != dest.x)
        {
            posz = playerTransform.position.z;
        }
        else
        {
            posx = playerTransform.position.x;
        }

        if (thirdPersonScript.m_AnimSpeedMultiplier != 4)
        {
            // Stops within 0.3 of dest, or when the distance grows by more than 0.5 in one frame.
            // The limit starts 0.5 above the first distance, so the loop runs whenever the
            // character starts more than 0.3 away.
            float journeyLength_OLD = journeyLength + 0.5f;
            while (journeyLength > 0.3f && journeyLength <= journeyLength_OLD)
            {
                journeyLength_OLD = journeyLength + 0.5f;
                journeyLength = Vector3.Distance(playerTransform.position, dest);

                foreach (GameObject Fruit in GameObject.FindGameObjectsWithTag("Fruit"))
                {
                    float dist = Vector3.Distance(playerTransform.position, Fruit.transform.position);
                    if ((dist - Fruit.transform.position.y) < FruitDistance && Camera3DToggle.isOn == true)
                    {
                        Fruit.transform.position = new Vector3(Fruit.transform.position.x, FruitHeight, Fruit.transform.position.z);
                    }
                    else
                    {
                        Fruit.transform.position = new Vector3(Fruit.transform.position.x, 0.5f, Fruit.transform.position.z);
                    }
                }

                if (posx != 0)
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

            // Calls Move with a zero vector 100 times within this frame, before the snap to dest.
            for (int i = 0; i < 100; i++)
            {
                thirdPersonScript.Move(Vector3.zero, false, false);
            }
        }

        // The snap removes any leftover offset, so the character stays on cell centres, which
        // Get's rounding and the world-to-cell conversions rely on.
        thirdPersonScript.transform.position = dest;
        completed = true;

        if (handCamera2D != null)
        {
            handCamera2D.transform.position = new Vector3(thirdPersonScript.transform.position.x, 20, thirdPersonScript.transform.position.z);
        }

        foreach (GameObject Fruit in GameObject.FindGameObjectsWithTag("Fruit"))
        {
            float dist = Vector3.Distance(playerTransform.position, Fruit.transform.position);
            if ((dist - Fruit.transform.position.y) < 0.5f && Camera3DToggle.isOn == true)
            {
                Fruit.transform.position = new Vector3(Fruit.transform.position.x, FruitHeight, Fruit.transform.position.z);
            }
            else
            {
                Fruit.transform.position = new Vector3(Fruit.transform.position.x, 0.5f, Fruit.transform.position.z);
            }
        }
        SetDiceCount();
    }


    /// <summary>
    /// Click handler of a strip icon. It removes the icon and closes the gap by destroying every
    /// later icon and recreating them one slot earlier. With icons A, B and C, clicking B destroys
    /// C and B and recreates C in B's slot with list index 1, so names keep matching positions.
    /// </summary>
    public void RemoveButton(string name)
    {
        string[] commandArray = name.Replace("ButtonClone", string.Empty).Split('#');
        int ind = Convert.ToInt32(commandArray[0]);
        int i = Convert.ToInt32(commandArray[1]);
        int j = Convert.ToInt32(commandArray[2]);

        // Steps the next-free-slot cursor back one place, to the end of the previous row when it
        // is at a row start. Rows go down as Y decreases, so moving back up a row is Y + 1.
        if (ButtonPositionX == 0)
        {
            ButtonPositionX = buttonMaxX - 1;
            ButtonPositionY++;
        }
        else
        {
            ButtonPositionX--;
        }

        int Count = Buttons.Count;
        List<int> indexs = new List<int>();
        // Types of the icons after the removed one, read from the fourth name field before those
        // icons are destroyed.
        for (int index = ind + 1; index < Count; index++)
        {
            string[] commandString = Buttons[index].name.Replace("ButtonClone", string.Empty).Split('#');
            indexs.Add(Convert.ToInt32(commandString[3]));
        }

        // Removes from the end backwards, so the indices still to be visited stay valid.
        for (int index = Count - 1; index >= ind; index--)
        {
            Destroy(GameObject.Find(Buttons[index].name));
            Buttons.Remove(Buttons[index]);
        }

        int pocitadlo = 0;
        for (int index = ind; index < Count - 1; index++)
        {
            Button Command = Instantiate(ButtonOfClone[indexs[pocitadlo]], new Vector3(130 + i * buttonSize, -165 + j * buttonSize, 11), Quaternion.identity) as Button;
            Command.enabled = true;
            Command.name = "ButtonClone" + index + "#" + i + "#" + j + "#" + indexs[pocitadlo];
            Command.transform.SetParent(image.transform, false);

            // Captures this iteration's Command, so each recreated icon passes its own current
            // name.
            Command.onClick.AddListener(() => { RemoveButton(Command.name); });

            Buttons.Add(Command);
            // The walk icon is the only one turned, by 270 degrees about z.
            if (indexs[pocitadlo] == 0)
                Command.transform.Rotate(0.0f, 0.0f, 270.0f);
            i++;
            if (i == buttonMaxX)
            {
                j--;
                i = 0;
            }
            pocitadlo++;
        }
    }

    /// <summary>
    /// Adds an icon of the given type at the next free slot of the cycle strip. Slot (X, Y) sits at
    /// (130 + 50X, -165 + 50Y) under image. Once Y reaches buttonMaxY (-5) the strip is full and
    /// further icons are ignored, which allows 5 rows of 11.
    /// </summary>
    private void AddToImageButton(int index)
    {
        if (ButtonPositionY != buttonMaxY)
        {
            Button Command = Instantiate(ButtonOfClone[index], new Vector3(130 + ButtonPositionX * buttonSize, -165 + ButtonPositionY * buttonSize, 11), Quaternion.identity) as Button;
            Command.enabled = true;
            Command.name = "ButtonClone" + Buttons.Count.ToString() + "#" + ButtonPositionX + "#" + ButtonPositionY + "#" + index.ToString();
            Command.transform.SetParent(image.transform, false);

            Command.onClick.AddListener(() => { RemoveButton(Command.name); });

            Buttons.Add(Command);
            if (index == 0)
                Command.transform.Rotate(0.0f, 0.0f, 270.0f);
            ButtonPositionX++;
            if (ButtonPositionX == buttonMaxX)
            {
                ButtonPositionY--;
                ButtonPositionX = 0;
            }
        }
    }

    /// <summary>
    /// Counts the fruit on the character's cell. With the character's height set to 0, a fruit
    /// counts when its distance minus its own height is below 0.5. A fruit 0.5 off-centre on both
    /// axes at height 0.5 gives about 0.87 - 0.5 = 0.37 and counts; a fruit on the next cell, 2
    /// away, gives about 1.56 and does not.
    /// </summary>
    void SetDiceCount()
    {
        Vector3 personPos = new Vector3();

        personPos = new Vector3(thirdPersonScript.transform.position.x, 0, thirdPersonScript.transform.position.z);

        int count = 0;
        foreach (GameObject Fruit in GameObject.FindGameObjectsWithTag("Fruit"))
        {
            float dist = Vector3.Distance(personPos, Fruit.transform.position);
            if ((dist - Fruit.transform.position.y) < 0.5 )
            {
                count++;
            }
        }
        switch (count)
        {
            case 1:
                DiceImage.sprite = DiceTexture1;
                break;
            case 2:
                DiceImage.sprite = DiceTexture2;
                break;
            case 3:
                DiceImage.sprite = DiceTexture3;
                break;
            case 4:
                DiceImage.sprite = DiceTexture4;
                break;
            case 5:
                DiceImage.sprite = DiceTexture5;
                break;
            case 6:
                DiceImage.sprite = DiceTexture6;
                break;
            case 7:
                DiceImage.sprite = DiceTexture7;
                break;
            case 8:
                DiceImage.sprite = DiceTexture8;
                break;
            case 9:
                DiceImage.sprite = DiceTexture9;
                break;
            default:
                DiceImage.sprite = DiceTexture0;
                break;
        }
    }

    /// <summary>
    /// Makes cell (x, z) an apple cell holding count apples and spawns count fruit in a fixed
    /// pattern around the cell centre, with offsets of 0.5 on each axis. A count outside 1 to 9
    /// spawns nothing. The empty GameObject passed in only makes the TemplatePlane constructor set
    /// isApple, and the constructor destroys it.
    /// </summary>
    private void SetApple(int count, int x, int z)
    {
        Planes[x, z] = new TemplatePlane(x, z, null, new GameObject(), null, count);
        switch (count)
        {
            case 1:
                GameObject AppleTemp1 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale, 0.5f, GridStartPosition_Z - z * 10 * scale), Quaternion.identity);
                AppleTemp1.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp1.name = "Apple 1";
                AppleTemp1.tag = "Fruit";
                Aples.Add(AppleTemp1);
                break;
            case 2:
                GameObject AppleTemp3 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale + 0.5f, 0.5f, GridStartPosition_Z - z * 10 * scale + 0.5f), Quaternion.identity);
                AppleTemp3.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp3.name = "Apple 1";
                AppleTemp3.tag = "Fruit";
                Aples.Add(AppleTemp3);

                GameObject AppleTemp4 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale - 0.5f, 0.5f, GridStartPosition_Z - z * 10 * scale - 0.5f), Quaternion.identity);
                AppleTemp4.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp4.name = "Apple 2";
                AppleTemp4.tag = "Fruit";
                Aples.Add(AppleTemp4);
                break;
            case 3:
                GameObject AppleTemp5 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale + 0.5f, 0.5f, GridStartPosition_Z - z * 10 * scale + 0.5f), Quaternion.identity);
                AppleTemp5.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp5.name = "Apple 1";
                AppleTemp5.tag = "Fruit";
                Aples.Add(AppleTemp5);

                GameObject AppleTemp6 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale - 0.5f, 0.5f, GridStartPosition_Z - z * 10 * scale - 0.5f), Quaternion.identity);
                AppleTemp6.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp6.name = "Apple 2";
                AppleTemp6.tag = "Fruit";
                Aples.Add(AppleTemp6);

                GameObject AppleTemp7 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale, 0.5f, GridStartPosition_Z - z * 10 * scale), Quaternion.identity);
                AppleTemp7.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp7.name = "Apple 3";
                AppleTemp7.tag = "Fruit";
                Aples.Add(AppleTemp7);
                break;
            case 4:
                GameObject AppleTemp8 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale + 0.5f, 0.5f, GridStartPosition_Z - z * 10 * scale + 0.5f), Quaternion.identity);
                AppleTemp8.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp8.name = "Apple 1";
                AppleTemp8.tag = "Fruit";
                Aples.Add(AppleTemp8);

                GameObject AppleTemp9 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale - 0.5f, 0.5f, GridStartPosition_Z - z * 10 * scale - 0.5f), Quaternion.identity);
                AppleTemp9.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp9.name = "Apple 2";
                AppleTemp9.tag = "Fruit";
                Aples.Add(AppleTemp9);

                GameObject AppleTemp10 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale - 0.5f, 0.5f, GridStartPosition_Z - z * 10 * scale + 0.5f), Quaternion.identity);
                AppleTemp10.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp10.name = "Apple 3";
                AppleTemp10.tag = "Fruit";
                Aples.Add(AppleTemp10);

                GameObject AppleTemp11 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale + 0.5f, 0.5f, GridStartPosition_Z - z * 10 * scale - 0.5f), Quaternion.identity);
                AppleTemp11.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp11.name = "Apple 4";
                AppleTemp11.tag = "Fruit";
                Aples.Add(AppleTemp11);
                break;
            case 5:
                GameObject AppleTemp12 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale + 0.5f, 0.5f, GridStartPosition_Z - z * 10 * scale + 0.5f), Quaternion.identity);
                AppleTemp12.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp12.name = "Apple 1";
                AppleTemp12.tag = "Fruit";
                Aples.Add(AppleTemp12);

                GameObject AppleTemp13 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale - 0.5f, 0.5f, GridStartPosition_Z - z * 10 * scale - 0.5f), Quaternion.identity);
                AppleTemp13.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp13.name = "Apple 2";
                AppleTemp13.tag = "Fruit";
                Aples.Add(AppleTemp13);

                GameObject AppleTemp14 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale - 0.5f, 0.5f, GridStartPosition_Z - z * 10 * scale + 0.5f), Quaternion.identity);
                AppleTemp14.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp14.name = "Apple 3";
                AppleTemp14.tag = "Fruit";
                Aples.Add(AppleTemp14);

                GameObject AppleTemp15 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale + 0.5f, 0.5f, GridStartPosition_Z - z * 10 * scale - 0.5f), Quaternion.identity);
                AppleTemp15.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp15.name = "Apple 4";
                AppleTemp15.tag = "Fruit";
                Aples.Add(AppleTemp15);

                GameObject AppleTemp16 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale, 0.5f, GridStartPosition_Z - z * 10 * scale), Quaternion.identity);
                AppleTemp16.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp16.name = "Apple 5";
                AppleTemp16.tag = "Fruit";
                Aples.Add(AppleTemp16);
                break;
            case 6:
                GameObject AppleTemp17 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale + 0.5f, 0.5f, GridStartPosition_Z - z * 10 * scale + 0.5f), Quaternion.identity);
                AppleTemp17.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp17.name = "Apple 1";
                AppleTemp17.tag = "Fruit";
                Aples.Add(AppleTemp17);

                GameObject AppleTemp18 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale - 0.5f, 0.5f, GridStartPosition_Z - z * 10 * scale - 0.5f), Quaternion.identity);
                AppleTemp18.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp18.name = "Apple 2";
                AppleTemp18.tag = "Fruit";
                Aples.Add(AppleTemp18);

                GameObject AppleTemp19 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale - 0.5f, 0.5f, GridStartPosition_Z - z * 10 * scale + 0.5f), Quaternion.identity);
                AppleTemp19.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp19.name = "Apple 3";
                AppleTemp19.tag = "Fruit";
                Aples.Add(AppleTemp19);

                GameObject AppleTemp20 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale + 0.5f, 0.5f, GridStartPosition_Z - z * 10 * scale - 0.5f), Quaternion.identity);
                AppleTemp20.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp20.name = "Apple 4";
                AppleTemp20.tag = "Fruit";
                Aples.Add(AppleTemp20);

                GameObject AppleTemp21 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale - 0.5f, 0.5f, GridStartPosition_Z - z * 10 * scale), Quaternion.identity);
                AppleTemp21.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp21.name = "Apple 5";
                AppleTemp21.tag = "Fruit";
                Aples.Add(AppleTemp21);

                GameObject AppleTemp22 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale + 0.5f, 0.5f, GridStartPosition_Z - z * 10 * scale), Quaternion.identity);
                AppleTemp22.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp22.name = "Apple 6";
                AppleTemp22.tag = "Fruit";
                Aples.Add(AppleTemp22);
                break;
            case 7:
                GameObject AppleTemp23 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale + 0.5f, 0.5f, GridStartPosition_Z - z * 10 * scale + 0.5f), Quaternion.identity);
                AppleTemp23.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp23.name = "Apple 1";
                AppleTemp23.tag = "Fruit";
                Aples.Add(AppleTemp23);

                GameObject AppleTemp24 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale - 0.5f, 0.5f, GridStartPosition_Z - z * 10 * scale - 0.5f), Quaternion.identity);
                AppleTemp24.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp24.name = "Apple 2";
                AppleTemp24.tag = "Fruit";
                Aples.Add(AppleTemp24);

                GameObject AppleTemp25 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale - 0.5f, 0.5f, GridStartPosition_Z - z * 10 * scale + 0.5f), Quaternion.identity);
                AppleTemp25.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp25.name = "Apple 3";
                AppleTemp25.tag = "Fruit";
                Aples.Add(AppleTemp25);

                GameObject AppleTemp26 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale + 0.5f, 0.5f, GridStartPosition_Z - z * 10 * scale - 0.5f), Quaternion.identity);
                AppleTemp26.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp26.name = "Apple 4";
                AppleTemp26.tag = "Fruit";
                Aples.Add(AppleTemp26);

                GameObject AppleTemp27 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale - 0.5f, 0.5f, GridStartPosition_Z - z * 10 * scale), Quaternion.identity);
                AppleTemp27.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp27.name = "Apple 5";
                AppleTemp27.tag = "Fruit";
                Aples.Add(AppleTemp27);

                GameObject AppleTemp28 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale + 0.5f, 0.5f, GridStartPosition_Z - z * 10 * scale), Quaternion.identity);
                AppleTemp28.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp28.name = "Apple 6";
                AppleTemp28.tag = "Fruit";
                Aples.Add(AppleTemp28);

                GameObject AppleTemp29 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale, 0.5f, GridStartPosition_Z - z * 10 * scale), Quaternion.identity);
                AppleTemp29.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp29.name = "Apple 7";
                AppleTemp29.tag = "Fruit";
                Aples.Add(AppleTemp29);
                break;
            case 8:
                GameObject AppleTemp30 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale + 0.5f, 0.5f, GridStartPosition_Z - z * 10 * scale + 0.5f), Quaternion.identity);
                AppleTemp30.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp30.name = "Apple 1";
                AppleTemp30.tag = "Fruit";
                Aples.Add(AppleTemp30);

                GameObject AppleTemp31 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale - 0.5f, 0.5f, GridStartPosition_Z - z * 10 * scale - 0.5f), Quaternion.identity);
                AppleTemp31.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp31.name = "Apple 2";
                AppleTemp31.tag = "Fruit";
                Aples.Add(AppleTemp31);

                GameObject AppleTemp32 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale - 0.5f, 0.5f, GridStartPosition_Z - z * 10 * scale + 0.5f), Quaternion.identity);
                AppleTemp32.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp32.name = "Apple 3";
                AppleTemp32.tag = "Fruit";
                Aples.Add(AppleTemp32);

                GameObject AppleTemp33 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale + 0.5f, 0.5f, GridStartPosition_Z - z * 10 * scale - 0.5f), Quaternion.identity);
                AppleTemp33.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp33.name = "Apple 4";
                AppleTemp33.tag = "Fruit";
                Aples.Add(AppleTemp33);

                GameObject AppleTemp34 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale - 0.5f, 0.5f, GridStartPosition_Z - z * 10 * scale), Quaternion.identity);
                AppleTemp34.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp34.name = "Apple 5";
                AppleTemp34.tag = "Fruit";
                Aples.Add(AppleTemp34);

                GameObject AppleTemp35 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale + 0.5f, 0.5f, GridStartPosition_Z - z * 10 * scale), Quaternion.identity);
                AppleTemp35.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp35.name = "Apple 6";
                AppleTemp35.tag = "Fruit";
                Aples.Add(AppleTemp35);

                GameObject AppleTemp36 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale, 0.5f, GridStartPosition_Z - z * 10 * scale + 0.5f), Quaternion.identity);
                AppleTemp36.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp36.name = "Apple 7";
                AppleTemp36.tag = "Fruit";
                Aples.Add(AppleTemp36);

                GameObject AppleTemp37 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale, 0.5f, GridStartPosition_Z - z * 10 * scale - 0.5f), Quaternion.identity);
                AppleTemp37.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp37.name = "Apple 8";
                AppleTemp37.tag = "Fruit";
                Aples.Add(AppleTemp37);
                break;
            case 9:
                GameObject AppleTemp38 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale + 0.5f, 0.5f, GridStartPosition_Z - z * 10 * scale + 0.5f), Quaternion.identity);
                AppleTemp38.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp38.name = "Apple 1";
                AppleTemp38.tag = "Fruit";
                Aples.Add(AppleTemp38);

                GameObject AppleTemp39 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale - 0.5f, 0.5f, GridStartPosition_Z - z * 10 * scale - 0.5f), Quaternion.identity);
                AppleTemp39.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp39.name = "Apple 2";
                AppleTemp39.tag = "Fruit";
                Aples.Add(AppleTemp39);

                GameObject AppleTemp40 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale - 0.5f, 0.5f, GridStartPosition_Z - z * 10 * scale + 0.5f), Quaternion.identity);
                AppleTemp40.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp40.name = "Apple 3";
                AppleTemp40.tag = "Fruit";
                Aples.Add(AppleTemp40);

                GameObject AppleTemp41 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale + 0.5f, 0.5f, GridStartPosition_Z - z * 10 * scale - 0.5f), Quaternion.identity);
                AppleTemp41.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp41.name = "Apple 4";
                AppleTemp41.tag = "Fruit";
                Aples.Add(AppleTemp41);

                GameObject AppleTemp42 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale - 0.5f, 0.5f, GridStartPosition_Z - z * 10 * scale), Quaternion.identity);
                AppleTemp42.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp42.name = "Apple 5";
                AppleTemp42.tag = "Fruit";
                Aples.Add(AppleTemp42);

                GameObject AppleTemp43 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale + 0.5f, 0.5f, GridStartPosition_Z - z * 10 * scale), Quaternion.identity);
                AppleTemp43.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp43.name = "Apple 6";
                AppleTemp43.tag = "Fruit";
                Aples.Add(AppleTemp43);

                GameObject AppleTemp44 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale, 0.5f, GridStartPosition_Z - z * 10 * scale + 0.5f), Quaternion.identity);
                AppleTemp44.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp44.name = "Apple 7";
                AppleTemp44.tag = "Fruit";
                Aples.Add(AppleTemp44);

                GameObject AppleTemp45 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale, 0.5f, GridStartPosition_Z - z * 10 * scale - 0.5f), Quaternion.identity);
                AppleTemp45.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp45.name = "Apple 8";
                AppleTemp45.tag = "Fruit";
                Aples.Add(AppleTemp45);

                GameObject AppleTemp46 = (GameObject)Instantiate(Aple, new Vector3(GridStartPosition_X + x * 10 * scale, 0.5f, GridStartPosition_Z - z * 10 * scale), Quaternion.identity);
                AppleTemp46.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                AppleTemp46.name = "Apple 9";
                AppleTemp46.tag = "Fruit";
                Aples.Add(AppleTemp46);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Applies the settings file key by key, in file order, and leaves LevelIndex at 0 when the
    /// file has no LevelIndex= line. The Helper= check reads the text-mode toggle, so CMDType= must
    /// come earlier in the file, as SaveSettingsToList writes it. PersonID= binds the character
    /// references that the rest of the scene code uses.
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
            foreach (string line in SettingsLines)
            {
                string temp = line.Replace(" ", string.Empty);

                if (temp.Contains("Camera3D="))
                {
                    Camera3DToggle.isOn = Convert.ToBoolean(temp.Replace("Camera3D=", string.Empty));
                    if (Camera3DToggle.isOn == true)
                    {
                        handCamera2D.enabled = false;
                    }
                    else
                    {
                        handCamera2D.enabled = true;
                    }
                }

                if (temp.Contains("LevelIndex="))
                {
                    LevelIndex = Convert.ToInt32(temp.Replace("LevelIndex=", string.Empty));
                }

                if (temp.Contains("IconType="))
                {
                    IconTypeToggle.isOn = Convert.ToBoolean(temp.Replace("IconType=", string.Empty));
                    SetIconProgrammingType();
                }

                if (temp.Contains("CMDType="))
                {
                    ProgrammingTextTypeToggle.isOn = Convert.ToBoolean(temp.Replace("CMDType=", string.Empty));

                    SetCMDProgrammingType();
                }

                if (temp.Contains("ProgrammingLanguage="))
                {
                    ProgrammingLanguage = temp.Replace("ProgrammingLanguage=", string.Empty);
                }

                if (temp.Contains("Helper="))
                {
                    HelperToggle.isOn = Convert.ToBoolean(temp.Replace("Helper=", string.Empty));

                    // The helper panel is shown only when both the helper setting and text-command
                    // mode are on.
                    if (HelperToggle.isOn == true && ProgrammingTextTypeToggle.isOn == true)
                    {
                        Helper.enabled = true;
                    }
                    else
                    {
                        Helper.enabled = false;
                    }
                }

                if (temp.Contains("ToolTip="))
                {
                    ToolTipToggle.isOn = Convert.ToBoolean(temp.Replace("ToolTip=", string.Empty));
                    if (ToolTipToggle.isOn == true)
                    {
                        EnableTriggerButtons();
                    }
                    else
                    {
                        DisableTriggerButtons();
                    }
                }

                // Selects and shows the chosen model and points the camera at it. ShowAll calls
                // LoadSettings again, which re-binds the same model.
                if (temp.Contains("PersonID="))
                {
                    PersonID = Convert.ToInt32(temp.Replace("PersonID=", string.Empty));

                    Person = Persons[PersonID];
                    Person_Winner = Persons_Winner[PersonID];
                    Person.SetActive(true);
                    thirdPersonScript = Person.GetComponent<ThirdPersonCharacter>();
                    playerTransform = Person.GetComponent<Transform>();
                    playerTransform_Winner = Person_Winner.GetComponent<Transform>();

                    cameraMulti.SetTarget(thirdPersonScript.transform);
                }

                if (temp.Contains("MusicVolume="))
                {
                    MusicVolume = Convert.ToDouble(temp.Replace("MusicVolume=", string.Empty));
                    Music.volume = (float)MusicVolume;
                    MusicVolemuTextPercent.text = Math.Round(MusicVolume * 100, 0).ToString() + "%";

                    MusicVolumeSlider.value = (float)MusicVolume;
                }
                if (temp.Contains("EffectsVolume="))
                {
                    EffectsVolume = Convert.ToDouble(temp.Replace("EffectsVolume=", string.Empty));

                    // Applies to every AudioSource on objects tagged SoundEffect that exist at
                    // this moment.
                    foreach (GameObject GameObject in GameObject.FindGameObjectsWithTag("SoundEffect"))
                    {
                        AudioSource Source = GameObject.GetComponent<AudioSource>();
                        Source.volume = (float)EffectsVolume;
                    }
                    EffectsVolemuTextPercent.text = Math.Round(EffectsVolume * 100, 0).ToString() + "%";
                    EffectsVolumeSlider.value = (float)EffectsVolume;
                }
            }



        }

    }

    public void EnableTriggerButtons()
    {
        ToolTipImageLeft.transform.position = new Vector3(ToolTipLeftX, ToolTipLeftY, 0);
        ToolTipImageMiddle.transform.position = new Vector3(ToolTipMiddleX, ToolTipMiddleY, 0);
        ToolTipImageRight.transform.position = new Vector3(ToolTipRightX, ToolTipRightY, 0);
    }

    /// <summary>
    /// Hides the tooltips by moving them to -9999 on x and z while keeping y, instead of
    /// deactivating them.
    /// </summary>
    public void DisableTriggerButtons()
    {
        ToolTipImageLeft.transform.position = new Vector3(-9999f, ToolTipImageLeft.transform.position.y, -9999f);
        ToolTipImageMiddle.transform.position = new Vector3(-9999f, ToolTipImageMiddle.transform.position.y, -9999f);
        ToolTipImageRight.transform.position = new Vector3(-9999f, ToolTipImageRight.transform.position.y, -9999f);
    }

    /// <summary>
    /// Rewrites the settings file with every key in a fixed order, CMDType before Helper, which
    /// LoadSettings depends on. It also writes the command history to Commands.txt. The language
    /// stored is the dropdown's current caption.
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
        SettingsLines.Add("PersonID=" + PersonID.ToString());
        SettingsLines.Add("MusicVolume=" + MusicVolume.ToString());
        SettingsLines.Add("EffectsVolume=" + EffectsVolume.ToString());

        File.WriteAllLines(SettingsPath, SettingsLines.ToArray());

        File.WriteAllLines(CommandsPath, WroteCommands.ToArray());
    }

    /// <summary>
    /// GameSpeed= is read as an integer and sets both the animation and the move multiplier. Speed
    /// 4 makes movePlayer skip the walk.
    /// </summary>
    public void LoadGameSpeedSettings()
    {


        if (File.Exists(GameSpeedSettingsPath))
        {
            GameSpeedSettingsLines = new List<string>(File.ReadAllLines(GameSpeedSettingsPath));
            foreach (string line in GameSpeedSettingsLines)
            {
                string temp = line.Replace(" ", string.Empty);

                if (temp.Contains("GameSpeed="))
                {
                    thirdPersonScript.m_AnimSpeedMultiplier = Convert.ToInt32(temp.Replace("GameSpeed=", string.Empty));
                    thirdPersonScript.m_MoveSpeedMultiplier = Convert.ToInt32(temp.Replace("GameSpeed=", string.Empty));
                    GameSpeedText.text = "Rýchlosť hry " + ((int)thirdPersonScript.m_MoveSpeedMultiplier).ToString() + "x";

                    GameSpeedSlider.value = (int)thirdPersonScript.m_MoveSpeedMultiplier;
                }
            }
        }
    }

    /// <summary>
    /// Saves the animation multiplier truncated to an integer.
    /// </summary>
    public void SaveGameSpeedSettingsToList()
    {
        GameSpeedSettingsLines.Clear();

        GameSpeedSettingsLines.Add("GameSpeed=" + ((int)thirdPersonScript.m_AnimSpeedMultiplier).ToString());

        File.WriteAllLines(GameSpeedSettingsPath, GameSpeedSettingsLines.ToArray());
    }

    #region PREDICTION_TOOLS

    /// <summary>
    /// Rebuilds possibleWords for the word that ends at the previous frame's caret. caretPosition
    /// still holds the caret from before the keystroke, so a substring of length caret minus space
    /// takes in the character just typed. With the default words, "vlavobok d" with the caret at 10
    /// becomes "vlavobok do"; the space is at 8, and Substring(9, 2) gives "do", which matches the
    /// GO word.
    /// </summary>
    void ValueChangeCheck()
    {
        possibleWords.Clear();

        // Skips the check when the text did not grow past the old caret, for example after a
        // deletion. The list then stays empty, and Tab does nothing.
        if (caretPosition != -1 && InputFieldText.text.Length > caretPosition)
        {
            string curWord = string.Empty;

            spacePosition = -1;
            // get the current word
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
                curWord = InputFieldText.text.Substring(spacePosition + 1, caretPosition - spacePosition);
            }
            else
            {
                // With no space before the caret, the whole text is taken as the word.
                curWord = InputFieldText.text;
                spacePosition = -1;
            }

            for (int i = 0; i < dictionary.Length; i++)
            {
                // Case-insensitive prefix test against each candidate.
                if (dictionary[i].StartsWith(curWord, true, null))
                {
                    possibleWords.Add(i);
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Applies the slider value to both speed multipliers. It saves only after the first Update has
    /// cleared FirstTime, so calls made during Start leave the file unchanged.
    /// </summary>
    public void SetGameSpeed()
    {
        thirdPersonScript.m_AnimSpeedMultiplier = GameSpeedSlider.value;
        thirdPersonScript.m_MoveSpeedMultiplier = GameSpeedSlider.value;
        GameSpeedText.text = "Rýchlosť hry " + ((int)thirdPersonScript.m_MoveSpeedMultiplier).ToString() + "x";
        if (FirstTime == false)
        {
            SaveGameSpeedSettingsToList();
        }
    }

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

        foreach (GameObject GameObject in GameObject.FindGameObjectsWithTag("SoundEffect"))
        {
            AudioSource Source = GameObject.GetComponent<AudioSource>();
            Source.volume = (float)EffectsVolume;
        }
    }

    /// <summary>
    /// Adds the fifth #-separated field of every line that contains #, across all scenes and
    /// levels, to TotalSkore.
    /// </summary>
    void LoadSkore()
    {
        //Skore v levely
        if (File.Exists(SkorePath))
        {
            List<string> PlayerScore = new List<string>(File.ReadAllLines(SkorePath));
            foreach (string line in PlayerScore)
            {
                string[] splitLine = line.Split('#');
                if (line.Contains("#"))
                {
                    TotalSkore += Convert.ToInt32(splitLine[4]);
                }
            }
        }
    }

    /// <summary>
    /// Shows the text input, the report and the helper panel only in text-command mode.
    /// LoadSettings may turn the helper off again through Helper=.
    /// </summary>
    void SetCMDProgrammingType()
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

    /// <summary>
    /// In icon mode, shows the icon command buttons and puts the Stop button one button width to
    /// the right of the Cycle button. Otherwise it hides them and puts Stop where Walk would be.
    /// </summary>
    void SetIconProgrammingType()
    {
        if (IconTypeToggle.isOn)
        {
            WalkButton.gameObject.SetActive(true);
            RightButton.gameObject.SetActive(true);
            LeftButton.gameObject.SetActive(true);
            CycleButton.gameObject.SetActive(true);
            GetButton.gameObject.SetActive(true);
            StopButton.transform.position = new Vector3(CycleButton.transform.position.x + buttonSize, CycleButton.transform.position.y, CycleButton.transform.position.z);

        }
        else
        {
            WalkButton.gameObject.SetActive(false);
            RightButton.gameObject.SetActive(false);
            LeftButton.gameObject.SetActive(false);
            CycleButton.gameObject.SetActive(false);
            GetButton.gameObject.SetActive(false);
            StopButton.transform.position = WalkButton.transform.position;

        }
    }

    /// <summary>
    /// Fills the dropdown with one option per .txt file in LanguagesPath, named by the file name
    /// without its extension. It selects the option matching ProgrammingLanguage, falls back to the
    /// second option when none matches, and copies the selected caption back into
    /// ProgrammingLanguage.
    /// </summary>
    void LoadLanguages()
    {
        string[] temp = Directory.GetFiles(LanguagesPath, "*.txt");

        ProgrammingLangDropdown.options.Clear();


        int dropdownIndex = 1;
        int localIndex = 0;
        foreach (var item in temp)
        {
            string NameOfLanguage = item.Replace(LanguagesPath, string.Empty).Replace(".txt", string.Empty);
            ProgrammingLangDropdown.options.Add(new Dropdown.OptionData() { text = NameOfLanguage });

            if (ProgrammingLanguage == NameOfLanguage)
            {
                dropdownIndex = localIndex;
            }

            localIndex++;
        }

        ProgrammingLangDropdown.value = 1;
        ProgrammingLangDropdown.value = dropdownIndex;
        ProgrammingLanguage = ProgrammingLangDropdown.options[ProgrammingLangDropdown.value].text;

    }

    /// <summary>
    /// Replaces the command words with those from the selected language file, lowercased and with
    /// spaces removed, and refreshes the helper labels. Keys missing from the file keep their
    /// previous words. dictionary is rebuilt at the end whether or not the file exists.
    /// </summary>
    void SetProgrammingLanguage()
    {
        string languagePath = LanguagesPath + ProgrammingLanguage + ".txt";
        HelperProgrammingNameText.text = ProgrammingLanguage;
        if (File.Exists(languagePath))
        {
            SettingsLines = new List<string>(File.ReadAllLines(languagePath));
            foreach (string line in SettingsLines)
            {

                string temp = line.Replace(" ", string.Empty);

                // Scan builds words only from the letters a to z. A command word with any other
                // character splits into several tokens and so can never match in Parse or Compile.
                if (temp.Contains("GO="))
                {
                    Commands[GO] = temp.Replace("GO=", string.Empty).ToLower();
                    HelperGoText.text = Commands[GO] + " XY";
                }

                if (temp.Contains("Left="))
                {
                    Commands[LEFT] = temp.Replace("Left=", string.Empty).ToLower();
                    HelperLeftText.text = Commands[LEFT] + " XY";
                }

                if (temp.Contains("LeftSide="))
                {
                    Commands[LEFTSIDE] = temp.Replace("LeftSide=", string.Empty).ToLower();
                    HelperLeftSideText.text = Commands[LEFTSIDE];
                }

                if (temp.Contains("Right="))
                {
                    Commands[RIGHT] = temp.Replace("Right=", string.Empty).ToLower();
                    HelperRightText.text = Commands[RIGHT] + " XY";
                }

                if (temp.Contains("RightSide="))
                {
                    Commands[RIGHTSIDE] = temp.Replace("RightSide=", string.Empty).ToLower();
                    HelperRightSideText.text = Commands[RIGHTSIDE];
                }

                if (temp.Contains("Get="))
                {
                    Commands[GETAPPLE] = temp.Replace("Get=", string.Empty).ToLower();
                    HelperGetText.text = Commands[GETAPPLE];
                }

                if (temp.Contains("Repeat="))
                {
                    // The repeat line must hold exactly "word#open#close". It is lowercased like
                    // the other words.
                    string[] repeatWords = temp.Replace("Repeat=", string.Empty).Split('#');
                    Commands[REPEAT] = repeatWords[0].ToLower();
                    Commands[REPEATBEGIN] = repeatWords[1].ToLower();
                    Commands[REPEATEND] = repeatWords[2].ToLower();
                    HelperRepeatText.text = Commands[REPEAT] + " XY " + Commands[REPEATBEGIN] + " " + Commands[REPEATEND];
                }
            }
        }

        dictionary = new string[]
        {
            Commands[GO]+" ", Commands[LEFT]+" ", Commands[RIGHT]+" ", Commands[LEFTSIDE]+ " ",  Commands[RIGHTSIDE]+" ",  Commands[GETAPPLE]+" ", Commands[REPEAT]+ " "
        };
    }

    /// <summary>
    /// Replays the saved history into the report and puts the cursor just past its end, so the
    /// first Up shows the last command.
    /// </summary>
    void LoadCommands()
    {
        if (File.Exists(CommandsPath))
        {

            WroteCommands = new List<string>(File.ReadAllLines(CommandsPath));
            foreach (string write in WroteCommands)
            {
                AddToReport(write);
            }
            selectedCommand = WroteCommands.Count;
        }
    }

    public void SetLabelRepeatCount()
    {
        LabelRepeatText.text = "Počet Opakovaní:" + RepeatSlider.value.ToString();
    }

    /// <summary>
    /// Turns the icons in the cycle strip into one repeat command and runs it through InputDo. With
    /// the slider at 3 and the icons walk, left and get, it builds REPEAT 3 [ GO 1 LEFT 90 GETAPPLE
    /// ] in the current words. The icons stay in the strip afterwards.
    /// </summary>
    public void ApplyRepeat()
    {
        //ako idu commandy za sebou
        int count = Buttons.Count;
        string commands = Commands[REPEAT] + " " + RepeatSlider.value + " " + Commands[REPEATBEGIN] + " ";
        for (int i = 0; i < count; i++)
        {
            string[] commandArray = Buttons[i].name.Replace("ButtonClone", string.Empty).Split('#');
            switch (commandArray[3])
            {
                case "0":
                    commands += Commands[GO] + " 1 ";
                    break;
                case "1":
                    commands += Commands[LEFT] + " 90 ";
                    break;
                case "2":
                    commands += Commands[RIGHT] + " 90 ";
                    break;
                case "3":
                    commands += Commands[GETAPPLE] + " ";
                    break;
                default:
                    break;
            }
        }
        commands += Commands[REPEATEND];

        InputDo(commands);
        cycleMenuSelected = false;
        CycleMeu.enabled = false;
    }

    /// <summary>
    /// Closes every menu canvas and leaves cycle mode, so each of the Pressed handlers below opens
    /// exactly one menu.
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
    /// Acts only in the frame the left mouse button is released. It saves, then reloads the
    /// settings, languages and command words in the same order Start uses, so a new language takes
    /// effect at once.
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
    /// Stops and destroys every AudioSource, including the music kept across reloads. It clears
    /// AudioBegin so the music starts again the next time this scene loads.
    /// </summary>
    public void ExitGame()
    {
        AudioSource[] audioSources = FindObjectsOfType<AudioSource>();
        foreach (AudioSource source in audioSources)
        {
            source.Stop();
            DestroyImmediate(source);
        }
        AudioBegin = false;
        Destroy(Music);
        SceneManager.LoadScene("StartMenu");
    }

    /// <summary>
    /// Like Walk, Left and Right, it runs its command at once, or in cycle mode adds an icon to the
    /// strip instead.
    /// </summary>
    public void GetButtonPress()
    {
        if (cycleMenuSelected == false)
        {
            InputDo(Commands[GETAPPLE]);
        }
        else
        {
            AddToImageButton(3);
        }
    }

    #region VYHLADAVANIE_ZLATEJ_CESTY_PO_DLADICI

    /// <summary>
    /// Builds the walk graph, then, from the start cell, runs a best-first search with
    /// VzdialenostKCielu as the estimate toward each apple cell in turn, scanning x and then z. It
    /// returns the first apple reached, whose parent links lead back to the start, or null when no
    /// apple can be reached. The apple returned is the first reachable one in scan order, which is
    /// not always the closest.
    /// </summary>
    TemplatePlane TestGridRoadPersonToTreasures(int pos_Person_X, int pos_Person_Z, TemplatePlane[,] Planes_lokal)
    {
        #region INICIALIZACIA_GRAFU
        for (int i = 0; i < SizeGrid; i++)
        {
            for (int j = 0; j < SizeGrid; j++)
            {
                TemplatePlane current = Planes_lokal[i, j];
                current.Neighbours = new List<Neighbour>();

                // Only road cells get outgoing edges, so an apple cell always ends a path. Every
                // step costs 10.
                if (current.isRoad == true)
                {
                    if (j != 0)
                    {
                        current.AddNeighbour(Planes_lokal[i, j - 1], 10);
                    }
                    if (j != SizeGrid - 1)
                    {
                        current.AddNeighbour(Planes_lokal[i, j + 1], 10);
                    }
                    if (i != 0)
                    {
                        current.AddNeighbour(Planes_lokal[i - 1, j], 10);
                    }
                    if (i != SizeGrid - 1)
                    {
                        current.AddNeighbour(Planes_lokal[i + 1, j], 10);
                    }
                }
            }
        }
        #endregion


        #region
        TemplatePlane START = Planes_lokal[pos_Person_X, pos_Person_Z];
        #endregion

        #region SET DEFAULT PARENTS AND PRICES
        int rows = Planes_lokal.GetLength(0);
        int columns = Planes_lokal.GetLength(1);
        // Parents are cleared once per call. Prices are cleared again before each apple's search.
        for (int i = 0; i < rows; i++)
        {
            for (int j = 0; j < columns; j++)
            {
                Planes_lokal[i, j].parent = null;
            }
        }

        #endregion
        for (int i = 0; i < SizeGrid; i++)
        {
            for (int j = 0; j < SizeGrid; j++)
            {
                TemplatePlane temp = Planes_lokal[i, j];
                if (temp.isApple == true)
                {
                    TemplatePlane CIEL = temp;
                    //vynulovanie cien
                    for (int a = 0; a < SizeGrid; a++)
                    {
                        // Resets prices on the Planes field, which is the array every caller
                        // passes as Planes_lokal.
                        for (int b = 0; b < SizeGrid; b++)
                        {
                            Planes[a, b].price = int.MaxValue;
                        }
                    }
                    // The start costs nothing, so sums stay small and the start gets no parent.
                    START.price = 0;




                    // inicializácia startového políčka
                    START.heuristicka_cena = START.VzdialenostKCielu(CIEL);

                    //vrchol najmensiou Price
                    SortedPriorityQueueWithHeuristicPrice pq = new SortedPriorityQueueWithHeuristicPrice();

                    pq.Add(START);

                    while (pq.length() != 0)
                    {
                        TemplatePlane min_temp = pq.min();
                        pq.remove_min();
                        // The target is recognised when it is taken from the queue, not when it is
                        // first reached.
                        if (min_temp == CIEL)
                        {
                            return CIEL;
                        }

                        foreach (Neighbour sused in min_temp.Neighbours)
                        {
                            // A cell already in the queue is not moved when its cost improves;
                            // only its fields change.
                            int test_cena = min_temp.price + min_temp.GetPrice(sused.n);
                            if (sused.n.price > test_cena)
                            {
                                sused.n.price = test_cena;
                                sused.n.heuristicka_cena = test_cena + sused.n.VzdialenostKCielu(CIEL);
                                sused.n.parent = min_temp; // zmena predka
                                if (!pq.data.Contains(sused.n)) { pq.Add(sused.n); }
                            }
                        }
                    }
                }
            }
        }
        return null;

    }
    #endregion
    #region NAPOVEDA

    /// <summary>
    /// Finds a path from the character's cell to an apple and lets ShowRoad display it.
    /// </summary>
    public void Help()
    {
        TemporaryPersonX = Person.transform.position.x;
        TemporaryPersonZ = Person.transform.position.z;

        // World to cell: with start (10, 50) and width 2, a character at x 14 and z 42 is in cell
        // ((14 - 10) / 2, (50 - 42) / 2) = (2, 4).
        int pos_Person_X = (int)(Person.transform.position.x - GridStartPosition_X) / width;
        int pos_Person_Z = (int)(GridStartPosition_Z - Person.transform.position.z) / width;

        TemplatePlane mensiaCstaODlzka = TestGridRoadPersonToTreasures(pos_Person_X, pos_Person_Z, Planes);

        if (mensiaCstaODlzka != null)
        {
            TemplatePlane crecent = mensiaCstaODlzka.parent;

            List<TemplatePlane> Reverse = new List<TemplatePlane>();

            // The path is collected from the apple back toward the start. Index 0 is the apple,
            // and the start cell is the last. The Contains check stops the walk if the parent
            // links form a loop.
            while (crecent != null)
            {
                if (Reverse.Contains(mensiaCstaODlzka))
                {
                    break;
                }

                Reverse.Add(mensiaCstaODlzka);

                mensiaCstaODlzka = crecent;
                crecent = crecent.parent;
            }
            Reverse.Add(mensiaCstaODlzka);

            StartCoroutine(ShowRoad(Reverse));
        }
    }

    /// <summary>
    /// Demonstrates a full solution by really moving the character: BigShowRoad_Experiment
    /// repeatedly picks the apple route needing the fewest commands and walks it.
    /// </summary>
    public void BigHelp_Experiment()
    {
        TemporaryPersonX = Person.transform.position.x;
        TemporaryPersonZ = Person.transform.position.z;
        TemporarysPersonSide = side;

        int pos_Person_X = (int)(Person.transform.position.x - GridStartPosition_X) / width;
        int pos_Person_Z = (int)(GridStartPosition_Z - Person.transform.position.z) / width;

        Apples = new List<TemplatePlane>();

        StopHelpMenu = false;

        StartCoroutine(BigShowRoad_Experiment(pos_Person_X, pos_Person_Z));

        // This fruit far off the board keeps at least one Fruit-tagged object alive, so Get cannot
        // declare a win while the demo runs.
        TempoRaryApple = Instantiate(Aple, new Vector3(GridStartPosition_X + 1000 * scale, 0.5f, GridStartPosition_Z - 1000 * scale), Quaternion.identity);
        TempoRaryApple.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
        TempoRaryApple.name = "Apple XX";
        TempoRaryApple.tag = "Fruit";
    }

    /// <summary>
    /// Collects one path per reachable apple. Each apple found is marked as road, so the next
    /// search, again from the same start, finds a different apple, and the method recurses until
    /// none is left. Each path runs from the apple at index 0 back to the start. The caller must
    /// set isApple back on each path's first cell.
    /// </summary>
    List<List<TemplatePlane>> GetRoads(int pos_Person_X, int pos_Person_Z, List<List<TemplatePlane>> Roads)
    {
        TemplatePlane mensiaCstaODlzka = TestGridRoadPersonToTreasures(pos_Person_X, pos_Person_Z, Planes);

        if (mensiaCstaODlzka != null)
        {
            TemplatePlane crecent = mensiaCstaODlzka.parent;
            List<TemplatePlane> Reverse = new List<TemplatePlane>();
            Reverse.Add(mensiaCstaODlzka);
            while (crecent != null)
            {
                mensiaCstaODlzka = crecent;
                crecent = crecent.parent;

                if (Reverse.Contains(mensiaCstaODlzka))
                {
                    break;
                }
                Reverse.Add(mensiaCstaODlzka);
            }
            // Marking the apple as road keeps it walkable for later paths while removing it from
            // the targets.
            Reverse[0].isApple = false;
            Reverse[0].isRoad = true;

            Roads.Add(Reverse);

            GetRoads(pos_Person_X, pos_Person_Z, Roads);
        }

        return Roads;
    }


    /// <summary>
    /// Adds an icon of the given type to the one-row help strip at (35 + 50X, -35). It appends the
    /// icon to the shared Buttons list without a click handler.
    /// </summary>
    void AddToHelpImageButton(int index)
    {
        Button Command = Instantiate(ButtonOfClone[index], new Vector3(35 + ButtonHelpPositionX * buttonSize, -35, 11), Quaternion.identity) as Button;
        Command.enabled = true;
        Command.name = "ButtonClone" + Buttons.Count.ToString() + "#" + ButtonHelpPositionX + "#" + 0 + "#" + index.ToString();
        Command.transform.SetParent(HelpImage.transform, false);

        Buttons.Add(Command);
        if (index == 0)
            Command.transform.Rotate(0.0f, 0.0f, 270.0f);
        ButtonHelpPositionX++;
    }

    /// <summary>
    /// Quarter turn left on a facing from 0 to 3, wrapping 0 to 3. TemporaryRight wraps 3 to 0 the
    /// same way.
    /// </summary>
    int TemporaryLeft(int TemporarysPersonSide)
    {
        TemporarysPersonSide = TemporarysPersonSide - 1;
        if (TemporarysPersonSide == -1)
        {
            TemporarysPersonSide = 3;
        }
        return TemporarysPersonSide;
    }

    int TemporaryRight(int TemporarysPersonSide)
    {
        TemporarysPersonSide = TemporarysPersonSide + 1;
        if (TemporarysPersonSide == 4)
        {
            TemporarysPersonSide = 0;
        }
        return TemporarysPersonSide;
    }


    /// <summary>
    /// Simulates the commands each path would need from the character's current cell and facing: a
    /// WALK per step, LEFT or RIGHT turns toward the next cell, and a final GET. It returns the
    /// path with the fewest commands, the earlier one on ties, and an empty list when there are no
    /// paths.
    /// </summary>
    List<TemplatePlane> GetRoadWithMinCommands(List<List<TemplatePlane>> Roads)
    {
        // World position to cell index: (world − GridStartPosition_X) / width, and
        // (GridStartPosition_Z − world) / width for rows.
        int NewPersonX = (int)(Person.transform.position.x - GridStartPosition_X) / width;
        int NewPersonZ = (int)(GridStartPosition_Z - Person.transform.position.z) / width;

        List<TemplatePlane> Road_min = new List<TemplatePlane>();
        int minRoadLength = 999;

        for (int i = 0; i < Roads.Count; i++)
        {
            List<TemplatePlane> Road = Roads[i];
            List<string> NewRountingCommandsForCharacter = new List<string>();
            int RountingIsSide = 0;

            int TemporarysPersonSide = side;
            int TemporarysPersonX = NewPersonX;
            int TemporarysPersonZ = NewPersonZ;
            for (int j = Road.Count - 1; j >= 0; j--)
            {
                //SET SIDE
                if (Road.Count != 1)
                {
                    if (j != 0)
                    {
                        // RountingIsSide is the facing that leads from this cell to the next one.
                        // A higher next row index needs 2 and a lower one 0; a higher next column
                        // needs 1 and a lower one 3.
                        if (Road[j].x == Road[j - 1].x)
                        {
                            if (Road[j].y < Road[j - 1].y)
                            {
                                RountingIsSide = 2;
                            }
                            else if (Road[j].y > Road[j - 1].y)
                            {
                                RountingIsSide = 0;
                            }
                        }
                        if (Road[j].y == Road[j - 1].y)
                        {
                            if (Road[j].x < Road[j - 1].x)
                            {
                                RountingIsSide = 1;
                            }
                            else if (Road[j].x > Road[j - 1].x)
                            {
                                RountingIsSide = 3;
                            }
                        }
                        //DO CORRECT ROUTE
                        if (TemporarysPersonX != Road[j].x || TemporarysPersonZ != Road[j].y)
                        {
                            // The simulated character walks only while it has not reached this
                            // cell yet, so the start cell needs no walk, and it turns after that.
                            switch (TemporarysPersonSide)
                            {
                                case 0:
                                    TemporarysPersonZ--;
                                    break;
                                case 1:
                                    TemporarysPersonX++;
                                    break;
                                case 2:
                                    TemporarysPersonZ++;
                                    break;
                                case 3:
                                    TemporarysPersonX--;
                                    break;
                                default:
                                    break;
                            }
                            NewRountingCommandsForCharacter.Add("WALK,");
                        }
                        // Turn choice: a target one below the facing turns left, one above turns
                        // right, a difference of 2 turns left twice, and the 0/3 wrap turns once.
                        // Facing 1 and needing 3 gives two LEFTs; facing 0 and needing 3 gives one
                        // LEFT.
                        if (TemporarysPersonSide - RountingIsSide == 1)
                        {
                            TemporarysPersonSide = TemporaryLeft(TemporarysPersonSide);
                            NewRountingCommandsForCharacter.Add("LEFT,");
                        }
                        else if (RountingIsSide - TemporarysPersonSide == 1)
                        {
                            TemporarysPersonSide = TemporaryRight(TemporarysPersonSide);
                            NewRountingCommandsForCharacter.Add("RIGHT,");
                        }
                        else if (Math.Abs(TemporarysPersonSide - RountingIsSide) == 2)
                        {
                            TemporarysPersonSide = TemporaryLeft(TemporarysPersonSide);
                            NewRountingCommandsForCharacter.Add("LEFT,");
                            TemporarysPersonSide = TemporaryLeft(TemporarysPersonSide);
                            NewRountingCommandsForCharacter.Add("LEFT,");
                        }
                        else if (TemporarysPersonSide == 0 && RountingIsSide == 3)
                        {
                            TemporarysPersonSide = TemporaryLeft(TemporarysPersonSide);
                            NewRountingCommandsForCharacter.Add("LEFT,");
                        }
                        else if (TemporarysPersonSide == 3 && RountingIsSide == 0)
                        {
                            TemporarysPersonSide = TemporaryRight(TemporarysPersonSide);
                            NewRountingCommandsForCharacter.Add("RIGHT,");
                        }
                    }

                    // At the apple the simulation walks onto it if needed and ends with one GET,
                    // whatever the apple count.
                    if (j == 0 && Road[j].isApple)
                    {

                        if (TemporarysPersonX != Road[j].x || TemporarysPersonZ != Road[j].y)
                        {
                            switch (TemporarysPersonSide)
                            {
                                case 0:
                                    TemporarysPersonZ--;
                                    break;
                                case 1:
                                    TemporarysPersonX++;
                                    break;
                                case 2:
                                    TemporarysPersonZ++;
                                    break;
                                case 3:
                                    TemporarysPersonX--;
                                    break;
                                default:
                                    break;
                            }
                            NewRountingCommandsForCharacter.Add("WALK,");
                        }

                        NewRountingCommandsForCharacter.Add("GET");
                    }

                }
                else
                {
                    if (Road[j].isApple)
                    {
                        if (TemporarysPersonX != Road[j].x || TemporarysPersonZ != Road[j].y)
                        {
                            switch (TemporarysPersonSide)
                            {
                                case 0:
                                    TemporarysPersonZ--;
                                    break;
                                case 1:
                                    TemporarysPersonX++;
                                    break;
                                case 2:
                                    TemporarysPersonZ++;
                                    break;
                                case 3:
                                    TemporarysPersonX--;
                                    break;
                                default:
                                    break;
                            }
                            NewRountingCommandsForCharacter.Add("WALK,");
                        }

                        NewRountingCommandsForCharacter.Add("GET");
                    }
                }
            }

            // minRoadLength starts at 999, so the first path always replaces the empty default.
            if (NewRountingCommandsForCharacter.Count < minRoadLength)
            {
                Road_min = Road;
                minRoadLength = NewRountingCommandsForCharacter.Count;
            }
        }
        return Road_min;
    }

    /// <summary>
    /// One round of the demo. It gathers all apple paths, restores their apple flags, picks the
    /// cheapest, and walks it with Walk, Left, Right and Get while adding matching icons. It then
    /// marks the apple taken and starts the next round from the apple cell. When no path is left or
    /// Stop was pressed, it respawns the taken apples with their spotlights, clears the icons,
    /// turns back to the saved facing, and restores the position and the controls.
    /// </summary>
    IEnumerator BigShowRoad_Experiment(int pos_Person_X, int pos_Person_Z)
    {
        List<List<TemplatePlane>> Roads = GetRoads(pos_Person_X, pos_Person_Z, new List<List<TemplatePlane>>());


        foreach (List<TemplatePlane> templateList in Roads)
        {
            // Needed before GetRoadWithMinCommands and the walk below, which both test isApple on
            // index 0.
            templateList[0].isApple = true; //obnovenie
        }

        if (Roads.Count != 0 && StopHelpMenu != true)
        {
            List<TemplatePlane> Road = GetRoadWithMinCommands(Roads);

            StopHelpButton.gameObject.SetActive(true);
            HideAll();
            HelpImage.gameObject.SetActive(true);

            int NewPersonSide = 0;
            yield return new WaitForSeconds(2);

            for (int i = Road.Count - 1; i >= 0; i--)
            {
                if (StopHelpMenu != true)
                {
                    pos_Person_X = (int)(Person.transform.position.x - GridStartPosition_X) / width;
                    pos_Person_Z = (int)(GridStartPosition_Z - Person.transform.position.z) / width;


                    if (pos_Person_X != Road[i].x || pos_Person_Z != Road[i].y)
                    {
                        AddToHelpImageButton(0);
                        Walk(1);
                        // Polls once a second until movePlayer has finished the step. Left, Right
                        // and Get would do nothing while completed is false.
                        while (completed == false)
                        {
                            yield return new WaitForSeconds(1);
                        }
                        yield return new WaitForSeconds(3);
                    }
                    if (Road.Count != 1)
                    {
                        if (i != 0)
                        {
                            if (Road[i].x == Road[i - 1].x)
                            {
                                if (Road[i].y < Road[i - 1].y)
                                {
                                    NewPersonSide = 2;
                                }
                                else
                                {
                                    NewPersonSide = 0;
                                }
                            }
                            if (Road[i].y == Road[i - 1].y)

                            {
                                if (Road[i].x < Road[i - 1].x)
                                {
                                    NewPersonSide = 1;
                                }
                                else
                                {
                                    NewPersonSide = 3;
                                }
                            }

                            // Same turn rule as in GetRoadWithMinCommands, applied to the real
                            // character. A half turn is one Left(2), shown as two left icons.
                            if (side - NewPersonSide == 1)
                            {
                                Left(1); AddToHelpImageButton(1);
                                yield return new WaitForSeconds(3);
                            }
                            else if (NewPersonSide - side == 1)
                            {
                                Right(1); AddToHelpImageButton(2);
                                yield return new WaitForSeconds(3);
                            }
                            else if (Math.Abs(side - NewPersonSide) == 2)
                            {
                                Left(2); AddToHelpImageButton(1);
                                yield return new WaitForSeconds(3);
                                AddToHelpImageButton(1);
                                yield return new WaitForSeconds(3);
                            }
                            else if (side == 0 && NewPersonSide == 3)
                            {
                                Left(1);
                                AddToHelpImageButton(1);
                                yield return new WaitForSeconds(3);
                            }
                            else if (side == 3 && NewPersonSide == 0)
                            {
                                Right(1);
                                AddToHelpImageButton(2);
                                yield return new WaitForSeconds(3);
                            }
                        }
                    }
                    // Clears the strip once it reaches the screen width; at 1280 pixels that is
                    // (1280 - 35) / 50 = 24 icons. This destroys every button in Buttons.
                    if (ButtonHelpPositionX >= (Screen.width - 35) / buttonSize)
                    {

                        yield return new WaitForSeconds(2);
                        ButtonHelpPositionX = 0;
                        for (int index = Buttons.Count - 1; index >= 0; index--)
                        {
                            Destroy(GameObject.Find(Buttons[index].name));
                        }
                        Buttons.Clear();
                    }
                    if (Road[i].isApple)
                    {
                        // Keeps a copy with the apple count for the respawn at the end. The count
                        // comes from the path cell, read before Get replaces the grid cell.
                        Apples.Add(new TemplatePlane(Road[i].x, Road[i].y, null, Road[i].Apple, null, Road[i].Count));
                        // One Get per apple. Each Get removes all fruit on the cell and respawns
                        // one fewer.
                        for (int j = 0; j < Road[i].Count; j++)
                        {
                            Get();
                            AddToHelpImageButton(3);
                            yield return new WaitForSeconds(2);
                        }
                        Planes[Road[i].x, Road[i].y].isApple = false;
                        Planes[Road[i].x, Road[i].y].isRoad = true;
                        yield return new WaitForSeconds(2);
                        pos_Person_X = Road[i].x;
                        pos_Person_Z = Road[i].y;
                    }
                }
                else
                {
                    break;
                }
            }
            StartCoroutine(BigShowRoad_Experiment(pos_Person_X, pos_Person_Z));
        }
        else
        {
            foreach (TemplatePlane Apple in Apples)
            {
                SetApple(Apple.Count, Apple.x, Apple.y);

                SetSpotLight(Apple.x, Apple.y);
                Apple.isApple = true;
            }
            for (int index = Buttons.Count - 1; index >= 0; index--)
            {
                Destroy(GameObject.Find(Buttons[index].name));
            }
            Buttons.Clear();

            // Turns back to the facing saved before the demo, using the same turn rule as during
            // the walk.
            if (side - TemporarysPersonSide == 1)
            {
                Left(1);
            }
            else if (TemporarysPersonSide - side == 1)
            {
                Right(1);
            }
            else if (Math.Abs(side - TemporarysPersonSide) == 2)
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
            // The saved position is restored directly, without walking back.
            Person.transform.position = new Vector3(TemporaryPersonX, Height_Y, TemporaryPersonZ);
            StopHelpButton.gameObject.SetActive(false);
            ShowAll();
            Destroy(TempoRaryApple);
            SetDiceCount();
        }
    }

    /// <summary>
    /// Shows arrows to one apple after another without moving the character; BigShowRoad does the
    /// work.
    /// </summary>
    public void BigHelp()
    {
        TemporaryPersonX = Person.transform.position.x;
        TemporaryPersonZ = Person.transform.position.z;

        int pos_Person_X = (int)(Person.transform.position.x - GridStartPosition_X) / width;
        int pos_Person_Z = (int)(GridStartPosition_Z - Person.transform.position.z) / width;

        Apples = new List<TemplatePlane>();

        StopHelpMenu = false;

        StartCoroutine(BigShowRoad(pos_Person_X, pos_Person_Z));
    }

    /// <summary>
    /// Shows arrows along the path to the nearest apple without moving the character. It marks that
    /// apple as taken in the grid, searches again from there, and repeats until no apple is
    /// reachable or Stop is pressed. The taken apples are then restored as apple cells.
    /// </summary>
    IEnumerator BigShowRoad(int pos_Person_X, int pos_Person_Z)
    {
        TemplatePlane mensiaCstaODlzka = TestGridRoadPersonToTreasures(pos_Person_X, pos_Person_Z, Planes);

        if (mensiaCstaODlzka != null && StopHelpMenu != true)
        {

            TemplatePlane crecent = mensiaCstaODlzka.parent;

            List<TemplatePlane> Reverse = new List<TemplatePlane>();
            while (crecent != null)
            {
                if (Reverse.Contains(mensiaCstaODlzka))
                {
                    break;
                }
                Reverse.Add(mensiaCstaODlzka);

                mensiaCstaODlzka = crecent;
                crecent = crecent.parent;
            }
            // The path ends with the start cell. An apple on the start cell is the one-cell path.
            Reverse.Add(mensiaCstaODlzka);

            handCamera2D.enabled = true;
            StopHelpButton.gameObject.SetActive(true);
            HideAll();

            // The character is moved aside to (50, Height_Y, 50) while the arrows show. The saved
            // position is restored at the end.
            float offBoardX = 50;
            float offBoardZ = 50;
            Person.transform.position = new Vector3(offBoardX, Height_Y, offBoardZ);

            // Drops the last cell when it is not the search start, but always keeps a one-cell
            // path.
            if (Reverse.Count != 0)
            {
                if (Reverse.Count != 1) //co ak je prede mnou jableko
                {
                    if (Reverse[Reverse.Count - 1].x != pos_Person_X || Reverse[Reverse.Count - 1].y != pos_Person_Z)
                    {
                        Reverse.Remove(Reverse[Reverse.Count - 1]);
                    }
                }

            }

            for (int i = Reverse.Count - 1; i >= 0; i--)
            {
                if (StopHelpMenu != true)
                {
                    if (i != 0)
                    {
                        handCamera2D.transform.position = new Vector3(GridStartPosition_X + Reverse[i].x * width, 20, GridStartPosition_Z - Reverse[i].y * width);
                        if (Reverse[i].x == Reverse[i - 1].x)
                        {
                            if (Reverse[i].y < Reverse[i - 1].y)
                            {
                                ArrowTexture.transform.eulerAngles = new Vector3(90, 270, 0);
                            }
                            else
                            {
                                ArrowTexture.transform.eulerAngles = new Vector3(90, 90, 0);
                            }
                        }
                        if (Reverse[i].y == Reverse[i - 1].y)

                        {
                            if (Reverse[i].x < Reverse[i - 1].x)
                            {
                                ArrowTexture.transform.eulerAngles = new Vector3(90, 180, 0);

                            }
                            else
                            {
                                ArrowTexture.transform.eulerAngles = new Vector3(90, 0, 0);
                            }
                        }
                        ArrowTexture.transform.position = new Vector3(GridStartPosition_X + Reverse[i].x * width, 4.7f, GridStartPosition_Z - Reverse[i].y * width);
                        yield return new WaitForSeconds(3);
                        ArrowTexture.transform.position = new Vector3(999, 999, 999);

                        // The next round searches from the last arrow cell, the one next to the
                        // apple, or from the same cell when the apple was under the character.
                        pos_Person_X = Reverse[i].x;
                        pos_Person_Z = Reverse[i].y;
                    }
                    else
                    {
                        if (Reverse[i].isApple)
                        {
                            if (Reverse.Count != 1)
                            {
                                AppleTexture.transform.position = new Vector3(GridStartPosition_X + Reverse[i].x * width, 4.7f, GridStartPosition_Z - Reverse[i].y * width);
                            }
                            else
                            {
                                AppleTexture.transform.position = new Vector3(TemporaryPersonX, 4.7f, TemporaryPersonZ);
                            }
                            yield return new WaitForSeconds(3);
                            AppleTexture.transform.position = new Vector3(999, 999, 999);

                            // Marks the apple taken so the next search goes for another one. The
                            // end branch turns these cells back into apples.
                            Planes[Reverse[i].x, Reverse[i].y].isApple = false;
                            Planes[Reverse[i].x, Reverse[i].y].isRoad = true;
                            Apples.Add(Planes[Reverse[i].x, Reverse[i].y]);
                            yield return new WaitForSeconds(3);
                            yield return new WaitForSeconds(3);
                        }
                    }
                }
                else
                {
                    break;
                }
            }
            // Starts the next round as a new coroutine, after which this one ends.
            StartCoroutine(BigShowRoad(pos_Person_X, pos_Person_Z));
        }
        else
        {

            foreach (TemplatePlane Apple in Apples)
            {
                Apple.isApple = true;
                Apple.isRoad = false;
            }

            SetDefaultCanvases();
            Person.transform.position = new Vector3(TemporaryPersonX, Height_Y, TemporaryPersonZ);
            handCamera2D.transform.position = new Vector3(thirdPersonScript.transform.position.x, 20, thirdPersonScript.transform.position.z);
            // The 2D camera is switched off here. ShowAll switches it back on through LoadSettings
            // when the Camera3D setting is off.
            handCamera2D.enabled = false;
            StopHelpButton.gameObject.SetActive(false);
            ShowAll();
            SetDiceCount();
        }
    }
    /// <summary>
    /// Shows one path from the start cell, the last entry, to the apple, entry 0. At each step the
    /// 2D camera centres on the cell, and an arrow turned toward the next cell stays for three
    /// seconds. The apple marker follows, placed over the saved character position when the apple
    /// is on the start cell.
    /// </summary>
    IEnumerator ShowRoad(List<TemplatePlane> Reverse)
    {
        StopHelpMenu = false;
        handCamera2D.enabled = true;
        StopHelpButton.gameObject.SetActive(true);
        HideAll();
        float offBoardX = 50;
        float offBoardZ = 50;
        Person.transform.position = new Vector3(offBoardX, Height_Y, offBoardZ);

        for (int i = Reverse.Count - 1; i >= 0; i--)
        {
            if (StopHelpMenu != true)
            {
                if (i != 0)
                {
                    // The arrow's angle about y follows the step: 270 for a higher row index, 90
                    // for a lower one, 180 for a higher column and 0 for a lower one.
                    if (Reverse[i].x == Reverse[i - 1].x)
                    {
                        if (Reverse[i].y < Reverse[i - 1].y)
                        {
                            ArrowTexture.transform.eulerAngles = new Vector3(90, 270, 0);
                        }
                        else
                        {
                            ArrowTexture.transform.eulerAngles = new Vector3(90, 90, 0);
                        }
                    }
                    if (Reverse[i].y == Reverse[i - 1].y)

                    {
                        if (Reverse[i].x < Reverse[i - 1].x)
                        {
                            ArrowTexture.transform.eulerAngles = new Vector3(90, 180, 0);

                        }
                        else
                        {
                            ArrowTexture.transform.eulerAngles = new Vector3(90, 0, 0);
                        }
                    }
                    handCamera2D.transform.position = new Vector3(GridStartPosition_X + Reverse[i].x * width, 20, GridStartPosition_Z - Reverse[i].y * width);
                    ArrowTexture.transform.position = new Vector3(GridStartPosition_X + Reverse[i].x * width, 4.7f, GridStartPosition_Z - Reverse[i].y * width);
                    yield return new WaitForSeconds(3);
                    ArrowTexture.transform.position = new Vector3(999, 999, 999);
                }
                else
                {
                    if (Reverse[i].isApple)
                    {
                        if (Reverse.Count != 1)
                        {
                            AppleTexture.transform.position = new Vector3(GridStartPosition_X + Reverse[i].x * width, 4.7f, GridStartPosition_Z - Reverse[i].y * width);
                        }
                        else
                        {
                            AppleTexture.transform.position = new Vector3(TemporaryPersonX, 4.7f, TemporaryPersonZ);
                        }

                        yield return new WaitForSeconds(3);
                        AppleTexture.transform.position = new Vector3(999, 999, 999);
                    }
                }
            }
            else
            {
                break;
            }
        }
        // Restores the character, controls and dice even when Stop ended the display early.
        SetDefaultCanvases();
        Person.transform.position = new Vector3(TemporaryPersonX, Height_Y, TemporaryPersonZ);
        handCamera2D.enabled = false;
        StopHelpButton.gameObject.SetActive(false);
        ShowAll();
        SetDiceCount();
    }

    public void StopHelpMenuPressed()
    {
        StopHelpMenu = true;
    }

    #endregion
    #region ROBOTOVE_PRIKAZY

    /// <summary>
    /// Runs the GO command for one cell, or in cycle mode adds a walk icon.
    /// </summary>
    public void Walk()
    {
        if (cycleMenuSelected == false)
        {
            InputDo(Commands[GO] + " 1");
        }
        else
        {
            AddToImageButton(0);
        }
    }

    /// <summary>
    /// Uses the LEFTSIDE word, a left quarter turn that takes no number. In cycle mode it adds a
    /// left icon, which ApplyRepeat writes as LEFT 90.
    /// </summary>
    public void Left()
    {
        if (cycleMenuSelected == false)
        {
            InputDo(Commands[LEFTSIDE]);
        }
        else
        {
            AddToImageButton(1);
        }

    }

    public void Right()
    {
        if (cycleMenuSelected == false)
        {
            InputDo(Commands[RIGHTSIDE]);
        }
        else
        {
            AddToImageButton(2);
        }
    }

    /// <summary>
    /// Appends a line to the report, resets its scrollbar and gives focus back to the input field
    /// so typing can continue.
    /// </summary>
    void AddToReport(string Rep)
    {
        InputScrollBarVertic.value = 0;

        InputFieldText.Select();
        InputFieldText.ActivateInputField();
        Report.text += "\n --> " + Rep;
    }

    /// <summary>
    /// Moves the history cursor back, not below 0, and copies that command into the input field.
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
    /// Moves the history cursor forward, not past the last command, and copies that command into
    /// the input field.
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
    /// Takes one apple from the character's cell: all fruit on the cell are destroyed, and SetApple
    /// respawns one fewer. When the last one goes, the spotlight is removed and the cell becomes
    /// road. When no Fruit-tagged object is left anywhere, the game is won. Does nothing while a
    /// move runs.
    /// </summary>
    public void Get()
    {
        if (completed == true)
        {
            Vector3 pos = new Vector3();
            pos = new Vector3(Person.transform.position.x, 0, Person.transform.position.z);
            float posX = Mathf.Abs(pos.x);
            float posZ = Mathf.Abs(pos.z);
            List<GameObject> del = new List<GameObject>();
            foreach (GameObject Fruit in GameObject.FindGameObjectsWithTag("Fruit"))
            {
                // Snaps the absolute fruit coordinate to the even value of its cell centre, which
                // holds while cell centres lie on even coordinates: 14.5 becomes 15 and then 14,
                // 13.5 becomes 14, and 14 stays. A fruit counts when both snapped axes are within
                // width of the character, which excludes the next cell, 2 away.
                float posX_fruit = Mathf.Abs(Fruit.transform.position.x);
                if (posX_fruit % 2 != 0)
                {
                    posX_fruit = posX_fruit + 0.5f;

                    if (posX_fruit % 2 != 0)
                    {
                        posX_fruit = posX_fruit - 1;
                    }
                }
                float posZ_fruit = Mathf.Abs(Fruit.transform.position.z);
                if (posZ_fruit % 2 != 0)
                {
                    posZ_fruit = posZ_fruit + 0.5f;

                    if (posZ_fruit % 2 != 0)
                    {
                        posZ_fruit = posZ_fruit - 1;
                    }
                }

                if (Mathf.Abs(posX_fruit - posX) < width && Mathf.Abs(posZ_fruit - posZ) < width)
                {
                    del.Add(Fruit);

                }
            }
            if (del.Count < 1)
            {
                for (int i = 0; i < del.Count; i++)
                {
                    Destroy(del[i]);
                }
            }
            else
            {
                for (int i = 0; i < del.Count; i++)
                {
                    // Deactivated first because Destroy only takes effect at the end of the frame,
                    // and inactive objects no longer appear in the tag searches below.
                    del[i].SetActive(false);
                    Destroy(del[i]);
                }
                // Cell index from world position, the same conversion as elsewhere.
                SetApple(del.Count - 1, ((int)posX - GridStartPosition_X) / width, (-((int)posZ - GridStartPosition_Z)) / width);

                // In 3D mode, fruit close to the character after the respawn are lifted to
                // FruitHeight.
                foreach (GameObject Fruit in GameObject.FindGameObjectsWithTag("Fruit"))
                {
                    float dist = Vector3.Distance(playerTransform.position, Fruit.transform.position);
                    if ((dist - Fruit.transform.position.y) < 0.5f && Camera3DToggle.isOn == true)
                    {
                        Fruit.transform.position = new Vector3(Fruit.transform.position.x, FruitHeight, Fruit.transform.position.z);
                    }
                }

                // The last apple was taken. SetApple(0, ...) left an apple cell with Count 0, so
                // the cell is turned into road here and its spotlight is removed.
                if (del.Count - 1 == 0)
                {
                    int x = (int)(Person.transform.position.x - GridStartPosition_X) / width;
                    int z = (int)(GridStartPosition_Z - Person.transform.position.z) / width;
                    GameObject LightDestroy = GameObject.Find("SpotLight " + x.ToString() + " " + z.ToString());
                    DestroyObject(LightDestroy);

                    Planes[x, z].isApple = false;
                    Planes[x, z].isRoad = true;
                }
            }

            int Count = 0;
            // Only checks whether any fruit remains; the loop stops at the first one.
            foreach (GameObject Fruit in GameObject.FindGameObjectsWithTag("Fruit"))
            {
                Count++;
                break;
            }

            SetDiceCount();
            if (Count == 0)
            {
                WINNER = true;
                END = true;
            }
        }
    }

    /// <summary>
    /// Moves multiple cells along the current facing, but only when some Road-tagged tile lies
    /// closer than one cell width to the destination. Otherwise the command does nothing.
    /// </summary>
    public void Walk(int multiple)
    {
        if (completed == true)
        {
            Vector3 pos = new Vector3();
            Vector3 pos2 = new Vector3();

            // pos2 is the destination, multiple cells ahead: from x 14 facing 1, Walk(3) aims at x
            // 20. pos is the large move vector handed to movePlayer, pointing the right way on the
            // moving axis.
            if (side == 0)
            {
                pos2 = new Vector3(Person.transform.position.x, Height_Y, Person.transform.position.z + width * multiple);
                pos = new Vector3(800, Height_Y, 800);
            }

            if (side == 1)
            {
                pos2 = new Vector3(Person.transform.position.x + width * multiple, Height_Y, Person.transform.position.z);
                pos = new Vector3(800, Height_Y, 800);
            }

            if (side == 2)
            {
                pos2 = new Vector3(Person.transform.position.x, Height_Y, Person.transform.position.z - width * multiple);
                pos = new Vector3(800, Height_Y, -800);
            }

            if (side == 3)
            {
                pos2 = new Vector3(Person.transform.position.x - width * multiple, Height_Y, Person.transform.position.z);
                pos = new Vector3(-800, Height_Y, 800);
            }

            int px = GridStartPosition_X + SizeGrid * width;
            int pz = GridStartPosition_Z - SizeGrid * width;
            bool roadAhead = false;

            float posX2 = Mathf.Abs(pos2.x);
            float posZ2 = Mathf.Abs(pos2.z);

            // Only the destination is tested against the road tiles, by absolute coordinates.
            // Cells passed on the way are not checked.
            foreach (GameObject road in GameObject.FindGameObjectsWithTag("Road"))
            {
                float posX = Mathf.Abs(road.transform.position.x);
                float posZ = Mathf.Abs(road.transform.position.z);
                if (Mathf.Abs(posX - posX2) < width && Mathf.Abs(posZ - posZ2) < width)
                {
                    roadAhead = true;
                }
            }

            if (roadAhead == true)
            {
                StartCoroutine(movePlayer(pos2, pos));
            }

        }
    }

    /// <summary>
    /// Clears program memory to 100 zeros and clears terminate, so Update steps mem from the next
    /// frame. A zero stops it again at once unless InputDo has compiled code.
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
    /// Turns the model by 90 * multiple degrees and advances side by the same number of quarter
    /// turns modulo 4. Side 2 with Right(3) gives (2 + 3) % 4 = 1.
    /// </summary>
    public void Right(int multiple)
    {
        if (completed == true)
        {
            Person.transform.Rotate(0, 90 * multiple, 0);

            multiple %= 4;
            side = side + multiple;
            side = side % 4;
            if (side < 0)
            {
                side = side * -1;
            }
        }
    }

    /// <summary>
    /// Turns the model left and maps the negative result of the subtraction back into 0 to 3: side
    /// 1 with Left(2) gives -1 and then 3.
    /// </summary>
    public void Left(int multiple)
    {
        if (completed == true)
        {
            Person.transform.Rotate(0, -90 * multiple, 0);

            multiple %= 4;
            side = side - multiple; // nova poloha bude negativna
            side = side % 4;
            if (side == -1)
            {
                side = 3;
            }
            if (side == -2)
            {
                side = 2;
            }
            if (side == -3)
            {
                side = 1;
            }
        }
    }

    /// <summary>
    /// Halts the running program. The opcode under way finishes, and a move that has already
    /// started completes.
    /// </summary>
    public void STOP()
    {
        terminate = true;
    }


    /// <summary>
    /// Accepts a command line only when the game is not won, no mouse button went down this frame,
    /// and no program is running. Parse checks the syntax and Fits the size. After the
    /// command-limit check, the text is scanned again from the start and compiled for real, and
    /// Poke(0) ends it.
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

            if (Parse() == true && Fits())
            {
                // A command arriving with 0 commands left is not run; it triggers the loss.
                // Because memory was reset, the next Update reads a 0 and sets terminate, and the
                // frame after that runs the loss sequence.
                if (numberOfAttempts == 0)
                {
                    END = true;
                    LOOSER = true;
                    return;
                }

                // The colour warns as commands run out: green, orange at 1 left, red at 0.
                if (numberOfAttempts != -1)
                {
                    numberOfAttempts--;
                    textAttempts.color = new Color32(58, 95, 11, 255);

                    if (numberOfAttempts == 1)
                    {
                        textAttempts.color = new Color32(255, 153, 0, 255);
                    }
                    if (numberOfAttempts == 0)
                    {
                        textAttempts.color = Color.red;
                    }
                    textAttempts.text = "Počet príkazov: " + numberOfAttempts.ToString();
                }


                // Compile needs a fresh scan, since Parse and Fits have consumed the tokens.
                index = 0;
                input = inp_text;

                AddToReport(inp_text);
                Next();
                Scan();
                Reset();
                adr = 0;
                Compile(99);
                // End mark after the compiled code; opcode 0 stops Update.
                Poke(0);
                WroteCommands.Add(inp_text);
                run = true;
                selectedCommand = WroteCommands.Count;
            }
            else
            {
                AddToReport("Zly format");
                Debug.Log("Zly format");
            }
        }
    }
    /// <summary>
    /// Same flow for the text field, with the text lowercased first. Empty text is ignored, and the
    /// counter colour is not changed here.
    /// </summary>
    public void InputDo()
    {
        if (!WINNER && !Input.GetMouseButtonDown(0) && !Input.GetMouseButtonDown(1) && !Input.GetMouseButtonDown(2) && terminate)
        {
            string inp_text = InputFieldText.text.ToLower();

            if (inp_text != string.Empty)
            {
                index = 0;
                input = inp_text;

                Next();
                Scan();
                Reset();
                adr = 0;

                if (Parse() == true && Fits())
                {
                    if (numberOfAttempts == 0)
                    {
                        END = true;
                        LOOSER = true;
                        return;
                    }

                    if (numberOfAttempts != -1)
                    {
                        numberOfAttempts--;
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
                    Poke(0);
                    WroteCommands.Add(inp_text);
                    run = true;
                    selectedCommand = WroteCommands.Count;
                }
                else
                {
                    AddToReport("Zly format");
                    Debug.Log("Zly format");
                }
            }
        }
    }

    /// <summary>
    /// Checks syntax without emitting code. GO, LEFT and RIGHT need a number; LEFTSIDE, RIGHTSIDE
    /// and GETAPPLE take none; REPEAT needs a number, the open bracket, a body parsed by recursion,
    /// and the close bracket. It returns true at the end of input or at a close bracket, which the
    /// caller then checks. GO 1 REPEAT 2 [ LEFTSIDE ] passes, while GO alone fails.
    /// </summary>
    bool Parse()
    {
        while (true)
        {
            token = token.ToLower();
            if (IsIn(token))
            {
                Scan();
                if (!isNumber(token)) { return false; }
                Scan();

            }
            else if (IsInWithoutNumber(token))
            {
                Scan();
            }
            else if (token == Commands[REPEAT])
            {
                Scan();
                if (!isNumber(token)) { return false; }
                Scan();
                if (token != Commands[REPEATBEGIN]) { return false; }
                Scan();
                if (!Parse()) { return false; }
                if (token != Commands[REPEATEND]) { return false; }

                Scan();
            }

            else
            {
                if (token == Commands[REPEATEND]) { return true; }
                if (token == string.Empty) { return true; }
                return false;
            }
        }
    }

    /// <summary>
    /// Moves look to the next character, or to the null character at the end of input, which Scan
    /// treats as the end.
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
    /// Skips spaces, then reads one token: a run of digits, a run of the letters a to z, or any
    /// other single character. At the end of input it leaves the token empty, which Parse and
    /// Compile treat as the end. So "go12" gives "go" and "12", and a bracket is always a
    /// one-character token.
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
                token += look;
                Next();
            }
        }
        else if (look >= 'a' && look <= 'z')
        {
            while (look >= 'a' && look <= 'z')
            {
                token += look;
                Next();
            }
        }
        else if (look != '\0')
        {
            token += look;
            Next();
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
        // adr is where InputDo's closing 0 would be written.
        bool fits = adr <= lastCell;
        Reset();
        return fits;
    }
    /// <summary>
    /// Writes code at adr when adr lies inside mem, and advances adr either way, so Fits can
    /// measure a program too long for memory without failing.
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
    /// True for the commands that take a number.
    /// </summary>
    bool IsIn(string S)
    {
        S = S.ToLower();
        if (S == Commands[GO])
        {
            return true;
        }
        else if (S == Commands[RIGHT])
        {
            return true;
        }
        else if (S == Commands[LEFT])
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// True for the commands that take no number.
    /// </summary>
    bool IsInWithoutNumber(string S)
    {
        S = S.ToLower();
        if (S == Commands[RIGHTSIDE])
        {
            return true;
        }
        else if (S == Commands[LEFTSIDE])
        {
            return true;
        }
        else if (S == Commands[GETAPPLE])
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// True when the token parses as a 32-bit integer. A digit run too long for int fails.
    /// </summary>
    bool isNumber(string S)
    {
        int q;
        return Int32.TryParse(S, out q);
    }
    /// <summary>
    /// Emits bytecode for the current token stream. Program code fills mem upward from adr 0, and
    /// loop counters use slots downward from counter. The top level passes 99, so each nested
    /// repeat uses one slot lower (99, 98, ...). With 100 cells, long programs or deep nesting
    /// would meet in the middle; Fits refuses such input.
    /// </summary>
    void Compile(int counter)
    {
        while (true)
        {
            // Each branch scans past its command word before emitting code, so token then holds
            // the operand or the next command.
            if (token == Commands[GO])
            {
                Scan();
                Poke(1);
                try
                {
                    Poke(Convert.ToInt32(token));
                    Scan();
                }
                catch
                {
                    Poke(1);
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
                    Poke(90);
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
                }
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
                // The counter address is emitted before the count, giving the layout 4 c v.
                Poke(counter);
                // Records the lowest counter cell, so Fits can compare the end of the code with
                // it.
                lastCell = Math.Min(lastCell, counter);
                Poke(Convert.ToInt32(token));
                Scan();
                if (token == Commands[REPEATBEGIN])
                {
                    Scan();
                    // The address of the first body instruction, which opcode 5 jumps back to.
                    int bodyStart = adr;
                    // The body uses the next counter cell down, so nested loops never share a
                    // counter.
                    Compile(counter - 1);
                    Poke(5);
                    Poke(counter);
                    Poke(bodyStart);
                    // Leaves one cell unwritten after the jump target. Update's exit path from
                    // opcode 5 steps over four cells, this one included.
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
            else
            {
                // Stops at a close bracket or at the end of input. The repeat branch consumes the
                // bracket that belongs to it.
                break;
            }
        }
    }
    #endregion
}
