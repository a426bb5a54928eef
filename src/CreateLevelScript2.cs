/*
 * Drives a grid level editor: mouse clicks on cell objects place road tiles, rotatable treasures
 * and one rotatable person, and menu canvases save the layout to a text file or load one back.
 * Each cell is a TemplatePlane kept in a fixed 10 by 10 array, and only the first N by N entries
 * are live; the slider sets N, and BuildGrid adds or destroys outer rings of cells. Before a save,
 * an A* search over road cells must reach every treasure from the person's cell, entering each
 * treasure only from the one neighbour cell its side value selects. Opening a menu sets
 * isOpenMenu, which stops mouse edits until SetDefaultCanvas restores the main canvas. Saved files
 * hold one key=value line per setting or cell, with '#' separating coordinates and side.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.IO;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class CreateLevelScript2 : MonoBehaviour
{
    //defaulty
    int width = 2, N=3, DefaultHeightCamera = 10;
    float Height_Y = 0.1f;
    bool selectedPerson = true;

    /// <summary>
    /// Fixed at 10 by 10 in Start, so a grid size above 10 cannot be built; destroyed cells keep
    /// their entries here.
    /// </summary>
    TemplatePlane[,] Planes;
    public Slider sliderSizeGrid;
    public Text textSizeGrid;
    public GameObject Plane_Template;
    public GameObject PlaneRoad_Template;
    public GameObject Treasure;
    public GameObject Person_Template;
    public Camera MainCamera;
    Person Person_Object;
    public Image SelectedImagePerson;
    public Image SelectedImageRoad;
    public Image SelectedImageTreasure;

    public Toggle TimeToggle;
    public Toggle AttemptsToggle;
    public InputField inputFieldNumber;
    public GameObject SpotLight_Template;




    //menu
    public Canvas MainMenuGUI, LoadLevelsGUI, SaveLevelGUI, ExitMenu, SaveLevelConfirmationGUI, WarningMessageMenu;
    public InputField SaveLevelNewName;
    public Dropdown LevelsDropDown;
    public Text WarningLabel;
    string LevelPathDir, LevelFullPath;
    List<string> LevelPaths;
    /// <summary>
    /// Set to true by every menu-opening handler and cleared only by SetDefaultCanvas; Update
    /// ignores clicks while it is true.
    /// </summary>
    bool isOpenMenu;
    void Start()
    {
        // Relative path, so it resolves against the process working directory; Directory.GetFiles
        // throws if the folder does not exist.
        LevelPathDir = "./LevelsGame1/";
        LevelFullPath = string.Empty;

        this.Planes = new TemplatePlane[10, 10];
        SelectedImageTreasure.enabled=false;
        SelectedImageRoad.enabled=false;
        // The person tool starts selected, which matches the initial value of selectedPerson.
        SelectedImagePerson.enabled=true;

        BuildGridFirstTime();
        SetDefaultCanvas();
    }
    /// <summary>
    /// Closes every overlay canvas, shows the main menu and re-enables editing; each menu handler
    /// calls it first and then opens its own canvas.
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
    /// Reads N from the slider and builds the first grid. It must run before the Person is created,
    /// because the person is placed on Planes[1, 0].
    /// </summary>
    void BuildGridFirstTime(){
        int n = N = (int)this.sliderSizeGrid.value;
        this.textSizeGrid.text = "Veľkosť:" + n.ToString() + "x" + n.ToString();
        for (int i = 0; i < n; i++)
        {
            for (int ii = 0; ii < n; ii++)
            {
                SetPlane(i, ii);
            }
        }

        // The constructor begins at side -1 and turns right three times, so the person starts at
        // side 2.
        Person_Object = new Person(1, 0, -1,this.Planes[1, 0],this.Person_Template);
    }
    /// <summary>
    /// Creates the visible cell object plus a TemplatePlane, which creates its own treasure and
    /// spotlight objects; the tag "Plane" and the name "Plane X Z" identify it in the scene.
    /// </summary>
    void SetPlane(int X, int Z)
    {
        GameObject tempObject;

        // X is negated, so the grid grows toward negative world x; for X=3, Z=1 the cell sits at
        // (-6, 0.1, 2).
        tempObject = (GameObject)Instantiate(this.Plane_Template, new Vector3(-(X * width), Height_Y, Z * width), Quaternion.identity);
        tempObject.name = "Plane " + X.ToString() + " " + Z.ToString();
        tempObject.tag="Plane";
        this.Planes[X, Z] = new TemplatePlane(X, Z, tempObject, this.Treasure,this.PlaneRoad_Template,this.SpotLight_Template);
    }
    /// <summary>
    /// Each frame, a click casts a ray from the camera, turns the hit object's position back into
    /// grid indices and applies the current tool: the left button places or turns right, and the
    /// right button removes or turns left.
    /// </summary>
    void Update()
    {
        if (!isOpenMenu)
        {
            if (Input.GetMouseButtonDown(0))
            {
                RaycastHit hit = new RaycastHit();
                Ray ray = this.MainCamera.ScreenPointToRay(Input.mousePosition);

                if (Physics.Raycast(ray, out hit))
                {
                    // Reverses SetPlane's placement: a hit at x = -6, z = 2 gives X = 6 / 2 = 3
                    // and Z = 2 / 2 = 1. Treasure and spotlight objects sit above the same
                    // centres, so hitting them selects the same cell.
                    int X = (-1 * (int)hit.transform.position.x) / width;
                    int Z = (int)hit.transform.position.z / width;

                    // The Select methods keep exactly one of the three tool flags true, so at most
                    // one of these branches runs per click.
                    if (selectedTreasure)
                    {
                        // On a cell that already holds a treasure, SetTreasure increments its
                        // side, so repeated left clicks rotate the treasure by 90 degrees each
                        // time.
                        Planes[X, Z].SetTreasure();
                    }
                    if (selectedRoad)
                    {
                        Planes[X, Z].SwitchGround();
                    }
                    if (selectedPerson)
                    {
                        // Clicking the person's own cell rotates the person; clicking any other
                        // cell moves the person there and makes that cell a road.
                        if (Planes[X, Z].isPerson)
                        {
                            Person_Object.SetSideRight();
                        }
                        else
                        {
                            Person_Object.SetPosition(X, Z, Planes[X, Z]);
                        }
                    }
                }
            }


            if (Input.GetMouseButtonDown(1))
            {
                RaycastHit hit = new RaycastHit();
                Ray ray = this.MainCamera.ScreenPointToRay(Input.mousePosition);

                if (Physics.Raycast(ray, out hit))
                {
                    int X = (-1 * (int)hit.transform.position.x) / width;
                    int Z = (int)hit.transform.position.z / width;

                    if (selectedTreasure)
                    {
                        // Removes the treasure but leaves the cell a road and keeps its side
                        // value; ShowTreasue then hides both the model and its spotlight.
                        Planes[X, Z].isTreasure = false;
                        this.Planes[X, Z].ShowTreasue();
                    }
                    if (selectedRoad)
                    {
                        Planes[X, Z].SwitchGround();
                    }
                    if (selectedPerson)
                    {
                        if (Planes[X, Z].isPerson)
                        {
                            Person_Object.SetSideLeft();
                        }
                        else
                        {
                            Person_Object.SetPosition(X, Z, Planes[X, Z]);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns true only when at least one treasure exists and every treasure can be reached from
    /// the person's cell through road cells. It first rebuilds every cell's neighbour list and then
    /// runs one A* search per treasure.
    /// </summary>
    private bool TestGridRoadPersonToTreasures()
    {
        int n = (int)this.sliderSizeGrid.value;

        for (int X = 0; X < n; X++)
        {
            for (int Z = 0; Z < n; Z++)
            {
                TemplatePlane V = this.Planes[X, Z];
                // Neighbour lists are rebuilt on every check, so road edits since the last check
                // are picked up; non-road cells keep an empty list and cannot be crossed.
                V.Neighbours = new List<Neighbour>();
                // Only the four orthogonal neighbours are linked, each with step cost 10;
                // AddNeighbour adds only road neighbours, and adds a treasure neighbour only from
                // its allowed side.
                if (V.isRoad)
                {
                    if (Z != 0)
                    {
                        V.AddNeighbour(this.Planes[X, Z - 1], 10);
                    }
                    if (Z != n - 1)
                    {
                        V.AddNeighbour(this.Planes[X, Z + 1], 10);
                    }
                    if (X != 0)
                    {
                        V.AddNeighbour(this.Planes[X - 1, Z], 10);
                    }
                    if (X != n - 1)
                    {
                        V.AddNeighbour(this.Planes[X + 1, Z], 10);
                    }
                }
            }
        }

        bool anyTreasure = false;
        // The search starts from the person's cell, which SetPosition always turns into a road, so
        // it has neighbours.
        TemplatePlane Start = this.Person_Object.ParentPlane;
        for (int X = 0; X < n; X++)
        {
            for (int Z = 0; Z < n; Z++)
            {
                TemplatePlane target = this.Planes[X, Z];
                if (target.isTreasure)
                {
                    anyTreasure = true;
                    // Costs are reset before each treasure's search, so values left from the
                    // previous search cannot stop a cell from being relaxed.
                    for (int x = 0; x < n; x++)
                    {
                        for (int z = 0; z < n; z++)
                        {
                            this.Planes[x, z].price = int.MaxValue;
                        }
                    }


                    // For the search's priority, heuristicka_cena holds path cost plus the
                    // estimate to the target, and the queue keeps the smallest value first.
                    Start.heuristicka_cena = Start.VzdialenostKCielu(target);
                    SortedPriorityQueueWithHeuristicPrice Q = new SortedPriorityQueueWithHeuristicPrice();
                    Q.Add(Start);
                    bool find = false;
                    while (Q.length() != 0)
                    {
                        TemplatePlane current = Q.min();
                        Q.remove_min();
                        if (current == target)
                        {
                            find = true;
                            break;
                        }

                        foreach (Neighbour neighbor in current.Neighbours)
                        {
                            // GetPrice returns the stored edge cost, 10 for every link built
                            // above, so one step adds 10 to the path cost.
                            int cena = current.price + current.GetPrice(neighbor.n);
                            if (neighbor.n.price > cena)
                            {
                                neighbor.n.price = cena;
                                neighbor.n.heuristicka_cena = cena +neighbor.n.VzdialenostKCielu(target);
                                neighbor.n.parent = current;
                                // A cell already queued is not inserted a second time; its price
                                // and heuristic are still updated.
                                if (!Q.data.Contains(neighbor.n))
                                {
                                    Q.Add(neighbor.n);
                                }
                            }
                        }
                    }
                    // A single unreachable treasure fails the whole check, and later treasures are
                    // not searched.
                    if (!find)
                    {
                        return false;
                    }

                }
            }
        }

        // A grid with no treasure at all also fails the check, so at least one treasure is needed
        // to save.
        if (!anyTreasure)
        {
            return false;
        }

        return true;
    }

    
    //menu
    public void SaveLevelPress()
    {
        // Opens the save dialog only if the reachability check passes; otherwise the warning
        // canvas is shown instead.
        SetDefaultCanvas();
        isOpenMenu = true;
        MainMenuGUI.enabled = false;
        if (TestGridRoadPersonToTreasures())
        {
            SaveLevelGUI.enabled = true;
            // When a level was loaded or saved earlier, the name box is pre-filled with its file
            // name, without the folder and the ".txt": "./LevelsGame1/a.txt" gives "a".
            if(LevelFullPath!=string.Empty)
                SaveLevelNewName.text = LevelFullPath.Replace(LevelPathDir, string.Empty).Replace(".txt", string.Empty);
        }
        else
        {
            WarningMessageMenu.enabled = true;
        }
    }
    /// <summary>
    /// Lists the existing .txt files and compares the typed name with each file name, without
    /// folder and extension; a new name is written at once, and a taken name opens the overwrite
    /// confirmation.
    /// </summary>
    public void SaveLevel()
    {
        bool NameExists = false;
        LevelPaths = new List<string>();
        LevelPaths.Clear();

        LevelPaths.AddRange(Directory.GetFiles(LevelPathDir, "*.txt"));
        if (LevelPaths.Count > 0)
        {
            foreach (string s in LevelPaths)
            {
                // NameExists is set when the typed name matches an existing file, and in that case
                // the overwrite confirmation is shown.
                if (SaveLevelNewName.text == s.Replace(LevelPathDir, string.Empty).Replace(".txt", string.Empty))
                {
                    NameExists = true;
                    break;
                }
            }
        }

        // An empty name box is not rejected, so the file written is then ".txt" inside the level
        // folder.
        if (!NameExists)
        {
            SaveLevelFile();
            SetDefaultCanvas();
        }
        else
        {
            SaveLevelConfirmationGUI.enabled = true;
        }
    }
    /// <summary>
    /// Closes only the confirmation and leaves the save dialog open, so another name can be typed.
    /// </summary>
    public void CancelConfirmation()
    {
        SaveLevelConfirmationGUI.enabled = false;
    }
    /// <summary>
    /// Serialises the level as key=value lines: grid size, person cell and side, time and attempt
    /// limits, then one line per road, treasure and treasure spotlight. LoadLevel reads the same
    /// keys back.
    /// </summary>
    void SaveLevelFile()
    {
        List<string> LevelText = new List<string>();
        // The person's y property is written under the key PersonZ, because it holds the grid Z
        // index.
        LevelText.Add("SizeGrid=" + N);
        LevelText.Add("PersonX=" + Person_Object.x);
        LevelText.Add("PersonZ=" + Person_Object.y);
        LevelText.Add("Side=" + Person_Object.side);
        // Exactly one limit is stored with the typed number; the other is written as -1, which
        // LoadLevel treats as unset.
        if (TimeToggle.isOn)
        {
            LevelText.Add("Time=" + inputFieldNumber.text);
            LevelText.Add("Attempts=" + -1);
        }
        else
        {
            LevelText.Add("Time=" + -1);
            LevelText.Add("Attempts=" + inputFieldNumber.text);
        }
        

        // Only the live N x N cells are written; cells removed by shrinking keep their old state.
        for (int x = 0; x < N; x++)
        {
            for (int y = 0; y < N; y++)
            {
                if (Planes[x, y] != null)
                {
                    if (Planes[x, y].isRoad)
                    {
                        LevelText.Add("SetRoad=" + Planes[x, y].x + "#" + Planes[x, y].y);
                    }
                    if (Planes[x, y].isTreasure)
                    {
                        LevelText.Add("SetTreasure=" + Planes[x, y].x + "#" + Planes[x, y].y+"#"+Planes[x, y].side);
                        // The spotlight line names the one neighbour cell from which AddNeighbour
                        // allows entry into the treasure: side 0 gives (x, y+1), side 1 gives
                        // (x-1, y), side 2 gives (x, y-1) and side 3 gives (x+1, y).
                        switch (Planes[x, y].side)
                        {
                            case 0:
                                LevelText.Add("SetSpotlight=" + Planes[x, y].x + "#" + (Planes[x, y].y+1) + "#" + Planes[x, y].side);
                                break;
                            case 1:
                                LevelText.Add("SetSpotlight=" + (Planes[x, y].x-1) + "#" + Planes[x, y].y + "#" + Planes[x, y].side);
                                break;
                            case 2:
                                LevelText.Add("SetSpotlight=" + Planes[x, y].x + "#" + (Planes[x, y].y-1) + "#" + Planes[x, y].side);
                                break;
                            case 3:
                                LevelText.Add("SetSpotlight=" + (Planes[x, y].x+1) + "#" + Planes[x, y].y + "#" + Planes[x, y].side);
                                break;
                        }
                    }
                }
            }
        }

        // The path is remembered so that the next save dialog pre-fills this name;
        // File.WriteAllLines replaces any existing file with that name.
        LevelFullPath = LevelPathDir + SaveLevelNewName.text + ".txt";
        File.WriteAllLines(LevelFullPath, LevelText.ToArray());

        StartCoroutine(ShowWarningText("Uložené "+ SaveLevelNewName.text));
    }

    /// <summary>
    /// Shows a status message and clears it after two seconds of scaled game time.
    /// </summary>
    IEnumerator ShowWarningText(string text)
    {
        this.WarningLabel.text = text;
        yield return new WaitForSeconds(2f);
        WarningLabel.text = string.Empty;
    }
    /// <summary>
    /// Called from the overwrite confirmation: writes over the existing file and returns to the
    /// main canvas.
    /// </summary>
    public void ConfirmationPressed()
    {
        SaveLevelFile();
        SetDefaultCanvas();
    }

    /// <summary>
    /// Only opens the exit dialog; the scene change happens in ExitGame.
    /// </summary>
    public void ExitMenuPressed()
    {
        SetDefaultCanvas();
        isOpenMenu = true;
        MainMenuGUI.enabled = false;
        ExitMenu.enabled = true;
    }
    public void ExitGame()
    {
        SceneManager.LoadScene("StartMenu");
    }

    /// <summary>
    /// Fills the dropdown with the level file names, without folder and extension, in the order
    /// Directory.GetFiles returns them. LevelPaths keeps the same order, so a dropdown index
    /// selects the matching path in LoadLevel.
    /// </summary>
    public void LoadLevelPress()
    {
        SetDefaultCanvas();
        isOpenMenu = true;
        MainMenuGUI.enabled = false;
        LoadLevelsGUI.enabled = true;

        LevelPaths = new List<string>();
        LevelPaths.Clear();

        LevelPaths.AddRange(Directory.GetFiles(LevelPathDir, "*.txt"));
        LevelsDropDown.options.Clear();
        if (LevelPaths.Count > 0)
        {
            foreach (string s in LevelPaths)
            {
                LevelsDropDown.options.Add(new Dropdown.OptionData() { text = s.Replace(LevelPathDir, string.Empty).Replace(".txt", string.Empty) });
            }
            // Setting 1 and then 0 makes the final assignment of 0 a change of value, so the first
            // file ends up selected.
            LevelsDropDown.value = 1;
            LevelsDropDown.value = 0;
        }

    }
    /// <summary>
    /// Depends on LoadLevelPress having filled LevelPaths. It resets the person's side to 0, then
    /// runs each file line through the key checks; a line that fails to parse throws, and that
    /// exception is swallowed, so the line is skipped.
    /// </summary>
    public void LoadLevel()
    {
        int persoX = 0;
        int persoZ = 0;
        if (LevelPaths.Count == 0)
        {
            return;
        }

        LevelFullPath = LevelPaths[LevelsDropDown.value];
        // Turns right 4 - side times, which brings any side from 0 to 3 back to 0; for side 3 it
        // takes one turn (3 + 1 wraps to 0). The Side= line can then apply its count from 0.
        for (int oldSide = Person_Object.side, j = 0; j < (4-oldSide); j++)
        {
            Person_Object.SetSideRight();
        }
        

        // Each line is tested against every key with Contains, so key order in the file only
        // matters for SizeGrid, which rebuilds the grid and so has to come before the road and
        // treasure lines.
        List<string> myLevel = new List<string>(File.ReadAllLines(LevelFullPath));
        foreach (string temp in myLevel)
        {
            // Spaces are stripped first, so "Side = 2" still parses.
            string text = temp.Replace(" ", string.Empty);
            try
            {
                if (text.Contains("SizeGrid="))
                {
                    // The new size replaces N before the rebuild, and updates the slider and label
                    // to match.
                    N = Convert.ToInt32(text.Replace("SizeGrid=", string.Empty));

                    textSizeGrid.text = "Veľkosť:" + N.ToString() + "x" + N.ToString();
                    sliderSizeGrid.value = N;

                    // Centres the camera over the grid, which spans x from 0 to -(N-1)*width: for
                    // N = 5 the camera goes to (-4, 15, 4).
                    MainCamera.transform.position=new Vector3(-(N-1),DefaultHeightCamera+N,N-1);

                    // All 100 array slots are cleared; slots that were never built are null, and
                    // the empty catch skips them.
                    for (int x = 0; x < 10; x++)
                    {
                        for (int y = 0; y < 10; y++)
                        {
                            try
                            {
                                Planes[x, y].DestroyAll();
                            }
                            catch { }
                        }
                    }
                    // SetPlane throws for indices past the 10 by 10 array, and those cells are
                    // skipped.
                    for (int i = 0; i < N; i++)
                    {
                        for (int ii = 0; ii < N; ii++)
                        {
                            try
                            {
                                SetPlane(i, ii);
                            }
                            catch { }
                        }
                    }
                }
                if(text.Contains("PersonX="))
                {
                    persoX = Convert.ToInt32(text.Replace("PersonX=", string.Empty));
                }
                if (text.Contains("PersonZ="))
                {
                    persoZ = Convert.ToInt32(text.Replace("PersonZ=", string.Empty));
                }
                if (text.Contains("Side="))
                {
                    // The person's side is already 0, so Side right turns leave side equal to the
                    // saved value.
                    int Side =Convert.ToInt32(text.Replace("Side=", string.Empty));
                    for (int i = 0; i < Side; i++)
                    {
                        Person_Object.SetSideRight();
                    }
                }
                if(text.Contains("Attempts="))
                {
                    int Attempts=Convert.ToInt32(text.Replace("Attempts=", string.Empty));
                    // -1 means this limit was not chosen when saving, so the toggle and the number
                    // box are left as they are.
                    if (Attempts!=-1)
                    {
                        inputFieldNumber.text =Attempts.ToString();
                        AttemptsToggle.isOn = true;
                    }
                }
                if (text.Contains("Time="))
                {
                    int Time = Convert.ToInt32(text.Replace("Time=", string.Empty));
                    if (Time != -1)
                    {
                        inputFieldNumber.text = Time.ToString();
                        TimeToggle.isOn = true;
                    }
                }
                if(text.Contains("SetRoad="))
                {
                    string[] parts=text.Replace("SetRoad=",string.Empty).Split('#');
                    Planes[Convert.ToInt32(parts[0]), Convert.ToInt32(parts[1])].SetRoad();
                }
                if (text.Contains("SetTreasure="))
                {
                    string[] parts = text.Replace("SetTreasure=", string.Empty).Split('#');
                    // SetTreasure makes the cell a road and raises its side from -1 to 0; the loop
                    // below then adds the saved side. For a saved side of 2, two more AddSide
                    // calls give 2, with matching rotation.
                    Planes[Convert.ToInt32(parts[0]), Convert.ToInt32(parts[1])].SetTreasure();

                    for (int i = 0; i < Convert.ToInt32(parts[2]); i++)
                    {
                        Planes[Convert.ToInt32(parts[0]), Convert.ToInt32(parts[1])].AddSide();
                    }
                }
                if (text.Contains("SetSpotlight="))
                {
                    string[] parts = text.Replace("SetSpotlight=", string.Empty).Split('#');
                }

            }
            catch { }
        }

        // Placed after all lines are read, so the person lands on the rebuilt grid; missing
        // PersonX or PersonZ lines leave 0.
        Person_Object.SetPosition(persoX,persoZ,Planes[persoX,persoZ]);
        SetDefaultCanvas();
        StartCoroutine(ShowWarningText("Načítané"));
    }






    /// <summary>
    /// Changes the grid to the slider's size one L-shaped ring at a time: each ring is the row and
    /// column at index size - r. Shrinking destroys the ring's objects, growing builds new cells,
    /// and the camera is re-centred the same way LoadLevel does it.
    /// </summary>
    public void BuildGrid()
    {
        int on = N;
        int n= N = (int)this.sliderSizeGrid.value;
        this.textSizeGrid.text = "Veľkosť:" + n.ToString() + "x" + n.ToString();
        MainCamera.transform.position = new Vector3(-(n-1), DefaultHeightCamera +n, n-1);
        // When the size is unchanged, the else branch runs with maxDeep 0 and builds nothing.
        if (n < on)
        {
            // For on = 5, n = 3: r = 1 destroys cells (0..4, 4) and (4, 0..3), and r = 2 destroys
            // cells (0..3, 3) and (3, 0..2), leaving the 3 by 3 block.
            int r = 1;
            int maxDeep = on - n;
            while (r <= maxDeep)
            {
                for (int j = on - r; j >= 0; j--)
                {
                    Planes[j, on - r].DestroyAll();
                }
                for (int i = on - r-1; i >= 0; i--)
                {
                    Planes[on-r, i].DestroyAll();
                }
                r++;
            }
            // A person standing in a removed ring moves to the nearest live plane.
            if (Person_Object.x >= n || Person_Object.y >= n)
            {
                int px = Math.Min(Person_Object.x, n - 1), pz = Math.Min(Person_Object.y, n - 1);
                Person_Object.SetPosition(px, pz, Planes[px, pz]);
            }
        }
        else
        {
            // Growing from 3 to 5 builds ring 4 first and then ring 3, in the same order that
            // shrinking removes them.
            int r = 1;
            int maxDeep = n - on;
            while (r <= maxDeep)
            {
                for (int j = n - r; j >= 0; j--)
                {
                    SetPlane(j, n - r);
                }
                for (int i = n - r-1; i >= 0; i--)
                {
                    SetPlane(n - r, i);
                }
                r++;
            }
        }


    }
    /// <summary>
    /// Together with selectedPerson, these flags choose which edit Update applies; the Select
    /// methods keep only one of them true.
    /// </summary>
    bool selectedTreasure = false, selectedRoad = false;
    /// <summary>
    /// Selects the person tool and shows only its highlight image; SelectRoad and SelectTreasure
    /// below follow the same pattern for their own tools.
    /// </summary>
    public void SelectPerson()
    {
        selectedTreasure = false;
        selectedPerson = true;
        selectedRoad = false;
        SelectedImageTreasure.enabled = false;
        SelectedImageRoad.enabled = false;
        SelectedImagePerson.enabled = true;
    }
    public void SelectRoad()
    {
        selectedTreasure = false;
        selectedPerson = false;
        selectedRoad = true;
        SelectedImageTreasure.enabled = false;
        SelectedImageRoad.enabled = true;
        SelectedImagePerson.enabled = false;
    }
    public void SelectTreasure()
    {
        selectedTreasure = true;
        selectedPerson = false;
        selectedRoad = false;
        SelectedImageTreasure.enabled = true;
        SelectedImageRoad.enabled = false;
        SelectedImagePerson.enabled = false;
    }

    /// <summary>
    /// A directed edge from one cell to a neighbour cell, with the step cost the A* search adds.
    /// </summary>
    public class Neighbour
    {
        public TemplatePlane n;
        public int price;
        public Neighbour(TemplatePlane _n,int _price)
        {
            n = _n;
            price = _price;
        }
    }

    /// <summary>
    /// One grid cell: its ground object and material swap for road or plain ground, its own
    /// treasure model and spotlight, the flags for road, treasure and person, and the A* working
    /// fields price, parent, heuristicka_cena and Neighbours.
    /// </summary>
    public class TemplatePlane
    {
        public int price;
        public int x { get; set; }
        public int y { get; set; }
        public int side { get; set; }
        public TemplatePlane parent;
        public List<Neighbour> Neighbours;
        public double heuristicka_cena;
        public bool isRoad, isTreasure, isPerson;
        public GameObject Ground;
        public Material PlaneMaterial, RoadMaterial;
        public GameObject Treasure;
        public GameObject SpotLight;

        public float HeightTreasureY;
        /// <summary>
        /// Each cell creates its own treasure and spotlight objects above its centre, both hidden
        /// at first, with side -1 so that the first SetTreasure sets it to 0.
        /// </summary>
        public TemplatePlane(int x, int y, GameObject Plane, GameObject Treasure, GameObject Road,GameObject SpotLight_Template)
        {
            this.x = x;
            this.y = y;
            this.Ground = Plane;
            this.Treasure = Treasure;
            // The template in the parameter is replaced here by the new scene instance, so
            // DestroyAll removes only this cell's copy.
            this.Treasure = (GameObject)GameObject.Instantiate(Treasure, new Vector3(-x * 2, HeightTreasureY, y * 2),Quaternion.identity);
            this.Treasure.name = "Treasure " + x.ToString() + " " + y.ToString();
            this.Treasure.tag = "Treasure";
            // Both materials are captured once, here, so SetRoad and SetPlane can swap between
            // them without looking them up again.
            this.PlaneMaterial = Plane.GetComponent<Renderer>().material;
            this.RoadMaterial = Road.GetComponent<Renderer>().material;
            this.side = -1;
            this.heuristicka_cena = 0;
            this.Neighbours = new List<Neighbour>();
            this.isTreasure = this.isRoad = this.isPerson = false;
            // The 90-degree turn about X points the light straight down onto the cell from height
            // 5.
            this.SpotLight = (GameObject)GameObject.Instantiate(SpotLight_Template,new Vector3(-x*2,5,y*2),Quaternion.identity);
            this.SpotLight.transform.Rotate(90, 0, 0);
            this.SpotLight.name="SpotLight "+x.ToString()+" "+y.ToString();
            this.SpotLight.tag = "SpotLight";
            this.SpotLight.SetActive(false);
            this.ShowTreasue();
            this.Treasure.transform.Rotate(0, 90, 0);
        }
        public void ShowSpotLight()
        {
            this.SpotLight.SetActive(true);
        }
        /// <summary>
        /// Returns the cost stored on the edge to the given cell, or 0 when that cell is not in
        /// this cell's list.
        /// </summary>
        public int GetPrice(TemplatePlane sused)
        {
            foreach (Neighbour n in this.Neighbours)
            {
                if (sused == n.n)
                {
                    return n.price;
                }
            }
            return 0;
        }
        /// <summary>
        /// Adds a link to a road neighbour with the given cost. A treasure neighbour is linked only
        /// from the single cell its side selects: for side 0 only when this cell is at (N.x, N.y +
        /// 1), for side 1 at (N.x - 1, N.y), for side 2 at (N.x, N.y - 1) and for side 3 at (N.x +
        /// 1, N.y).
        /// </summary>
        public void AddNeighbour(TemplatePlane N,int price)
        {
            if (N.isTreasure)
            {
                switch (N.side)
                {
                    case 0:
                        if (N.y == this.y - 1 && N.x == this.x)
                        {
                            N.price = int.MaxValue;
                            Neighbours.Add(new Neighbour(N,price));
                        }
                        break;
                    case 1:
                        if (N.x == this.x + 1 && N.y == this.y)
                        {
                            N.price = int.MaxValue;
                            Neighbours.Add(new Neighbour(N,price));
                        }
                        break;
                    case 2:
                        if (N.y == this.y + 1 && N.x == this.x)
                        {
                            N.price = int.MaxValue;
                            Neighbours.Add(new Neighbour(N, price));
                        }
                        break;
                    case 3:
                        if (N.x == this.x - 1 && N.y == this.y)
                        {
                            N.price = int.MaxValue;
                            Neighbours.Add(new Neighbour(N, price));
                        }
                        break;
                }                               
            }            
            else if(N.isRoad)
            {
                // Plain road neighbours are linked from any direction.
                N.price = int.MaxValue;
                Neighbours.Add(new Neighbour(N, price));
            }
        }
        /// <summary>
        /// Returns 10 * (dx + dy) - 10 * min(dx, dy), which equals 10 * max(dx, dy): dx = 3 and dy
        /// = 1 give 40 - 10 = 30. That is never more than the real cost of 10 per orthogonal step.
        /// </summary>
        public double VzdialenostKCielu(TemplatePlane ciel)
        {
            int dx = System.Math.Abs(this.x - ciel.x);
            int dy = System.Math.Abs(this.y - ciel.y);
            return 10 * (dx + dy) - 10 * System.Math.Min(dx, dy);
        }
        public void HideSpotLight()
        {
            this.SpotLight.SetActive(false);
        }
        public void SetRoad()
        {
            this.isRoad = true;
            Ground.GetComponent<Renderer>().material = RoadMaterial;
        }
        public void SetPlane()
        {
            this.isRoad = false;
            Ground.GetComponent<Renderer>().material = PlaneMaterial;
        }
        /// <summary>
        /// Flips the cell between road and plain ground; person and treasure cells are left
        /// unchanged, because both must stay roads.
        /// </summary>
        public void SwitchGround()
        {
            if(!isPerson && !isTreasure)
            if (this.isRoad)
                SetPlane();
            else
                SetRoad();
        }
        /// <summary>
        /// Destroys this cell's three scene objects, but the TemplatePlane and its flags stay in
        /// the array.
        /// </summary>
        public void DestroyAll()
        {
            GameObject.Destroy(Ground);
            GameObject.Destroy(Treasure);
            GameObject.Destroy(SpotLight);
        }

        /// <summary>
        /// Turns the treasure a quarter turn and steps side through 0, 1, 2, 3 and back to 0.
        /// </summary>
        public void AddSide()
        {
            this.side++;
            if (this.side == 4)
                this.side = 0;
            this.Treasure.transform.Rotate(0, 90, 0);
        }

        public void ShowTreasue()
        {
            if (isTreasure)
            {
                Treasure.SetActive(true);
                ShowSpotLight();
            }                
            else
            {
                Treasure.SetActive(false);
                HideSpotLight();
            }
        }
        /// <summary>
        /// Makes the cell a road and, unless the person stands on it, marks it as a treasure and
        /// turns it one step; calling it again on a treasure only rotates it further.
        /// </summary>
        public void SetTreasure()
        {
            if (!this.isRoad)
            {
                SetRoad();
            }
            if (!this.isPerson)
            {
                this.isTreasure = true;
                this.AddSide();
                ShowTreasue();
            }
        }

      
    }
    /// <summary>
    /// The single player marker: its grid cell, its facing side from 0 to 3, and the scene object
    /// it moves. SetPosition keeps the isPerson flag on exactly one cell.
    /// </summary>
    public class Person
    {
        public TemplatePlane ParentPlane;
        public GameObject Person_Template;

        public int x { get; set; }
        public int y { get; set; }
        public int side { get; set; }

        /// <summary>
        /// Starting at side -1, the three right turns end at side 2 and rotate the model 270
        /// degrees.
        /// </summary>
        public Person(int x, int y, int side, TemplatePlane ParentPlane,GameObject Person_Template)
        {
            this.side = side;
            this.Person_Template = Person_Template;
            this.SetPosition(x, y, ParentPlane);
            this.SetSideRight();
            this.SetSideRight();
            this.SetSideRight();
        }


        /// <summary>
        /// Clears isPerson on the old cell before marking the new one, and forces the new cell to
        /// be a road so the search can start there.
        /// </summary>
        public void SetPosition(int x, int y, TemplatePlane NewParentPlane)
        {
            this.x = x;
            this.y = y;
            if (this.ParentPlane != null)
            {
                this.ParentPlane.isPerson = false;
            }
            this.ParentPlane = NewParentPlane;
            this.ParentPlane.isPerson = true;
            this.ParentPlane.SetRoad();
            Person_Template.transform.position = new Vector3(-x * 2, 0.2f, y * 2);
        }
        /// <summary>
        /// Steps side down with wrap-around (0 becomes 3) and turns the model 90 degrees to the
        /// left; SetSideRight does the reverse.
        /// </summary>
        public void SetSideLeft()
        {
            this.side--;
            if (this.side == -1)
                this.side = 3;
            Person_Template.transform.Rotate(0, -90, 0);
        }
        public void SetSideRight()
        {
            this.side++;
            if (this.side == 4)
                this.side = 0;
            Person_Template.transform.Rotate(0, 90, 0);
        }
    }

    /// <summary>
    /// A list kept in ascending order of heuristicka_cena; min and remove_min use index 0, which
    /// holds the smallest value.
    /// </summary>
    class SortedPriorityQueueWithHeuristicPrice
    {
        public List<TemplatePlane> data;
        public SortedPriorityQueueWithHeuristicPrice() {
            this.data = new List<TemplatePlane>();
        }

        public int length()
        {
            return this.data.Count;
        }

        /// <summary>
        /// Walks back from the end while the new value is smaller, so equal values go behind
        /// existing ones: adding 20 to [10, 20, 30] gives [10, 20, 20, 30].
        /// </summary>
        public void Add(TemplatePlane tempVrch)
        {
            int i = this.length();
            while (i > 0 && tempVrch.heuristicka_cena < this.data[i - 1].heuristicka_cena)
                i--;
            this.data.Insert(i, tempVrch);
        }

        public bool Contains(TemplatePlane vrchol)
        {
            foreach (TemplatePlane v in this.data)
                if (v == vrchol) return true;
            return false;
        }

        /// <summary>
        /// Returns null on an empty queue; the search loop checks length before calling this.
        /// </summary>
        public TemplatePlane min()
        {
            if (this.data.Count == 0)
                return null;
            return this.data[0];
        }

        public void remove_min()
        {
            if (this.length() == 0)
                return;
            this.data.RemoveAt(0);
        }
    }
}
