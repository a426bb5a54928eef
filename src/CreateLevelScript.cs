/*
 * Runs a grid level editor in a Unity scene. The player clicks cells to toggle road tiles, set
 * fruit counts, and move or turn a single person figure, then saves the layout to a text file or
 * loads one back. CreateLevelScript owns a fixed 10x10 array of TemplatePlane cells, of which only
 * the top-left N x N square is live, plus one Person that marks the cell it stands on. Update
 * sends mouse clicks to whichever tool the Select methods chose, and the menu handlers swap
 * canvases and set isOpenMenu so clicks stop editing while a menu is open. Before saving,
 * TestGridRoadPersonToApples links road cells and runs a best-first search through
 * SortedPriorityQueueWithHeuristicPrice from the person to every fruit cell. Saved files are
 * key=value lines that LoadLevel parses back in order, rebuilding the grid when it reaches
 * SizeGrid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CreateLevelScript : MonoBehaviour
{
    /// <summary>
    /// Cells indexed [x, z]. Only indices below N hold live cells; other entries are either null
    /// (never created) or keep TemplatePlane objects whose scene objects were destroyed by a
    /// shrink.
    /// </summary>
    TemplatePlane[,] Planes;

    public Slider sliderSizeGrid;
    public Text textSizeGrid;

    public GameObject Plane_Template, PlaneRoad_Template, Aple, Person_Template;
    public Camera MainCamera;

    // SELECTED

    //selected  - sipka, aple, road, person
    public Image SelectedImagePerson, SelectedImageRoad, SelectedImageApple;
    public InputField inputFieldNumber;
    public Toggle TimeToggle, AttemptsToggle;
    public GameObject SpotLight_Template;

    /// <summary>
    /// World distance between cell centres. SetPlane multiplies indices by it and Update divides
    /// hit positions by it. TemplatePlane and Person place their objects with a literal 2, so they
    /// line up only while this stays 2.
    /// </summary>
    int width = 2;
    float Height_Y = 0.1f;
    /// <summary>
    /// Current live grid size. BuildGridFirstTime, BuildGrid and LoadLevel set it, and
    /// SaveLevelFile writes it out.
    /// </summary>
    int N = 3;
    /// <summary>
    /// The camera's y position is this value plus N, so larger grids are viewed from higher up.
    /// </summary>
    int DefaultHeightCamera = 10;

    public Canvas MainMenuGUI, LoadLevelsGUI, SaveLevelGUI, ExitMenu,SaveLevelConfirmationGUI,WarningMessageMenu;
    public  InputField SaveLevelNewName;
    public Dropdown LevelsDropDown;
    /// <summary>
    /// The single person figure. Its ParentPlane is the cell it stands on, and its x and y are that
    /// cell's indices.
    /// </summary>
    private Person Person_Object;

   
    /// <summary>
    /// Tool flags. Each Select method sets exactly one of them; the person tool starts selected to
    /// match the highlight image enabled in Start.
    /// </summary>
    private bool selectedApple;
    private bool selectedRoad;
    private bool selectedPerson = true;
    /// <summary>
    /// Relative to the working directory. Every level file is this prefix plus a name plus ".txt",
    /// and names shown to the user are recovered by stripping both parts.
    /// </summary>
    private string LevelPathDir;
    private string LevelFullPath;
    /// <summary>
    /// Refilled by SaveLevel and LoadLevelPress. LoadLevel indexes it with the dropdown value, so
    /// it must still be the list built by the last LoadLevelPress.
    /// </summary>
    private List<string> LevelPaths;
    /// <summary>
    /// True while any menu canvas is open; Update ignores all clicks then. SetDefaultCanvas clears
    /// it, and each menu opener sets it again afterwards.
    /// </summary>
    private bool isOpenMenu;
    public Text WarningLabel;

    /// <summary>
    /// The array must exist before BuildGridFirstTime fills it, and SetDefaultCanvas runs last so
    /// the editor starts with only the main GUI visible.
    /// </summary>
    void Start()
    {
        LevelPathDir = "./LevelsGame2/";
        LevelFullPath = string.Empty;
        Planes = new TemplatePlane[10, 10];      //10 max size grid is 10x10
        SelectedImageApple.enabled = false;
        SelectedImageRoad.enabled = false;
        SelectedImagePerson.enabled = true;
        BuildGridFirstTime();
        SetDefaultCanvas();
    }

    /// <summary>
    /// Hides every menu canvas and shows only the main GUI. Each menu opener calls this first and
    /// then enables its own canvas, so at most one menu is visible at a time.
    /// </summary>
    public void SetDefaultCanvas()
    {
        isOpenMenu = false;
        ExitMenu.enabled = false;
        MainMenuGUI.enabled = true;
        LoadLevelsGUI.enabled = false;
        SaveLevelGUI.enabled = false;
        SaveLevelConfirmationGUI.enabled = false;
        WarningMessageMenu.enabled = false;
    }

    /// <summary>
    /// Runs as a coroutine: shows the message, waits two seconds of game time, then blanks the
    /// label.
    /// </summary>
    IEnumerator ShowWarningText(string text)
    {
        WarningLabel.text = text;
        yield return new WaitForSeconds(2.0f);
        WarningLabel.text = string.Empty;
    }

    /// <summary>
    /// Builds the initial N x N grid from the slider value and places the person.
    /// </summary>
    void BuildGridFirstTime()
    {
        int n = N = (int)sliderSizeGrid.value;
        textSizeGrid.text = "Veľkosť:" + n + "x" + n;
        for (int x = 0; x < n; x++)
        {
            for (int z = 0; z < n; z++)
            {
                SetPlane(x, z);
            }
        }
        // Planes[1, 0] must exist here, so the slider has to start at 2 or more. The side argument
        // -1 plus the constructor's three right turns leaves side at 2.
        Person_Object = new Person(1, 0, -1, Planes[1, 0], Person_Template);
    }

    /// <summary>
    /// Creates one cell's ground at (-X*width, Height_Y, Z*width), so the grid grows along negative
    /// x and positive z. For example, X=3, Z=1 lands at (-6, 0.1, 2).
    /// </summary>
    void SetPlane(int X, int Z)
    {
        GameObject tempPlane = (GameObject)Instantiate(Plane_Template, new Vector3(-X * width, Height_Y, Z * width), Quaternion.identity);
        tempPlane.name = "Plane " + X + " " + Z;
        tempPlane.tag = "Plane";
        // Replaces the array entry without touching any earlier cell object there. LoadLevel
        // destroys old cells first, and BuildGrid fills only indices outside the previous size.
        Planes[X, Z] = new TemplatePlane(X, Z, tempPlane, Aple, PlaneRoad_Template, SpotLight_Template);

    }

    /// <summary>
    /// Left click applies the selected tool forwards and right click applies it backwards. Road
    /// toggling is the same on both buttons.
    /// </summary>
    void Update()
    {
        // Menus set this flag so clicks behind an open dialog do not edit the grid.
        if (!isOpenMenu)
        {
            if (Input.GetMouseButtonDown(0))
            {
                RaycastHit hit;
                hit = new RaycastHit();
                if (Physics.Raycast(MainCamera.ScreenPointToRay(Input.mousePosition), out hit))
                {
                    // Reverses SetPlane's placement. A cell at X=3 sits at x=-6: -1*(-6)=6 and
                    // 6/2=3. The z position 2 gives 2/2=1.
                    int x = -1 * (int)hit.transform.position.x / width, y = (int)hit.transform.position.z / width;
                    // SetApple adds one fruit per click and wraps 9 back to 0.
                    if (selectedApple) { Planes[x, y].SetApple(); }
                    if (selectedRoad) { Planes[x, y].SwitchGround(); }
                    // Clicking the person's own cell turns it right; clicking any other cell moves
                    // the person there.
                    if (selectedPerson) // RIGHT
                    {
                        if (Planes[x, y].isPerson) { Person_Object.SetSideRight(); }
                        else { Person_Object.SetPosition(x, y, Planes[x, y]); }
                    }
                }
            }

            if (Input.GetMouseButtonDown(1))
            {
                RaycastHit hit;
                hit = new RaycastHit();
                if (Physics.Raycast(MainCamera.ScreenPointToRay(Input.mousePosition), out hit))
                {
                    int x = -1 * (int)hit.transform.position.x / width, y = (int)hit.transform.position.z / width;
                    // Net effect is one fruit fewer, wrapping downward. From 5: minus 2 gives 3,
                    // SetApple makes 4. From 0: minus 2 gives -2, which is replaced by 8, and
                    // SetApple makes 9.
                    if (selectedApple) { Planes[x, y].count -= 2; if (Planes[x, y].count == -2) { Planes[x, y].count = 8; } Planes[x, y].SetApple(); }
                    if (selectedRoad) { Planes[x, y].SwitchGround(); }
                    if (selectedPerson)// LEFT
                    {
                        // Clicking the person's own cell turns it left instead of right.
                        if (Planes[x, y].isPerson) { Person_Object.SetSideLeft(); }
                        else { Person_Object.SetPosition(x, y, Planes[x, y]); }
                    }
                }
            }
        }

    }

    /// <summary>
    /// Validates the level before saving. Returns true only if at least one live cell has fruit and
    /// each fruit cell can be reached from the person's cell by stepping between orthogonally
    /// adjacent road cells. Returns false on the first unreachable fruit.
    /// </summary>
    bool TestGridRoadPersonToApples()
    {
        // Read from the slider, which BuildGrid and LoadLevel keep equal to N.
        int Size = (int)sliderSizeGrid.value;//Real Size Data
        //finding neighbours for each road
        for (int x = 0; x < Size; x++)
        {
            for (int z = 0; z < Size; z++)
            {
                TemplatePlane TempPlane = Planes[x, z];
                // Links are rebuilt from scratch on every check, so roads toggled since the last
                // check leave no stale links.
                TempPlane.Neighbours = new List<Neighbour>();
                // Only road cells get links, and AddNeighbour links only to road cells, so the
                // searched graph is the road network. Fruit cells and the person's cell are part
                // of it because SetApple and SetPosition turn them into roads.
                if (TempPlane.isRoad) {
                    // Four-way adjacency with every edge costing 10. The bounds checks skip the
                    // missing sides of border cells.
                    if (z != 0) { TempPlane.AddNeighbour(Planes[x, z - 1], 10); }	//zakladne hodnoty setPrice
                    if (z != (Size - 1)) { TempPlane.AddNeighbour(Planes[x, z + 1], 10); }
                    if (x != 0) { TempPlane.AddNeighbour(Planes[x - 1, z], 10); }
                    if (x != (Size - 1)) { TempPlane.AddNeighbour(Planes[x + 1, z], 10); }
                }
            }
        }
        //DIJKSTRA for ROADS
        bool anyApple = false; //zame minimaly jedneho jablka v testovanom objekte
        // Every search starts from the person's current cell.
        TemplatePlane Start = Person_Object.ParentPlane;
        for (int x = 0; x < Size; x++)
        {
            for (int z = 0; z < Size; z++)
            {
                TemplatePlane target = Planes[x, z];
                // Any nonzero count marks a fruit cell.
                if (target.count != 0)  //ak je jablko v somali poli
                {
                    anyApple = true;
                    TemplatePlane ciel = target;
                    // The search writes price, parent and heuristicka_cena onto the shared cells,
                    // so prices are cleared before each target's search.
                    for (int P_x = 0; P_x < Size; P_x++)
                    {
                        for (int P_z = 0; P_z < Size; P_z++)
                        {
                            Planes[P_x, P_z].price = int.MaxValue;
                        }
                    }
                    // The start's queue key is only the distance estimate to this target.
                    Start.heuristicka_cena = Start.VzdialenostKCielu(ciel);
                    // A fresh queue for each target. The queue keeps cells ordered by
                    // heuristicka_cena.
                    SortedPriorityQueueWithHeuristicPrice Q = new SortedPriorityQueueWithHeuristicPrice();
                    Q.Add(Start);
                    bool find = false;
                    // Pops the cell with the lowest key each round. The search ends when the
                    // target is popped or the queue runs dry.
                    while (Q.length() != 0)
                    {
                        TemplatePlane current = Q.min();
                        Q.remove_min();
                        // Cells are compared by reference, so reaching this exact cell object
                        // counts as success.
                        if (current == ciel) { find = true; break; }		 //nasiel cestu           
                        foreach (Neighbour neighbor in current.Neighbours)
                        {
                            // GetPrice gives the edge cost stored in current's link list, which is
                            // 10 for each linked cell.
                            int newPrice = current.price + current.GetPrice(neighbor.n);
                            // A neighbour is updated only when the new cost is strictly lower. Its
                            // key becomes cost plus estimate, and a cell already in the queue is
                            // not added twice and keeps its place.
                            if (neighbor.n.price > newPrice)
                            {
                                neighbor.n.price = newPrice;
                                neighbor.n.heuristicka_cena = newPrice + neighbor.n.VzdialenostKCielu(ciel);
                                neighbor.n.parent = current;
                                if (!Q.data.Contains(neighbor.n)) { Q.Add(neighbor.n); }
                            }
                        }
                    }
                    // One unreachable fruit fails the whole level.
                    if(!find) { return false;}
                }
            }
        }
        //testing fruits if exist
        if (!anyApple) {return false;}

        // Reached only when at least one fruit exists and every fruit search found its target.
        return true;
    }

    /// <summary>
    /// Opens the save dialog if the level passes validation, otherwise shows the warning canvas.
    /// Either way the main GUI stays hidden and editing is blocked.
    /// </summary>
    public void SaveLevelPress()
    {
        SetDefaultCanvas();
        isOpenMenu = true;//pri ukladani
        MainMenuGUI.enabled = false;

        if (TestGridRoadPersonToApples())
        {
            SaveLevelGUI.enabled = true;
            if(LevelFullPath != string.Empty)
            {
                // Prefills the name of the level last loaded or saved. For example,
                // "./LevelsGame2/forest.txt" becomes "forest".
                SaveLevelNewName.text = LevelFullPath.Replace(LevelPathDir, string.Empty).Replace(".txt", string.Empty);
            }
          
        }
        else { WarningMessageMenu.enabled = true; }

    }

    /// <summary>
    /// Lists the existing level files and compares the typed name with each stripped file name,
    /// case-sensitively. A new name is written at once and the menus close. A taken name opens the
    /// confirmation canvas on top of the still-open save dialog.
    /// </summary>
    public void SaveLevel() //ak chce ulozit - ked sa stlaci tlacidlo ulozit level v SaveLevelGUI
    {
        bool NameExists = false;

        LevelPaths = new List<string>();
        LevelPaths.Clear();
        // The level directory must already exist, since Directory.GetFiles throws for a missing
        // directory.
        LevelPaths.AddRange(Directory.GetFiles(LevelPathDir, "*.txt"));
        if (LevelPaths.Count > 0)
        {
            foreach (string path in LevelPaths)
            {
                if (SaveLevelNewName.text == path.Replace(LevelPathDir, string.Empty).Replace(".txt", string.Empty)) { NameExists = true; break; }
            }
        }
        if (!NameExists) { SaveLevelFile(); SetDefaultCanvas(); } // OBLBEHNE ULOZENIE
        else {
            SaveLevelConfirmationGUI.enabled = true; }
    }

    /// <summary>
    /// Closes only the confirmation, leaving the save dialog open so another name can be typed.
    /// </summary>
    public  void CancelConfirmation() { SaveLevelConfirmationGUI.enabled = false; } // ZRUSI CONFIRMATION         

    /// <summary>
    /// Writes the level as one key=value line per fact. SizeGrid comes first because LoadLevel
    /// rebuilds the grid when it meets that key, which would wipe any roads or fruit read before
    /// it.
    /// </summary>
    private  void SaveLevelFile()
    {
        List<string> templateFile = new List<string>();
        templateFile.Add("SizeGrid=" + N);

        templateFile.Add("PersonX=" + Person_Object.x);

        // The person's y holds its z index.
        templateFile.Add("PersonZ=" + Person_Object.y);

        templateFile.Add("Side=" + Person_Object.side);

        // Whichever limit is active gets the typed number and the other is written as -1, which
        // LoadLevel treats as unset.
        if (TimeToggle.isOn) { templateFile.Add("Time=" + inputFieldNumber.text); templateFile.Add("Attempts=" + -1); }
        else { templateFile.Add("Time=" + -1); templateFile.Add("Attempts=" + inputFieldNumber.text); }

        // Only the live N x N cells are written; cells removed by shrinking keep their old state.
        for (int x = 0; x < N; x++)
        {
            for (int z = 0; z < N; z++)
            {
                if (Planes[x, z] != null)
                {
                    // Cells are written as x#z. Fruit is written as count#x#z, followed by a
                    // SetSpotlight line that LoadLevel has no branch for; the light comes back on
                    // through SetApple instead.
                    if (Planes[x, z].isRoad) { templateFile.Add("SetRoad=" + Planes[x, z].x + "#" + Planes[x, z].y); }
                    if (Planes[x, z].count > 0)
                    {
                        templateFile.Add("SetApple=" + Planes[x, z].count + "#" + Planes[x, z].x + "#" + Planes[x, z].y);
                        templateFile.Add("SetSpotlight=" + Planes[x, z].x + "#" + Planes[x, z].y);
                    }

                }
            }

        }

        // Remembered so the next SaveLevelPress can prefill this name.
        LevelFullPath = LevelPathDir + SaveLevelNewName.text + ".txt";
        // File.WriteAllLines replaces any existing file with the same path.
        System.IO.File.WriteAllLines(LevelFullPath, templateFile.ToArray());
        StartCoroutine(ShowWarningText("Uložené " + SaveLevelNewName.text));

    }
    
    /// <summary>
    /// Reached only after the user confirms overwriting an existing name.
    /// </summary>
    public void ConfirmationPressed() { SaveLevelFile(); SetDefaultCanvas(); } //KEDZE TO UZ JE ZAPLACNUTE TAK SA HODNOTY ULOZIA

    //EXIT
    public void ExitMenuPressed()
    {
        // Opens the exit dialog and blocks grid edits behind it.
        SetDefaultCanvas();
        isOpenMenu = true;        
        MainMenuGUI.enabled = false;
        ExitMenu.enabled = true;
    }

    /// <summary>
    /// Switches scenes by name; edits not yet saved are dropped.
    /// </summary>
    public void ExitGame() { SceneManager.LoadScene("StartMenu"); }//Load except Menu Scene

    //LOAD
    public void LoadLevelPress()
    {
        // Opens the load dialog and fills the dropdown from the .txt files, in the same order as
        // LevelPaths, so a dropdown index maps directly to a path.
        SetDefaultCanvas();
        isOpenMenu = true;
        MainMenuGUI.enabled = false;
        LoadLevelsGUI.enabled = true; //OTVORI MENU

        LevelPaths = new List<string>();
        LevelPaths.Clear();
        LevelPaths.AddRange(Directory.GetFiles(LevelPathDir, "*.txt"));
        // Cleared first so reopening the dialog does not append duplicate entries.
        LevelsDropDown.options.Clear();
        if (LevelPaths.Count > 0)
        {
            foreach (string path in LevelPaths)
            {
                LevelsDropDown.options.Add(new Dropdown.OptionData() { text = path.Replace(LevelPathDir, string.Empty).Replace(".txt", string.Empty) });
            }
            // Assigning 1 first guarantees the assignment of 0 is a change, which makes the
            // dropdown redraw its caption for the new options.
            LevelsDropDown.value = 1; LevelsDropDown.value = 0; //TOTO REFRESHNE HODNOTY A DIA ICON INAK STALO JE TU TEKST A HORE PRAZDY BIN
        }

    }

    /// <summary>
    /// Loads the selected level file. It resets the person's facing, applies each line in order,
    /// then places the person once all cells exist, and finally closes the menus.
    /// </summary>
    public void LoadLevel()
    {
        int PersonX = 0, PersonZ = 0;
        if (LevelPaths.Count == 0) { return; } // no level files to load

        // Index comes from the dropdown, which LoadLevelPress filled in LevelPaths order.
        LevelFullPath = LevelPaths[LevelsDropDown.value];

        // Brings side back to 0 before the file's Side is applied. From side s, 4 - s right turns
        // wrap to 0: side 2 goes 3 then 0, and side 0 makes a full circle.
        int oldSide = Person_Object.side;
        for (int i = 0; i < (4 - oldSide); i++)
        {
            Person_Object.SetSideRight();
        } // reset the side

        // Each line is handled on its own. Keys can appear in any order, except that SizeGrid must
        // come before the cell lines.
        List<string> temp = new List<string>(System.IO.File.ReadAllLines(LevelFullPath));
        foreach (string line in temp)
        {
            // Spaces are removed so "SizeGrid = 4" parses the same as "SizeGrid=4".
            string tempReplaceLine = line.Replace(" ", string.Empty);
            // A bad line, such as a non-number, a missing # part or an index outside the array,
            // throws and is skipped by the empty catch. Later lines still load.
            try
            {
                if (tempReplaceLine.Contains("SizeGrid="))
                {
                    N = Convert.ToInt32(tempReplaceLine.Replace("SizeGrid=", string.Empty));
                    textSizeGrid.text = "Veľkosť:" + N + "x" + N;
                    sliderSizeGrid.value = N;
                    // Centres the camera over the grid: with N=4 the cells span x 0..-6 and z
                    // 0..6, and the camera goes to (-3, 14, 3).
                    MainCamera.transform.position = new Vector3(-(N - 1), DefaultHeightCamera + N, N - 1);

                    //remove planes is forward
                    for (int a = 0; a < 10; a++)
                    {
                        for (int b = 0; b < 10; b++)
                        {
                            try
                            {
                                // Every slot of the 10x10 array is tried. Null slots throw and the
                                // exception is swallowed.
                                Planes[a, b].DestroyAll();
                            }
                            catch
                            { }
                        }
                    }
                    // The person's cell is gone too, so SetPosition below does not redraw its fruit.
                    Person_Object.ParentPlane = null;
                    //ADD PLANES AS REQUIRED IN FILE
                    for (int x = 0; x < N; x++)
                    {
                        for (int z = 0; z < N; z++)
                        {
                            try
                            {
                                // Fresh cells start as plain ground with no fruit, so only the
                                // file's lines decide roads and fruit.
                                SetPlane(x, z);
                            }
                            catch
                            { }
                        }
                    }
                    
                }
                // Person coordinates are only stored here and applied after the loop, so the
                // cell's roads and fruit are already loaded when the person arrives.
                if (tempReplaceLine.Contains("PersonX="))
                {
                    PersonX = Convert.ToInt32(tempReplaceLine.Replace("PersonX=", string.Empty));
                }
                if (tempReplaceLine.Contains("PersonZ="))
                {
                    PersonZ = Convert.ToInt32(tempReplaceLine.Replace("PersonZ=", string.Empty));
                }
                if (tempReplaceLine.Contains("Side="))
                {
                    int side = Convert.ToInt32(tempReplaceLine.Replace("Side=", string.Empty));
                    // Side is applied as that many right turns starting from 0.
                    for (int i = 0; i < side; i++) { Person_Object.SetSideRight(); }
                }
                if (tempReplaceLine.Contains("Attempts="))
                {
                    int val = Convert.ToInt32(tempReplaceLine.Replace("Attempts=", string.Empty));
                    // -1 marks the unused limit, which then leaves both the toggle and the text
                    // untouched.
                    if (val != -1)
                    {
                        inputFieldNumber.text = val.ToString();
                        AttemptsToggle.isOn = true;
                        
                    }
                }
                if (tempReplaceLine.Contains("Time="))
                {
                    int val = Convert.ToInt32(tempReplaceLine.Replace("Time=", string.Empty));
                    if (val != -1)
                    {
                        inputFieldNumber.text = val.ToString();
                        TimeToggle.isOn = true;
                    }
                }
                if (tempReplaceLine.Contains("SetRoad="))
                {
                    string[] parts = tempReplaceLine.Replace("SetRoad=", string.Empty).Split('#');
                    // Coordinates are read in x#z order, as SaveLevelFile writes them.
                    Planes[Convert.ToInt32(parts[0]), Convert.ToInt32(parts[1])].SetRoad();
                }
                if (tempReplaceLine.Contains("SetApple="))
                {
                    string[] parts = tempReplaceLine.Replace("SetApple=", string.Empty).Split('#');
                    // Set one below the saved count because SetApple adds one. "SetApple=3#2#1"
                    // sets count 2 on cell (2,1), and SetApple raises it to 3 and draws three
                    // fruits.
                    Planes[Convert.ToInt32(parts[1]), Convert.ToInt32(parts[2])].count =  Convert.ToInt32(parts[0])-1;
                    Planes[Convert.ToInt32(parts[1]), Convert.ToInt32(parts[2])].SetApple();
                }
            }
            catch
            { }

        }
        // Redraws fruit on the person's cell at the raised height. A file without PersonX or
        // PersonZ leaves that coordinate at 0.
        Person_Object.SetPosition(PersonX, PersonZ, Planes[PersonX, PersonZ]);//Default Place of Person
        
        SetDefaultCanvas();
        StartCoroutine(ShowWarningText("Načítané"));
    }

    /// <summary>
    /// Resizes the live grid to the slider value one L-shaped border layer at a time, and moves the
    /// camera to the new centre.
    /// </summary>
    public  void BuildGrid()
    {
        int Lastsize = N;
        int CurrentSize = N = (int)sliderSizeGrid.value;
        textSizeGrid.text = "Veľkosť:" + CurrentSize + "x" + CurrentSize;
        MainCamera.transform.position = new Vector3(-(CurrentSize - 1), DefaultHeightCamera + CurrentSize, CurrentSize - 1);
        if (CurrentSize < Lastsize)
        {
            int maxDeep = Lastsize - CurrentSize;

            for (int deep = 1; deep <= maxDeep; deep++)
            {
                // Each layer is one row plus one column at index Lastsize-deep. Going from 5 to 3,
                // deep 1 removes z=4 for x 4..0 and x=4 for z 3..0, then deep 2 removes index 3
                // the same way.
                for (int i = Lastsize - deep; i >= 0; i--) { Planes[i, Lastsize - deep].DestroyAll(); }
                for (int i = Lastsize - deep - 1; i >= 0; i--) { Planes[Lastsize - deep, i].DestroyAll(); }
            }
            // A person standing in the removed border moves to the nearest live cell; its old cell
            // is gone, so it is not redrawn.
            if (Person_Object.x >= CurrentSize || Person_Object.y >= CurrentSize)
            {
                // Each coordinate is clamped separately: a person at (4,1) shrinking to size 3
                // moves to (2,1).
                int px = Math.Min(Person_Object.x, CurrentSize - 1), pz = Math.Min(Person_Object.y, CurrentSize - 1);
                Person_Object.ParentPlane = null;
                Person_Object.SetPosition(px, pz, Planes[px, pz]);
            }
        }
        else
        {
            int maxDeep = CurrentSize - Lastsize;
            for (int deep = 1; deep <= maxDeep; deep++)
            {
                // Mirrors the shrink loop. Going from 3 to 5, deep 1 creates the layer at index 4
                // and deep 2 the layer at index 3. When the sizes are equal, maxDeep is 0 and
                // nothing changes.
                for (int i = CurrentSize - deep; i >= 0; i--) { SetPlane(i, CurrentSize - deep); }
                for (int i = CurrentSize - deep - 1; i >= 0; i--) { SetPlane(CurrentSize - deep, i); }
            }
        }
    }

    //Select Method
    public void SelectPerson() 
    { 
        // Each Select method sets exactly one tool flag and shows only the matching highlight
        // image.
        selectedApple = false; 
        selectedPerson = true; 
        selectedRoad = false;
        SelectedImageApple.enabled = false;
        SelectedImageRoad.enabled = false;
        SelectedImagePerson.enabled = true;
    }

    public void SelectRoad() 
        { 
        selectedApple = false; 
        selectedPerson = false; 
        selectedRoad = true;
        SelectedImageApple.enabled = false;
        SelectedImageRoad.enabled = true;
        SelectedImagePerson.enabled = false;
    }
    public void SelectApple() 
    { 
        selectedApple = true; 
        selectedPerson = false; 
        selectedRoad = false;
        SelectedImageApple.enabled = true;
        SelectedImageRoad.enabled = false;
        SelectedImagePerson.enabled = false;
    }

    //DATA OBJECTS OUTSIDE
    public class TemplatePlane
    {
        /// <summary>
        /// Grid indices of the cell; y is the index along world z.
        /// </summary>
        public int x { get; set; }
        public int y { get; set; }
        /// <summary>
        /// Search cost from the start cell; int.MaxValue marks a cell not yet reached.
        /// </summary>
        public int price;

        /// <summary>
        /// The cell this one was last reached from during a search.
        /// </summary>
        public TemplatePlane parent;
        public List<Neighbour> Neighbours;
        
        /// <summary>
        /// Ordering key in SortedPriorityQueueWithHeuristicPrice: cost so far plus the
        /// VzdialenostKCielu estimate.
        /// </summary>
        public double heuristicka_cena;

        /// <summary>
        /// Fruit count, from 0 to 9 after SetApple. Callers lower it by one before calling SetApple
        /// when they only want a redraw.
        /// </summary>
        public int count { get; set; }

        /// <summary>
        /// Fruit objects currently drawn. SwitchGround refuses to toggle while the list is not
        /// empty.
        /// </summary>
        public List<GameObject> Apples;
        public bool isRoad;
        public bool isTreasure;
        /// <summary>
        /// Set and cleared only by Person.SetPosition; it raises the fruit above the figure and
        /// blocks SwitchGround.
        /// </summary>
        public bool isPerson;

        public GameObject Ground;

        public Material PlaneMaterial;
        public Material RoadMaterial;
        public GameObject Aple;
        public GameObject SpotLight;

        /// <summary>
        /// Wraps one ground object and creates the cell's spotlight. The light stays hidden until
        /// SetApple gives the cell fruit.
        /// </summary>
        public TemplatePlane(int x, int y, GameObject Plane, GameObject Aple, GameObject Road, GameObject SpotLight_Template)
        {
            this.x = x;
            this.y = y;
            this.Ground = Plane;
            this.Aple = Aple;
            // The ground's own material is kept so SetPlane can restore it after the cell was a
            // road.
            this.PlaneMaterial = Plane.GetComponent<Renderer>().material;
            this.RoadMaterial = Road.GetComponent<Renderer>().material;
            Apples = new List<GameObject>();
            Neighbours = new List<Neighbour>();
            isTreasure = isRoad = isPerson = false;
            count = 0;
            heuristicka_cena = 0;

            //spotlight
            this.SpotLight = (GameObject)Instantiate(SpotLight_Template, new Vector3(-1f * x * 2, 5f, y * 2f), Quaternion.identity);
            this.SpotLight.transform.Rotate(90, 0,0);
            SpotLight.name = "SpotLight " + x + " " + y;
            SpotLight.tag = "SpotLight";
            SpotLight.SetActive(false);
        }

        public void SetRoad()
        {
            isRoad = true;
            Ground.GetComponent<Renderer>().material = RoadMaterial;
        }
        
        /// <summary>
        /// Linear scan of this cell's links; returns 0 when the given cell is not linked.
        /// </summary>
        public int GetPrice(TemplatePlane sused) { foreach (Neighbour n in Neighbours) { if (sused == n.n) { return n.price; } } return 0; }
        
        /// <summary>
        /// Links only road cells. It also resets the neighbour's price to int.MaxValue as a side
        /// effect.
        /// </summary>
        public void AddNeighbour(TemplatePlane N, int price)
        {
            if (N.isRoad)
            {
                N.price = int.MaxValue;
                Neighbours.Add(new Neighbour(N, price));
            }

        }

        /// <summary>
        /// Equals 10 times the larger axis distance. With dx=3 and dy=1 it gives 40 - 10 = 30.
        /// </summary>
        public double VzdialenostKCielu(TemplatePlane ciel)
        {
            int dx = Math.Abs(this.x - ciel.x), dy = Math.Abs(this.y - ciel.y);

            return 10 * (dx + dy) - 10 * System.Math.Min(dx, dy);
        }

        /// <summary>
        /// Turns the cell back into plain ground by restoring its saved material. No object is
        /// instantiated.
        /// </summary>
        public void SetPlane()
        {
            isRoad = false;
            Ground.GetComponent<Renderer>().material = PlaneMaterial;
        }

        public void SwitchGround()
        {
            // Cells with the person or with fruit cannot be toggled, so they always stay roads.
            if (!isPerson && Apples.Count == 0)//pokial tam neni osoba alebo nie je level OK
            {
                if (isRoad) { SetPlane(); }
                else { SetRoad(); }
            }
        }

        /// <summary>
        /// Destroys every fruit object and empties the list so it matches an empty cell.
        /// </summary>
        public void DestroyApples()
        {
            foreach (GameObject apple in Apples) { UnityEngine.Object.Destroy(apple); }
            Apples.Clear();
        }

        /// <summary>
        /// Destroys the ground, fruit and spotlight. The TemplatePlane object itself stays in the
        /// array.
        /// </summary>
        public void DestroyAll() // later when destroyed grid
        {

            UnityEngine.Object.Destroy(Ground);
            DestroyApples();
            UnityEngine.Object.Destroy(SpotLight);
        }

        //SHAPE OF APPLES
        public void SetApple()
        {
            // Fruit can only sit on a road, so a ground cell becomes a road first.
            if (!isRoad) { SetRoad(); }   //first need add road 

            // Positions use -x*10*0.2 = -x*2, matching the cell centres, and the scale 0.2*400
            // gives 80 on each axis.
            float mySize = 0.2f;
            // Repeated calls cycle 0, 1, ... 9, 0.
            count++;
            if (count == 10) { count = 0; }
            // The spotlight is on exactly when the cell has fruit.
            if (count == 0) { SpotLight.SetActive(false); }
            else { SpotLight.SetActive(true); }
            float HeightApple = 0.5f;
            // Raised so fruit shows above the person figure on its cell.
            if (isPerson) { HeightApple = 2.5f; }

            // Old fruit is cleared before drawing so the list never mixes two counts.
            DestroyApples();
            // Cases 1 to 9 each create that many fruits. Any other count leaves the cell without
            // fruit objects.
            switch (count)
            {
                // One fruit at the cell centre.
                case 1:
                    {
                        GameObject temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize, HeightApple, y * 10f * mySize), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 1";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        break;
                    }
                case 2:
                    {
                        // Two fruits on opposite diagonal offsets of 0.5.
                        GameObject temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize + 0.5f, HeightApple, y * 10f * mySize + 0.5f), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 1";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize - 0.5f, HeightApple, y * 10f * mySize - 0.5f), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 2";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        break;
                    }
                // The two diagonal fruits plus one at the centre.
                case 3:
                    {
                        GameObject temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize + 0.5f, HeightApple, y * 10f * mySize + 0.5f), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 1";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize - 0.5f, HeightApple, y * 10f * mySize - 0.5f), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 2";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize, HeightApple, y * 10f * mySize), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 3";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        break;
                    }
                // Four fruits, one at each corner offset.
                case 4:
                    {
                        GameObject temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize + 0.5f, HeightApple, y * 10f * mySize + 0.5f), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 1";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize - 0.5f, HeightApple, y * 10f * mySize - 0.5f), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 2";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize - 0.5f, HeightApple, y * 10f * mySize + 0.5f), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 3";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize + 0.5f, HeightApple, y * 10f * mySize - 0.5f), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 4";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        break;
                    }
                // The four corners plus the centre.
                case 5:
                    {
                        GameObject temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize + 0.5f, HeightApple, y * 10f * mySize + 0.5f), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 1";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize - 0.5f, HeightApple, y * 10f * mySize - 0.5f), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 2";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize - 0.5f, HeightApple, y * 10f * mySize + 0.5f), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 3";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize + 0.5f, HeightApple, y * 10f * mySize - 0.5f), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 4";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize, HeightApple, y * 10f * mySize), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 5";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        break;
                    }
                // The four corners plus two fruits offset along x only.
                case 6:
                    {
                        GameObject temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize + 0.5f, HeightApple, y * 10f * mySize + 0.5f), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 1";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize - 0.5f, HeightApple, y * 10f * mySize - 0.5f), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 2";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize - 0.5f, HeightApple, y * 10f * mySize + 0.5f), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 3";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize + 0.5f, HeightApple, y * 10f * mySize - 0.5f), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 4";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize - 0.5f, HeightApple, y * 10f * mySize), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 5";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize + 0.5f, HeightApple, y * 10f * mySize), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 6";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        break;
                    }
                // The six-fruit pattern plus the centre.
                case 7:
                    {
                        GameObject temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize + 0.5f, HeightApple, y * 10f * mySize + 0.5f), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 1";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize - 0.5f, HeightApple, y * 10f * mySize - 0.5f), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 2";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize - 0.5f, HeightApple, y * 10f * mySize + 0.5f), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 3";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize + 0.5f, HeightApple, y * 10f * mySize - 0.5f), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 4";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize - 0.5f, HeightApple, y * 10f * mySize), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 5";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize + 0.5f, HeightApple, y * 10f * mySize), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 6";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize, HeightApple, y * 10f * mySize), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 7";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        break;
                    }
                // The four corners plus the midpoints of all four edges.
                case 8:
                    {
                        GameObject temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize + 0.5f, HeightApple, y * 10f * mySize + 0.5f), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 1";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize - 0.5f, HeightApple, y * 10f * mySize - 0.5f), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 2";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize - 0.5f, HeightApple, y * 10f * mySize + 0.5f), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 3";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize + 0.5f, HeightApple, y * 10f * mySize - 0.5f), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 4";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize - 0.5f, HeightApple, y * 10f * mySize), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 5";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize + 0.5f, HeightApple, y * 10f * mySize), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 6";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize, HeightApple, y * 10f * mySize + 0.5f), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 7";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize, HeightApple, y * 10f * mySize - 0.5f), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 8";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        break;
                    }
                // A full 3x3 block: corners, edge midpoints and centre.
                case 9:
                    {
                        GameObject temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize + 0.5f, HeightApple, y * 10f * mySize + 0.5f), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 1";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize - 0.5f, HeightApple, y * 10f * mySize - 0.5f), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 2";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize - 0.5f, HeightApple, y * 10f * mySize + 0.5f), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 3";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize + 0.5f, HeightApple, y * 10f * mySize - 0.5f), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 4";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize - 0.5f, HeightApple, y * 10f * mySize), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 5";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize + 0.5f, HeightApple, y * 10f * mySize), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 6";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize, HeightApple, y * 10f * mySize + 0.5f), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 7";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize, HeightApple, y * 10f * mySize - 0.5f), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 8";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        temp = (GameObject)Instantiate(Aple, new Vector3(-1f * x * 10f * mySize, HeightApple, y * 10f * mySize), Quaternion.identity);
                        temp.transform.localScale = new Vector3(mySize * 400, mySize * 400, mySize * 400);
                        temp.name = "Apple 9";
                        temp.tag = "Fruit";
                        Apples.Add(temp);
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// A link to an adjacent road cell together with the cost of stepping to it.
    /// </summary>
    public class Neighbour
    {
        /// <summary>
        /// The linked cell; GetPrice finds a link by comparing this reference.
        /// </summary>
        public TemplatePlane n; //neighbour
        public int price;

        public Neighbour(TemplatePlane _n, int _price) { n = _n; price = _price; }
    }

    /// <summary>
    /// The figure the level starts from. It tracks its cell and a facing value from 0 to 3.
    /// </summary>
    public class Person
    {
        /// <summary>
        /// Null means there is no previous cell to restore; LoadLevel and BuildGrid clear it when
        /// that cell is gone.
        /// </summary>
        public TemplatePlane ParentPlane;
        public GameObject Person_Template;
        public int x { get; set; }
        public int y { get; set; }
        public int side { get; set; }

        /// <summary>
        /// SetPosition runs before the turns, so the figure is placed before it rotates.
        /// </summary>
        public Person(int x, int y, int side, TemplatePlane ParentPlane, GameObject Person_Template)
        {
            this.side = side;
            this.Person_Template = Person_Template;
            SetPosition(x, y, ParentPlane);
            // From side -1 the three turns give 0, 1 and 2, rotating the model 270 degrees.
            SetSideRight(); SetSideRight(); SetSideRight(); //default is -1 for better user experience
        }

        /// <summary>
        /// Releases the old cell and claims the new one, then moves the model to the new cell's
        /// centre.
        /// </summary>
        public void SetPosition(int x, int y, TemplatePlane NewParentPlane)
        {
            this.x = x; this.y = y;
            // Lowering count and calling SetApple leaves the count unchanged but redraws the fruit
            // at the height for the cleared isPerson. A count of 3 goes to 2 and back to 3, with
            // the fruit lowered to 0.5.
            if (ParentPlane != null)
            {
                ParentPlane.isPerson = false;
                ParentPlane.count--;
                ParentPlane.SetApple();
            }
            ParentPlane = NewParentPlane;
            ParentPlane.isPerson = true;
            // The same redraw on the new cell, now at the raised height. A fruitless cell goes
            // from -1 back to 0.
            ParentPlane.count--;
            ParentPlane.SetApple();
            ParentPlane.SetRoad();
            // Model position uses a literal spacing of 2 and sits just above the ground.
            Person_Template.transform.position = new Vector3(-1f * x * 2, 0.2f, y * 2f);

        }

        /// <summary>
        /// Side wraps within 0 to 3 and the model turns 90 degrees about y per step: left from 0
        /// gives 3, right from 3 gives 0.
        /// </summary>
        public void SetSideLeft() { side--; if (side == -1) { side = 3; } Person_Template.transform.Rotate(0, -90, 0); }
        public void SetSideRight() { side++; if (side == 4) { side = 0; } Person_Template.transform.Rotate(0, 90, 0); }

    }

    /// <summary>
    /// A list kept sorted ascending by heuristicka_cena, with the minimum at index 0.
    /// </summary>
    class SortedPriorityQueueWithHeuristicPrice
    {
        public List<TemplatePlane> data;
        public SortedPriorityQueueWithHeuristicPrice() { data = new List<TemplatePlane>(); }
        public int length() { return data.Count; }
        /// <summary>
        /// Walks back from the end past larger keys, so equal keys stay in insertion order. With
        /// keys [10, 20, 20, 30], adding 20 stops at index 3, after both 20s.
        /// </summary>
        public void Add(TemplatePlane tempVrch)
        {
            int index = length();
            while ((index > 0) && (tempVrch.heuristicka_cena < (data[index - 1].heuristicka_cena)))
            { index--; }
            data.Insert(index, tempVrch);
        }

        /// <summary>
        /// Compares by reference; the search calls data.Contains directly, which also compares by
        /// reference.
        /// </summary>
        public bool Contains(TemplatePlane vrchol)
        {
            foreach (TemplatePlane a in data)
            {
                if (a == vrchol) { return true; }
            }
            return false;
        }

        /// <summary>
        /// Returns null when the queue is empty instead of throwing.
        /// </summary>
        public TemplatePlane min()
        {
            if (data.Count == 0)
                return null;
            return data[0];
        }

        /// <summary>
        /// Does nothing on an empty queue.
        /// </summary>
        public void remove_min()
        {
            if (length() != 0)
                data.RemoveAt(0);
        }

    }
}
