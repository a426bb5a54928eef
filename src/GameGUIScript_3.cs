/*
 * Runs a grid level in which a figure is programmed with short text commands or with icon buttons.
 * Start loads the player's settings, keyword language and level from text files, then lays out the
 * floor tiles and places the figure. Each accepted command line is checked by Parse and Fits,
 * compiled by Compile through Poke into a 100-cell integer memory, and run by Update one
 * instruction per frame. Walks, turns and cube pick-ups or drops run as coroutines that clear the
 * shared completed flag while they animate, so the next instruction waits for them. The terminate
 * flag gates input: InputDo accepts a program only when none is running. Cubes are found again by
 * their object names, which carry x, z and y, and their count on a cell sets the figure's height.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;
using UnityStandardAssets.Cameras;
using System.IO;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using System;

public class GameGUIScript_3 : MonoBehaviour
{
    /// <summary>
    /// These are positions in Commands, not opcodes. Their order, GO through DROPDOWN, must match
    /// the order of the Commands.Add calls in Start, because SetProgrammingLanguage replaces the
    /// entries by these positions. The opcodes that Update dispatches are separate numbers, 1 to 7.
    /// </summary>
    const int GO = 0;
    const int LEFT = 1;
    const int LEFTSIDE = 2;
    const int RIGHT = 3;
    const int RIGHTSIDE = 4;
    const int REPEAT = 5;
    const int REPEATBEGIN = 6;
    const int REPEATEND = 7;
    const int GETUP = 8;
    const int DROPDOWN = 9;

    /// <summary>
    /// BuildGrid reads this from the level file. Start derives the grid's corner from the value
    /// held before that read, so with 25 the corner stays at x -4 and z 64 whatever size the level
    /// sets later.
    /// </summary>
    public int SizeGrid = 25;

    /// <summary>
    /// Both volumes hold the slider values. The percent labels multiply by 100 and round, so 0.456
    /// shows as 46%.
    /// </summary>
    private double MusicVolume = 1;
    private double EffectsVolume = 1;

    //Cube Image Attributes
    public GameObject[] Cubes;

    /// <summary>
    /// Indexed by CubeIndex, one sprite per entry of Cubes. SetCubeImage shows the sprite even for
    /// a locked cube and turns LockCubeImage on over it.
    /// </summary>
    public Sprite[] CubeSprites;
    public Image CubeImage;
    public GameObject LockCubeImage;

    //Menu Buttons Attributes
    public Button SettingsButton;

    public Button ExitButton;

    /// <summary>
    /// Icon command buttons. SetIconProgrammingType shows or hides them, and HideAll hides them
    /// when a game ends.
    /// </summary>
    public Button WalkButton;
    public Button LeftButton;
    public Button RightButton;
    public Button GetButton;
    public Button SetButton;
    public Button CycleButton;
    public Button StopButton;
    public Button RepeatLevelButton;

    //Selected Person
    private int PersonID = 2;

    //Cameras Attributes
    public AutoCam handCamera2D { get; private set; }

    /// <summary>
    /// Active only while the Camera3D setting is off. Start turns it off and LoadSettings turns it
    /// on again when the setting is false.
    /// </summary>
    public GameObject handCamera2D_Object;
    /// <summary>
    /// Start takes this from the object named MultipurposeCameraRig. LoadSettings aims it at the
    /// selected figure, and the win branch of Update retargets it to the winner model.
    /// </summary>
    public AutoCam cameraMulti { get; private set; }

    //Person Attributes
    public GameObject[] Persons;

    /// <summary>
    /// Parallel to Persons and Animators by PersonID: entry n of each array belongs to the same
    /// character choice. SetDefaultPersonsPosition parks every winner model at the default point
    /// until a win moves the selected one in.
    /// </summary>
    public GameObject[] Persons_Winner;
    public Animator[] Animators;

    /// <summary>
    /// Assigned only by the PersonID line of the settings file. BuildGrid, LoadGameSpeedSettings
    /// and every move use Person and thirdPersonScript, so they must run after LoadSettings.
    /// </summary>
    private GameObject Person;
    private GameObject Person_Winner;

    private ThirdPersonCharacter thirdPersonScript;
    private Transform playerTransform_Winner;
    private Transform playerTransform;
    private GameObject handCamera3D;
    private GameObject handCamera3D_2;
    private float DefaultPersonPosition_X = -2.908154f;
    private float DefaultPersonPosition_Y = -256.2816f;
    private float DefaultPersonPosition_Z = 187.7415f;
    /// <summary>
    /// Cell indices, not world coordinates. BuildGrid turns them into a position with the same
    /// formula SetPlane uses for tiles.
    /// </summary>
    private int PersonX;
    private int PersonZ;
    /// <summary>
    /// Height at which the winner model is placed. DropDown raises it to stand on the new top cube,
    /// and WaitForGet lowers it after a pick-up.
    /// </summary>
    private float PersonY = 0.2f;

    //Grid Attributes
    public GameObject Plane_Template;

    /// <summary>
    /// World centre of the grid. Cells are width units apart, and Start derives the top-left corner
    /// from this centre; x grows to the right and z shrinks as rows go down.
    /// </summary>
    private int GridCenterPosition_X = 20;
    private int GridCenterPosition_Z = 40;
    private int GridStartPosition_X;
    private int GridStartPosition_Z;
    /// <summary>
    /// Facing as a count of quarter turns from 0 to 3. In Walk, 0 moves along +z, 1 along +x, 2
    /// along -z and 3 along -x. Right adds quarters and Left subtracts them, modulo 4.
    /// </summary>
    private int side;
    /// <summary>
    /// Address in mem of the next instruction Update reads. On the frame after InputDo raises run,
    /// it goes back to 0.
    /// </summary>
    private int pocitadlo;
    private int width = 2;
    /// <summary>
    /// Y of the floor tiles and of Walk's destination. It is 0.1 when BuildGrid runs from Start;
    /// Walk later rewrites it for each target cell.
    /// </summary>
    private float Height_Y = 0.1f;
    /// <summary>
    /// CubeIndex is the cube shown in the chooser. CubeIndexReal is the last one the score
    /// unlocked, and it is the prefab SetCube places, so browsing to a locked cube leaves the
    /// placed kind unchanged.
    /// </summary>
    private int CubeIndex = 0;
    private int CubeIndexReal = 0;
    private List<GameObject> Aples;

    //Menu Dialog Attributes
    public Canvas ExitMenu;

    public Canvas WinMenu;
    public Canvas LooseMenu;
    public Canvas SettingsMenu;
    /// <summary>
    /// While this menu is open, cycleMenuSelected is set, and the command buttons add icons to the
    /// loop builder instead of running commands.
    /// </summary>
    public Canvas CycleMeu;
    public GameObject FireWorks;

    //Input Attributes
    public InputField InputFieldText;

    public ScrollRect InputReport;
    public Scrollbar InputScrollBarVertic;
    /// <summary>
    /// Running log. AddToReport appends each line with an arrow prefix, and LoadCommands replays
    /// the saved history into it.
    /// </summary>
    public Text Report;
    /// <summary>
    /// Shows numberOfAttempts, or the infinity sign when the level sets -1.
    /// </summary>
    public Text textAttempts;
    public GameObject imageAttempts;
    /// <summary>
    /// Repeat count for the loop built in the cycle menu. ApplyRepeat writes its value into the
    /// repeat command text.
    /// </summary>
    public Slider RepeatSlider;
    public Text LabelRepeatText;
    /// <summary>
    /// Parent of the icon clones in the loop builder. Their positions are local to it.
    /// </summary>
    public Image image;

    //Buttons of pool Attributes
    public Button WalkButton_Clone;

    /// <summary>
    /// Together with WalkButton_Clone, these are the prefabs listed in ButtonOfClone. A clone's
    /// type number is its index there: 0 walk, 1 left, 2 right, 3 get, 4 drop. ApplyRepeat maps the
    /// same numbers back to commands.
    /// </summary>
    public Button LeftButton_Clone;
    public Button RightButton_Clone;
    public Button GetButton_Clone;
    public Button DropDownButton_Clone;

    //Buttons of cycle Attributes
    private int ButtonPositionX = 0;

    /// <summary>
    /// Slot for the next icon. X runs from 0 to 10 across a row and Y counts rows down from 0, so
    /// slot (x, y) sits at 130 + 50x, -165 + 50y inside image.
    /// </summary>
    private int ButtonPositionY = 0;
    private int buttonSize = 50;
    /// <summary>
    /// Home positions of the three tooltip images, which EnableTriggerButtons restores.
    /// </summary>
    private float ToolTipLeftX;
    private float ToolTipLeftY;
    private float ToolTipMiddleX;
    private float ToolTipMiddleY;
    private float ToolTipRightX;
    private float ToolTipRightY;

    /// <summary>
    /// Rows stop when Y reaches buttonMaxY of -5, so rows 0 to -4 of 11 columns hold at most 55
    /// icons.
    /// </summary>
    private int buttonMaxX = 11;

    private int buttonMaxY = -5;
    /// <summary>
    /// Icons in the loop builder in program order. The first number in each clone's name is its
    /// index here, and RemoveButton relies on that.
    /// </summary>
    private List<Button> Buttons;
    private List<Button> ButtonOfClone;

    private bool cycleMenuSelected = false;

    //Helper Attributes
    public Toggle HelperToggle;

    public Toggle Camera3DToggle;
    public Toggle IconTypeToggle;
    public Toggle ProgrammingTextTypeToggle;
    public Toggle ToolTipToggle;
    /// <summary>
    /// The options are the file names in the Languages folder without .txt. SaveSettingsToList
    /// stores the text of the selected option.
    /// </summary>
    public Dropdown ProgrammingLangDropdown;
    public Text HelperProgrammingNameText;
    public Text HelperGoText;
    public Text HelperLeftText;
    public Text HelperLeftSideText;
    public Text HelperRightText;
    public Text HelperRightSideText;
    public Text HelperGetText;
    public Text HelperSetText;
    public Text HelperRepeatText;
    public Canvas Helper;

    //Data paths Attributes
    private string SettingsPath;

    /// <summary>
    /// Start builds every player-specific path from the name read from PlayerName.txt, so each
    /// player has a folder under Players.
    /// </summary>
    private string LanguagesPath;
    private string CommandsPath;
    private string GameSpeedSettingsPath;
    /// <summary>
    /// History of typed programs that passed the checks. It is saved to CommandsPath with the
    /// settings and browsed with the arrow keys through selectedCommand.
    /// </summary>
    private List<string> WroteCommands;
    /// <summary>
    /// Position in WroteCommands for the arrow keys. After a load or an accepted program it is set
    /// to Count, one past the end, so the first Up shows the newest entry.
    /// </summary>
    private int selectedCommand = -1;
    /// <summary>
    /// Index of the space before the word at the caret, or -1 when that word starts the text.
    /// ValueChangeCheck and the Tab handler share it.
    /// </summary>
    private int spacePosition = -1;

    /// <summary>
    /// SetProgrammingLanguage also reuses this list to hold the language file's lines.
    /// SaveSettingsToList clears it before filling it, so the two uses do not mix in the written
    /// file.
    /// </summary>
    private List<string> SettingsLines;
    private List<string> GameSpeedSettingsLines;

    //Autocomplete Attributes
    private string[] dictionary;
    /// <summary>
    /// Indices into dictionary of the keywords that begin with the word being typed, in dictionary
    /// order; Tab uses the first. They are boxed ints in an ArrayList, so reads cast back to int.
    /// </summary>
    private ArrayList possibleWords;
    /// <summary>
    /// Caret as of the end of the last Update. A text change fires ValueChangeCheck before the next
    /// Update copies the new caret, so there it is still the caret from before the typed character.
    /// </summary>
    private int caretPosition;

    // My Skore Attributes
    private int LevelIndex = 0;

    private string SkorePath;
    private string ProgrammingLanguage;
    private string LevelGame1Path;

    private string LevelGame2Path;
    private string PlayerNamePath;
    private string PlayerDirectory;
    private string PlayerName;
    /// <summary>
    /// Both scores feed SetCubeImage, which unlocks cubes by the ratio of TotalSkore to
    /// MaximalSkore.
    /// </summary>
    private int TotalSkore = 0;
    private int MaximalSkore = 0;
    private string LevelPathDir;
    private string LevelFullPath;
    /// <summary>
    /// Level files in LevelPathDir, listed again on each use. LevelIndex picks one by its position
    /// in the order Directory.GetFiles returns.
    /// </summary>
    private List<string> LevelPaths;

    //Music and Sound Attributes
    private static bool AudioBegin = false;
    /// <summary>
    /// Static so it outlives scene reloads. Awake stores the first scene's Music here, and later
    /// instances adopt it.
    /// </summary>
    private static AudioSource PlayingMusic;

    public AudioSource Music;
    public Text MusicVolemuTextPercent;
    public Slider MusicVolumeSlider;
    public Text EffectsVolemuTextPercent;
    public Slider EffectsVolumeSlider;
    public Text GameSpeedText;
    public Slider GameSpeedSlider;

    //GameTooltip
    public GameObject ToolTipImageLeft;
    public GameObject ToolTipImageMiddle;
    public GameObject ToolTipImageRight;

    /// <summary>
    /// Order matters here. The tooltip positions are read before LoadSettings may move the images
    /// away. LoadSettings picks the figure, so it must come before BuildGrid and
    /// LoadGameSpeedSettings. LoadLanguages then finds the saved language in the dropdown, and
    /// SetProgrammingLanguage builds dictionary before possibleWords is sized from it. Commands
    /// needs its ten default entries before any of this, since later code replaces them by index.
    /// </summary>
    private void Start()
    {
        LanguagesPath = @"./Languages/";
        PlayerNamePath = @"./Players/PlayerName.txt";
        LevelPathDir = @"./LevelsGame3/";
        LevelGame1Path = @"./LevelsGame1/";
        LevelGame2Path = @"./LevelsGame2/";
        // The whole content of PlayerName.txt becomes the folder name under Players, and the four
        // per-player paths below are built from it.
        PlayerName = File.ReadAllText(PlayerNamePath);
        PlayerDirectory = @"./Players/" + PlayerName;
        SkorePath = @"./Players/" + PlayerName + @"/Skore.txt";
        SettingsPath = @"./Players/" + PlayerName + @"/Settings.txt";
        GameSpeedSettingsPath = @"./Players/" + PlayerName + @"/GameSpeed.txt";
        CommandsPath = @"./Players/" + PlayerName + @"/Commands.txt";
        // Deactivates every figure before LoadSettings turns on the one it selects, so that figure
        // is the only one reactivated.
        SetDefaultPersonsPosition();
        // Integer arithmetic: SizeGrid / 2 truncates, so for 25 the corner is 12 cells of width 2
        // from the centre. That gives X = 20 - 24 = -4 and Z = 40 + 24 = 64.
        GridStartPosition_X = GridCenterPosition_X - SizeGrid / 2 * width;
        GridStartPosition_Z = GridCenterPosition_Z + SizeGrid / 2 * width;
        handCamera3D = GameObject.Find("MultipurposeCameraRig");
        handCamera3D_2 = GameObject.Find("handCamera2D");
        cameraMulti = handCamera3D.GetComponent<AutoCam>();
        handCamera2D = handCamera3D_2.GetComponent<AutoCam>();
        // The 2D camera starts off, and LoadSettings turns it on again when Camera3D is false.
        handCamera2D_Object.SetActive(false);
        // Dialog Buttons
        ButtonPositionX = 0;
        ButtonPositionY = 0;
        cycleMenuSelected = false;
        Buttons = new List<Button>();
        ButtonOfClone = new List<Button> { WalkButton_Clone, LeftButton_Clone, RightButton_Clone, GetButton_Clone, DropDownButton_Clone };

        // Fresh run state for a loaded or reloaded scene. Reset fills mem with zeros and clears
        // terminate, so the first Update reads opcode 0 at address 0 and sets terminate. That is
        // what lets InputDo accept the first program.
        pocitadlo = 0;
        FirstTime = true;
        WINNER = false;
        LOOSER = false;
        END = false;
        CubeIndex = 0;
        CubeIndexReal = 0;
        mem = new List<int>();
        Reset();
        WroteCommands = new List<string>();
        Commands = new List<string>();

        // Default keywords, added in the order of the GO to DROPDOWN constants. A language file
        // can replace any of them, and those it leaves out keep these words.
        Commands.Add("dopredu");

        Commands.Add("vlavo");
        Commands.Add("vlavobok");
        Commands.Add("vpravo");
        Commands.Add("vpravobok");
        Commands.Add("opakuj");
        Commands.Add("[");
        Commands.Add("]");
        Commands.Add("zobrat");
        Commands.Add("polozit");
        // Read before LoadSettings, whose ToolTip line may move the images off screen, so these
        // are the true home positions.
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
        LoadLanguages();
        SetProgrammingLanguage();
        // Refreshes possibleWords on every text change, including text set by code such as the Tab
        // handler or the history keys.
        InputFieldText.onValueChange.AddListener(delegate
        {
            ValueChangeCheck();
        });
        // dictionary was built by SetProgrammingLanguage just above; the capacity is only a size
        // hint.
        possibleWords = new ArrayList(dictionary.Length);
        caretPosition = InputFieldText.caretPosition;
        // Needs Person from LoadSettings, since it places the figure after reading the level.
        BuildGrid();
        //skore
        SetDefaultCanvases();
        GameSpeedSettingsLines = new List<string>();
        LoadGameSpeedSettings();
        LoadSkore();
        // Replays the saved history into the report and moves selectedCommand past its end.
        LoadCommands();
    }

    private void Awake()
    {
        // The static flag keeps a single music source playing across scene reloads; ExitGame
        // clears it. A reloaded scene's Music is pointed at that playing source.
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
            if (PlayingMusic != null)
            {
                Music = PlayingMusic;
            }
        }
    }

    private void SetDefaultPersonsPosition()
    {
        foreach (GameObject item in Persons)
        {
            item.SetActive(false);
        }
        foreach (GameObject Pers in Persons_Winner)
        {
            Pers.transform.position = new Vector3(DefaultPersonPosition_X, DefaultPersonPosition_Y, DefaultPersonPosition_Z);
        }
    }

    /// <summary>
    /// Each arrow-key key-down event moves one entry through the command history.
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
                        {
                            SetCommandUp();
                            break;
                        }

                    case KeyCode.DownArrow:
                        {
                            SetCommandDown();
                            break;
                        }
                }
            }
        }
    }

    /// <summary>
    /// Runs the compiled program one instruction per frame while completed is true. The opcodes
    /// with their operands are: 1 n walks n cells; 2 d and 3 d turn left or right by d degrees; 4 c
    /// n loads counter cell c with n; 5 c a jumps to address a while the decremented counter stays
    /// above 0; 6 picks up; 7 drops. 0 or any other value ends the run by setting terminate. Tab
    /// completion is handled every frame, running or not.
    /// </summary>
    private void Update()
    {
        // Done on the first frame only. Clearing FirstTime here also ends the window in which
        // SetGameSpeed does not save.
        if (FirstTime)
        {
            FirstTime = false;
            InputScrollBarVertic.value = 0;
        }
        if (!terminate)
        {
            // InputDo raises run after compiling. Consuming it here restarts at address 0, and
            // this frame executes no instruction.
            if (run)
            {
                pocitadlo = 0;
                run = false;
            }
            else
            {
                // The action coroutines clear completed while they play, so no instruction starts
                // until the previous one's wait has passed. Opcodes 4 and 5 start no coroutine, so
                // they run on consecutive frames.
                if (completed)
                {
                    switch (mem[pocitadlo])
                    {
                        case 1:
                            {
                                pocitadlo++;
                                Walk(mem[pocitadlo]);
                                pocitadlo++;
                                break;
                            }
                        case 2:
                            {
                                pocitadlo++;
                                // Degrees become quarter turns: 180 gives 2, 270 gives 3, and 360
                                // gives 4 % 4 = 0. Math.Round rounds halves to even, so 45 gives 0
                                // and 135 gives 2.
                                int number = Convert.ToInt32(Math.Round((double)mem[pocitadlo] / 90)) % 4;
                                Left(number);
                                pocitadlo++;
                                break;
                            }
                        case 3:
                            {
                                pocitadlo++;
                                int number = Convert.ToInt32(Math.Round((double)mem[pocitadlo] / 90)) % 4;
                                Right(number);
                                pocitadlo++;
                                break;
                            }
                        case 4:
                            {
                                pocitadlo++;
                                // adr serves here as scratch for the counter cell. Its
                                // compile-time value is no longer needed once the program has been
                                // compiled.
                                adr = mem[pocitadlo];
                                pocitadlo++;
                                // The count is copied into its cell each time execution reaches
                                // this instruction, which lies before the loop body. An inner loop
                                // therefore restarts its count on every pass of an outer loop.
                                mem[adr] = mem[pocitadlo];
                                pocitadlo++;
                                break;
                            }
                        case 5:
                            {
                                pocitadlo++;
                                adr = mem[pocitadlo];
                                // A count of 3 runs the body three times: the counter goes 2, 1,
                                // 0, and at 0 execution falls through. The test follows the body,
                                // so a count of 0 or 1 still runs the body once.
                                mem[adr]--;
                                if (mem[adr] <= 0)
                                {
                                    // From the cell operand, three steps pass the jump address and
                                    // the unused cell Compile leaves after it.
                                    pocitadlo++;
                                    pocitadlo++;
                                    pocitadlo++;
                                }
                                else
                                {
                                    pocitadlo++;
                                    // Jumps to the stored body start; the counter-loading opcode
                                    // 4 before it is not run again.
                                    pocitadlo = mem[pocitadlo];
                                }
                                break;
                            }
                        case 6:
                            {
                                Get();
                                pocitadlo++;
                                break;
                            }
                        case 7:
                            {
                                DropDown();
                                pocitadlo++;
                                break;
                            }
                        default:
                            {
                                // Opcode 0 is the end marker that InputDo pokes after the program;
                                // cells never written also hold 0.
                                terminate = true;
                                break;
                            }
                    }
                }
            }
        }
        else
        {
            // Runs once per END. The figure is swapped for its winner model at the same x and z
            // but at height PersonY, the controls are hidden, and the win menu opens with
            // fireworks.
            if (WINNER && END)
            {
                END = false;
                AddToReport("Vyhral si!");

                handCamera2D.SetTarget(thirdPersonScript.transform);
                handCamera2D_Object.SetActive(false);
                imageAttempts.SetActive(false);
                cameraMulti.SetTarget(Person_Winner.transform);
                Person_Winner.transform.position = new Vector3(Person.transform.position.x, PersonY, Person.transform.position.z);
                Person.SetActive(false);
                Animators[PersonID].SetBool("ISPlay", true);
                HideAll();
                // Random.Range with ints excludes the upper bound, so the trigger name is a number
                // from 1 to 34.
                var value = UnityEngine.Random.Range(1, 35).ToString();
                Animators[PersonID].SetTrigger(value);
                FireWorks.SetActive(true);
                WinMenu.enabled = true;
            }
            // InputDo sets both flags with a cleared memory. Update first reads a 0 and sets
            // terminate, and this menu shows on a following frame.
            if (LOOSER && END)
            {
                END = false;
                AddToReport("PREHRAL si!");
                handCamera2D.enabled = false;
                HideAll();
                LooseMenu.enabled = true;
            }
        }
        // Tab replaces the word left of the caret with the first keyword in possibleWords. For the
        // repeat keyword it inserts a loop template and puts the caret in the gap for the count.
        // With the default words, "x op" with the caret at 4 becomes "x opakuj  [  ]" with the
        // caret at 9, between the two spaces.
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            if (possibleWords.Count != 0)
            {
                String str = dictionary[(int)possibleWords[0]];
                spacePosition = -1;
                for (int i = caretPosition - 1; i >= 0; i--)
                {
                    if (InputFieldText.text[i] == ' ')
                    {
                        spacePosition = i;
                        break;
                    }
                }
                // Removes the partial word from just after the space up to the caret. With no
                // space, spacePosition -1 makes the removal start at 0.
                InputFieldText.text = InputFieldText.text.Remove(spacePosition + 1, caretPosition - spacePosition - 1);
                if (str == Commands[REPEAT] + " ")
                {
                    InputFieldText.text = InputFieldText.text.Insert(spacePosition + 1, (str + " " + Commands[REPEATBEGIN] + "  " + Commands[REPEATEND]));
                }
                else
                {
                    InputFieldText.text = InputFieldText.text.Insert(spacePosition + 1, str);
                }
                InputFieldText.caretPosition = spacePosition + str.Length + 1;
            }
        }
        caretPosition = InputFieldText.caretPosition;
    }

    /// <summary>
    /// Each line containing # adds its fifth #-separated field, so a line a#b#c#d#120 adds 120. The
    /// maximum is 500 per level file in the first two games' folders: with 6 and 4 files it is 10 *
    /// 500 = 5000. It is computed even when the score file is missing.
    /// </summary>
    private void LoadSkore()
    {
        if (File.Exists(SkorePath))
        {
            TotalSkore = 0;
            List<string> LevelsSkore = new List<string>(File.ReadAllLines(SkorePath));
            foreach (var line in LevelsSkore)
            {
                if (line.Contains("#"))
                {
                    var NumbersSkore = line.Split(new Char[] { '#' });
                    TotalSkore = TotalSkore + Convert.ToInt32(NumbersSkore[4]);
                }
            }
        }
        MaximalSkore = 0;
        MaximalSkore = MaximalSkore + Directory.GetFiles(LevelGame1Path, "*.txt").Length;
        MaximalSkore = MaximalSkore + Directory.GetFiles(LevelGame2Path, "*.txt").Length;
        MaximalSkore = MaximalSkore * 500;
    }

    /// <summary>
    /// Called from both end branches of Update.
    /// </summary>
    private void HideAll()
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
        Helper.enabled = false;
    }

    /// <summary>
    /// LevelIndex is advanced and saved through SaveSettingsToList before the scene reloads,
    /// because the new scene's Start reads it back to choose the level. When no level file exists
    /// at the new index, the game exits to the start menu without saving.
    /// </summary>
    public void NextLevel()
    {
        LevelIndex++;
        LevelPaths.Clear();
        LevelPaths.AddRange(Directory.GetFiles(LevelPathDir, "*.txt"));
        if (LevelPaths.Count > LevelIndex)
        {
            SaveSettingsToList();
            SceneManager.LoadScene("Game3");
        }
        else
        {
            ExitGame();
        }
    }

    /// <summary>
    /// Reloading runs Start again, which rebuilds everything from the level and settings files,
    /// including the saved LevelIndex.
    /// </summary>
    public void RepeatLevel()
    {
        SceneManager.LoadScene("Game3");
    }

    /// <summary>
    /// Cell (X, Z) sits at GridStartPosition_X + 2X across and GridStartPosition_Z - 2Z down. With
    /// the default corner, cell (2, 4) is at x 0 and z 56. The name records the cell indices.
    /// </summary>
    private void SetPlane(int X, int Z)
    {
        GameObject Plane = Instantiate(Plane_Template, new Vector3(GridStartPosition_X + X * width, Height_Y, GridStartPosition_Z - Z * width), Quaternion.identity);
        Plane.name = "Plane " + X + " " + Z;
        Plane.tag = "Plane";
    }

    /// <summary>
    /// Cubes are found later only by this name. The second and third words must equal the rounded x
    /// and z as float.ToString prints them, and the fourth is the y centre: 1 for the bottom cube,
    /// 3 for the next, and so on.
    /// </summary>
    private void SetCube(float X, float Z, float Y)
    {
        GameObject Cube = Instantiate(Cubes[CubeIndexReal], new Vector3(X, Y, Z), Quaternion.identity);
        Cube.name = "Cube " + X + " " + Z + " " + Y;
        Cube.tag = "Cube";
    }

    /// <summary>
    /// Reads key=value lines with spaces removed. A line whose number fails to convert is skipped
    /// by the empty catch, and that key keeps its earlier value. PersonX and PersonZ are reset to
    /// cell (2, 4) first; side and numberOfAttempts keep their field values when their lines are
    /// missing.
    /// </summary>
    private void BuildGrid()
    {
        PersonX = 2;
        PersonZ = 4;
        LevelPaths.Clear();
        LevelPaths.AddRange(Directory.GetFiles(LevelPathDir, "*.txt"));
        if (LevelPaths.Count > 0)
        {
            // LevelIndex comes from the settings file and indexes the files in the order
            // Directory.GetFiles lists them.
            LevelFullPath = LevelPaths[LevelIndex];
        }
        if (File.Exists(LevelFullPath))
        {
            List<string> Maps = new List<string>(File.ReadAllLines(LevelFullPath));
            foreach (string rawLine in Maps)
            {
                string line = rawLine.Replace(" ", string.Empty);
                try
                {
                    // Builds the SizeGrid by SizeGrid tiles as soon as this line is read, placing
                    // them from the corner fixed in Start.
                    if (line.Contains("SizeGrid="))
                    {
                        SizeGrid = Convert.ToInt32(line.Replace("SizeGrid=", string.Empty));
                        for (int j = 0; j < SizeGrid; j++)
                        {
                            for (int i = 0; i < SizeGrid; i++)
                            {
                                SetPlane(j, i);
                            }
                        }
                    }
                    if (line.Contains("PersonX="))
                    {
                        PersonX = Convert.ToInt32(line.Replace("PersonX=", string.Empty));
                    }
                    if (line.Contains("PersonZ="))
                    {
                        PersonZ = Convert.ToInt32(line.Replace("PersonZ=", string.Empty));
                    }
                    if (line.Contains("Side="))
                    {
                        side = Convert.ToInt32(line.Replace("Side=", string.Empty));
                    }
                    if (line.Contains("Attempts="))
                    {
                        numberOfAttempts = Convert.ToInt32(line.Replace("Attempts=", string.Empty));
                        textAttempts.text = numberOfAttempts.ToString();

                        // -1 is the unlimited marker that InputDo also checks. Here it hides the
                        // attempts image and shows the infinity sign.
                        if (numberOfAttempts == -1)
                        {
                            textAttempts.text = "∞";
                            imageAttempts.SetActive(false);
                        }
                    }
                }
                catch
                {
                }
            }
        }

        // Same cell-to-world formula as SetPlane, at height PersonY.
        Person.transform.position = new Vector3(GridStartPosition_X + PersonX * width, PersonY, GridStartPosition_Z - PersonZ * width);
        // One 90-degree yaw per step of side, the same turn WaitForRight makes per quarter, so
        // Side=3 starts the figure turned 270 degrees.
        for (int j = 0; j < side; j++)
        {
            Person.transform.Rotate(0, 90, 0);
        }
        FireWorks.SetActive(false);
    }

    /// <summary>
    /// Moves by placement, not by walking. The character gets one Move call with the fixed
    /// direction vector, is placed at dest, then receives zero input 100 times in the same frame.
    /// The wait of (4 - speed) / 2 seconds, 1.5 s at speed 1 and 1 s at speed 2, keeps completed
    /// false until it ends.
    /// </summary>
    private IEnumerator movePlayer(Vector3 dest, Vector3 move)
    {
        completed = false;
        thirdPersonScript.Move(move, false, false);
        thirdPersonScript.transform.position = dest;
        for (int j = 0; j < 100; j++)
        {
            thirdPersonScript.Move(Vector3.zero, false, false);
        }
        Person.transform.position = dest;
        yield return new WaitForSeconds((4 - thirdPersonScript.m_AnimSpeedMultiplier) / 2);
        completed = true;
        yield return null;
    }

    /// <summary>
    /// Removes the clicked icon and closes the gap. The types of all later icons are read from
    /// their names, those icons and the clicked one are destroyed, and the later ones are made
    /// again from the clicked slot onward with indices one lower. With icons 0 to 4, clicking 2
    /// rebuilds the old 3 and 4 as 2 and 3.
    /// </summary>
    public void RemoveButton(string name)
    {
        string[] words = name.Replace("ButtonClone", string.Empty).Split(new Char[] { '#' });
        int indexOfButton = Convert.ToInt32(words[0]);
        int positionX = Convert.ToInt32(words[1]);
        int positionY = Convert.ToInt32(words[2]);
        // The next-free-slot cursor steps back one slot, wrapping from column 0 to column 10 of
        // the row above. Rows count down, so the row above is Y + 1.
        if (ButtonPositionX == 0)
        {
            ButtonPositionX = buttonMaxX - 1;
            ButtonPositionY++;
        }
        else
        {
            ButtonPositionX--;
        }
        int allbuttons = Buttons.Count;
        List<int> buttonTypes = new List<int>();

        // Names have the form ButtonClone index#x#y#type, and the fourth field is the prefab index
        // in ButtonOfClone.
        for (int i = indexOfButton + 1; i < allbuttons; i++)
        {
            string[] wordsButton = Buttons[i].name.Replace("ButtonClone", string.Empty).Split(new Char[] { '#' });
            buttonTypes.Add(Convert.ToInt32(wordsButton[3]));
        }
        // Walks backwards so that removing from Buttons does not shift the indices still to visit.
        // Each object is found again by its name.
        for (int i = allbuttons - 1; i >= indexOfButton; i--)
        {
            Destroy(GameObject.Find(Buttons[i].name));
            Buttons.Remove(Buttons[i]);
        }
        int index = 0;
        for (int i = indexOfButton; i < allbuttons - 1; i++)
        {
            // positionX and positionY start at the clicked icon's slot and advance like the main
            // cursor, wrapping after column 10 to the row below.
            Button newButton = Instantiate(ButtonOfClone[buttonTypes[index]], new Vector3(130 + positionX * buttonSize, -165 + positionY * buttonSize, 11), Quaternion.identity) as Button;
            newButton.enabled = true;
            newButton.name = "ButtonClone" + i + "#" + positionX + "#" + positionY + "#" + buttonTypes[index];
            newButton.transform.SetParent(image.transform, false);
            // The handler reads the button's name at click time, so it removes whatever index that
            // name holds then.
            newButton.onClick.AddListener(() =>
            {
                RemoveButton(newButton.name);
            });
            Buttons.Add(newButton);
            if (buttonTypes[index] == 0)
            { newButton.transform.Rotate(0, 0, 270f); }

            positionX++;
            if (positionX == buttonMaxX)
            {
                positionY--;
                positionX = 0;
            }
            index++;
        }
    }

    /// <summary>
    /// Adds an icon of the given type at the cursor slot and advances the cursor. Once the cursor
    /// reaches row -5, further presses are ignored.
    /// </summary>
    private void AddToImageButton(int index)
    {
        if (ButtonPositionY != buttonMaxY)
        {
            Button newButton = Instantiate(ButtonOfClone[index], new Vector3(130 + ButtonPositionX * buttonSize, -165 + ButtonPositionY * buttonSize, 11), Quaternion.identity) as Button;
            newButton.enabled = true;
            newButton.name = "ButtonClone" + Buttons.Count + "#" + ButtonPositionX + "#" + ButtonPositionY + "#" + index;
            newButton.transform.SetParent(image.transform, false);
            newButton.onClick.AddListener(() =>
            {
                RemoveButton(newButton.name);
            });
            Buttons.Add(newButton);

            // The walk icon, type 0, is turned 270 degrees about z; RemoveButton turns rebuilt
            // walk icons the same way.
            if (index == 0)
            { newButton.transform.Rotate(0, 0, 270f); }

            ButtonPositionX++;
            if (ButtonPositionX == buttonMaxX)
            {
                ButtonPositionY--;
                ButtonPositionX = 0;
            }
        }
    }

    /// <summary>
    /// Applies each recognised key as it is met, so later lines override earlier effects. CMDType
    /// enables Helper, and a Helper line after it switches Helper off unless both Helper and
    /// CMDType are on; SaveSettingsToList writes them in that order. Without a settings file, only
    /// LevelIndex is reset to 0.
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
            foreach (var rawLine in SettingsLines)
            {
                string line = rawLine.Replace(" ", string.Empty);
                if (line.Contains("Camera3D="))
                {
                    // Convert.ToBoolean accepts the True and False text that bool.ToString writes
                    // in SaveSettingsToList, in any letter case.
                    Camera3DToggle.isOn = Convert.ToBoolean(line.Replace("Camera3D=", string.Empty));
                    if (Camera3DToggle.isOn)
                        handCamera2D_Object.SetActive(false);
                    else
                        handCamera2D_Object.SetActive(true);
                }
                if (line.Contains("LevelIndex="))
                {
                    LevelIndex = Convert.ToInt32(line.Replace("LevelIndex=", string.Empty));
                }
                if (line.Contains("IconType="))
                {
                    IconTypeToggle.isOn = Convert.ToBoolean(line.Replace("IconType=", string.Empty));
                    SetIconProgrammingType();
                }
                if (line.Contains("CMDType="))
                {
                    ProgrammingTextTypeToggle.isOn = Convert.ToBoolean(line.Replace("CMDType=", string.Empty));
                    SetCMDProgrammingType();
                }
                if (line.Contains("ProgrammingLanguage="))
                {
                    ProgrammingLanguage = line.Replace("ProgrammingLanguage=", string.Empty);
                }
                if (line.Contains("Helper="))
                {
                    HelperToggle.isOn = Convert.ToBoolean(line.Replace("Helper=", string.Empty));
                    if (HelperToggle.isOn && ProgrammingTextTypeToggle.isOn)
                        Helper.enabled = true;
                    else
                        Helper.enabled = false;
                }
                if (line.Contains("ToolTip="))
                {
                    ToolTipToggle.isOn = Convert.ToBoolean(line.Replace("ToolTip=", string.Empty));
                    if (ToolTipToggle.isOn)
                        EnableTriggerButtons();
                    else
                        DisableTriggerButtons();
                }

                // Selects the figure and its winner model by the same index and points both
                // cameras at the figure. BuildGrid, the speed settings and every move use the
                // objects fetched here.
                if (line.Contains("PersonID="))
                {
                    PersonID = Convert.ToInt32(line.Replace("PersonID=", string.Empty));
                    Person = Persons[PersonID];
                    Person_Winner = Persons_Winner[PersonID];
                    Person.SetActive(true);
                    thirdPersonScript = Person.GetComponent<ThirdPersonCharacter>();
                    playerTransform = Person.GetComponent<Transform>();
                    playerTransform_Winner = Person_Winner.GetComponent<Transform>();
                    cameraMulti.SetTarget(thirdPersonScript.transform);
                    handCamera2D.SetTarget(thirdPersonScript.transform);
                }

                if (line.Contains("MusicVolume="))
                {
                    MusicVolume = Convert.ToDouble(line.Replace("MusicVolume=", string.Empty));
                    Music.volume = (float)MusicVolume;
                    MusicVolemuTextPercent.text = Math.Round(MusicVolume * 100, 0).ToString() + "%";
                    MusicVolumeSlider.value = (float)MusicVolume;
                }
                if (line.Contains("EffectsVolume="))
                {
                    EffectsVolume = Convert.ToDouble(line.Replace("EffectsVolume=", string.Empty));
                    // Only objects tagged SoundEffect that exist at this moment get the volume,
                    // and each of them must carry an AudioSource.
                    var soundEffects = GameObject.FindGameObjectsWithTag("SoundEffect");
                    foreach (var item in soundEffects)
                    {
                        AudioSource effect = item.GetComponent<AudioSource>();

                        effect.volume = (float)EffectsVolume;
                    }

                    EffectsVolemuTextPercent.text = Math.Round(EffectsVolume * 100, 0).ToString() + "%";
                    EffectsVolumeSlider.value = (float)EffectsVolume;
                }
            }
        }
    }

    /// <summary>
    /// Moves the tooltips back to the positions read in Start, with z set to 0.
    /// </summary>
    public void EnableTriggerButtons()
    {
        ToolTipImageLeft.transform.position = new Vector3(ToolTipLeftX, ToolTipLeftY, 0);
        ToolTipImageMiddle.transform.position = new Vector3(ToolTipMiddleX, ToolTipMiddleY, 0);
        ToolTipImageRight.transform.position = new Vector3(ToolTipRightX, ToolTipRightY, 0);
    }

    /// <summary>
    /// Hides the tooltips by moving them to -9999 on x and z while keeping their y.
    /// </summary>
    public void DisableTriggerButtons()
    {
        ToolTipImageLeft.transform.position = new Vector3(-9999, ToolTipImageLeft.transform.position.y, -9999);
        ToolTipImageMiddle.transform.position = new Vector3(-9999, ToolTipImageMiddle.transform.position.y, -9999);
        ToolTipImageRight.transform.position = new Vector3(-9999, ToolTipImageRight.transform.position.y, -9999);
    }

    /// <summary>
    /// Refills possibleWords with the keywords that start with the word ending at the newly typed
    /// character. It acts only when the text is longer than the stored caret. After typing o into
    /// "x ", the stored caret is 2 and the space is at 1, so Substring(2, 1) gives "o". With no
    /// space before the caret, the whole text is the word.
    /// </summary>
    private void ValueChangeCheck()
    {
        possibleWords.Clear();
        if (caretPosition != -1 && InputFieldText.text.Length > caretPosition)
        {
            string typedWord = string.Empty;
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
                typedWord = InputFieldText.text.Substring(spacePosition + 1, caretPosition - spacePosition);
            }
            else
            {
                typedWord = InputFieldText.text;
                spacePosition = -1;
            }
            for (int i = 0; i < dictionary.Length; i++)
            {
                // StartsWith with ignoreCase true and a null culture compares in the current
                // culture. An empty typed word matches every keyword.
                if (dictionary[i].StartsWith(typedWord, true, null))
                {
                    possibleWords.Add(i);
                }
            }
        }
    }

    /// <summary>
    /// Rewrites the settings file whole from the current controls and fields, then writes the
    /// command history beside it. The line order here is the order in which LoadSettings applies
    /// the lines on the next load.
    /// </summary>
    public void SaveSettingsToList()
    {
        SettingsLines.Clear();
        SettingsLines.Add("Camera3D=" + Camera3DToggle.isOn.ToString());
        SettingsLines.Add("LevelIndex=" + LevelIndex);
        SettingsLines.Add("IconType=" + IconTypeToggle.isOn.ToString());
        SettingsLines.Add("CMDType=" + ProgrammingTextTypeToggle.isOn.ToString());
        // Stores the option text, a language file name, so LoadLanguages can find it again by
        // name.
        SettingsLines.Add("ProgrammingLanguage=" + ProgrammingLangDropdown.options[ProgrammingLangDropdown.value].text);
        SettingsLines.Add("Helper=" + HelperToggle.isOn.ToString());
        SettingsLines.Add("ToolTip=" + ToolTipToggle.isOn.ToString());
        SettingsLines.Add("PersonID=" + PersonID);
        SettingsLines.Add("MusicVolume=" + MusicVolume);
        SettingsLines.Add("EffectsVolume=" + EffectsVolume);
        File.WriteAllLines(SettingsPath, SettingsLines.ToArray());

        File.WriteAllLines(CommandsPath, WroteCommands.ToArray());
    }

    /// <summary>
    /// Sets both the animation and the move multiplier of the figure to the saved whole number and
    /// mirrors it on the label and slider. thirdPersonScript must already be set by LoadSettings.
    /// </summary>
    public void LoadGameSpeedSettings()
    {
        if (File.Exists(GameSpeedSettingsPath))
        {
            GameSpeedSettingsLines = new List<string>(File.ReadAllLines(GameSpeedSettingsPath));
            foreach (var rawLine in GameSpeedSettingsLines)
            {
                string line = rawLine.Replace(" ", string.Empty);
                if (line.Contains("GameSpeed="))
                {
                    thirdPersonScript.m_AnimSpeedMultiplier = Convert.ToInt32(line.Replace("GameSpeed=", string.Empty));
                    thirdPersonScript.m_MoveSpeedMultiplier = Convert.ToInt32(line.Replace("GameSpeed=", string.Empty));
                    GameSpeedText.text = "Rýchlosť hry " + (int)thirdPersonScript.m_MoveSpeedMultiplier + "x";
                    GameSpeedSlider.value = (int)thirdPersonScript.m_MoveSpeedMultiplier;
                }
            }
        }
    }

    /// <summary>
    /// Stores only the animation multiplier, truncated to int; loading applies it to both
    /// multipliers.
    /// </summary>
    public void SaveGameSpeedSettingsToList()
    {
        GameSpeedSettingsLines.Clear();
        GameSpeedSettingsLines.Add("GameSpeed=" + (int)thirdPersonScript.m_AnimSpeedMultiplier);
        File.WriteAllLines(GameSpeedSettingsPath, GameSpeedSettingsLines.ToArray());
    }

    /// <summary>
    /// Calls made before the first Update, while FirstTime is still set, change the speed without
    /// writing it to the file.
    /// </summary>
    public void SetGameSpeed()
    {
        thirdPersonScript.m_AnimSpeedMultiplier = GameSpeedSlider.value;
        thirdPersonScript.m_MoveSpeedMultiplier = GameSpeedSlider.value;
        GameSpeedText.text = "Rýchlosť hry " + (int)thirdPersonScript.m_MoveSpeedMultiplier + "x";
        if (!FirstTime)
            SaveGameSpeedSettingsToList();
    }

    /// <summary>
    /// Changes only the live volume; the value reaches disk when SaveSettingsToList runs.
    /// </summary>
    public void SetMusicVolume()
    {
        MusicVolume = MusicVolumeSlider.value;
        MusicVolemuTextPercent.text = Math.Round(MusicVolume * 100, 0).ToString() + "%";
        Music.volume = (float)MusicVolume;
    }

    /// <summary>
    /// Applies the value to the effects present now; SaveSettingsToList stores it for LoadSettings
    /// to apply again.
    /// </summary>
    public void SetEffectsVolume()
    {
        EffectsVolume = EffectsVolumeSlider.value;
        EffectsVolemuTextPercent.text = Math.Round(EffectsVolume * 100, 0).ToString() + "%";
        var soundEffects = GameObject.FindGameObjectsWithTag("SoundEffect");
        foreach (var item in soundEffects)
        {
            AudioSource effect = item.GetComponent<AudioSource>();

            effect.volume = (float)EffectsVolume;
        }
    }

    /// <summary>
    /// Shows or hides the text input, its report and the helper together.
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

    /// <summary>
    /// With icons shown, the stop button sits one button width right of the cycle button. With
    /// icons hidden, it takes the walk button's place.
    /// </summary>
    private void SetIconProgrammingType()
    {
        if (IconTypeToggle.isOn)
        {
            WalkButton.gameObject.SetActive(true);
            RightButton.gameObject.SetActive(true);
            LeftButton.gameObject.SetActive(true);
            CycleButton.gameObject.SetActive(true);
            GetButton.gameObject.SetActive(true);
            SetButton.gameObject.SetActive(true);
            StopButton.transform.position = new Vector3(CycleButton.transform.position.x + buttonSize, CycleButton.transform.position.y, CycleButton.transform.position.z);
        }
        else
        {
            WalkButton.gameObject.SetActive(false);
            RightButton.gameObject.SetActive(false);
            LeftButton.gameObject.SetActive(false);
            CycleButton.gameObject.SetActive(false);
            GetButton.gameObject.SetActive(false);
            SetButton.gameObject.SetActive(false);
            StopButton.transform.position = WalkButton.transform.position;
        }
    }

    /// <summary>
    /// Options are the Languages folder's file names with the folder prefix and .txt removed. The
    /// saved ProgrammingLanguage selects the matching option, and with no match option 1 is
    /// selected. ProgrammingLanguage is then reset to the selected option's text.
    /// </summary>
    private void LoadLanguages()
    {
        string[] files = Directory.GetFiles(LanguagesPath, "*.txt");
        ProgrammingLangDropdown.options.Clear();
        int index = 1;
        int counter = 0;
        foreach (var item in files)
        {
            string name = item.Replace(LanguagesPath, string.Empty).Replace(".txt", string.Empty);
            ProgrammingLangDropdown.options.Add(new Dropdown.OptionData() { text = name });
            if (ProgrammingLanguage == name)
            {
                index = counter;
            }
            counter++;
        }
        ProgrammingLangDropdown.value = 1;
        ProgrammingLangDropdown.value = index;
        ProgrammingLanguage = ProgrammingLangDropdown.options[ProgrammingLangDropdown.value].text;
    }

    /// <summary>
    /// Reads KEY=word lines from the chosen language file into Commands, lower-cased and with
    /// spaces removed, and updates the helper labels. The Repeat value holds three words split on
    /// #, for example opakuj#[#] for the defaults. Keys absent from the file keep their earlier
    /// words. The Tab dictionary is then rebuilt from the current words.
    /// </summary>
    private void SetProgrammingLanguage()
    {
        string LanguagePath = LanguagesPath + ProgrammingLanguage + ".txt";
        HelperProgrammingNameText.text = ProgrammingLanguage;
        if (File.Exists(LanguagePath))
        {
            SettingsLines = new List<string>(File.ReadAllLines(LanguagePath));
            foreach (var rawLine in SettingsLines)
            {
                string line = rawLine.Replace(" ", string.Empty);
                if (line.Contains("GO="))
                {
                    Commands[GO] = line.Replace("GO=", string.Empty).ToLower();
                    HelperGoText.text = Commands[GO] + " XY";
                }
                // Contains tests the whole line. Left= is not a substring of LeftSide=, nor Right=
                // of RightSide=, so lines for the side commands do not match these tests.
                if (line.Contains("Left="))
                {
                    Commands[LEFT] = line.Replace("Left=", string.Empty).ToLower();
                    HelperLeftText.text = Commands[LEFT] + " XY";
                }
                if (line.Contains("LeftSide="))
                {
                    Commands[LEFTSIDE] = line.Replace("LeftSide=", string.Empty).ToLower();
                    HelperLeftSideText.text = Commands[LEFTSIDE];
                }
                if (line.Contains("Right="))
                {
                    Commands[RIGHT] = line.Replace("Right=", string.Empty).ToLower();
                    HelperRightText.text = Commands[RIGHT] + " XY";
                }
                if (line.Contains("RightSide="))
                {
                    Commands[RIGHTSIDE] = line.Replace("RightSide=", string.Empty).ToLower();
                    HelperRightSideText.text = Commands[RIGHTSIDE];
                }
                if (line.Contains("Get="))
                {
                    Commands[GETUP] = line.Replace("Get=", string.Empty).ToLower();
                    HelperGetText.text = Commands[GETUP];
                }
                if (line.Contains("Set="))
                {
                    Commands[DROPDOWN] = line.Replace("Set=", string.Empty).ToLower();
                    HelperSetText.text = Commands[DROPDOWN];
                }
                if (line.Contains("Repeat="))
                {
                    string[] RepeatCommands = line.Replace("Repeat=", string.Empty).Split(new Char[] { '#' });
                    Commands[REPEAT] = RepeatCommands[0].ToLower();
                    Commands[REPEATBEGIN] = RepeatCommands[1].ToLower();
                    Commands[REPEATEND] = RepeatCommands[2].ToLower();
                    HelperRepeatText.text = Commands[REPEAT] + " XY " + Commands[REPEATBEGIN] + " " + Commands[REPEATEND];
                }
            }
        }
        // Each word ends with a space, and this order breaks ties in Tab completion. With the
        // defaults, vla matches both vlavo and vlavobok, and vlavo comes first.
        String[] words = {  Commands[GO] + " ",
                            Commands[LEFT] + " ",
                            Commands[RIGHT] + " ",
                            Commands[LEFTSIDE] + " ",
                            Commands[RIGHTSIDE] + " ",
                            Commands[GETUP] + " ",
                            Commands[DROPDOWN] + " ",
                            Commands[REPEAT] + " " };
        dictionary = words;
    }

    /// <summary>
    /// Each saved line is echoed into the report as well as loaded into the history.
    /// </summary>
    private void LoadCommands()
    {
        if (File.Exists(CommandsPath))
        {
            WroteCommands = new List<string>(File.ReadAllLines(CommandsPath));
            foreach (var item in WroteCommands)
            {
                AddToReport(item);
            }
            selectedCommand = WroteCommands.Count;
        }
    }

    /// <summary>
    /// With MaximalSkore 5000 and 6 cubes, Step is 5000 / 5 = 1000, so cube 3 needs a total of 3000
    /// and cube 0 needs 0. A locked choice shows the lock image and leaves CubeIndexReal unchanged.
    /// </summary>
    private void SetCubeImage()
    {
        int Step = MaximalSkore / (Cubes.Length - 1);
        int TotalLevelSkore = Step * CubeIndex;
        if (TotalSkore >= TotalLevelSkore)
        {
            CubeIndexReal = CubeIndex;
            LockCubeImage.SetActive(false);
        }
        else
        {
            LockCubeImage.SetActive(true);
        }
        CubeImage.sprite = CubeSprites[CubeIndex];
    }

    /// <summary>
    /// Wraps from the last cube back to 0.
    /// </summary>
    public void SetNextCube()
    {
        CubeIndex++;
        if (CubeIndex == Cubes.Length)
        {
            CubeIndex = 0;
        }
        SetCubeImage();
    }

    /// <summary>
    /// Wraps from 0 back to the last cube.
    /// </summary>
    public void SetPreviousCube()
    {
        CubeIndex--;
        if (CubeIndex == -1)
        {
            CubeIndex = Cubes.Length - 1;
        }
        SetCubeImage();
    }

    /// <summary>
    /// A whole slider value prints without decimals, for example 3.
    /// </summary>
    public void SetLabelRepeatCount()
    {
        LabelRepeatText.text = "Počet Opakovaní:" + RepeatSlider.value;
    }

    /// <summary>
    /// Turns the builder icons into one repeat command text and sends it through InputDo like typed
    /// input. With the default words, slider 3 and icons walk and left, the text is opakuj 3 [
    /// dopredu 1 vlavo 90 ].
    /// </summary>
    public void ApplyRepeat()
    {
        int count = Buttons.Count;
        string InputLine = Commands[REPEAT] + " " + RepeatSlider.value + " " + Commands[REPEATBEGIN] + " ";
        for (int i = 0; i < count; i++)
        {
            string[] numbers = Buttons[i].name.Replace("ButtonClone", string.Empty).Split(new Char[] { '#' });
            switch (numbers[3])
            {
                case "0":
                    {
                        InputLine = InputLine + Commands[GO] + " 1 ";
                        break;
                    }
                case "1":
                    {
                        InputLine = InputLine + Commands[LEFT] + " 90 ";
                        break;
                    }
                case "2":
                    {
                        InputLine = InputLine + Commands[RIGHT] + " 90 ";
                        break;
                    }
                case "3":
                    {
                        InputLine = InputLine + Commands[GETUP] + " ";
                        break;
                    }
                case "4":
                    {
                        InputLine = InputLine + Commands[DROPDOWN] + " ";
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }
        InputLine = InputLine + Commands[REPEATEND];
        InputDo(InputLine);
        cycleMenuSelected = false;
        CycleMeu.enabled = false;
    }

    /// <summary>
    /// Closes every dialog and leaves builder mode, so the command buttons run commands again.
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
    /// Acts only in a frame in which the left mouse button is released. It writes the settings,
    /// applies them again, reloads the language list and keywords, and closes the dialogs.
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

    /// <summary>
    /// Opening the builder switches the command buttons to adding icons.
    /// </summary>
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
    /// Stops and destroys every AudioSource found, including the music kept alive across loads. It
    /// also clears AudioBegin so the next Awake starts the music fresh.
    /// </summary>
    public void ExitGame()
    {
        AudioSource[] music = GameObject.FindObjectsOfType<AudioSource>();
        foreach (var item in music)
        {
            item.Stop();
            GameObject.DestroyImmediate(item);
        }
        AudioBegin = false;
        Destroy(Music);
        SceneManager.LoadScene("StartMenu");
    }

    /// <summary>
    /// Each command button runs its command at once, or in builder mode adds its icon type: get 3,
    /// drop 4, walk 0, left 1, right 2.
    /// </summary>
    public void GetButtonPress()
    {
        if (!cycleMenuSelected)
        {
            InputDo(Commands[GETUP]);
        }
        else
        {
            AddToImageButton(3);
        }
    }

    public void DropDownButtonPress()
    {
        if (!cycleMenuSelected)
        {
            InputDo(Commands[DROPDOWN]);
        }
        else
        {
            AddToImageButton(4);
        }
    }

    public void Walk()
    {
        if (!cycleMenuSelected)
        {
            InputDo(Commands[GO] + " 1");
        }
        else
        {
            AddToImageButton(0);
        }
    }

    /// <summary>
    /// Uses the side-turn keyword, which compiles to a 90-degree left turn; Right below does the
    /// same to the right.
    /// </summary>
    public void Left()
    {
        if (!cycleMenuSelected)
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
        if (!cycleMenuSelected)
        {
            InputDo(Commands[RIGHTSIDE]);
        }
        else
        {
            AddToImageButton(2);
        }
    }

    /// <summary>
    /// Each call also refocuses the input field.
    /// </summary>
    private void AddToReport(string Rep)
    {
        InputScrollBarVertic.value = 0;
        InputFieldText.Select();
        InputFieldText.ActivateInputField();
        Report.text += "\n --> " + Rep;
    }

    /// <summary>
    /// Clamped at the oldest entry, 0.
    /// </summary>
    private void SetCommandUp()
    {
        selectedCommand--;
        if (selectedCommand <= -1)
        {
            selectedCommand = 0;
        }
        if (WroteCommands.Count != 0)
            InputFieldText.text = WroteCommands[selectedCommand];
        InputScrollBarVertic.value = 0;
    }

    /// <summary>
    /// Clamped at the newest entry, Count - 1.
    /// </summary>
    private void SetCommandDown()
    {
        selectedCommand++;
        if (selectedCommand >= WroteCommands.Count)
        {
            selectedCommand = WroteCommands.Count - 1;
        }
        if (WroteCommands.Count != 0)
            InputFieldText.text = WroteCommands[selectedCommand];
        InputScrollBarVertic.value = 0;
    }

    /// <summary>
    /// Drops a cube on the figure's own cell. With no cube there, the figure is raised to 1.2 + 0 +
    /// 1 = 2.2 and the cube is made with y centre 1. With two cubes, the figure goes to 6.2 and the
    /// new cube to 5.
    /// </summary>
    private void DropDown()
    {
        if (completed)
        {
            Vector3 Person_pos_end = new Vector3();
            Person_pos_end = new Vector3(Person.transform.position.x, 0, Person.transform.position.z);
            // Rounded to whole units so x and z match the cube names, which are made from rounded
            // values.
            Person_pos_end.x = (float)Math.Round(Person_pos_end.x, 0);
            Person_pos_end.z = (float)Math.Round(Person_pos_end.z, 0);

            float PersonScreenX = Person_pos_end.x;
            float PersonScreenZ = Person_pos_end.z;
            var cubes = GameObject.FindGameObjectsWithTag("Cube");
            int counter = 0;
            foreach (var item in cubes)
            {
                var numbers = item.name.Split(new Char[] { ' ' });
                if (numbers[1] == PersonScreenX.ToString() && numbers[2] == PersonScreenZ.ToString())
                {
                    counter++;
                }
            }
            PersonY = 1.2f + counter * 2 + 1;
            Person.transform.position = new Vector3(Person.transform.position.x, PersonY, Person.transform.position.z);

            StartCoroutine(WaitForDrop(PersonScreenX, PersonScreenZ, counter));
        }
    }

    /// <summary>
    /// The cube appears at once; the wait only keeps completed false.
    /// </summary>
    private IEnumerator WaitForDrop(float xDest, float zDest, int count)
    {
        completed = false;
        SetCube(xDest, zDest, 1 + count * 2);
        yield return new WaitForSeconds((4 - thirdPersonScript.m_AnimSpeedMultiplier) / 2);
        completed = true;
    }

    /// <summary>
    /// countUnder starts as the number of cubes on the cell, and 2n - 1 is the y centre of the top
    /// one, so with two cubes the cube named with y 3 is removed. On an empty cell nothing is
    /// removed and only the wait runs.
    /// </summary>
    private IEnumerator WaitForGet(float xDest, float zDest, int countUnder)
    {
        completed = false;
        if (countUnder != 0)
        {
            xDest = (float)Math.Round(xDest, 0);
            zDest = (float)Math.Round(zDest, 0);
            countUnder = countUnder * 2 - 1;
            var cubes = GameObject.FindGameObjectsWithTag("Cube");
            foreach (var item in cubes)
            {
                var numbers = item.name.Split(new Char[] { ' ' });
                if (numbers[1] == xDest.ToString() && numbers[2] == zDest.ToString() && numbers[3] == countUnder.ToString())
                {
                    Destroy(item);
                    break;
                }
            }
            // The cubes left have their top at countUnder - 1; the figure stands 0.2 above it.
            PersonY = 0.2f + (countUnder - 1);
        }
        yield return new WaitForSeconds((4 - thirdPersonScript.m_AnimSpeedMultiplier) / 2);
        completed = true;
    }

    /// <summary>
    /// The figure turns at once by 90 degrees per quarter; the wait holds back the next
    /// instruction.
    /// </summary>
    private IEnumerator WaitForLeft(int multiple)
    {
        completed = false;
        Person.transform.Rotate(0, -90 * multiple, 0);
        yield return new WaitForSeconds((4 - thirdPersonScript.m_AnimSpeedMultiplier) / 2);
        completed = true;
    }

    private IEnumerator WaitForRight(int multiple)
    {
        completed = false;
        Person.transform.Rotate(0, 90 * multiple, 0);
        yield return new WaitForSeconds((4 - thirdPersonScript.m_AnimSpeedMultiplier) / 2);
        completed = true;
    }

    /// <summary>
    /// Counts the cubes on the figure's own cell with the same name match DropDown uses, and hands
    /// the count to WaitForGet.
    /// </summary>
    public void Get()
    {
        if (completed)
        {
            Vector3 Person_pos_end = new Vector3();
            Person_pos_end = new Vector3(Person.transform.position.x, 0, Person.transform.position.z);
            Person_pos_end.x = (float)Math.Round(Person_pos_end.x, 0);
            Person_pos_end.z = (float)Math.Round(Person_pos_end.z, 0);

            float PersonScreenX = Person_pos_end.x;
            float PersonScreenZ = Person_pos_end.z;
            var cubes = GameObject.FindGameObjectsWithTag("Cube");
            int counter = 0;
            foreach (var item in cubes)
            {
                var numbers = item.name.Split(new Char[] { ' ' });
                if (numbers[1] == PersonScreenX.ToString() && numbers[2] == PersonScreenZ.ToString())
                {
                    counter++;
                }
            }
            StartCoroutine(WaitForGet(PersonScreenX, PersonScreenZ, counter));
        }
    }

    /// <summary>
    /// Walks multiple cells in the direction given by side. The destination is built twice: the
    /// first pass only locates the target cell so its cubes can be counted, and the second rebuilds
    /// it at the height that count gives. The move vector is a fixed direction handed to the
    /// character once, not a distance.
    /// </summary>
    public void Walk(int multiple)
    {
        if (completed)
        {
            Vector3 move = new Vector3();
            Vector3 Person_pos_end = new Vector3();
            if (side == 0)
            {
                Person_pos_end = new Vector3(Person.transform.position.x, Height_Y, Person.transform.position.z + width * multiple);
                move = new Vector3(800, Height_Y, 800);
            }
            if (side == 1)
            {
                Person_pos_end = new Vector3(Person.transform.position.x + width * multiple, Height_Y, Person.transform.position.z);
                move = new Vector3(800, Height_Y, 800);
            }
            if (side == 2)
            {
                Person_pos_end = new Vector3(Person.transform.position.x, Height_Y, Person.transform.position.z - width * multiple);
                move = new Vector3(800, Height_Y, -800);
            }
            if (side == 3)
            {
                Person_pos_end = new Vector3(Person.transform.position.x - width * multiple, Height_Y, Person.transform.position.z);
                move = new Vector3(-800, Height_Y, 800);
            }
            // THIS IS HEIGHT POSITION ON Y TO GRID!
            int counter = 0;
            Person_pos_end.x = (float)Math.Round(Person_pos_end.x, 0);
            Person_pos_end.z = (float)Math.Round(Person_pos_end.z, 0);
            var cubes = GameObject.FindGameObjectsWithTag("Cube");
            foreach (var item in cubes)
            {
                var numbers = item.name.Split(new Char[] { ' ' });
                if (numbers[1] == Person_pos_end.x.ToString() && numbers[2] == Person_pos_end.z.ToString())
                {
                    counter++;
                }
            }
            // 0.1 above the tile plus 2 per cube on the target cell, so one cube there gives 2.1.
            Height_Y = 0.1f + counter * 2;

            if (side == 0)
            {
                Person_pos_end = new Vector3(Person.transform.position.x, Height_Y, Person.transform.position.z + width * multiple);
                move = new Vector3(800, Height_Y, 800);
            }
            if (side == 1)
            {
                Person_pos_end = new Vector3(Person.transform.position.x + width * multiple, Height_Y, Person.transform.position.z);
                move = new Vector3(800, Height_Y, 800);
            }
            if (side == 2)
            {
                Person_pos_end = new Vector3(Person.transform.position.x, Height_Y, Person.transform.position.z - width * multiple);
                move = new Vector3(800, Height_Y, -800);
            }
            if (side == 3)
            {
                Person_pos_end = new Vector3(Person.transform.position.x - width * multiple, Height_Y, Person.transform.position.z);
                move = new Vector3(-800, Height_Y, 800);
            }

            // x runs from the corner up to, but not including, the corner + SizeGrid * width. z
            // runs from the corner down to, but not including, the corner - SizeGrid * width. The
            // 0.01 slack keeps the corner edges inside, so with SizeGrid 25 and the default corner
            // x runs -4 to 44 and z 64 down to 16.
            int axisXEnd = GridStartPosition_X + SizeGrid * width;
            int axisZEnd = GridStartPosition_Z - SizeGrid * width;

            Person_pos_end.x = (float)Math.Round(Person_pos_end.x, 0);

            Person_pos_end.z = (float)Math.Round(Person_pos_end.z, 0);

            if (Person_pos_end.x < axisXEnd && Person_pos_end.x + 0.01f > GridStartPosition_X && Person_pos_end.z < GridStartPosition_Z + 0.01f && Person_pos_end.z > axisZEnd)
            {
                StartCoroutine(movePlayer(Person_pos_end, move));
            }
            else
            {
                // A step off the map is refused with a report line and starts no coroutine.
                // completed stays true, so the next instruction runs on the next frame.
                AddToReport("Nemôžeš ísť mimo mapy.");
                Debug.Log("ERROR");
            }
        }
    }

    /// <summary>
    /// Every check and compile starts from this fresh memory of 100 zeros. Repeat counters use the
    /// cells from 99 downward.
    /// </summary>
    private void Reset()
    {
        mem = new List<int>();
        for (int i = 0; i < 100; i++)
        {
            mem.Add(0);
        }
        terminate = false;
    }

    /// <summary>
    /// Turns the figure at once through WaitForRight and adds the quarters to side modulo 4: side 3
    /// plus 2 gives 1.
    /// </summary>
    public void Right(int multiple)
    {
        if (completed)
        {
            StartCoroutine(WaitForRight(multiple));
            multiple = multiple % 4;
            side = side + multiple;
            side = side % 4;
            if (side < 0)
            {
                side = side * (-1);
            }
        }
    }

    /// <summary>
    /// Subtracts quarters modulo 4 and maps the negative remainders back into 0 to 3: side 0 minus
    /// 1 gives -1, which becomes 3.
    /// </summary>
    public void Left(int multiple)
    {
        if (completed)
        {
            StartCoroutine(WaitForLeft(multiple));
            multiple = multiple % 4;
            side = side - multiple;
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

    // Deklaracia premennych
    private int index = 0;

    /// <summary>
    /// Scanner state: input is the text, index the next character to read, look the current
    /// character ('\0' past the end), and token the last word Scan produced.
    /// </summary>
    private string input;
    /// <summary>
    /// Write address for Poke while compiling; Update reuses it as scratch for counter cells.
    /// </summary>
    private int adr = 0;
    private List<int> mem;
    /// <summary>
    /// Lowest repeat counter cell Compile has used during Fits; it starts at 99.
    /// </summary>
    private int lastCell;
    /// <summary>
    /// True when no program is running. InputDo accepts new input only then, and STOP sets it to
    /// end a run early.
    /// </summary>
    private bool terminate = false;
    private char look;
    private string token;

    private List<string> Commands;
    /// <summary>
    /// Raised by InputDo after compiling and consumed by the next Update.
    /// </summary>
    private bool run = false;
    /// <summary>
    /// False while a move, turn, pick-up or drop coroutine runs; Update and each action method wait
    /// for it.
    /// </summary>
    private bool completed = true;
    /// <summary>
    /// Programs still allowed; -1 means unlimited.
    /// </summary>
    private int numberOfAttempts = -1;
    /// <summary>
    /// WINNER or LOOSER together with END makes Update show the end screen once and clear END.
    /// WINNER also blocks InputDo.
    /// </summary>
    private bool WINNER;
    private bool LOOSER;
    /// <summary>
    /// True from Start until the first Update.
    /// </summary>
    private bool FirstTime;
    private bool END;

    // Main
    public void InputDo(string inp_text)
    {
        // Input is ignored after a win and in any frame in which a mouse button went down.
        if (!WINNER && !Input.GetMouseButtonDown(0) && !Input.GetMouseButtonDown(1) && !Input.GetMouseButtonDown(2))
        {
            if (terminate)
            {
                index = 0;
                input = inp_text;
                Next();
                Scan();
                Reset();
                adr = 0;
                if (Parse() && Fits())
                {
                    // Attempts are charged only for programs that pass the checks. With
                    // Attempts=3, three programs run and the fourth valid one ends the game as
                    // lost; with -1 the count is left as it is.
                    if (numberOfAttempts == 0)
                    {
                        LOOSER = true;
                        END = true;
                        return;
                    }
                    else
                    {
                        if (numberOfAttempts != -1)
                        {
                            numberOfAttempts--;
                            textAttempts.text = numberOfAttempts.ToString();
                        }
                        else
                        {
                            imageAttempts.SetActive(false);
                        }
                    }
                    // Parse and Fits moved the scanner to the end of the input, so it is reset and
                    // the text is scanned again before compiling.
                    index = 0;
                    input = inp_text;
                    AddToReport(inp_text);
                    Next();
                    Scan();
                    Reset();
                    adr = 0;
                    // The top-level repeat uses counter cell 99, and Poke(0) ends the program with
                    // the stop opcode.
                    Compile(99);
                    Poke(0);
                    run = true;
                }
                else
                {
                    AddToReport("Zly format");
                }
            }
        }
    }

    /// <summary>
    /// Ends the run at the next frame; a coroutine already under way still completes its move and
    /// wait.
    /// </summary>
    public void STOP()
    {
        terminate = true;
    }

    /// <summary>
    /// Same flow as InputDo(string) for the typed text, lower-cased first, and it also records the
    /// accepted text in the history. Empty text is ignored.
    /// </summary>
    public void InputDo()
    {
        if (!WINNER && !Input.GetMouseButtonDown(0) && !Input.GetMouseButtonDown(1) && !Input.GetMouseButtonDown(2))
        {
            if (terminate)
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
                    if (Parse() && Fits())
                    {
                        if (numberOfAttempts == 0)
                        {
                            LOOSER = true;
                            END = true;
                            return;
                        }
                        else
                        {
                            if (numberOfAttempts != -1)
                            {
                                numberOfAttempts--;
                                textAttempts.text = numberOfAttempts.ToString();
                            }
                            else
                            {
                                imageAttempts.SetActive(false);
                            }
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
                        // Only accepted programs enter the history, and selectedCommand moves past
                        // the end so Up recalls this one first.
                        WroteCommands.Add(inp_text);
                        run = true;
                        selectedCommand = WroteCommands.Count;
                    }
                    else
                    {
                        AddToReport("Zly format");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Recursive grammar check. A program is a sequence of commands with a number, commands without
    /// one, or repeat n begin body end, with the body checked by a nested call. A call returns true
    /// on the empty end token or a repeat-end token and leaves that token for its caller. opakuj 2
    /// [ vpravobok ] passes, while dopredu with no number fails.
    /// </summary>
    private bool Parse()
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
            else
            {
                if (IsInWithoutNumber(token))
                {
                    Scan();
                }
                else
                {
                    if (token == Commands[REPEAT])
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
                    else
                    {
                        if (token == Commands[REPEATEND])
                        {
                            return true;
                        }
                        else
                        {
                            if (token == string.Empty)
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reads one character into look and advances index. Past the end, look becomes '\0', which
    /// Scan treats as end of input.
    /// </summary>
    private void Next()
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
    /// Skips spaces and reads one token: a run of digits, a run of letters a to z, or any other
    /// single character, such as a bracket, capital or accented letter. At the end of input the
    /// token is empty, which Parse and Compile treat as the end. opakuj 3[ gives opakuj, 3 and [
    /// without needing spaces.
    /// </summary>
    private void Scan()
    {
        while (look == ' ')
        {
            Next();
        }
        token = string.Empty;
        if (char.IsNumber(look))
        {
            while (char.IsNumber(look))
            {
                token += look;
                Next();
            }
        }
        else
        {
            if (look >= 'a' && look <= 'z')
            {
                while (look >= 'a' && look <= 'z')
                {
                    token += look;
                    Next();
                }
            }
            else
            {
                if (look != '\0')
                {
                    token += look;
                    Next();
                }
            }
        }
    }

    /// <summary>
    /// Compiles the input once without running it: the code before its closing 0 must end below
    /// the lowest repeat counter cell, or below cell 99 without a repeat, else it would overwrite
    /// a counter or run past the 100 cells. The memory is cleared again afterwards.
    /// </summary>
    private bool Fits()
    {
        lastCell = mem.Count - 1;
        index = 0;
        Next();
        Scan();
        Compile(99);
        bool fits = adr <= lastCell;
        Reset();
        return fits;
    }

    /// <summary>
    /// Writes only inside the 100 cells but always advances adr, so an oversize program compiles
    /// without error and Fits sees the overshoot in adr.
    /// </summary>
    private void Poke(int code)
    {
        if (adr < mem.Count)
        {
            mem[adr] = code;
        }
        adr++;
    }

    /// <summary>
    /// Keywords that take a number: walk, left and right.
    /// </summary>
    private bool IsIn(string S)
    {
        S = S.ToLower();
        if (S == Commands[GO])
        {
            return true;
        }
        if (S == Commands[RIGHT])
        {
            return true;
        }
        if (S == Commands[LEFT])
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Keywords that take no number: the two side turns, get and drop.
    /// </summary>
    private bool IsInWithoutNumber(string S)
    {
        S = S.ToLower();
        if (S == Commands[RIGHTSIDE])
        {
            return true;
        }
        if (S == Commands[LEFTSIDE])
        {
            return true;
        }
        if (S == Commands[GETUP])
        {
            return true;
        }
        if (S == Commands[DROPDOWN])
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// int.TryParse rejects empty text and values beyond the range of int.
    /// </summary>
    private bool isNumber(string S)
    {
        int i;
        return int.TryParse(S, out i);
    }

    /// <summary>
    /// Emits opcodes for tokens until it meets one that is not a command, such as a repeat-end or
    /// the empty end token, and leaves that token for the caller. dopredu 2 vlavobok compiles to 1
    /// 2 2 90 at addresses 0 to 3. counter is the cell the next repeat at this depth uses.
    /// </summary>
    private void Compile(int counter)
    {
        while (true)
        {
            if (token == Commands[GO])
            {
                Scan();
                Poke(1);
                // When the next token is not a number, the walk gets 1 cell and the token is left
                // for the next pass of the loop; left and right get 90 degrees the same way.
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
            else
            {
                if (token == Commands[LEFT])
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
                else
                {
                    if (token == Commands[LEFTSIDE])
                    {
                        Scan();
                        Poke(2);
                        Poke(90);
                    }
                    else
                    {
                        if (token == Commands[RIGHT])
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
                        else
                        {
                            if (token == Commands[RIGHTSIDE])
                            {
                                Scan();
                                Poke(3);
                                Poke(90);
                            }
                            else
                            {
                                // Each nested repeat gets its own counter cell, counting down from
                                // 99 by depth, so an outer loop's count is not overwritten by an
                                // inner one. The program grows up from cell 0 while counters sit
                                // at the top of the 100-cell memory, so very long or deeply nested
                                // input could collide with them; Fits refuses such input.
                                if (token == Commands[REPEAT])
                                {
                                    Scan();
                                    Poke(4);
                                    Poke(counter);
                                    lastCell = Math.Min(lastCell, counter);
                                    // Relies on Parse having accepted a number here; unlike walk
                                    // and the turns, there is no fallback value.
                                    Poke(Convert.ToInt32(token));
                                    Scan();
                                    if (token == Commands[REPEATBEGIN])
                                    {
                                        Scan();
                                        // bodyStart is the address of the first body
                                        // instruction; opcode 5 jumps back here, so the body
                                        // runs again without re-running the opcode 4 that
                                        // reloads the counter.
                                        int bodyStart = adr;
                                        Compile(counter - 1);
                                        Poke(5);
                                        Poke(counter);
                                        Poke(bodyStart);
                                        // Leaves one cell unwritten after the jump address, and
                                        // Update's exit path steps over it. opakuj 2 [ zobrat ] at
                                        // address 0 compiles to 4 99 2 6 5 99 3, with cell 7
                                        // skipped and the end 0 at 8.
                                        adr++;
                                        // A missing end token is passed over here; Parse has
                                        // already required it before any compile runs.
                                        if (token == Commands[REPEATEND])
                                        {
                                            Scan();
                                        }
                                    }
                                }
                                else
                                {
                                    if (token == Commands[GETUP])
                                    {
                                        Scan();
                                        Poke(6);
                                    }
                                    else
                                    {
                                        if (token == Commands[DROPDOWN])
                                        {
                                            Scan();
                                            Poke(7);
                                        }
                                        else
                                        {
                                            // Exit while
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
