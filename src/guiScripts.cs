/*
 * Runs a grid puzzle in which a character collects apples through typed or button-built programs.
 * Typed text is tokenised by Next and Scan, checked by the recursive Parse, measured by Fits and
 * compiled by Compile into a 100-slot integer memory. Update then runs that memory one instruction
 * per frame whenever no walk is in progress. The instructions call Walk, Left, Right and GetApple,
 * which share the facing index side and the completed flag with movePlayer. Start reads the
 * settings, language and level files in a fixed order before BuildGrid lays out the board, and
 * changing settings or level rewrites Settings.txt and reloads the scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Characters.ThirdPerson;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

/// <summary>
/// One instance drives a scene. The UI fields are assigned in the Unity editor, and Start rebuilds
/// the private state on each scene load; Retry, level changes and some settings changes reload the
/// scene rather than resetting fields in place.
/// </summary>
public class guiScripts : MonoBehaviour
{

    public Canvas settingsMenu;
    public Camera handCamera;
    public Canvas gameGUI;
    public Canvas quitMenu;
    public Canvas finishMenu;
    public Canvas cycleMenu;
    public Canvas helpMenu;
    public Image image;
    public Grid gridPlane { get; private set; }
    public ScrollRect InputReport;
    public Scrollbar InputScrollBarVertic;
    /// <summary>
    /// Follow camera found by Start; Update points it at Winner when the level is won.
    /// </summary>
    public AutoCam cameraMulti { get; private set; }
    public Button quitButton;
    public Toggle Camera_3D_Toggle;
    public Toggle ProgrammingType_Toggle;
    public Toggle under_Togglee;
    public Toggle helper_Togglee;
    public Dropdown dropdownLanguages;
    public Button WalkButton;
    public Button WalkButton_Clone;
    public Button LeftButton_Clone;
    public Button RightButton_Clone;
    public Button GetAppleButton_Clone;
    public Button LeftButton;
    public Button RightButton;
    public Button GetAppleButton;
    public Button CycleButton;

    public Text Report;
    public Text LevelName;

    public Text textAttempts;
    public Text textNamePL;
    public Text textGO;
    public Text textLeft;
    public Text textLeftSide;
    public Text textRight;
    public Text textRightSide;
    public Text textGetApple;
    public Text textRepeat;
    public Text textUnderApple;

    /// <summary>
    /// Position of LevelPath within LevelPaths, stored as LevelIndex= in Settings.txt so that
    /// NextLevel and PreviousLevel can step from it after the scene reloads.
    /// </summary>
    private int LevelIndex;
    /// <summary>
    /// Relative path, so the file is read and written in the process working directory; the level,
    /// language and command files use the same convention.
    /// </summary>
    private static String SettingsPath = "./Settings.txt";
    public InputField InputFieldText;
    public GameObject Character;

    public Slider RepeatSlider;
    public Text LabelRepeatText;

    public bool ShowGrid = true;
    /// <summary>
    /// Side length of the square board in cells, replaced by an N= line in the level file. The
    /// outer ring of cells is coloured red and Walk refuses any destination on it, so a board of 4
    /// leaves a 2 by 2 playing area.
    /// </summary>
    public int N = 4; //Default size
    /// <summary>
    /// Edge length of each board cube. Cells are 10 * scale apart, which is 2 units at the default
    /// 0.2, and Walk, GetApple and the camera placement assume that 2-unit spacing.
    /// </summary>
    public float scale = 0.2f;

    /// <summary>
    /// Level file read by BuildGrid; LoadSettings rewrites its folder between ./Levels/ and
    /// ./LevelsUnder/ to match the apple-collection toggle.
    /// </summary>
    private string LevelPath = @"./Levels/Default.txt";
    public bool Camera_3D;
    public Texture myTexture;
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

    public Image DicePanel;
    public GameObject Aple;
    public GameObject person;

    public Animator animator;
    public GameObject Winner;
    /// <summary>
    /// Command words indexed by the constants GO to GETAPPLE. Start fills them with defaults and
    /// SetProgrammingLanguage may overwrite them from a language file, after which Parse, Compile
    /// and ApplyRepeat all match against these entries.
    /// </summary>
    private List<string> Commands;
    private GameObject handCameraMulti;
    private List<string> SettingsLines;
    private GameObject handGrid;
    private ThirdPersonCharacter thirdPersonScript;
    private Transform playerTransform;
    /// <summary>
    /// Facing of the character: 0 is +z, 1 is +x, 2 is -z and 3 is -x. Walk, GetApple and
    /// SetDiceCount use it to choose the neighbouring cell, and Left and Right keep it in the range
    /// 0 to 3.
    /// </summary>
    private int side = 0;
    /// <summary>
    /// Remaining text-mode program runs. BuildGrid sets -1 when the level has no Attempts= line; -1
    /// means unlimited and is shown as an infinity sign.
    /// </summary>
    private int numberOfAttempts = 0;
    /// <summary>
    /// True while no walk coroutine is moving the character. Update only executes the next
    /// instruction while it is true, so each walk finishes before the following step begins.
    /// </summary>
    private bool completed = false;
    /// <summary>
    /// Text being tokenised. index is the position of the next character Next reads, and look holds
    /// the character just read.
    /// </summary>
    private string input;
    private int index = 0;
    /// <summary>
    /// Write position used by Poke while compiling. Update also borrows it to hold the counter slot
    /// of store and loop instructions, so every compile sets it back to 0 first.
    /// </summary>
    private int adr = 0;
    /// <summary>
    /// Program memory, 100 integers after Reset. The opcodes are 1 walk, 2 left, 3 right, 4 store,
    /// 5 loop and 6 take apple; any other value, including 0, stops Update.
    /// </summary>
    private List<int> mem = new List<int>();
    /// <summary>
    /// Highest slot the compiled code may reach. Compile lowers it to the smallest repeat counter
    /// slot in use.
    /// </summary>
    private int lastCell;
    /// <summary>
    /// Set when the program stops, whether through a 0 or unknown opcode, a walk off the board or
    /// Stop. While it is set, Update checks for the win instead of running instructions.
    /// </summary>
    private bool terminate = false;
    private char look;
    private string token;
    /// <summary>
    /// Raised after a successful compile; the next Update consumes it by moving pocitadlo back to
    /// slot 0.
    /// </summary>
    private bool run;
    /// <summary>
    /// Set once the win is shown. After that, InputDo ignores new programs and Update stops
    /// checking.
    /// </summary>
    private bool FINISH;
    private bool FirstTime;
    /// <summary>
    /// While true, the Walk, Left, Right and GetApple buttons add a command icon to the repeat
    /// panel instead of acting on the character.
    /// </summary>
    private bool cycleMenuSelected;
    /// <summary>
    /// History of accepted programs, loaded from and saved to ./Commands.txt and browsed with the
    /// arrow keys.
    /// </summary>
    private List<string> WroteCommands;
    /// <summary>
    /// Value of the programming-type toggle captured when the settings menu opens;
    /// SaveSettingsToList reloads the scene when the saved toggle differs from it.
    /// </summary>
    private bool ProgrammingType;
    /// <summary>
    /// Program counter of the interpreter in Update.
    /// </summary>
    private int pocitadlo;
    private string ProgrammingLanguage;
    private List<string> LevelPaths;
    private List<GameObject> objects;
    private List<GameObject> Aples;
    /// <summary>
    /// Grid slot, counted in icons, for the next icon on the repeat panel. X runs from 0 to 9, and
    /// Y counts rows downward from 0 as negative numbers.
    /// </summary>
    private int ButtonPositionX;
    private int ButtonPositionY;
    /// <summary>
    /// Icons on the repeat panel in display order. Each name encodes index#x#y#command, so
    /// ApplyRepeat and RemoveButton can recover an icon from its name.
    /// </summary>
    private List<Button> Buttons;
    /// <summary>
    /// Icon templates indexed by the command number stored in icon names: 0 walk, 1 left, 2 right,
    /// 3 take apple.
    /// </summary>
    private List<Button> ButtonOfClone;

    /// <summary>
    /// Position in WroteCommands shown by the arrow keys. It is set to the history length after
    /// each accepted program, so the first Up shows the latest entry.
    /// </summary>
    private int selectedCommand;

    //Commands
    const int GO = 0;
    /// <summary>
    /// These are indices into Commands, not opcodes; Compile emits its own opcode numbers, listed
    /// at mem.
    /// </summary>
    const int LEFT = 1;
    const int LEFTSIDE = 2;
    const int RIGHT = 3;
    const int RIGHTSIDE = 4;
    const int REPEAT = 5;
    const int REPEATBEGIN = 6;
    const int REPEATEND = 7;
    const int GETAPPLE = 8;


    /// <summary>
    /// The order of steps matters. Reset must create mem before the first Update reads it, and
    /// Commands must hold the defaults before SetProgrammingLanguage overwrites them. LoadSettings
    /// supplies the language name and level path that LoadLanguages and BuildGrid use, and
    /// LoadCommands writes into the report only after it has been cleared.
    /// </summary>
    private void Start()
    {
        // Without a Character the movement state, camera target and completed flag stay unset, so
        // Update never runs a program.
        if (Character != null)
        {
            completed = true;
            side = 0;
            thirdPersonScript = Character.GetComponent<ThirdPersonCharacter>();
            playerTransform = Character.GetComponent<Transform>();

            // The camera rig is located by its object name; AutoCam is then told to follow the
            // character.
            handCameraMulti = GameObject.Find("MultipurposeCameraRig");
            cameraMulti = handCameraMulti.GetComponent<AutoCam>();
            cameraMulti.SetTarget(Character.transform);
        }

        Commands = new List<string>();
        objects = new List<GameObject>();
        Aples = new List<GameObject>();
        mem = new List<int>();
        SettingsLines = new List<string>();
        Buttons = new List<Button>();
        ButtonOfClone = new List<Button>();
        LevelPaths = new List<string>();
        WroteCommands = new List<string>();

        // The order of these four sets the command numbers 0 to 3 used in icon names by
        // AddToImageButton, ApplyRepeat and RemoveButton.
        ButtonOfClone.Add(WalkButton_Clone);
        ButtonOfClone.Add(LeftButton_Clone);
        ButtonOfClone.Add(RightButton_Clone);
        ButtonOfClone.Add(GetAppleButton_Clone);

        Reset();
        FINISH = false;
        FirstTime = true;
        index = 1;
        ButtonPositionX = 0;
        ButtonPositionY = 0;
        selectedCommand = -1;
        Report.text = string.Empty;
        pocitadlo = 0;
        LevelIndex = 0;
        quitMenu = quitMenu.GetComponent<Canvas>();
        settingsMenu = settingsMenu.GetComponent<Canvas>();
        quitButton = quitButton.GetComponent<Button>();
        handCamera = handCamera.GetComponent<Camera>();
        gameGUI = gameGUI.GetComponent<Canvas>();
        quitMenu.enabled = false;
        finishMenu.enabled = false;
        gameGUI.enabled = true;
        helpMenu.enabled = false;
        cycleMenu.enabled = false;
        handCamera.enabled = true;
        settingsMenu.enabled = false;
        cycleMenuSelected = false;

        // Default words in the order of the constants GO to GETAPPLE; a language file can replace
        // any of them.
        Commands.Add("dopredu");
        Commands.Add("vlavo");
        Commands.Add("vlavobok");
        Commands.Add("vpravo");
        Commands.Add("vpravobok");
        Commands.Add("opakuj");
        Commands.Add("[");
        Commands.Add("]");
        Commands.Add("zobrat");

        LoadSettings();
        LoadLanguages();
        SetProgrammingLanguage();

        BuildGrid();
        LoadCommands();
    }

    /// <summary>
    /// Saves the current settings and history, then reloads the game scene, which rebuilds the
    /// level from its file.
    /// </summary>
    public void Retry()
    {
        finishMenu.enabled = false;
        SaveSettingsToList();
        SceneManager.LoadScene("Scene_Game");
    }

    /// <summary>
    /// Clears the 100-slot program memory. Poke skips a write past the 100 slots, and Fits refuses
    /// a program that would not fit before it is compiled to run.
    /// </summary>
    private void Reset()
    {
        mem = new List<int>();
        for (int i = 0; i < 100; i++)
        {
            mem.Add(0);
        }
        // Clearing terminate restarts the interpreter in Update. With run set it begins at slot 0;
        // otherwise the all-zero memory stops it again on the next frame.
        terminate = false;
    }

    private void Execute()
    {
        run = false;
        int i = 0;
        while (i < 100)
        {
            switch (mem[i])
            {
                case 1:
                    i++;
                    Walk(mem[i]);
                    i++;
                    break;
                case 2:
                    i++;
                    int left = mem[i] % 90 % 4;
                    Debug.Log(left);
                    Left(left);
                    i++;
                    break;
                case 3:
                    i++;
                    int right = mem[i] % 90 % 4;
                    Debug.Log(right);
                    Right(right);
                    i++;
                    break;
                case 4:
                    i++;
                    adr = mem[i];
                    i++;
                    mem[adr] = mem[i];
                    i++;
                    break;
                case 5:
                    i++;
                    adr = mem[i];
                    mem[adr]--;
                    if (mem[adr] <= 0)
                    {
                        i++;
                    }
                    else
                    {
                        i++;
                        i = mem[i];
                    }
                    break;
                case 6:
                    i++;
                    GetApple(mem[i]);
                    i++;
                    break;
                default:
                    terminate = true;
                    break;
            }
            if (terminate)
                break;
        }
    }

    /// <summary>
    /// Reads one character into look and advances index. At the end of input look becomes '\0',
    /// which Scan treats as end of text. Callers set index to 0 and call Next once before the first
    /// Scan, so that look holds the first character.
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
    /// Produces the next token: a run of digits, a run of lowercase a-to-z letters, or any other
    /// single character; at end of text the token is empty. Only spaces are skipped, so a tab or
    /// line break becomes its own token and "-90" splits into "-" and "90". An accented letter
    /// stands alone, so only plain a-to-z command words can match. For example, "opakuj 3 [" yields
    /// "opakuj", "3" and "[".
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
            if (look >= 'a' && look <= 'z')
        {
            while (look >= 'a' && look <= 'z')
            {
                token += look;
                Next();
            }
        }
        else
                if (look != '\0')
        {
            token += look;
            Next();
        }
    }

    /// <summary>
    /// Compiles the input once without running it: the code before its closing 0 must end below
    /// the lowest repeat counter slot, or below slot 99 without a repeat, else it would overwrite
    /// a counter or run past the 100 slots. The memory is cleared again afterwards.
    /// </summary>
    private bool Fits()
    {
        // After Reset, mem holds 100 slots, so the limit starts at slot 99. adr is not reset here;
        // callers set it to 0 before Parse.
        lastCell = mem.Count - 1;
        index = 0;
        Next();
        Scan();
        // Poke only counts writes past the memory, so adr ends as the full code length. For
        // example, "dopredu 1 opakuj 3 [ vlavo 90 ]" takes 2 + 3 + 2 + 4 slots, which leaves adr
        // at 11 with the limit at 99, so it fits.
        Compile(99);
        bool fits = adr <= lastCell;
        Reset();
        return fits;
    }

    /// <summary>
    /// Stores one cell at adr when that slot lies inside mem, and always advances adr. A too-long
    /// program is therefore measured without an out-of-range write.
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
    /// Emits code for a sequence of commands until it meets a token that starts none of them, and
    /// leaves that token for the caller; a closing word or the empty end-of-text token ends it.
    /// counter is the memory slot used as the loop count for a repeat at this depth. Each nested
    /// repeat passes counter - 1, so nested depths use slots 99, 98 and down. The text is expected
    /// to have passed Parse.
    /// </summary>
    private void Compile(int counter)
    {
        for (;;)
        {
            if (token == Commands[GO])

            {
                // The token after the command word becomes the operand; Scan moves past it only
                // when the conversion succeeds.
                Scan();

                Poke(1);
                try
                {
                    Poke(Convert.ToInt32(token));
                    Scan();
                }
                catch (Exception)
                {
                    // When the token is not a number, 1 is stored as the operand and the token is
                    // kept, so the next loop pass treats it as the following command.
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
                catch (Exception)
                {
                    Poke(1);
                }
            }
            else if (token == Commands[LEFTSIDE])
            {
                Scan();
                Poke(2);
                // A side turn is stored as a 90-degree turn, which Update converts to one quarter
                // turn.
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
                catch (Exception)
                {
                    Poke(1);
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
                // A repeat compiles to store, counter, count (opcode 4), then the body, then loop,
                // counter, bodyStart (opcode 5), then one unused slot. For "opakuj 3 [ dopredu 1
                // ]" from slot 0 this gives 4 99 3, 1 1, 5 99 3, the gap at slot 8 and the closing
                // 0 at slot 9; Update runs the walk three times.
                Scan();
                Poke(4);
                Poke(counter);
                // Keeps the smallest counter slot seen, so Fits can tell whether the code would
                // reach the counters.
                lastCell = Math.Min(lastCell, counter);
                Poke(Convert.ToInt32(token));
                Scan();
                if (token == Commands[REPEATBEGIN])
                {
                    Scan();
                    // The body begins at bodyStart, just after the store instruction. The jump
                    // therefore goes back to the first body instruction, and the count is not
                    // reset on each pass.
                    int bodyStart = adr;
                    Compile(counter - 1);
                    Poke(5);
                    Poke(counter);
                    Poke(bodyStart);
                    // The skipped slot is why Update advances three cells past the loop opcode's
                    // counter operand when a loop finishes: it lands just after this gap.
                    adr++;
                    // A missing closing word is tolerated here, because Parse rejects such text
                    // before compiling.
                    if (token == Commands[REPEATEND])
                    {
                        Scan();
                    }
                }
            }
            else if (token == Commands[GETAPPLE])
            {
                Scan();
                // Take apple has no operand; Update's opcode 6 advances a single slot to match.
                Poke(6);
            }
            else
            {
                break;
            }
        }
    }

    /// <summary>
    /// Runs at most one instruction each frame. A fresh compile first resets pocitadlo through run.
    /// After that, an instruction executes only while completed is true, so a walk started by
    /// opcode 1 holds the program until movePlayer finishes, while turns and apple taking finish
    /// within the same frame. Once terminate is set, the method only checks for the win.
    /// </summary>
    private void Update()
    {
        if (FirstTime)
        {
            FirstTime = false;
            InputScrollBarVertic.value = 0;
        }

        if (!terminate)
        {
            if (run)
            {
                pocitadlo = 0;
                run = false;
            }
            else if (completed)
            {
                // Each case reads its operands from the slots after pocitadlo and leaves pocitadlo
                // on the next opcode.
                switch (mem[pocitadlo])
                {
                    case 1:
                        pocitadlo++;
                        Walk(mem[pocitadlo]);
                        pocitadlo++;
                        break;
                    case 2:
                        pocitadlo++;
                        // Degrees become quarter turns by rounding degrees divided by 90 and
                        // taking the remainder modulo 4: 90 gives 1, 270 gives 3, 360 gives 0, and
                        // 135 rounds 1.5 to 2. Math.Round rounds halves to the even number, so 45
                        // gives 0 and 225 gives 2.
                        int left = Convert.ToInt32(Math.Round(mem[pocitadlo]/90d)) %4;
                        Left(left);
                        pocitadlo++;
                        break;
                    case 3:
                        pocitadlo++;
                        int right = Convert.ToInt32(Math.Round(mem[pocitadlo] / 90d)) % 4;
                        Right(right);
                        pocitadlo++;
                        break;
                    // Opcode 4 copies the count into the counter slot named by its first operand.
                    case 4:
                        pocitadlo++;
                        adr = mem[pocitadlo];
                        pocitadlo++;
                        mem[adr] = mem[pocitadlo];
                        pocitadlo++;
                        break;
                    // Opcode 5 decrements the counter and jumps back to the stored body start
                    // while the counter stays above 0. The test comes after the decrement, so a
                    // count of 1 or of 0 runs the body once, and a count of 3 runs it three times.
                    case 5:
                        pocitadlo++;
                        adr = mem[pocitadlo];
                        mem[adr]--;
                        if (mem[adr] <= 0)
                        {
                            // Skips the counter and jump operands and the unused slot Compile
                            // leaves after each loop.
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
                        // Opcode 6 has no operand and always takes one apple.
                        GetApple(1);
                        pocitadlo++;
                        break;
                    // 0 ends the program. The Poke(0) after compiling puts one after the code, and
                    // untouched slots hold 0 after Reset.
                    default:
                        terminate = true;
                        break;
                }
            }
        }
        else
        {
            // The win test runs every frame after the program stops, including the empty program
            // that stops on the first frame, until a board with no apples sets FINISH.
            if (!FINISH)
            {
                // FindGameObjectsWithTag returns only active objects, so apples that GetApple has
                // deactivated already count as gone.
                if (GameObject.FindGameObjectsWithTag("Apple").Length == 0)
                {
                    AddToReport("Vyhral si!");
                    cameraMulti.SetTarget(Winner.transform);
                    finishMenu.enabled = true;
                    FINISH = true;
                    Winner.transform.position = new Vector3(person.transform.position.x, 0.05f,
                        person.transform.position.z);
                    person.SetActive(false);
                    animator.SetBool("ISPlay", true);
                    // Random.Range with integers excludes the upper bound, so the trigger name is
                    // a number from 1 to 34.
                    animator.SetTrigger(Random.Range(1, 35).ToString());
                }
            }
        }
    }

    /// <summary>
    /// The arrow keys step through the program history. The key-down check keeps each press from
    /// being handled again for its key-up event.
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
                }
            }
        }
    }

    /// <summary>
    /// Moves one entry back in the history, stopping at the oldest, and puts that entry into the
    /// input field. Starting from the history length set after an accepted program, the first press
    /// shows the newest entry.
    /// </summary>
    private void SetCommandUp()
    {
        selectedCommand--;
        if (selectedCommand <= -1)
            selectedCommand = 0;
        if (WroteCommands.Count != 0)
            InputFieldText.text = WroteCommands[selectedCommand];
        InputScrollBarVertic.value = 0;
    }

    /// <summary>
    /// Moves one entry forward, stopping at the newest. With an empty history the index becomes -1,
    /// but nothing is shown.
    /// </summary>
    private void SetCommandDown()
    {
        selectedCommand++;
        if (selectedCommand >= WroteCommands.Count)
            selectedCommand = WroteCommands.Count - 1;
        if (WroteCommands.Count != 0)
            InputFieldText.text = WroteCommands[selectedCommand];
        InputScrollBarVertic.value = 0;
    }

    /// <summary>
    /// Stops the interpreter before its next instruction; a walk already under way still completes.
    /// </summary>
    public void Stop()
    {
        terminate = true;
    }

    /// <summary>
    /// Opens the repeat panel only while no walk is in progress. Until ApplyRepeat or NoPress
    /// closes it, the command buttons add icons instead of moving the character.
    /// </summary>
    public void CyclePress()
    {
        if (completed)
        {
            cycleMenu.enabled = true;
            cycleMenuSelected = true;
        }
    }

    /// <summary>
    /// Turns the icons into repeat text and runs it through InputDo(string). With two walk icons, a
    /// left icon, the slider at 3 and the default words, the text is "opakuj 3 [ dopredu 1 dopredu
    /// 1 vlavo 90 ]". The icons are destroyed from the last one down and the panel slot is reset,
    /// so the next panel starts empty.
    /// </summary>
    public void ApplyRepeat()
    {
        int count = Buttons.Count;
        string p = Commands[REPEAT] + " " + RepeatSlider.value + " " + Commands[REPEATBEGIN] + " ";
        for (int i = 0; i < count; i++)
        {
            // Field 3 of the icon name is its command number.
            string[] parameters = Buttons[i].name.Replace("ButtonClone", string.Empty).Split('#');
            switch (parameters[3])
            {
                case "0":
                    p += Commands[GO] + " 1 ";
                    break;
                case "1":
                    p += Commands[LEFT] + " 90 ";
                    break;
                case "2":
                    p += Commands[RIGHT] + " 90 ";
                    break;
                case "3":
                    p += Commands[GETAPPLE] + " ";
                    break;
            }
        }
        p += Commands[REPEATEND];

        for (int i = count - 1; i >= 0; i--)
        {
            Destroy(GameObject.Find(Buttons[i].name));
            Buttons.Remove(Buttons[i]);
        }
        InputDo(p);
        ButtonPositionX = 0;
        ButtonPositionY = 0;
        cycleMenuSelected = false;
        cycleMenu.enabled = false;
    }

    /// <summary>
    /// Places a copy of the template for the given command at the next panel slot, 80 units apart,
    /// and records it in Buttons. Rows hold 10 icons, and filling stops once the slot reaches row
    /// -6, so the panel takes at most 60 icons. The eleventh icon, for instance, lands at slot (0,
    /// -1), position (60, -160).
    /// </summary>
    private void AddToImageButton(int index)
    {
        if (ButtonPositionY != -6)
        {
            Button pom = Instantiate(ButtonOfClone[index], new Vector3(60 + ButtonPositionX * 80, -80 + ButtonPositionY * 80, 11),
                Quaternion.identity);
            pom.enabled = true;
            // The name records the list position, slot and command, so later code can rebuild the
            // icon from its name alone.
            pom.name = "ButtonClone" + Buttons.Count + "#" + ButtonPositionX + "#" + ButtonPositionY + "#" + index;
            pom.transform.SetParent(image.transform, false);
            // The listener reads pom.name when clicked, so it sees the name the icon carries at
            // that time.
            pom.onClick.AddListener(() => { RemoveButton(pom.name); });
            Buttons.Add(pom);
            ButtonPositionX++;
            if (ButtonPositionX == 10)
            {
                ButtonPositionY--;
                ButtonPositionX = 0;
            }
        }
    }

    public void SetLabelRepeatCount()
    {
        LabelRepeatText.text = "Počet Opakovaní:" + RepeatSlider.value.ToString();
    }

    /// <summary>
    /// Removes the clicked icon and closes the gap. The free slot moves back one place, every icon
    /// from the clicked one to the end is destroyed, and the icons after it are created again one
    /// slot earlier with renumbered names. Removing icon 2 of five, for example, recreates old
    /// icons 3 and 4 as icons 2 and 3 at the slots of old 2 and 3.
    /// </summary>
    public void RemoveButton(string name)
    {
        string[] parameters = name.Replace("ButtonClone", string.Empty).Split('#');
        int index = Convert.ToInt32(parameters[0]);
        int x = Convert.ToInt32(parameters[1]);
        int y = Convert.ToInt32(parameters[2]);
        // Stepping back from column 0 wraps to column 9 of the row above.
        if (ButtonPositionX == 0)
        {
            ButtonPositionX = 9;
            ButtonPositionY++;
        }
        else
        {
            ButtonPositionX--;
        }

        int count = Buttons.Count;
        //Index,PosX,PosY,=>Command
        List<int> commands = new List<int>();
        // The commands of the later icons are read before their objects are destroyed.
        for (int i = index + 1; i < count; i++)
        {
            string[] parametersForCommands = Buttons[i].name.Replace("ButtonClone", string.Empty).Split('#');
            commands.Add(Convert.ToInt32(parametersForCommands[3]));
        }
        for (int i = count - 1; i >= index; i--)
        {
            Destroy(GameObject.Find(Buttons[i].name));
            Buttons.Remove(Buttons[i]);
        }

        int k = 0;
        for (int i = index; i < count - 1; i++)
        {
            Button pom = Instantiate(ButtonOfClone[commands[k]], new Vector3(60 + x * 80, -80 + y * 80, 11),
                Quaternion.identity);
            pom.enabled = true;
            pom.name = "ButtonClone" + i + "#" + x + "#" + y + "#" + commands[k];
            pom.transform.SetParent(image.transform, false);
            pom.onClick.AddListener(() => { RemoveButton(pom.name); });
            Buttons.Add(pom);
            x++;
            if (x == 10)
            {
                y--;
                x = 0;
            }
            k++;
        }
    }

    /// <summary>
    /// Appends a line to the report and gives focus back to the input field, so typing can
    /// continue.
    /// </summary>
    private void AddToReport(string Rep)
    {
        InputScrollBarVertic.value = 0;
        InputFieldText.Select();
        InputFieldText.ActivateInputField();
        Report.text = Report.text + ("\n " + Rep);
    }

    /// <summary>
    /// True for the commands that need a number after them: walk, left and right. Lowercasing makes
    /// the check case-insensitive.
    /// </summary>
    private bool IsIn(string S)
    {
        S = S.ToLower();
        if (S == Commands[GO])
            return true;
        if (S == Commands[RIGHT])
            return true;
        if (S == Commands[LEFT])
            return true;
        return false;
    }

    /// <summary>
    /// True for the commands that take no number: the two side turns and taking an apple.
    /// </summary>
    private bool IsInWithoutNumber(string S)
    {
        S = S.ToLower();
        if (S == Commands[RIGHTSIDE] || S == Commands[LEFTSIDE] || S == Commands[GETAPPLE])
            return true;
        return false;
    }

    /// <summary>
    /// Accepts only values that fit in an int, so a digit run too long for Int32 makes Parse reject
    /// the text instead of Compile failing.
    /// </summary>
    private bool isNumber(string S)
    {
        int number;
        return int.TryParse(S, out number);
    }

    public void buttonClick()
    {
    }

    /// <summary>
    /// Checks the syntax without producing code, walking the same tokens Compile will. Each step
    /// must be a numbered command followed by an integer, a command without a number, or repeat
    /// followed by an integer, the opening word, a nested sequence and the closing word. It returns
    /// true at the closing word, which it leaves for the caller, or at the end of text, and false
    /// on anything else. "dopredu 2 vlavobok" passes; "dopredu vlavo 90" fails because "vlavo" is
    /// not a number.
    /// </summary>
    private bool Parse()
    {
        for (;;)
        {
            token = token.ToLower();
            if (IsIn(token))
            {
                Scan();
                if (isNumber(token) == false)
                {
                    return false;
                }
                Scan();
            }
            else if (IsInWithoutNumber(token))
            {
                Scan();
            }
            else
                if (token == Commands[REPEAT])
            {
                Scan();
                if (isNumber(token) == false)
                {
                    return false;
                }
                Scan();
                if (token != Commands[REPEATBEGIN])
                {
                    return false;
                }
                Scan();
                // The recursive call returns on the closing word without consuming it, which is
                // why the caller then tests for it.
                if (Parse() == false)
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
                    return true;

                if (token == string.Empty)
                    return true;

                return false;
            }
        }
    }

    /// <summary>
    /// Handles a program typed into the input field. It does nothing once the level is won, or when
    /// a mouse button went down in the same frame. Accepted text costs one attempt unless attempts
    /// are unlimited; it is echoed to the report, compiled from slot 0 with a closing 0, and added
    /// to the history. run then makes Update start it from slot 0 on the next frame. Rejected text
    /// only adds an error line.
    /// </summary>
    public void InputDo()
    {
        if (!FINISH)
        {
            if (!Input.GetMouseButtonDown(0))
            {
                if (!Input.GetMouseButtonDown(1))
                {
                    if (!Input.GetMouseButtonDown(2))
                    {
                        string text = InputFieldText.text.ToLower();
                        if (text != string.Empty)
                        {
                            {
                                // The text is scanned three times: by Parse to validate it, by
                                // Fits to measure it, then again from index 0 by Compile. All
                                // tokeniser state must be rewound between the passes.
                                index = 0;
                                input = text;
                                Next();
                                Scan();
                                // Resetting before validation also clears terminate and the
                                // previous program, so submitting text stops a program that is
                                // still running, even when the new text is then rejected.
                                Reset();
                                adr = 0;
                                if (Parse() == true && Fits())
                                {
                                    // When ProgrammingType is false and no attempts are left, the
                                    // valid program is refused without a report line.
                                    if (!ProgrammingType && numberOfAttempts == 0)
                                    {
                                        Debug.Log("KONIEC PREHRAL SI");
                                        return;
                                    }
                                    if (numberOfAttempts != -1)
                                    {
                                        numberOfAttempts--;
                                        textAttempts.text = numberOfAttempts.ToString();
                                    }
                                    index = 0;
                                    input = text;
                                    AddToReport(text);
                                    Next();
                                    Scan();
                                    Reset();
                                    adr = 0;
                                    Compile(99);
                                    // The closing 0 stops Update after the last instruction.
                                    Poke(0);
                                    run = true;
                                    WroteCommands.Add(text);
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
                }
            }
        }
    }

    /// <summary>
    /// Uses the same compile path for text built by ApplyRepeat, but without the finish and mouse
    /// checks, without spending an attempt and without adding to the history.
    /// </summary>
    public void InputDo(string inp_text)
    {
        {
            index = 0;
            input = inp_text;
            Next();
            Scan();
            Reset();
            adr = 0;
            if (Parse() == true && Fits())
            {
                index = 0;
                input = inp_text;
                AddToReport(inp_text);
                Next();
                Scan();
                Reset();
                adr = 0;
                Compile(99);
                Poke(0);
                run = true;
            }
            else
            {
                AddToReport("Zly format");
                Debug.Log("Zly format");
            }
        }
    }

    /// <summary>
    /// Shows how many apples lie in the target cell: the character's own cell, or, with the under
    /// toggle on, the cell 2 units ahead in the facing direction. An apple counts when its distance
    /// minus its height is under 0.5, so an apple lifted to height 2 directly above still counts.
    /// Counts of 1 to 9 pick the matching dice sprite; 0 and anything above 9 show the zero sprite.
    /// </summary>
    private void SetDiceCount()
    {
        Vector3 position = new Vector3();
        if (!under_Togglee.isOn)
        {
            position = new Vector3(Character.transform.position.x, 0, Character.transform.position.z);
        }
        else
        {
            if (side == 0)
            {
                position = new Vector3(Character.transform.position.x, 0, Character.transform.position.z + 2);
            }
            if (side == 1)
            {
                position = new Vector3(Character.transform.position.x + 2, 0, Character.transform.position.z);
            }
            if (side == 2)
            {
                position = new Vector3(Character.transform.position.x, 0, Character.transform.position.z - 2);
            }
            if (side == 3)
            {
                position = new Vector3(Character.transform.position.x - 2, 0, Character.transform.position.z);
            }
        }
        int count = 0;
        var objects = GameObject.FindGameObjectsWithTag("Apple");
        foreach (var apple in objects)
        {
            float dist = Vector3.Distance(position, apple.transform.position);
            // Apples sit 0.5 from the cell centre on each axis they are offset on. A corner apple
            // at height 0.5 is about 0.87 away, giving 0.37, which is under the limit. The centre
            // apple of the next cell, 2 units off, gives about 1.56 and is left out.
            if (dist - apple.transform.position.y < 0.5f)
            {
                count++;
            }
        }
        switch (count)
        {
            case 1:
                DicePanel.sprite = DiceTexture1;
                break;
            case 2:
                DicePanel.sprite = DiceTexture2;
                break;
            case 3:
                DicePanel.sprite = DiceTexture3;
                break;
            case 4:
                DicePanel.sprite = DiceTexture4;
                break;
            case 5:
                DicePanel.sprite = DiceTexture5;
                break;
            case 6:
                DicePanel.sprite = DiceTexture6;
                break;
            case 7:
                DicePanel.sprite = DiceTexture7;
                break;
            case 8:
                DicePanel.sprite = DiceTexture8;
                break;
            case 9:
                DicePanel.sprite = DiceTexture9;
                break;
            default:
                DicePanel.sprite = DiceTexture0;
                break;
        }
    }

    /// <summary>
    /// Coroutine that walks the character to dest by passing move to ThirdPersonCharacter each
    /// frame until it is within 0.2 units, then snaps it exactly onto dest. completed stays false
    /// for the whole walk, which pauses the interpreter in Update and the buttons. Each frame,
    /// apples in the character's cell are lifted to height 2 in 3D mode and all others are put back
    /// at 0.5. At the end, the apples and the dice panel are refreshed for the new cell.
    /// </summary>
    private IEnumerator movePlayer(Vector3 dest, Vector3 move)
    {
        completed = false;
        // 'square root of' squares of x-difference and z-difference, i.e. Pythagoras calculation
        float journeyLength = Vector3.Distance(playerTransform.position, dest);
        float posx = 0;
        float posz = 0;
        // The coordinate that does not change on this walk is recorded, and the loop below pins it
        // each frame. For a walk along x, posz keeps the starting z.
        if (playerTransform.position.x != dest.x)
            posz = playerTransform.position.z;
        else
            posx = playerTransform.position.x;

        while (journeyLength > 0.2f)
        {
            journeyLength = Vector3.Distance(playerTransform.position, dest);
            var objects = GameObject.FindGameObjectsWithTag("Apple");
            foreach (var apple in objects)
            {
                float dist = Vector3.Distance(playerTransform.position, apple.transform.position);
                if (dist - apple.transform.position.y < 0.5f)
                {
                    if (Camera_3D_Toggle.isOn)
                        apple.transform.position = new Vector3(apple.transform.position.x, 2, apple.transform.position.z);
                }
                else
                {
                    apple.transform.position = new Vector3(apple.transform.position.x, 0.5f, apple.transform.position.z);
                }
            }
            // posx stays 0 on walks along x, which is how this branch tells the two cases apart.
            if (posx != 0)
            {
                thirdPersonScript.transform.position = new Vector3(posx, 0, playerTransform.position.z);
            }
            else
            {
                thirdPersonScript.transform.position = new Vector3(playerTransform.position.x, 0, posz);
            }
            thirdPersonScript.Move(move, false, false);
            yield return null;
        }
        Debug.Log("Done!");
        completed = true;
        for (int i = 0; i < 1000; i++)
        {
            thirdPersonScript.Move(Vector3.zero, false, false);
        }
        thirdPersonScript.transform.position = dest;
        var applesObj = GameObject.FindGameObjectsWithTag("Apple");
        foreach (var apple in applesObj)
        {
            float dist = Vector3.Distance(thirdPersonScript.transform.position, apple.transform.position);
            if (dist - apple.transform.position.y < 0.5f)
            {
                if (Camera_3D_Toggle.isOn)
                    apple.transform.position = new Vector3(apple.transform.position.x, 2, apple.transform.position.z);
            }
            else
            {
                apple.transform.position = new Vector3(apple.transform.position.x, 0.5f, apple.transform.position.z);
            }
        }
        SetDiceCount();
    }

    /// <summary>
    /// Starts a walk of multiple cells, 2 units each, in the facing direction; the interpreter uses
    /// this version. The destination must lie strictly inside the red border: with N of 4, both
    /// coordinates must be between 0 and 6, so only 2 and 4 are allowed. A destination outside that
    /// range stops the whole program with a report line, and no partial walk is made.
    /// </summary>
    public void Walk(int multiple)
    {
        if (completed)
        {
            Vector3 dir = new Vector3();
            Vector3 dest = new Vector3();
            if (side == 0)
            {
                dest = new Vector3(Character.transform.position.x, 0f, Character.transform.position.z + 2 * multiple);
                dir = new Vector3(800f, 0.0f, 800f);
            }
            if (side == 1)
            {
                dest = new Vector3(Character.transform.position.x + 2 * multiple, 0f, Character.transform.position.z);
                dir = new Vector3(800f, 0.0f, 800f);
            }
            if (side == 2)
            {
                dest = new Vector3(Character.transform.position.x, 0f, Character.transform.position.z - 2 * multiple);
                dir = new Vector3(800f, 0.0f, -800f);
            }
            if (side == 3)
            {
                dest = new Vector3(Character.transform.position.x - 2 * multiple, 0f, Character.transform.position.z);
                dir = new Vector3(-800f, 0.0f, 800f);
            }

            // Only the destination is checked, so a multi-cell walk passes whenever it ends on the
            // board.
            if (dest.x < (N - 1) * 2 && dest.x > 0 && dest.z > 0 && dest.z < (N - 1) * 2)
            {
                StartCoroutine(movePlayer(dest, dir));
            }
            else
            {
                AddToReport("Tomik nemoze ist mimo mapy");
                terminate = true;
                Debug.Log("ERROR");
            }
        }
    }

    /// <summary>
    /// Button handler: walks one cell forward, or adds a walk icon while the repeat panel is open.
    /// Unlike Walk(int), leaving the board is only logged and no program is stopped.
    /// </summary>
    public void Walk()
    {
        if (completed)
        {
            if (!cycleMenuSelected)
            {
                Vector3 dir = new Vector3();
                Vector3 dest = new Vector3();
                if (side == 0)
                {
                    dest = new Vector3(Character.transform.position.x, 0f, Character.transform.position.z + 2f);
                    dir = new Vector3(800f, 0.0f, 800f);
                }
                if (side == 1)
                {
                    dest = new Vector3(Character.transform.position.x + 2f, 0f, Character.transform.position.z);
                    dir = new Vector3(800f, 0.0f, 800f);
                }
                if (side == 2)
                {
                    dest = new Vector3(Character.transform.position.x, 0f, Character.transform.position.z - 2f);
                    dir = new Vector3(800f, 0.0f, -800f);
                }
                if (side == 3)
                {
                    dest = new Vector3(Character.transform.position.x - 2f, 0f, Character.transform.position.z);
                    dir = new Vector3(-800f, 0.0f, 800f);
                }

                if (dest.x < (N - 1) * 2 && dest.x > 0 && dest.z > 0 && dest.z < (N - 1) * 2)
                {
                    StartCoroutine(movePlayer(dest, dir));
                }
                else
                {
                    Debug.Log("ERROR");
                }
            }
            else
            {
                AddToImageButton(0);
            }
        }
    }

    /// <summary>
    /// Button handler: makes a quarter turn clockwise viewed from above, with side wrapping from 3
    /// to 0, or adds a right icon while the repeat panel is open. The dice panel is updated either
    /// way.
    /// </summary>
    public void Right()
    {
        if (completed)
        {
            if (!cycleMenuSelected)
            {
                Character.transform.Rotate(0, 90, 0);
                side++;
                if (side == 4)
                    side = 0;
            }
            else
            {
                AddToImageButton(2);
            }
            SetDiceCount();
        }
    }

    /// <summary>
    /// Turns by multiple quarter turns. The model rotates by the full amount, and side moves by the
    /// remainder modulo 4; from side 3, two turns give (3 + 2) % 4 = 1. Update only passes values
    /// from 0 to 3.
    /// </summary>
    public void Right(int multiple)
    {
        if (completed)
        {
            Character.transform.Rotate(0, 90 * multiple, 0);
            multiple %= 4; 
            side += multiple;
            side %= 4;

            if (side < 0)
                side *= -1;

            SetDiceCount();
        }
    }

    /// <summary>
    /// Button handler: makes a quarter turn counter-clockwise viewed from above, with side wrapping
    /// from 0 to 3, or adds a left icon while the repeat panel is open.
    /// </summary>
    public void Left()
    {
        if (completed)
        {
            if (!cycleMenuSelected)
            {
                Character.transform.Rotate(0, -90, 0);
                side--;
                if (side == -1)
                    side = 3;
            }
            else
            {
                AddToImageButton(1);
            }

            SetDiceCount();
        }
    }
    /// <summary>
    /// From side 1, three turns give 1 - 3 = -2, which the checks below map to 2. The C# remainder
    /// keeps the sign of the dividend, hence the separate mapping of -1, -2 and -3.
    /// </summary>
    public void Left(int multiple)
    {
        if (completed)
        {
            Character.transform.Rotate(0, -90 * multiple ,0);
            multiple %= 4;
            side -= multiple;
            side %= 4; 

            if (side == -1)
                side = 3;

            if (side == -2)
                side = 2;

            if (side == -3)
                side = 1;

            SetDiceCount();
        }
    }

    /// <summary>
    /// Button handler: takes one apple, or adds a take-apple icon while the repeat panel is open.
    /// It does not check completed itself; GetApple(int) does.
    /// </summary>
    public void GetApple()
    {
        if (!cycleMenuSelected)
        {
            GetApple(1);
        }
        else
        {
            AddToImageButton(3);
        } 
    }

    /// <summary>
    /// Takes Count apples from the target cell, chosen as in SetDiceCount. Every apple in that cell
    /// is removed. When there were at least Count, SetApple recreates the remainder at the cell
    /// centre in its standard layout; when there were fewer, none return. Three apples with Count 1
    /// thus become a fresh layout of 2.
    /// </summary>
    public void GetApple(int Count)
    {
        if (completed)
        {
            Vector3 position = new Vector3();
            if (!under_Togglee.isOn)
            {
                position = new Vector3(Character.transform.position.x, 0f, Character.transform.position.z);
            }
            else
            {
                if (side == 0)
                {
                    position = new Vector3(Character.transform.position.x, 0f, Character.transform.position.z + 2f);
                }
                if (side == 1)
                {
                    position = new Vector3(Character.transform.position.x + 2f, 0f, Character.transform.position.z);
                }
                if (side == 2)
                {
                    position = new Vector3(Character.transform.position.x, 0f, Character.transform.position.z - 2f);
                }
                if (side == 3)
                {
                    position = new Vector3(Character.transform.position.x - 2f, 0f, Character.transform.position.z);
                }
            }

            float xpos = Mathf.Abs(position.x);
            float zpos = Mathf.Abs(position.z);
            List<GameObject> AplesHand = new List<GameObject>();
            var objects = GameObject.FindGameObjectsWithTag("Apple");
            foreach (var apple in objects)
            {
                // Each apple coordinate is snapped to an even cell coordinate: 4.5 becomes 5 and
                // then 4, 3.5 becomes 4, and 4 stays. On the 2-unit grid, both snapped coordinates
                // being within 2 of the target means they are equal to it.
                float x = Mathf.Abs(apple.transform.position.x);
                if (x % 2 != 0)
                {
                    x += 0.5f;
                    if (x % 2 != 0)
                    {
                        x--;
                    }
                }
                float z = Mathf.Abs(apple.transform.position.z);
                if (z % 2 != 0)
                {
                    z += 0.5f;
                    if (z % 2 != 0)
                    {
                        z--;
                    }
                }

                if (Mathf.Abs(x - xpos) < 2 && Mathf.Abs(z - zpos) < 2)
                {
                    AplesHand.Add(apple);
                }
            }

            if (AplesHand.Count < Count)
            {
                for (int i = 0; i < AplesHand.Count; i++)
                {
                    Destroy(AplesHand[i]);
                }
            }
            else
            {
                for (int i = 0; i < AplesHand.Count; i++)
                {
                    // Deactivation removes the apples from tag searches at once, because Destroy
                    // only takes effect at the end of the frame; the searches below therefore no
                    // longer see them.
                    AplesHand[i].SetActive(false);
                    Destroy(AplesHand[i]);
                }
                // The cell index is half the absolute coordinate, matching SetApple's x * 10 *
                // scale at scale 0.2. A remainder of 0 creates nothing, since SetApple has no case
                // for it.
                SetApple(AplesHand.Count - Count, (int)xpos / 2, (int)zpos / 2);
                objects = GameObject.FindGameObjectsWithTag("Apple");
                foreach (var apple in objects)
                {
                    float dist = Vector3.Distance(playerTransform.position, apple.transform.position);
                    if ((dist - apple.transform.position.y < 0.5f) && Camera_3D_Toggle.isOn)
                    {
                        apple.transform.position = new Vector3(apple.transform.position.x, 2, apple.transform.position.z);
                    }
                }
            }
        }
        SetDiceCount();
    }

    /// <summary>
    /// Opens the settings only in the frame the left mouse button is released. It reloads the file
    /// and the language list, and records the current programming type so that saving can tell
    /// whether it changed.
    /// </summary>
    public void SettingsPress()
    {
        if (Input.GetMouseButtonUp(0))
        {
            settingsMenu.enabled = true;
            LoadSettings();
            LoadLanguages();
            ProgrammingType = ProgrammingType_Toggle.isOn;
        }
    }

    /// <summary>
    /// Closes the settings without saving and disables the three controls; LoadSettings enables
    /// them again when a settings file exists.
    /// </summary>
    public void NoSettingsPress()
    {
        settingsMenu.enabled = false;
        ProgrammingType_Toggle.enabled = false;
        Camera_3D_Toggle.enabled = false;
        dropdownLanguages.enabled = false;
    }

    /// <summary>
    /// Reads key=value lines from Settings.txt. A missing file keeps the current values.
    /// </summary>
    public void LoadSettings()
    {
        if (!File.Exists(SettingsPath))
        {
            // ignored
        }
        else
        {
            ProgrammingType_Toggle.enabled = true;
            Camera_3D_Toggle.enabled = true;
            dropdownLanguages.enabled = true;
            // Each line is matched by substring and its key removed with Replace, so a later line
            // for the same key overrides an earlier one. A boolean or number value that does not
            // convert throws out of this method.
            SettingsLines = new List<string>(File.ReadAllLines(SettingsPath));

            foreach (var line in SettingsLines)
            {
                if (line.Contains("Camera 3D="))
                {
                    Camera_3D_Toggle.isOn = Convert.ToBoolean(line.Replace("Camera 3D=", string.Empty));
                    Camera_3D = Camera_3D_Toggle.isOn;

                    // Apples in the character's cell are lifted to height 2 in 3D mode, or lowered
                    // to 0.5 otherwise, as movePlayer does.
                    var applesObj = GameObject.FindGameObjectsWithTag("Apple");
                    foreach (var apple in applesObj)
                    {
                        float dist = Vector3.Distance(playerTransform.position, apple.transform.position);
                        if (dist - apple.transform.position.y < 0.5f)
                        {
                            if (Camera_3D_Toggle.isOn)
                                apple.transform.position = new Vector3(apple.transform.position.x, 2,
                                    apple.transform.position.z);
                            else
                                apple.transform.position = new Vector3(apple.transform.position.x, 0.5f,
                                    apple.transform.position.z);
                        }
                    }

                    if (Camera_3D)
                    {
                        handCamera.enabled = false;
                    }
                    else
                    {
                        handCamera.enabled = true;
                    }
                }
                if (line.Contains("Level="))
                {
                    LevelPath = line.Replace("Level=", string.Empty);
                }
                if (line.Contains("LevelIndex="))
                {
                    LevelIndex = Convert.ToInt32(line.Replace("LevelIndex=", string.Empty));
                }
                if (line.Contains("Under="))
                {
                    under_Togglee.isOn = Convert.ToBoolean(line.Replace("Under=", string.Empty));
                    if (under_Togglee.isOn == false)
                    {
                        textUnderApple.text = @"Zbieranie jabĺčok NAD";
                    }
                    else
                    {
                        textUnderApple.text = @"Zbieranie jabĺčok PRED";
                    }
                }
                if (line.Contains("Programming Type="))
                {
                    ProgrammingType_Toggle.isOn = Convert.ToBoolean(line.Replace("Programming Type=", string.Empty));
                    SetProgrammingType();
                }
                if (line.Contains("ProgrammingLanguage="))
                {
                    ProgrammingLanguage = line.Replace("ProgrammingLanguage=", string.Empty);
                }
                if (line.Contains("Helper="))
                {
                    helper_Togglee.isOn = Convert.ToBoolean(line.Replace("Helper=", string.Empty));
                    if (helper_Togglee.isOn)
                    {
                        // The help panel is shown only in text mode.
                        if (!ProgrammingType_Toggle.isOn)
                        {
                            helpMenu.enabled = true;
                        }
                        else
                        {
                            helpMenu.enabled = false;
                        }
                    }
                    else
                    {
                        helpMenu.enabled = false;
                    }
                }
            }
        }

        // With the under toggle off, levels come from ./LevelsUnder/; with it on, from ./Levels/.
        // When the saved path points into the other folder, the first file of the matching folder
        // is chosen, saved and the scene reloaded. SceneManager.LoadScene takes effect only in the
        // next frame, so the remaining lines still run.
        if (!under_Togglee.isOn)
        {
            if (LevelPath.Contains(@"./Levels/"))
            {
                LevelIndex = 0;
                LevelPath = string.Empty;
                LevelPaths.Clear();
                LevelPaths.AddRange(Directory.GetFiles(@"./LevelsUnder/", "*.txt"));
                if (LevelPaths.Count > 0)
                    LevelPath = LevelPaths[0];
                SaveSettingsToList();
                SceneManager.LoadScene("Scene_Game");
            }
            // Otherwise only the folder part of the path is rewritten to the matching folder.
            LevelPath = LevelPath.Replace(@"./Levels/", @"./LevelsUnder/");
        }
        else
        {
            if (LevelPath.Contains(@"./LevelsUnder/"))
            {
                LevelIndex = 0;
                LevelPath = string.Empty;
                LevelPaths.Clear();
                LevelPaths.AddRange(Directory.GetFiles(@"./Levels/", "*.txt"));
                if (LevelPaths.Count > 0)
                    LevelPath = LevelPaths[0];
                SaveSettingsToList();
                SceneManager.LoadScene("Scene_Game");
            }
            LevelPath = LevelPath.Replace(@"./LevelsUnder/", @"./Levels/");
        }
    }

    /// <summary>
    /// Replaces the command words with those from Languages/&lt;name&gt;.txt.
    /// </summary>
    private void SetProgrammingLanguage()
    {
        // The name comes from the settings through LoadLanguages; when the file is missing, the
        // current words stay.
        string path = @"./Languages/" + ProgrammingLanguage + ".txt";
        textNamePL.text = ProgrammingLanguage;
        if (File.Exists(path))
        {
            SettingsLines = new List<string>(File.ReadAllLines(path));
            foreach (var line in SettingsLines)
            {
                // "Left=" does not occur inside "LeftSide=", nor "Right=" inside "RightSide=", so
                // each key matches only its own line.
                if (line.Contains("GO="))
                {
                    Commands[GO] = line.Replace("GO=", string.Empty).ToLower();
                    textGO.text = Commands[GO] + @" XY";
                }
                if (line.Contains("Left="))
                {
                    Commands[LEFT] = line.Replace("Left=", string.Empty).ToLower();
                    textLeft.text = Commands[LEFT] + @" XY";
                }
                if (line.Contains("LeftSide="))
                {
                    Commands[LEFTSIDE] = line.Replace("LeftSide=", string.Empty).ToLower();
                    textLeftSide.text = Commands[LEFTSIDE];
                }
                if (line.Contains("Right="))
                {
                    Commands[RIGHT] = line.Replace("Right=", string.Empty).ToLower();
                    textRight.text = Commands[RIGHT] + @" XY";
                }
                if (line.Contains("RightSide="))
                {
                    Commands[RIGHTSIDE] = line.Replace("RightSide=", string.Empty).ToLower();
                    textRightSide.text = Commands[RIGHTSIDE];
                }
                if (line.Contains("GetApple="))
                {
                    Commands[GETAPPLE] = line.Replace("GetApple=", string.Empty).ToLower();
                    textGetApple.text = Commands[GETAPPLE];
                }
                if (line.Contains("Repeat="))
                {
                    // The repeat line holds three words separated by '#'; fewer than three parts
                    // throws.
                    var parts = line.Replace("Repeat=", string.Empty).Split('#');
                    Commands[REPEAT] = parts[0].ToLower();
                    Commands[REPEATBEGIN] = parts[1].ToLower();
                    Commands[REPEATEND] = parts[2].ToLower();
                    textRepeat.text = Commands[REPEAT] + @" XY " + Commands[REPEATBEGIN] + @" " + Commands[REPEATEND];
                }
            }
        }
    }

    /// <summary>
    /// Writes every setting from the current controls to Settings.txt, overwriting it, and writes
    /// the history to ./Commands.txt. When the programming-type toggle differs from the value
    /// SettingsPress captured, the scene is reloaded so that Start applies the new mode.
    /// </summary>
    public void SaveSettingsToList()
    {
        SettingsLines.Clear();
        SettingsLines.Add("Camera 3D=" + Camera_3D_Toggle.isOn.ToString());
        SettingsLines.Add("Programming Type=" + ProgrammingType_Toggle.isOn.ToString());
        SettingsLines.Add("Level=" + LevelPath);
        SettingsLines.Add("ProgrammingLanguage=" + dropdownLanguages.options[dropdownLanguages.value].text);
        SettingsLines.Add("Under=" + under_Togglee.isOn.ToString());
        SettingsLines.Add("LevelIndex=" + LevelIndex);
        SettingsLines.Add("Helper=" + helper_Togglee.isOn.ToString());
        File.WriteAllLines(SettingsPath, SettingsLines.ToArray());
        File.WriteAllLines(@"./Commands.txt", WroteCommands.ToArray());
        if (ProgrammingType != ProgrammingType_Toggle.isOn)
        {
            SceneManager.LoadScene("Scene_Game");
        }
    }

    /// <summary>
    /// Saves, then reads the file back in the same order Start uses, so the new level folder,
    /// language words and mode take effect.
    /// </summary>
    public void SavePress()
    {
        if (Input.GetMouseButtonUp(0))
        {
            SaveSettingsToList();
            LoadSettings();
            LoadLanguages();
            SetProgrammingLanguage();
            settingsMenu.enabled = false;
        }
    }

    /// <summary>
    /// Switches between button mode, which shows the command buttons and hides the input field and
    /// report, and text mode, which does the reverse and shows the help panel.
    /// </summary>
    public void SetProgrammingType()
    {
        if (ProgrammingType_Toggle.isOn)
        {
            WalkButton.gameObject.SetActive(true);
            RightButton.gameObject.SetActive(true);
            LeftButton.gameObject.SetActive(true);
            CycleButton.gameObject.SetActive(true);
            GetAppleButton.gameObject.SetActive(true);
            InputFieldText.gameObject.SetActive(false);
            InputReport.gameObject.SetActive(false);
            helpMenu.enabled = false;
        }
        else
        {
            WalkButton.gameObject.SetActive(false);
            RightButton.gameObject.SetActive(false);
            LeftButton.gameObject.SetActive(false);
            CycleButton.gameObject.SetActive(false);
            GetAppleButton.gameObject.SetActive(false);
            InputFieldText.gameObject.SetActive(true);
            InputReport.gameObject.SetActive(true);
            helpMenu.enabled = true;
        }
    }

    public void QuitPress()
    {
        quitMenu.enabled = true;
        quitButton.enabled = false;
    }

    /// <summary>
    /// Closes the quit and repeat panels and discards all icons, resetting the panel slot so the
    /// next icon starts at the top left.
    /// </summary>
    public void NoPress()
    {
        quitMenu.enabled = false;
        quitButton.enabled = true;
        cycleMenu.enabled = false;
        cycleMenuSelected = false;
        ButtonPositionX = 0;
        ButtonPositionY = 0;
        int count = Buttons.Count;
        for (int i = count - 1; i >= 0; i--)
        {
            Destroy(GameObject.Find(Buttons[i].name));
            Buttons.Remove(Buttons[i]);
        }
    }

    /// <summary>
    /// Acts only in the frame the left mouse button is released, then loads the start scene.
    /// </summary>
    public void ExitGame()
    {
        if (Input.GetMouseButtonUp(0))
        {
            gameGUI.enabled = false;
            SceneManager.LoadScene("Scene_Start");
        }
    }

    private void LoadLanguages()
    {
        var files = Directory.GetFiles(@"./Languages/", "*.txt");
        dropdownLanguages.options.Clear();
        int item = 0;
        int x = 0;
        foreach (var file in files)
        {
            string pom = file.Replace(@"./Languages/", string.Empty).Replace(@".txt", string.Empty);
            dropdownLanguages.options.Add(new Dropdown.OptionData { text = pom });
            if (ProgrammingLanguage == pom)
            {
                item = x;
            }
            x++;
        }
        dropdownLanguages.value = 1;
        dropdownLanguages.value = item;
        ProgrammingLanguage = dropdownLanguages.options[dropdownLanguages.value].text;
    }

    /// <summary>
    /// Steps LevelIndex back, wrapping from 0 to the last file, and reloads the scene on that
    /// level. The folder listing is appended again before the lookup; the copy is in the same
    /// order, so the index still names the same file. When the path no longer exists, the first
    /// file of ./Levels/ is used with the under toggle off, or of ./LevelsUnder/ with it on, and
    /// LoadSettings on the next start moves a path in the wrong folder.
    /// </summary>
    public void PreviousLevel()
    {
        LevelIndex--;
        if (LevelIndex == -1)
            LevelIndex = LevelPaths.Count - 1;
        if (!under_Togglee.isOn)
        {
            LevelPaths.AddRange(Directory.GetFiles(@"./LevelsUnder/", "*.txt"));
        }
        else
        {
            LevelPaths.AddRange(Directory.GetFiles(@"./Levels/", "*.txt"));
        }
        LevelPath = LevelPaths[LevelIndex];

        if (!File.Exists(LevelPath))
        {
            if (!under_Togglee.isOn)
            {
                LevelPath = string.Empty;
                LevelPaths.Clear();
                LevelPaths.AddRange(Directory.GetFiles(@"./Levels/", "*.txt"));
                if (LevelPaths.Count > 0)
                    LevelPath = LevelPaths[0];
            }
            else
            {
                LevelPath = string.Empty;
                LevelPaths.Clear();
                LevelPaths.AddRange(Directory.GetFiles(@"./LevelsUnder/", "*.txt"));
                if (LevelPaths.Count > 0)
                    LevelPath = LevelPaths[0];
            }
        }

        SaveSettingsToList();
        SceneManager.LoadScene("Scene_Game");
    }

    /// <summary>
    /// These press handlers act only in the frame the left mouse button is released.
    /// </summary>
    public void NextLevelPress()
    {
        if (Input.GetMouseButtonUp(0))
        {
            NextLevel();
        }
    }

    public void PreviousLevelPress()
    {
        if (Input.GetMouseButtonUp(0))
        {
            PreviousLevel();
        }
    }

    /// <summary>
    /// Steps LevelIndex forward, wrapping from the last file to 0; with three files, index 2
    /// becomes 0. The listing is appended again as in PreviousLevel. When the path no longer
    /// exists, the fallback ends on the first file of the folder that matches the under toggle. The
    /// level is then saved and the scene reloaded.
    /// </summary>
    public void NextLevel()
    {
        LevelIndex++;
        if (LevelIndex == LevelPaths.Count)
            LevelIndex = 0;
        if (!under_Togglee.isOn)
        {
            LevelPaths.AddRange(Directory.GetFiles(@"./LevelsUnder/", "*.txt"));
        }
        else
        {
            LevelPaths.AddRange(Directory.GetFiles(@"./Levels/", "*.txt"));
        }
        LevelPath = LevelPaths[LevelIndex];

        if (!File.Exists(LevelPath))
        {
            LevelPath = string.Empty;
            LevelPaths.Clear();
            LevelPaths.AddRange(Directory.GetFiles(@"./Levels/", "*.txt"));
            if (LevelPaths.Count > 0)
                LevelPath = LevelPaths[0];

            if (!under_Togglee.isOn)
            {
                LevelPath = string.Empty;
                LevelPaths.Clear();
                LevelPaths.AddRange(Directory.GetFiles(@"./LevelsUnder/", "*.txt"));
                if (LevelPaths.Count > 0)
                    LevelPath = LevelPaths[0];
            }
        }

        SaveSettingsToList();
        SceneManager.LoadScene("Scene_Game");
    }

    /// <summary>
    /// Restores the history from ./Commands.txt, echoes each entry into the report, and points the
    /// arrow-key index past the newest entry.
    /// </summary>
    private void LoadCommands()
    {
        if (File.Exists(@"./Commands.txt"))
        {
            WroteCommands = new List<string>(File.ReadAllLines(@"./Commands.txt"));

            foreach (var command in WroteCommands)
            {
                AddToReport(command);

            }
            selectedCommand = WroteCommands.Count;
        }
    }

    /// <summary>
    /// Reads the level file as key=value lines: N, Side, PersonX, PersonY, Attempts, and any number
    /// of SetApple=count#x#y lines. A line whose value fails to convert is skipped by the catch,
    /// keeping the earlier value. It then builds N by N cubes, places and turns the character, adds
    /// one apple at cell (1, 2) when the level placed none, positions the overhead camera and shows
    /// attempts only in text mode.
    /// </summary>
    private void BuildGrid()
    {
        int personX = 1;
        int personY = 1;
        numberOfAttempts = -1;
        bool setApple = false;
        // LevelPaths is refilled from the folder matching the under toggle, for NextLevel and
        // PreviousLevel to index.
        LevelPaths.Clear();
        if (!under_Togglee.isOn)
        {
            LevelPaths.AddRange(Directory.GetFiles(@"./LevelsUnder/", "*.txt"));
        }
        else
        {
            LevelPaths.AddRange(Directory.GetFiles(@"./Levels/", "*.txt"));
        }

        if (File.Exists(LevelPath))
        {
            var lines = new List<string>(File.ReadAllLines(LevelPath));
            LevelName.text = Path.GetFileName(LevelPath).Replace(".txt",string.Empty);
            foreach (var line in lines)
            {
                try
                {
                    if (line.Contains("N="))
                    {
                        N = Convert.ToInt32(line.Replace("N=", string.Empty));
                    }
                    if (line.Contains("Side="))
                    {
                        side = Convert.ToInt32(line.Replace("Side=", string.Empty));
                    }
                    if (line.Contains("PersonX="))
                    {
                        personX = Convert.ToInt32(line.Replace("PersonX=", string.Empty));
                    }
                    if (line.Contains("Attempts="))
                    {
                        numberOfAttempts = Convert.ToInt32(line.Replace("Attempts=", string.Empty));
                    }
                    if (line.Contains("PersonY="))
                    {
                        personY = Convert.ToInt32(line.Replace("PersonY=", string.Empty));
                    }
                    if (line.Contains("SetApple="))
                    {
                        var parts = line.Replace("SetApple=", string.Empty).Split('#');
                        SetApple(Convert.ToInt32(parts[0]), Convert.ToInt32(parts[1]), Convert.ToInt32(parts[2]));
                        setApple = true;
                    }
                }catch
                {
                    
                }
            }
        }

        // Make a cube for each grid square
        for (int i = 0; i < N; i++)
        {
            for (int j = 0; j < N; j++)
            {
                // Cube (i, j) sits at (2i, 0, 2j) at scale 0.2; cubes on the outer ring are red,
                // marking the cells Walk refuses.
                GameObject dom = GameObject.CreatePrimitive(PrimitiveType.Cube);
                dom.transform.position = new Vector3(i * 10 * scale, 0.0f, j * 10 * scale);
                dom.GetComponent<Renderer>().material.mainTexture = myTexture;
                if (i == 0 || j == 0 || i == N - 1 || j == N - 1)
                    dom.GetComponent<Renderer>().material.color = Color.red;

                dom.transform.localScale = new Vector3(scale, scale, scale);
                dom.transform.parent = transform;
                dom.SetActive(true);
                objects.Add(dom);
            }
        }
        // The character stands at the centre of cell (PersonX, PersonY), at height 1.
        person.transform.position = new Vector3(personX * 10 * scale, 1f, personY * 10 * scale);
        // zrotovat
        for (int i = 0; i < side; i++)
        {
            // Adds one quarter turn per step of Side, matching the facing stored in side.
            person.transform.Rotate(0, 90, 0);
        }

        if (setApple == false)
        {
            SetApple(1, 1, 2);
        }
        if (handCamera != null)
        {
            // At scale 0.2 the board centre lies at (N - 1, N - 1), so the camera sits above it
            // and rises 1.5 per extra cell; for N of 4 its height is 10.5.
            handCamera.transform.position = new Vector3(N - 1, 9 + (N - 3) * 1.5f, N - 1);
        }

        if (!ProgrammingType_Toggle.isOn)
        {
            textAttempts.enabled = true;
            if (numberOfAttempts == -1)
            {
                textAttempts.text = "∞";
            }
            else
            {
                textAttempts.text = numberOfAttempts.ToString();
            }
        }
        else
        {
            textAttempts.enabled = false;
            textAttempts.text = string.Empty;
        }
        var applesObj = GameObject.FindGameObjectsWithTag("Apple");
        foreach (var apple in applesObj)
        {
            float dist = Vector3.Distance(playerTransform.position, apple.transform.position);
            if (dist - apple.transform.position.y < 0.5f)
            {
                if (Camera_3D_Toggle.isOn)
                    apple.transform.position = new Vector3(apple.transform.position.x, 2, apple.transform.position.z);
            }
            else
            {
                apple.transform.position = new Vector3(apple.transform.position.x, 0.5f, apple.transform.position.z);
            }
        }

        SetDiceCount();
    }

    /// <summary>
    /// Creates count apples, 1 to 9, around the centre of cell (x, y) in the pattern of dice pips,
    /// each offset 0.5 from the centre on the axes used and scaled 400 * scale. 1 is the centre; 2
    /// is a diagonal and 3 adds the centre; 4 is the corners and 5 adds the centre; 6 is the
    /// corners plus the two middles along x and 7 adds the centre; 8 is the corners plus all four
    /// middles and 9 adds the centre. Any other count creates nothing.
    /// </summary>
    private void SetApple(int count, int x, int y)
    {
        switch (count)
        {
            case 1:
                GameObject m = Instantiate(Aple, new Vector3(x * 10 * scale, 0.5f, y * 10 * scale), Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 1";
                m.tag = "Apple";
                Aples.Add(m);
                break;
            case 2:
                m = Instantiate(Aple, new Vector3(x * 10 * scale + 0.5f, 0.5f, y * 10 * scale + 0.5f),
                    Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 1";
                m.tag = "Apple";
                Aples.Add(m);
                m = Instantiate(Aple, new Vector3(x * 10 * scale - 0.5f, 0.5f, y * 10 * scale - 0.5f),
                    Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 2";
                m.tag = "Apple";
                Aples.Add(m);
                break;
            case 3:
                m = Instantiate(Aple, new Vector3(x * 10 * scale + 0.5f, 0.5f, y * 10 * scale + 0.5f),
                    Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 1";
                m.tag = "Apple";
                Aples.Add(m);
                m = Instantiate(Aple, new Vector3(x * 10 * scale - 0.5f, 0.5f, y * 10 * scale - 0.5f),
                    Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 2";
                m.tag = "Apple";
                Aples.Add(m);
                m = Instantiate(Aple, new Vector3(x * 10 * scale, 0.5f, y * 10 * scale), Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 3";
                m.tag = "Apple";
                Aples.Add(m);
                break;
            case 4:
                m = Instantiate(Aple, new Vector3(x * 10 * scale + 0.5f, 0.5f, y * 10 * scale + 0.5f),
                    Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 1";
                m.tag = "Apple";
                Aples.Add(m);
                m = Instantiate(Aple, new Vector3(x * 10 * scale - 0.5f, 0.5f, y * 10 * scale - 0.5f),
                    Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 2";
                m.tag = "Apple";
                Aples.Add(m);
                m = Instantiate(Aple, new Vector3(x * 10 * scale - 0.5f, 0.5f, y * 10 * scale + 0.5f),
                    Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 3";
                m.tag = "Apple";
                Aples.Add(m);
                m = Instantiate(Aple, new Vector3(x * 10 * scale + 0.5f, 0.5f, y * 10 * scale - 0.5f),
                    Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 4";
                m.tag = "Apple";
                Aples.Add(m);
                break;
            case 5:
                m = Instantiate(Aple, new Vector3(x * 10 * scale + 0.5f, 0.5f, y * 10 * scale + 0.5f),
                    Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 1";
                m.tag = "Apple";
                Aples.Add(m);
                m = Instantiate(Aple, new Vector3(x * 10 * scale - 0.5f, 0.5f, y * 10 * scale - 0.5f),
                    Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 2";
                m.tag = "Apple";
                Aples.Add(m);
                m = Instantiate(Aple, new Vector3(x * 10 * scale - 0.5f, 0.5f, y * 10 * scale + 0.5f),
                    Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 3";
                m.tag = "Apple";
                Aples.Add(m);
                m = Instantiate(Aple, new Vector3(x * 10 * scale + 0.5f, 0.5f, y * 10 * scale - 0.5f),
                    Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 4";
                m.tag = "Apple";
                Aples.Add(m);
                m = Instantiate(Aple, new Vector3(x * 10 * scale, 0.5f, y * 10 * scale), Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 5";
                m.tag = "Apple";
                Aples.Add(m);
                break;
            case 6:
                m = Instantiate(Aple, new Vector3(x * 10 * scale + 0.5f, 0.5f, y * 10 * scale + 0.5f),
                    Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 1";
                m.tag = "Apple";
                Aples.Add(m);
                m = Instantiate(Aple, new Vector3(x * 10 * scale - 0.5f, 0.5f, y * 10 * scale - 0.5f),
                    Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 2";
                m.tag = "Apple";
                Aples.Add(m);
                m = Instantiate(Aple, new Vector3(x * 10 * scale - 0.5f, 0.5f, y * 10 * scale + 0.5f),
                    Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 3";
                m.tag = "Apple";
                Aples.Add(m);
                m = Instantiate(Aple, new Vector3(x * 10 * scale + 0.5f, 0.5f, y * 10 * scale - 0.5f),
                    Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 4";
                m.tag = "Apple";
                Aples.Add(m);
                m = Instantiate(Aple, new Vector3(x * 10 * scale - 0.5f, 0.5f, y * 10 * scale), Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 5";
                m.tag = "Apple";
                Aples.Add(m);
                m = Instantiate(Aple, new Vector3(x * 10 * scale + 0.5f, 0.5f, y * 10 * scale), Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 6";
                m.tag = "Apple";
                Aples.Add(m);
                break;
            case 7:
                m = Instantiate(Aple, new Vector3(x * 10 * scale + 0.5f, 0.5f, y * 10 * scale + 0.5f),
                    Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 1";
                m.tag = "Apple";
                Aples.Add(m);
                m = Instantiate(Aple, new Vector3(x * 10 * scale - 0.5f, 0.5f, y * 10 * scale - 0.5f),
                    Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 2";
                m.tag = "Apple";
                Aples.Add(m);
                m = Instantiate(Aple, new Vector3(x * 10 * scale - 0.5f, 0.5f, y * 10 * scale + 0.5f),
                    Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 3";
                m.tag = "Apple";
                Aples.Add(m);
                m = Instantiate(Aple, new Vector3(x * 10 * scale + 0.5f, 0.5f, y * 10 * scale - 0.5f),
                    Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 4";
                m.tag = "Apple";
                Aples.Add(m);
                m = Instantiate(Aple, new Vector3(x * 10 * scale - 0.5f, 0.5f, y * 10 * scale), Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 5";
                m.tag = "Apple";
                Aples.Add(m);
                m = Instantiate(Aple, new Vector3(x * 10 * scale + 0.5f, 0.5f, y * 10 * scale), Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 6";
                m.tag = "Apple";
                Aples.Add(m);
                m = Instantiate(Aple, new Vector3(x * 10 * scale, 0.5f, y * 10 * scale), Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 7";
                m.tag = "Apple";
                Aples.Add(m);
                break;
            case 8:
                m = Instantiate(Aple, new Vector3(x * 10 * scale + 0.5f, 0.5f, y * 10 * scale + 0.5f),
                    Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 1";
                m.tag = "Apple";
                Aples.Add(m);
                m = Instantiate(Aple, new Vector3(x * 10 * scale - 0.5f, 0.5f, y * 10 * scale - 0.5f),
                    Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 2";
                m.tag = "Apple";
                Aples.Add(m);
                m = Instantiate(Aple, new Vector3(x * 10 * scale - 0.5f, 0.5f, y * 10 * scale + 0.5f),
                    Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 3";
                m.tag = "Apple";
                Aples.Add(m);
                m = Instantiate(Aple, new Vector3(x * 10 * scale + 0.5f, 0.5f, y * 10 * scale - 0.5f),
                    Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 4";
                m.tag = "Apple";
                Aples.Add(m);
                m = Instantiate(Aple, new Vector3(x * 10 * scale - 0.5f, 0.5f, y * 10 * scale), Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 5";
                m.tag = "Apple";
                Aples.Add(m);
                m = Instantiate(Aple, new Vector3(x * 10 * scale + 0.5f, 0.5f, y * 10 * scale), Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 6";
                m.tag = "Apple";
                Aples.Add(m);
                m = Instantiate(Aple, new Vector3(x * 10 * scale, 0.5f, y * 10 * scale + 0.5f), Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 7";
                m.tag = "Apple";
                Aples.Add(m);
                m = Instantiate(Aple, new Vector3(x * 10 * scale, 0.5f, y * 10 * scale - 0.5f), Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 8";
                m.tag = "Apple";
                Aples.Add(m);
                break;
            case 9:
                m = Instantiate(Aple, new Vector3(x * 10 * scale + 0.5f, 0.5f, y * 10 * scale + 0.5f),
                    Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 1";
                m.tag = "Apple";
                Aples.Add(m);
                m = Instantiate(Aple, new Vector3(x * 10 * scale - 0.5f, 0.5f, y * 10 * scale - 0.5f),
                    Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 2";
                m.tag = "Apple";
                Aples.Add(m);
                m = Instantiate(Aple, new Vector3(x * 10 * scale - 0.5f, 0.5f, y * 10 * scale + 0.5f),
                    Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 3";
                m.tag = "Apple";
                Aples.Add(m);
                m = Instantiate(Aple, new Vector3(x * 10 * scale + 0.5f, 0.5f, y * 10 * scale - 0.5f),
                    Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 4";
                m.tag = "Apple";
                Aples.Add(m);
                m = Instantiate(Aple, new Vector3(x * 10 * scale - 0.5f, 0.5f, y * 10 * scale), Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 5";
                m.tag = "Apple";
                Aples.Add(m);
                m = Instantiate(Aple, new Vector3(x * 10 * scale + 0.5f, 0.5f, y * 10 * scale), Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 6";
                m.tag = "Apple";
                Aples.Add(m);
                m = Instantiate(Aple, new Vector3(x * 10 * scale, 0.5f, y * 10 * scale + 0.5f), Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 7";
                m.tag = "Apple";
                Aples.Add(m);
                m = Instantiate(Aple, new Vector3(x * 10 * scale, 0.5f, y * 10 * scale - 0.5f), Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 8";
                m.tag = "Apple";
                Aples.Add(m);
                m = Instantiate(Aple, new Vector3(x * 10 * scale, 0.5f, y * 10 * scale), Quaternion.identity);
                m.transform.localScale = new Vector3(scale * 400, scale * 400, scale * 400);
                m.name = "Apple 9";
                m.tag = "Apple";
                Aples.Add(m);
                break;
        }
    }
}
