using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml.XPath;
using System.IO;//for evaluating expressions

public class JaltetoDialogues
{
    /// <summary>
    /// Index of the translation taken from each '|'-separated text field; Currency also switches
    /// its number style on it (0, 1, or any other value).
    /// </summary>
    public int translation = 0;
  
    //List of objectID's
    private List<string> OBJ = new List<string>();
    //Dictionary of VARIABLES
    private Dictionary<string,int> VAR = new Dictionary<string,int>();
    //Dictionary of DIALOGUES
    public Dictionary<int, DLItem> DL = new Dictionary<int, DLItem>();

    /// <summary>
    /// Translated, variable-substituted text of the current entry; UndoInventory overwrites it with
    /// an error message when a step fails.
    /// </summary>
    public string loadedDialogueText = string.Empty;
    /// <summary>
    /// Translated text of the object's first root entry, used as the speaker; cleared again when no
    /// dialogue matches.
    /// </summary>
    public string loadedSpeakerText = string.Empty;
    /// <summary>
    /// Entry currently shown; null means no dialogue is active, which Choose reports by returning
    /// false.
    /// </summary>
    public DLItem loadedDialogue = null;
	
    /// <summary>
    /// Number of filled slots in the three choice arrays below; after ExecuteDialogue it is at
    /// least 1.
    /// </summary>
    public int choicesCount = 0;
    public string[] choicesText = new string[3];
    /// <summary>
    /// Entry IDs the choices lead to; 0 ends the dialogue, because GetDLItem(0) finds nothing
    /// unless an entry with ID 0 exists.
    /// </summary>
    public int[] choicesID = new int[3];
    /// <summary>
    /// Quest number taken from a child's "Q[n]=1" setting, or 0 when it has none.
    /// </summary>
    public int[] choicesQuestID = new int[3];
  
    /// <summary>
    /// Quest values indexed by n of "Q[n]", so n must be 0 to 999; SetVAR keeps them equal to VAR.
    /// </summary>
    private int[] Q = new int[1000];
    /// <summary>
    /// Wanted count per item ID, indexed by n of "I[n]" (0 to 300); ApplyI2Inventory reshapes the
    /// grid to match it and SetInventory rebuilds it from the grid.
    /// </summary>
    public int[] I = new int[301];
    /// <summary>
    /// Slot grid indexed [field, slot]: field 0 is the item ID (0 = empty), 1 durability, 2 count,
    /// 3 rank; slots 1 to 120 are used, slot 0 never is.
    /// </summary>
    public int[,] Inventory = new int[4,121];
    /// <summary>
    /// Snapshot of Inventory taken before each Item or ExecuteDialogue step so UndoInventory can
    /// restore it.
    /// </summary>
    private int[,] InventoryCopy = new int[4, 121];
    /// <summary>
    /// Text per dialogue ID filled by GetText(id, true); a cached string keeps the variable values
    /// it was built with.
    /// </summary>
    public Dictionary<int, string> TXTCACHE = new Dictionary<int, string>();
    /// <summary>
    /// Set when SetVAR clamps a negative I[n] or ApplyI2Inventory cannot remove enough; this flag
    /// or either of the next two makes ExecuteDialogue roll back.
    /// </summary>
    public bool ItemNotInInventory = false;
    /// <summary>
    /// Set when ApplyI2Inventory returns 3 during ExecuteDialogue.
    /// </summary>
    public bool InventoryFull = false;
    /// <summary>
    /// Set when SetVAR clamps a negative MONEY to 0.
    /// </summary>
    public bool OutOfMoney = false;

    /// <summary>
    /// Comma-separated IDs of items gained, with "[Nx]" before an ID when N above 1 were gained at
    /// once; ItemsRemoved has the same form for losses.
    /// </summary>
    public string ItemsAdded = string.Empty;
    public string ItemsRemoved = string.Empty;
    /// <summary>
    /// Values of ItemsAdded/ItemsRemoved from before the current step, put back by UndoInventory.
    /// </summary>
    string itemsAddedOld = string.Empty;
    string itemsRemovedOld = string.Empty;

    /// <summary>
    /// Value each variable had before its first write in the current step; cleared at the start of
    /// Item and ExecuteDialogue.
    /// </summary>
    private Dictionary<string, int> UNDOVAR = new Dictionary<string,int>();
    /// <summary>
    /// Slots 1 to InventorySize take new items and split stacks; counting and removal look at all
    /// 120.
    /// </summary>
    public int InventorySize = 18;

    /// <summary>
    /// Throws if the resource is missing or any line is malformed; the inner message is wrapped in
    /// a "Loading failed" exception.
    /// </summary>
    public JaltetoDialogues(string filename, int translation)
    {
        try
        {
            this.translation = translation;
            // Resources.Load takes a path relative to a Resources folder without extension and
            // returns null when nothing matches, handled below.
            UnityEngine.TextAsset fileContent = UnityEngine.Resources.Load<UnityEngine.TextAsset>(filename);
            if (fileContent == null)
            {
                throw new Exception("Asset '" + filename + "' not found");
            }

            // Normalising CRLF first keeps '\r' out of object IDs and out of the last field of
            // every entry.
            string[] LINE = fileContent.text.Replace("\r\n", "\n").Split('\n');
            int counter = 0;//line counter
            //reading header
            string header = LINE[counter++];
            // Header fields 1 to 3 give the counts of object, variable and dialogue lines that
            // follow in that order; field 0 is not read.
            string[] HEADER = header.Split(';');
            int objs = Convert.ToInt32(HEADER[1]);
            int vars = Convert.ToInt32(HEADER[2]);
            int dialogues = Convert.ToInt32(HEADER[3]);
            //reading objects
            for (int i = 0; i < objs; i++)
            {
                OBJ.Add(LINE[counter++]);
            }
            //reading variables
            for (int i = 0; i < vars; i++)
            {
                // Each variable line is "name = value"; a repeated name makes Add throw.
                header = LINE[counter++];
                string[] data = header.Split('=');
                data[0] = data[0].Trim();
                data[1] = data[1].Trim();
                VAR.Add(data[0], int.Parse(data[1]));
                // Q[...] and I[...] variables are mirrored into their arrays too, e.g. "Q[12] = 3"
                // sets Q[12] to 3.
                if (header.StartsWith("Q["))
                {
                    // Strips "Q[" and "]" to get the index: "Q[12]" has length 5, so Substring(2,
                    // 2) gives "12".
                    int id = int.Parse(data[0].Substring(2, data[0].Length - 3));
                    Q[id] = int.Parse(data[1]);
                }
                else
                {
                    if (header.StartsWith("I["))
                    {
                        int id = int.Parse(data[0].Substring(2, data[0].Length - 3));
                        I[id] = int.Parse(data[1]);
                    }
                }
            }
            ShowInfo("Loaded '" + filename + "' > " + objs + " objects, " + vars + " variables, " + dialogues + " dialogues");
            //reading dialogues
            for (int i = 0; i < dialogues; i++)
            {
                // A repeated entry ID makes Add throw.
                DLItem item = new DLItem(LINE[counter++]);
                DL.Add(item.ID, item);
            }
            ApplyI2Inventory();
        }
        catch (Exception ex)
        {
            throw new Exception("Loading failed due to error '" + ex.Message + "'");
        }
    }
    
    /// <summary>
    /// Wraps a getter and setter pair under a script variable name, so the dialogue system can read
    /// and write a game field by that name.
    /// </summary>
    public sealed class Ref<T>
    {
        private readonly Func<T> getter;
        private readonly Action<T> setter;

        public string varname = string.Empty;
        public Ref(Func<T> getter, Action<T> setter, string varname)
        {
            this.getter = getter;
            this.setter = setter;
            this.varname = varname;
        }

        public T Value
        {
            get { return getter(); }
            set { setter(value); }
        }
    }

    public List<Ref<int>> VARLINK = new List<Ref<int>>();
    public List<Ref<string>> TXTLINK = new List<Ref<string>>();
    
    /// <summary>
    /// Copies each linked game value into VAR so conditions see the game's values; call after
    /// filling VARLINK. Unlike CopyVARLINKData it throws when a link names a variable the script
    /// never declared.
    /// </summary>
    public void VARLINKInit()
    {
        for (int i = 0; i < VARLINK.Count; i++)
        {
            bool found = false;

            if (VAR.ContainsKey(VARLINK[i].varname))
            {
                VAR[VARLINK[i].varname] = VARLINK[i].Value;
                found = true;
            }
            
            if (!found)
            {
                throw new Exception("VARLINK: Variable name '" + VARLINK[i].varname + "' not found in dialogue system!");
            }
        }
    }
    
    /// <summary>
    /// Same copy without the check; the dictionary indexer adds a missing name instead of failing.
    /// Runs before saving and before conditions in LoadDialogue.
    /// </summary>
    private void CopyVARLINKData()
    {
        for (int i = 0; i < VARLINK.Count; i++)
        {
            VAR[VARLINK[i].varname] = VARLINK[i].Value;
        }
    }


    /// <summary>
    /// One dialogue entry: condition decides whether it is shown, settings is a comma-separated
    /// list of "name=expression" assignments, and text holds '|'-separated translations.
    /// </summary>
    public class DLItem
    {
        public int ID;
        public int parentID;
        public int gotoID;
        public string objectID;
        public string condition;
        public string settings;
        public string text;
        //max found ID in all dialogues
        public static int MAXID=0;

        public DLItem(int _ID, int _parentID, int _gotoID, string _objectID, string _condition, string _settings, string _text)
        {
            this.ID = _ID;
             // MAXID is static, so it is shared by every loaded script and is never lowered here.
             if(MAXID<this.ID)MAXID=this.ID;
            this.parentID = _parentID;
            this.gotoID = _gotoID;
            this.objectID = _objectID;
            this.condition = _condition;
            this.settings = _settings;
            this.text = _text;
        }

        public DLItem(string fromString)
        {
            // Seven fields separated by '■' in the order ID, parentID, gotoID, objectID,
            // condition, settings, text; fewer fields throw IndexOutOfRangeException.
            string[] param = fromString.Split('■');
            this.ID = int.Parse(param[0]);
           if(MAXID<this.ID)MAXID=this.ID;
            this.parentID = int.Parse(param[1]);
            this.gotoID = int.Parse(param[2]);
            this.objectID = param[3];
            this.condition = param[4];
            this.settings = param[5];
            this.text = param[6];
        }
    }



    /// <summary>
    /// Translated text with variables substituted; an unknown ID throws KeyNotFoundException.
    /// </summary>
    public string GetText(int dialogueID)
    {
        return GetTranslation(DL[dialogueID].text);
    }

    public string GetText(int dialogueID, bool cache)
    {
        if (cache)
        {
            // Cache hit; later changes to variables or translation do not show in cached text.
            if (TXTCACHE.ContainsKey(dialogueID))
            {
                return TXTCACHE[dialogueID];
            }
            else
            {
                string s = GetTranslation(DL[dialogueID].text);
                TXTCACHE.Add(dialogueID, s);
                return s;
            }
        }
        else
        {
            return GetTranslation(DL[dialogueID].text);
        }
    }

    /// <summary>
    /// Returns the part between the first '(' and the last character, expecting the text to end
    /// with ')': "Sword (sharp)" has '(' at 6 and length 13, so Substring(7, 5) is "sharp". Without
    /// '(' it returns empty.
    /// </summary>
    public string GetTextDesc(int dialogueID)
    {
        string text = GetTranslation(DL[dialogueID].text);
        if (!text.Contains("("))
        {
            return string.Empty;
        }
        else
        {
            text = text.Substring(text.IndexOf("(") + 1, text.Length - (text.IndexOf("(") + 2));
            return text;
        }
    }

    /// <summary>
    /// Returns the text before the first '(', keeping any space before it: "Sword (sharp)" gives
    /// "Sword ".
    /// </summary>
    public string GetTextName(int dialogueID)
    {
        string text = GetTranslation(DL[dialogueID].text);
        if (!text.Contains("("))
        {
            return text;
        }
        else
        {
            text = text.Substring(0, text.IndexOf("("));
            return text;
        }
    }

    /// <summary>
    /// XORs each character with the password character at the same position modulo its length;
    /// applying it again with the same password restores the input. An empty password throws on the
    /// modulo once data is non-empty.
    /// </summary>
    public static string XOREncryption(string data, string password)
    {
        string encryptedData = string.Empty;
        for (int i = 0; i < data.Length; i++)
        {
            encryptedData = encryptedData + ((char)(data[i] ^ password[i % password.Length]));
        }
        return encryptedData;
    }

    /// <summary>
    /// Writes every variable as "name=value|", leaving a trailing '|' that LoadVARsFromString
    /// relies on; linked game values are copied in first.
    /// </summary>
    public string SaveVARsToString()
    {
        string s = string.Empty;
        CopyVARLINKData();
        foreach (KeyValuePair<string, int> entry in VAR)
        {
            s = s + entry.Key + "=" + entry.Value + "|";
        }
        return s;
    }

    /// <summary>
    /// Same data as two parallel strings, names in [0] and values in [1], each ending with '|';
    /// read back by LoadVARsDataFromString.
    /// </summary>
    public string[] SaveVARsDataToString()
    {
        string[] s = {string.Empty,string.Empty};
        CopyVARLINKData();
        foreach (KeyValuePair<string, int> entry in VAR)
        {
            s[0] += entry.Key + "|";
            s[1] += entry.Value + "|";
        }
        return s;
    }


    public bool LoadVARsDataFromString(string data,string data2)
    {
        string[] list = data.Split('|');
        string[] list2 = data2.Split('|');

		// Stops one short because the trailing '|' leaves an empty last element; names and values
		// pair up by position.
		for (int i = 0; i < list.Length - 1; i++)
		{
			// Going through SetVAR updates the Q/I arrays and linked game values too; the grid is
			// not rebuilt here.
			SetVAR(list[i], Convert.ToInt32(list2[i]));
		}
        // SetVAR logged the loaded item differences as gains or losses, which were not real
        // changes, so the lists are cleared.
        ItemsAdded = string.Empty;
        ItemsRemoved = string.Empty;
		return true;
    }


    public bool LoadVARsFromString(string data)
    {
        string[] list = data.Split('|');

        // Each element is "name=value"; the empty element after the trailing '|' is skipped.
        for (int i = 0; i < list.Length - 1; i++)
        {
            string[] p = list[i].Split('=');
            SetVAR(p[0], Convert.ToInt32(p[1]));
        }
        ItemsAdded = string.Empty;
        ItemsRemoved = string.Empty;
        return true;
    }

    /// <summary>
    /// Saves slots 1 to 120 as "id,durability,count,rank|", 120 groups in all.
    /// </summary>
    public string SaveINVToString()
    {
        string s = string.Empty;
        for (int i = 1; i <= 120; i++)
        {
            s = s + Inventory[0, i] + "," + Inventory[1,i] + "," + Inventory[2,i] + "," + Inventory[3,i] + "|";
        }
        return s;
    }

    public bool LoadINVFromString(string data)
    {
        string[] list = data.Split('|');

        for (int i = 0; i < list.Length - 1; i++)
        {
            string[] num = list[i].Split(',');
            Inventory[0,(i + 1)] = Convert.ToInt32(num[0]);
            Inventory[1,(i + 1)] = Convert.ToInt32(num[1]);
            Inventory[2,(i + 1)] = Convert.ToInt32(num[2]);
            Inventory[3,(i + 1)] = Convert.ToInt32(num[3]);
        }
        return true;
    }

    /// <summary>
    /// Reads the quest array directly; id must be 0 to 999.
    /// </summary>
    public int Quest(int id)
    {
        return Q[id];
    }
    public void Quest(int id, int value)
    {
        // Writes through SetVAR so VAR, links and the undo log stay in step.
        SetVAR("Q[" + id + "]", value);
    }

    /// <summary>
    /// Wanted count as held in I, not counted from the grid.
    /// </summary>
    public int Item(int id)
    {
        return I[id];
    }
    
    /// <summary>
    /// Sets an item count and reshapes the grid; if the grid cannot follow or the value was
    /// negative, variables, grid and item-change lists roll back and false is returned. The
    /// rollback also replaces the current choices with one "OK..." choice.
    /// </summary>
    public bool Item(int id, int value)
    {
        
        itemsAddedOld = ItemsAdded; itemsRemovedOld = ItemsRemoved;
        
        // Clearing the undo log and snapshotting the grid first makes this call a step of its own
        // for UndoInventory.
        UNDOVAR.Clear();
        for (int i = 1; i <= 120; i++)
        {
            InventoryCopy[0, i] = Inventory[0, i];
            InventoryCopy[1, i] = Inventory[1, i];
            InventoryCopy[2, i] = Inventory[2, i];
            InventoryCopy[3, i] = Inventory[3, i];
        }


        ItemNotInInventory = false;
        SetVAR("I[" + id + "]", value);

        int result = ApplyI2Inventory();
        // Any result other than 1 (2 for a missing item, 3 for a full inventory), or a value below
        // zero, rolls everything back.
        if (result != 1 || ItemNotInInventory)
        {
            UndoInventory();
            return false;
        }
        return true;
    }

    /// <summary>
    /// Among the object's root entries (parentID 0), in DL's enumeration order, the first gives the
    /// speaker text and the first later one whose condition is empty or true becomes
    /// loadedDialogue. Returns false with the speaker text cleared when none matches; an unknown
    /// object ID throws.
    /// </summary>
    public bool LoadDialogue(string objectID)
    {
        bool dialogueLoadedSUCCESSFUL = false;

        // Clearing the previous dialogue and choices first means nothing stale survives a failed
        // lookup.
        loadedDialogue = null;
        loadedDialogueText = string.Empty;
        loadedSpeakerText = string.Empty;
        choicesCount = 0;
        choicesID[0] = 0; choicesID[1] = 0; choicesID[2] = 0;
        choicesText[0] = string.Empty; choicesText[1] = string.Empty; choicesText[2] = string.Empty;
        
        choicesQuestID[0] = 0; choicesQuestID[1] = 0; choicesQuestID[2] = 0;

        ShowInfo("Looking up for dialogue for objectID '" + objectID + "'");

        //check if object exists:
        bool xObject = false;
        foreach (string s in OBJ)
        {
            if (s == objectID)
            {
                xObject=true;
                break;
            }
        }

        if (!xObject)
        {
            throw new Exception("ObjectID '" + objectID + "' not found");
        }

        // Copies linked game values in so conditions see current values.
        CopyVARLINKData();
        //Find target dialogue
        foreach (KeyValuePair<int, DLItem> entry in DL)
        {
            if (entry.Value.parentID == 0 && entry.Value.objectID == objectID)
            {
                // The object's first root entry is never a candidate; its condition is not
                // checked.
                if (loadedSpeakerText == string.Empty)
                {
                    //here we save speakerText for sure
                    loadedSpeakerText = GetTranslation(entry.Value.text);
                }
                else
                {
                    if (entry.Value.condition == string.Empty)
                    {
                        //Conditon OK - we found our dialogue
                        dialogueLoadedSUCCESSFUL = true;
                        loadedDialogue = entry.Value;
                        loadedDialogueText = GetTranslation(this.loadedDialogue.text);
                        break;
                    }
                    else
                    {
                        ShowInfo("Evaluating condition: " + entry.Value.condition);
                        // E.g. "Q[3]==1&&MONEY>50" becomes "Q[3]=1 and MONEY>50", then values are
                        // written in; with Q[3] 2 and MONEY 80 that is "2=1 and 80>50", which
                        // evaluates to 0.
                        string expr = ReplaceVariablesWithValues(FormatExpression(entry.Value.condition));
                        double x = Evaluate(expr);
                        // -999999 is Evaluate's error value; an invalid condition stops the lookup
                        // with an exception.
                        if (x == -999999)
                        {
                            throw new Exception("Invalid condition in dialogueID " + entry.Value.ID);
                        }
                        else
                        {
                            // && and || become XPath "and"/"or", so a true condition comes out
                            // as exactly 1.
                            if (x == 1)
                            {
                                ShowInfo("TRUE");
                                dialogueLoadedSUCCESSFUL = true;
                                loadedDialogue = entry.Value;
                                loadedDialogueText = GetTranslation(this.loadedDialogue.text);
                                break;
                            }
                            else
                            {
                                ShowInfo("FALSE");
                            }
                        }
                    }
                }
            }
        }


        if (dialogueLoadedSUCCESSFUL)
        {
            ShowInfo("Loading dialogueID " + loadedDialogue.ID);
        }
        else
        {
            loadedSpeakerText = string.Empty;
            ShowInfo("No suitable dialogue found!!!");
        }

        return dialogueLoadedSUCCESSFUL;
    }

    /// <summary>
    /// Applies the loaded entry's settings and fills the choices with its visible children. Returns
    /// true in every case where it does not throw; failure shows through the flags, one "OK..."
    /// choice and an error text. Throws when no dialogue is loaded or a setting is not
    /// "name=expression".
    /// </summary>
    public bool ExecuteDialogue()
    {
        choicesCount = 0;
        choicesID[0] = 0; choicesID[1] = 0; choicesID[2] = 0;
        choicesText[0] = string.Empty; choicesText[1] = string.Empty; choicesText[2] = string.Empty;
        
        choicesQuestID[0] = 0; choicesQuestID[1] = 0; choicesQuestID[2] = 0;

        InventoryFull = false;
        ItemNotInInventory = false;
        OutOfMoney = false;

        // A fresh undo log and grid snapshot make each entry's settings one unit of rollback.
        UNDOVAR.Clear();
        for (int i = 1; i <= 120; i++)
        {
            InventoryCopy[0, i] = Inventory[0, i];
            InventoryCopy[1, i] = Inventory[1, i];
            InventoryCopy[2, i] = Inventory[2, i];
            InventoryCopy[3, i] = Inventory[3, i];
        }
        
        if (loadedDialogue == null)
        {
            throw new Exception("Dialogue not loaded!!!");
        }

        ShowInfo("Executing dialogueID " + loadedDialogue.ID);

        bool invChange = false;
        itemsAddedOld = ItemsAdded; itemsRemovedOld = ItemsRemoved;

        //Execute settings
        string settings = loadedDialogue.settings.Trim();
        if (settings != string.Empty)
        {
            ShowInfo("Evaluating settings: " + settings);

            // Only settings that mention an item variable trigger a grid rebuild afterwards.
            if (settings.IndexOf("I[") >= 0)
            {
                invChange = true;
            }

            // Split on ',', so each part must hold exactly one '=' and its expression cannot
            // contain a comma.
            string[] codes = settings.Split(',');
            for (int i = 0; i < codes.Length; i++)
            {
                string[] pair = codes[i].Split('=');
                if (pair.Length == 2)
                {
                    // Settings skip FormatExpression and use Evaluate's operators directly:
                    // "MONEY=MONEY-100" with MONEY 250 evaluates "250-100" to 150.
                    string expr = ReplaceVariablesWithValues(pair[1]);
                    double x = Evaluate(expr);
                    if (x != -999999)
                    {
                        // The result is truncated to int, so "7/2" stores 3.
                        if (!SetVAR(pair[0].Trim(), (int)x))
                        {
                            throw new Exception("VARIABLE '" + pair[0].Trim() + "' NOT FOUND!");
                        }
                        else
                        {
                            ShowInfo("Setting " + pair[0].Trim() + " = " + x);
                        }
                    }
                    else
                    {
                        throw new Exception("INVALID EXPRESSION!");
                    }
                }
                else
                {
                    throw new Exception("INVALID EXPRESSION!");
                }
            }
        }

        if (invChange)
        {
            // 1 leaves the flags as they are; 2 and 3 set the matching flag.
            switch (ApplyI2Inventory())
            {
                case 2:
                    ItemNotInInventory = true;
                    break;
                case 3:
                    InventoryFull = true;
                    break;
            }
        }

        // On any failure, variables and grid are restored and one "OK..." choice replaces the
        // children.
        if(OutOfMoney || ItemNotInInventory || InventoryFull)
        {
            UndoInventory();
            return true;
        }

        //add choices
        choicesCount = 0;
        // Children are entries whose parentID is this entry's ID, taken in DL's enumeration order.
        foreach (KeyValuePair<int, DLItem> entry in DL)
        {
            if (entry.Value.parentID == loadedDialogue.ID)
            {
                // An empty condition stays empty after formatting and substitution and counts as
                // visible.
                string expr = ReplaceVariablesWithValues(FormatExpression(entry.Value.condition));
                if ((expr == string.Empty || Evaluate(expr) == 1) && choicesCount < 3)
                {
                    // Only three choice slots exist; visible children past the third are left out.
                    choicesID[choicesCount] = entry.Value.ID;
                    choicesText[choicesCount] = GetTranslation(entry.Value.text);
                    if (entry.Value.settings.Contains("Q["))
                    {
                        string[] codes = entry.Value.settings.Split(',');
                        for (int i = 0; i < codes.Length; i++)
                        {
                            // Only "Q[n]=1" parts mark a choice with a quest, and of several the
                            // last wins: in "Q[7]=1" ']' is at 3, so Substring(2, 1) gives "7".
                            if (codes[i].StartsWith("Q[") && codes[i].EndsWith("=1"))
                            {
                                string id = codes[i].Substring(2, codes[i].IndexOf(']') - 2);
                                choicesQuestID[choicesCount] = Convert.ToInt32(id);
                            }
                        }
                    }
                    choicesCount++;
                }
            }
        }

        // With no visible children, one "OK" choice leads to gotoID, or to 0, which ends the
        // dialogue.
        if (choicesCount == 0)
        {
            if (loadedDialogue.gotoID != 0)
            {
                choicesID[0] = loadedDialogue.gotoID;
                choicesText[0] = "OK";
            }
            else
            {
                choicesID[0] = 0; //END
                choicesText[0] = "OK";
            }
            choicesCount = 1;
        }

        return true;
    }

    /// <summary>
    /// Shows why a step failed and puts variables and grid back as they were before it.
    /// </summary>
    void UndoInventory()
    {
        // Restores each logged variable without logging it again, which also resets the Q/I arrays
        // and linked game values.
        foreach (KeyValuePair<string, int> entry in UNDOVAR)
        {
            SetVAR(entry.Key, entry.Value, true);
        }
        // Those restoring writes change the item-change lists, so the saved lists are put back
        // after the loop.
        ItemsAdded = itemsAddedOld; ItemsRemoved = itemsRemovedOld;

        // One "OK..." choice leading to 0; Choose checks this text to skip gotoID and child runs.
        choicesCount = 1;
        choicesID[0] = 0;
        choicesText[0] = "OK...";
        // The message follows the first set flag in the order money, missing item, full inventory;
        // with none set the text stays.
        if (OutOfMoney)
        {
            loadedDialogueText = "OUT OF MONEY!";
        }
        else
        {
            if (ItemNotInInventory)
            {
                loadedDialogueText = "ITEM NOT IN INVENTORY!";
            }
            else
            {
                if (InventoryFull)
                {
                    loadedDialogueText = "INVENTORY FULL!";
                }
            }
        }
        // The grid snapshot is copied back last, undoing anything ApplyI2Inventory changed.
        for (int i = 1; i <= 120; i++)
        {
            Inventory[0, i] = InventoryCopy[0, i];
            Inventory[1, i] = InventoryCopy[1, i];
            Inventory[2, i] = InventoryCopy[2, i];
            Inventory[3, i] = InventoryCopy[3, i];
        }
    }

    /// <summary>
    /// Follows the 0-based choice, which must be below choicesCount, and runs the entry it leads
    /// to. Returns false once loadedDialogue ends up null.
    /// </summary>
    public bool Choose(int choice)
    {
        loadedDialogue = null;
        loadedDialogueText = string.Empty;

        if (choice < 0 || choice >= choicesCount)
        {
            throw new Exception("Choice out of range");
        }


         // Choice ID 0 or an unknown ID gives null, leaving loadedDialogue null so the dialogue
         // ends.
         DLItem dl = GetDLItem(choicesID[choice]);
               if (dl != null)
               {
                   loadedDialogue = dl;
                   loadedDialogueText = GetTranslation(loadedDialogue.text);
                   ExecuteDialogue();
                   // After a successful run the entry's gotoID target runs too; the "OK..." text
                   // marks failed settings and skips the jump.
                   if (dl.gotoID != 0 && choicesText[0] != "OK...")
                   {
                       loadedDialogue = GetDLItem(dl.gotoID);
                       loadedDialogueText = GetTranslation(loadedDialogue.text);
                       ExecuteDialogue();
                   }
                   else
                   {
                       // An "OK" first choice means there were no child choices, so the dialogue
                       // ends here; an "OK..." one means the settings failed, and their error
                       // stays shown. Otherwise the first child whose condition holds is run
                       // automatically.
                       if (choicesText[0] == "OK")
                        {
                            loadedDialogue = null;
                            loadedDialogueText = string.Empty;
                        }
                        else if (choicesText[0] != "OK...")
                        {
                            // Returns right after running the first matching child, so that
                            // child's own gotoID is not followed.
                            foreach (KeyValuePair<int, DLItem> entry in DL)
                            {
                                if (entry.Value.parentID == loadedDialogue.ID)
                                {
                                    string expr = ReplaceVariablesWithValues(FormatExpression(entry.Value.condition));
                                    if (expr == string.Empty || Evaluate(expr) == 1)
                                    {
                                        loadedDialogue = GetDLItem(entry.Value.ID);
                                        loadedDialogueText = GetTranslation(loadedDialogue.text);
                                        ExecuteDialogue();
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }

        if (loadedDialogue == null)
        {
            ShowInfo("Dialogue ended.");
            return false;
        }
		
		return true;
    }


    /// <summary>
    /// Logging overload used by all normal writes.
    /// </summary>
    public bool SetVAR(string variable, int value)
    {
        return SetVAR(variable, value, false);
    }


    /// <summary>
    /// Sets variable
    /// </summary>
    public bool SetVAR(string variable, int value, bool ignoreUndoVar)
    {
        // Money cannot go below 0; clamping sets OutOfMoney, so in ExecuteDialogue MONEY 30 minus
        // 50 stores 0 and the rollback restores 30.
        if (variable == "MONEY" && value<0)
        {
            value = 0;
            OutOfMoney=true;
        }

        //if variable was linked to game object - set it
        for (int i = 0; i < VARLINK.Count; i++)
        {
            // Only the first link with a matching name is written.
            if (VARLINK[i].varname == variable)
            {
                VARLINK[i].Value = value;
                break;
            }
        }

        //Q[n]
        if (variable.StartsWith("Q["))
        {
            // Index parsed as in the loader; n from 990 to 999 is clamped to 0..100, e.g. 140
            // stores 100.
            int q = int.Parse(variable.Substring(2, variable.Length - 3));
            if (q >= 990 && q <= 999)
            {
                if (value < 0)
                {
                    value = 0;
                }
                else if (value > 100)
                {
                    value = 100;
                }
            }
            Q[q] = value;
        }
        //I[n]
        if (variable.StartsWith("I["))
        {
            int id = int.Parse(variable.Substring(2, variable.Length - 3));
            // A negative count is stored as 0 and marks the item as missing.
            if (value < 0)
            {
                value = 0;
                ItemNotInInventory = true;
            }
            // The difference is written to ItemsAdded or ItemsRemoved, e.g. 2 -> 5 appends
            // "[3x]id"; a difference of 0 is written to neither.
            int difference = value - I[id];
            if (difference > 0)
            {
                if (ItemsAdded != string.Empty)
                {
                    ItemsAdded += ",";
                }
                if (difference > 1)
                {
                    ItemsAdded += "[" + difference + "x]";
                }
                ItemsAdded += id;
            }
            else if (difference < 0)
            {
                if (ItemsRemoved != string.Empty)
                {
                    ItemsRemoved += ",";
                }
                if (difference < -1)
                {
                    ItemsRemoved += "[" + (-difference) + "x]";
                }
                ItemsRemoved += id;
            }
            I[id] = value;
        }

        // Without ignoreUndoVar the name must already be in VAR, because the old value is read
        // with the indexer, which throws KeyNotFoundException for a missing key.
        if (!ignoreUndoVar)
        {
            // Only the first write of a step is kept, so the undo restores the value from before
            // the step.
            if (!UNDOVAR.ContainsKey(variable))
            {
                UNDOVAR.Add(variable, VAR[variable]);
            }
        }
        // The indexer adds the name if it is new, which only the ignoreUndoVar path can reach.
        VAR[variable] = value;
        return true;
    }

    /// <summary>
    /// Chooses translation from string with all translations
    /// </summary>
    string GetTranslation(string text)
    {
        // Picks the part at index translation from '|'-separated text and substitutes variables:
        // "A|B" gives "B" for translation 1 and "*** MISSING ***" for 2, as does an empty part.
        string[] trad = text.Split('|');
        text = string.Empty;
        if (translation < trad.Length)
        {
            text = ReplaceTextVariablesWithValues(trad[translation]);
        }
        if (text == string.Empty)
        {
            text = "*** MISSING ***";
        }
        return text;
    }

    /// <summary>
    /// Changes visual format of condition into valid expression
    /// </summary>
    string FormatExpression(string expr)
    {
        // Single & and | come from the doubled forms, then become XPath's and/or.
        return expr.Replace("&&", "&").Replace("||", "|").Replace("==", "=").Replace("&", " and ").Replace("|", " or ");

    }

    /// <summary>
    /// Evaluates valid math(+logic) expression 
    /// </summary>
    public static double Evaluate(string expression)
    {
        // Evaluates with XPath over an empty document; any parse or evaluation error returns
        // -999999, which callers treat as invalid.
        try
        {
            var XPath = new XPathDocument(new StringReader("<r/>")).CreateNavigator();
            // Spaces around + - * stop XPath from reading e.g. "a-b" as one name; "/" becomes div
            // and "%" mod. number() turns booleans into 1 or 0: "3+4*2" gives 11, "5>2 and 1=1"
            // gives 1.
            return (double)XPath.Evaluate(string.Format("number({0})", new Regex(@"([\+\-\*])").Replace(expression, " ${1} ").Replace("/", " div ").Replace("%", " mod ")));
        }
        catch
        {
            return -999999;
        }
    }

    /// <summary>
    /// Replaces variables by their values in expression
    /// </summary>
    string ReplaceVariablesWithValues(string input)
    {
        // Replaces each bare variable name by its value, in VAR's enumeration order, then "{name}"
        // of linked texts by their current value.
        foreach (KeyValuePair<string, int> kvp in VAR)
        {
            input = input.Replace(kvp.Key, kvp.Value.ToString());
        }

        for (int i = 0; i < TXTLINK.Count; i++)
        {
            input = input.Replace("{" + TXTLINK[i].varname + "}", TXTLINK[i].Value);
        }

        return input;
    }

    /// <summary>
    /// Replaces variables by their values in text and corrects text
    /// </summary>
    string ReplaceTextVariablesWithValues(string input)
    {
        // Only "{name}" forms are replaced in display text, so "You have {MONEY}" with MONEY 250
        // becomes "You have 250".
        foreach (KeyValuePair<string, int> kvp in VAR)
        {
            input = input.Replace("{" + kvp.Key + "}", kvp.Value.ToString());
        }

        for (int i = 0; i < TXTLINK.Count; i++)
        {
            input = input.Replace("{" + TXTLINK[i].varname + "}", TXTLINK[i].Value);
        }

        // Turns a literal backslash-n into a newline.
        input = input.Replace("\\n", "\n");

        //$
        if (input.IndexOf('$') > 0)
        {
            // Only the first '$' is handled, and only past position 0; the word before it, back to
            // the previous space, goes through Currency. "Cost 1500$ now": '$' at 9, space at 4,
            // word "1500", giving "Cost ¥1,500 now" in translation 0. A non-number word is kept
            // and only the '$' is dropped.
            int sign = input.IndexOf('$');
            int numberPos = input.LastIndexOf(' ', sign);
            string sum = input.Substring(numberPos + 1, sign - numberPos - 1);
            int number = 0;
            if (int.TryParse(sum, out number))
            {
                sum = Currency(number);
            }
            input = input.Substring(0, numberPos + 1) + sum + input.Substring(sign + 1);
        }

        return input;
    }

    /// <summary>
    /// The group separator comes from the current culture, so it is replaced with a fixed one.
    /// 1234567 gives "¥1,234,567" for translation 0, "1.234.567¥" for 1 and "1.234.567 ¥" for any
    /// other; 0 prints as "0".
    /// </summary>
    public string Currency(int number)
    {
        if (translation == 0)
        {
            return "¥" + string.Format("{0:###,###,##0}", number).Replace(".", ",").Replace(" ", ",");
        }
        else
        {
            if (translation == 1)
            {
                return string.Format("{0:###,###,##0}", number).Replace(",", ".").Replace(" ", ".") + "¥";
            }
            else
            {
                return string.Format("{0:###,###,##0}", number).Replace(",", ".").Replace(" ", ".") + " ¥";
            }
        }
    }
 

    void ShowInfo(string info)
    {
        // Logs to Unity's console with a fixed prefix.
        UnityEngine.Debug.Log("JaltetoDialogues: " + info);
    }



    public int ApplyI2Inventory()
    {
        for (int i = 1; i <= 120; i++) //all slots
        {

            if (Inventory[0, i] > 0)
            {
                int itemId = Inventory[0, i];

                // Only IDs below 280 are reconciled here; Main_menu.item supplies stockable,
                // durability, rank and max_stock per ID.
                if (itemId < 280)
                {
                    bool stockable = Main_menu.item[itemId].stockable;
                    int currentStock = 0; //current stock
                    // Sums all 120 slots, so an item spread over stacks is handled once; its later
                    // slots find the difference already 0.
                    for (int slot = 1; slot <= 120; slot++)
                    {
                        if (Inventory[0, slot] == itemId)
                        {
                            currentStock += Inventory[2, slot];
                        }
                    }
                    int neededStock = I[itemId]; //needed stock
                    int stockChange = neededStock - currentStock; //stock change

                    // E.g. a stockable item with 5 in one slot and I 2 gives -3; the slot holds
                    // more than 3, so it keeps 2.
                    if (stockChange < 0) //remove stock
                    {
                        // Stockable items are taken only from slots 1 to 100, non-stockable ones
                        // from all 120.
                        int searchSlots = 100; //search slots
                        if (!stockable)
                        {
                            searchSlots = 120; //search slots
                        }
                        for (int slot = 1; slot <= searchSlots; slot++)
                        {
                            if (Inventory[0, slot] == itemId)
                            {
                                // Non-stockable slots hold one unit each, so each matching slot
                                // gives up one.
                                if (!stockable && Inventory[2, slot] > 0)
                                {
                                    Inventory[2, slot]--;
                                    stockChange++;
                                }
                                else if (Inventory[2, slot] > (-stockChange))
                                {
                                    Inventory[2, slot] += (stockChange);
                                    stockChange = 0;
                                    break;
                                }
                                else
                                {
                                    // A stack no larger than what is still owed is emptied and the
                                    // rest carried on to the next slot.
                                    stockChange += Inventory[2, slot];
                                    Inventory[2, slot] = 0;
                                }
                                // Emptied slots are cleared in all four fields.
                                if (Inventory[2, slot] <= 0)
                                {
                                    Inventory[0, slot] = 0;
                                    Inventory[1, slot] = 0;
                                    Inventory[2, slot] = 0;
                                    Inventory[3, slot] = 0;
                                }
                                if (stockChange >= 0)
                                {
                                    break;
                                }
                            }
                        }
                        if (stockChange < 0)
                        {
                            return 2; //missing item
                        }
                    }
                    else if (stockChange > 0)
                    {
                        // Each missing non-stockable unit takes its own empty slot with count 1: I
                        // 3 with 1 held fills two empty slots.
                        if (!stockable)
                        {
                            for (int slot = 1; slot <= InventorySize; slot++)
                            {
                                if (Inventory[0, slot] == 0)
                                {
                                    Inventory[0, slot] = itemId;
                                    Inventory[1, slot] = Main_menu.item[itemId].durability;
                                    Inventory[2, slot] = 1;
                                    Inventory[3, slot] = Main_menu.item[itemId].rank;
                                    if ((stockChange = stockChange - 1) <= 0)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The whole increase goes into the first slot within InventorySize
                            // that holds the item or is empty; max_stock is applied in the third
                            // pass.
                            for (int slot = 1; slot <= InventorySize; slot++)
                            {
                                if (Inventory[0, slot] == itemId || Inventory[0, slot] == 0)
                                {
                                    Inventory[0, slot] = itemId;
                                    Inventory[1, slot] = Main_menu.item[itemId].durability;
                                    Inventory[2, slot] = Inventory[2, slot] + stockChange;
                                    Inventory[3, slot] = Main_menu.item[itemId].rank;
                                    stockChange = 0;
                                    break;
                                }
                            }
                        }
                        if (stockChange > 0)
                        {
                            return 3; //inventory full error
                        }
                    }
                }
            }
        }

        for (int itemId = 1; itemId < 280; itemId++)
        {
            if (I[itemId] > 0)
            {
                bool missing = true;
                for (int slot = 1; slot <= 120; slot++)
                {
                    if (Inventory[0, slot] == itemId)
                    {
                        missing = false;
                        break;
                    }
                }
                if (missing)
                {
                    bool placed = false;
                    for (int slot = 1; slot <= InventorySize; slot++)
                    {
                        if (Inventory[0, slot] == 0)
                        {
                            Inventory[0, slot] = itemId;
                            Inventory[1, slot] = Main_menu.item[itemId].durability;
                            Inventory[2, slot] = I[itemId];
                            Inventory[3, slot] = Main_menu.item[itemId].rank;
                            placed = true;
                            break;
                        }
                    }
                    if (!placed)
                    {
                        return 3; //inventory full error
                    }
                }
            }
        }

        // Third pass: a stack above max_stock keeps max_stock and spreads the excess over later
        // stacks of the item, then later empty slots, max_stock each. Max_stock 10 and 25 in a
        // slot with no other stacks leaves 10 and fills the next empty slots with 10 and 5.
        for (int i = 1; i <= InventorySize; i++)
        {
            if (Inventory[0, i] > 0)
            {
                int itemId = Inventory[0, i];
                if (itemId <= 280)
                {
                    int maxStock = Main_menu.item[itemId].max_stock;
                    int overflow = Inventory[2, i] - maxStock;
                    if (overflow > 0)
                    {
                        Inventory[2, i] = maxStock;
                        for (int slot = i + 1; slot <= InventorySize; slot++)
                        {
                            if (Inventory[0, slot] == itemId)
                            {
                                int space = maxStock - Inventory[2, slot];
                                if (space > 0)
                                {
                                    if (space >= overflow)
                                    {
                                        Inventory[2, slot] += overflow;
                                        overflow = 0;
                                        break;
                                    }
                                    Inventory[2, slot] += space;
                                    overflow -= space;
                                    if (overflow <= 0)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                        if (overflow > 0)
                        {
                            for (int slot = i + 1; slot <= InventorySize; slot++)
                            {
                                if (Inventory[0, slot] == 0)
                                {
                                    Inventory[0, slot] = itemId;
                                    Inventory[1, slot] = Main_menu.item[itemId].durability;
                                    Inventory[3, slot] = Main_menu.item[itemId].rank;
                                    if (overflow <= maxStock)
                                    {
                                        Inventory[2, slot] = overflow;
                                        overflow = 0;
                                        break;
                                    }
                                    Inventory[2, slot] = maxStock;
                                    overflow -= maxStock;
                                    if (overflow <= 0)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // Excess with nowhere to go fails as a full inventory.
                    if (overflow > 0)
                    {
                        return 3; //inventory full error
                    }
                }
            }
        }
        return 1; //OK
    }



    public void SetInventory(int param, int slot, int value)
    {
        Inventory[param, slot] = value;

        if (param == 0 || param == 2)
        {
            for (int i = 1; i <= 300; i++)
            {
                I[i] = 0;
            }
            for (int i = 1; i <= 120; i++)
            {
                if (Inventory[0, i] > 0)
                {
                    // Counts of several stacks of the same item add up.
                    I[Inventory[0, i]] += Inventory[2, i];
                }
            }
            for (int i = 1; i <= 300; i++)
            {
                VAR["I[" + i + "]"] = I[i];
            }
        }
    }
    
    /// <summary>
    /// Returns null instead of throwing for an unknown ID, which Choose uses to end a dialogue on
    /// ID 0.
    /// </summary>
    private DLItem GetDLItem(int id)
    {
        if (DL.ContainsKey(id))
        {
            return DL[id];
        }
        return null;
    }
}
