/*
 * Drives one entry in a customisation list. The GameObject's name, split at underscores into a
 * category code and an index, decides the entry's label text, lock state and selection. After each
 * enable, the first Update calls SetValues once, and the toggleUpdate flag blocks later frames
 * until OnEnable clears it again. SetValues reads a JSON name table from nameindex.dll in the
 * persistent data path, looks up the display name by code and index, and compares the matching
 * Customisation_Units count against 25 to lock or unlock the entry; the padm and padf codes take a
 * name from colorNames instead. SetValues then calls SetToggledItem, which turns the toggle on
 * when the index equals the stored choice on ScriptHandler.Instance.customisationPage, and which
 * then calls ValueChanged to clear the count text of a selected entry.
 */
using UnityEngine;
using System.IO;
using SimpleJSON;

public class CustomisationItem : MonoBehaviour
{
    /// <summary>
    /// Shows the display name: the JSON entry for most codes, or a colour name from colorNames for
    /// padm and padf.
    /// </summary>
    public UILabel nameLabel;
    /// <summary>
    /// Shows progress as "count/25" while an entry is locked. It is emptied once the count reaches
    /// 25, for pad entries, and for any entry that ends up selected.
    /// </summary>
    public UILabel countLabel;
    /// <summary>
    /// Shown over entries whose count is below 25 and hidden otherwise; it is only ever switched
    /// through NGUITools.SetActive.
    /// </summary>
    public GameObject lockObject;

    /// <summary>
    /// Public, but Awake and OnEnable overwrite it with the UIToggle on this same GameObject, so a
    /// value set in the Inspector is not kept. Its enabled flag decides whether the entry can be
    /// picked, and its value whether the entry is the current choice.
    /// </summary>
    public UIToggle thisToggle;

    /// <summary>
    /// Display names for padm and padf entries, looked up directly by the index in the object name,
    /// so index 0 gives "Purple" and index 5 gives "Green".
    /// </summary>
    private string[] colorNames = new string[]{
        "Purple",
        "White",
        "Gray",
        "Red",
        "Yellow",
        "Green"
    };
    /// <summary>
    /// Holds the category code at [0] and the index text at [1], taken once from the object name in
    /// Awake. Both switches and every int.Parse read it, so renaming the object after Awake has no
    /// effect on this entry.
    /// </summary>
    private string[] nameParts;

    /// <summary>
    /// Set to true at the start of SetValues and to false in OnEnable, so the refresh runs on the
    /// first Update after each enable and not on every frame.
    /// </summary>
    private bool toggleUpdate;

    private void Awake()
    {
        // For "fm_4" this gives ["fm", "4"]. A name with no underscore leaves nameParts[1] missing,
        // and the later nameParts[1] reads will throw.
        nameParts = gameObject.name.Split('_');

		// Awake runs once before the first OnEnable. The toggle is cleared here so that nothing
		// appears selected before the first refresh.
		thisToggle = gameObject.GetComponent<UIToggle>();
		thisToggle.value = false;
    }
    
    private void OnEnable()
    {
        // The toggle is fetched again and switched off on each enable, so a re-opened list starts
        // unselected. Clearing toggleUpdate then lets the next Update refresh the labels, lock and
        // selection from current data.
        thisToggle = gameObject.GetComponent<UIToggle>();
        thisToggle.value = false;		
        toggleUpdate = false;
    }
    
    /// <summary>
    /// The refresh happens in Update, so it uses whatever counts and stored choices exist on the
    /// first frame after enabling.
    /// </summary>
    private void Update()
    {
        if (toggleUpdate) {
            return;
        }
        // Cleared before SetValues because SetToggledItem can only switch the toggle on, never
        // off.
        thisToggle.value = false;
        SetValues();
    }

    /// <summary>
    /// Fills nameLabel, countLabel, lockObject and thisToggle.enabled for the entry's code, then
    /// sets the toggle state through SetToggledItem. For every code except padm and padf, it
    /// changes nothing when the name file is missing, leaving those widgets as they were. It reads
    /// and parses the file again on each call.
    /// </summary>
    private void SetValues()
    {
        // Raised first, so Update will not call this method again until the object is re-enabled,
        // even if a later step throws.
        toggleUpdate = true;
        thisToggle.value = false;

        // An unknown code matches no case, so no widget changes here, but SetToggledItem and
        // ValueChanged still run.
        switch (nameParts[0])
        {
            // The cases from here down to gf differ only in the JSON key and the
            // Customisation_Units member they read, so a change to the lock rule has to be made in
            // each of them.
            case "fm":
                if (File.Exists(Application.persistentDataPath + "/nameindex.dll"))
                {
                    string fileData = File.ReadAllText(Application.persistentDataPath + "/nameindex.dll");
                    // The parsed tree is local to this case and is dropped once the name has been
                    // read.
                    JSONNode nodes = JSONNode.Parse(fileData);

                    // The index is used as a string key under the code, so "fm_4" reads
                    // nodes["index"]["fm"]["4"]. The index-0 entry also gets its name here.
                    nameLabel.text = nodes["index"]["fm"][nameParts[1]].Value;

                    // The index-0 entry has no count and no lock check; only indices from 1 upward
                    // are tied to Customisation_Units.
                    if (nameParts[1] != "0")
                    {
                        // Index n reads element n-1, so "fm_1" reads the first element, and an
                        // element of "12" shows "12/25". The index-0 entry is excluded above, so
                        // this subtraction never gives -1.
                        countLabel.text = "" + Customisation_Units.fm[int.Parse(nameParts[1]) - 1] + "/" + 25;
                        // Disabled first, so the entry cannot be chosen unless the check below
                        // finds the count high enough.
                        thisToggle.enabled = false;
                        // The element is parsed as an integer, so text that is not a number throws
                        // FormatException. The threshold of 25 matches the denominator shown
                        // above: a count of 25 or more, such as 30, unlocks the entry, while 24
                        // keeps it locked.
                        if (int.Parse(Customisation_Units.fm[int.Parse(nameParts[1]) - 1]) >= 25)
                        {
                            // Unlocked: the lock is hidden, the progress text is dropped and the
                            // toggle can be picked.
                            NGUITools.SetActive(lockObject, false);
                            countLabel.text = "";
                            thisToggle.enabled = true;
                        }
                        else
                        {
                            // Still locked, for example at "12/25": the lock is shown and the
                            // toggle stays disabled.
                            NGUITools.SetActive(lockObject, true);
                            thisToggle.enabled = false;
                        }
                    }
                    else
                    {
                        // The default item needs no pieces. It stays usable, because its toggle
                        // enabled state is never turned off in this branch; SetToggledItem selects
                        // it when it is the stored choice.
                        NGUITools.SetActive(lockObject, false);
                    }
                }
                break;

            // Same steps as the fm case, using the ff key and Customisation_Units.ff.
            case "ff":
                if (File.Exists(Application.persistentDataPath + "/nameindex.dll"))
                {
                    string fileData = File.ReadAllText(Application.persistentDataPath + "/nameindex.dll");
                    JSONNode nodes = JSONNode.Parse(fileData);

                    nameLabel.text = nodes["index"]["ff"][nameParts[1]].Value;
                    if (nameParts[1] != "0")
                    {
                        countLabel.text = "" + Customisation_Units.ff[int.Parse(nameParts[1]) - 1] + "/" + 25;
                        thisToggle.enabled = false;
                        if (int.Parse(Customisation_Units.ff[int.Parse(nameParts[1]) - 1]) >= 25)
                        {
                            NGUITools.SetActive(lockObject, false);
                            countLabel.text = "";
                            thisToggle.enabled = true;
                        }
                        else
                        {
                            NGUITools.SetActive(lockObject, true);
                            thisToggle.enabled = false;
                        }
                    }
                    else
                    {
                        NGUITools.SetActive(lockObject, false);
                    }
                }
                break;

            // Same steps as fm, using the hm key and member. Each case up to gf keeps this shape,
            // pairing one JSON key with the Customisation_Units member of the same name.
            case "hm":
                if (File.Exists(Application.persistentDataPath + "/nameindex.dll"))
                {
                    string fileData = File.ReadAllText(Application.persistentDataPath + "/nameindex.dll");
                    JSONNode nodes = JSONNode.Parse(fileData);

                    nameLabel.text = nodes["index"]["hm"][nameParts[1]].Value;
                    if (nameParts[1] != "0")
                    {
                        countLabel.text = "" + Customisation_Units.hm[int.Parse(nameParts[1]) - 1] + "/" + 25;
                        thisToggle.enabled = false;
                        if (int.Parse(Customisation_Units.hm[int.Parse(nameParts[1]) - 1]) >= 25)
                        {
                            NGUITools.SetActive(lockObject, false);
                            countLabel.text = "";
                            thisToggle.enabled = true;
                        }
                        else
                        {
                            NGUITools.SetActive(lockObject, true);
                            thisToggle.enabled = false;
                        }
                    }
                    else
                    {
                        NGUITools.SetActive(lockObject, false);
                    }
                }
                break;
            case "hf":
                if (File.Exists(Application.persistentDataPath + "/nameindex.dll"))
                {
                    string fileData = File.ReadAllText(Application.persistentDataPath + "/nameindex.dll");
                    JSONNode nodes = JSONNode.Parse(fileData);
                    nameLabel.text = nodes["index"]["hf"][nameParts[1]].Value;
                    if (nameParts[1] != "0")
                    {
                        countLabel.text = "" + Customisation_Units.hf[int.Parse(nameParts[1]) - 1] + "/" + 25;
                        thisToggle.enabled = false;
                        if (int.Parse(Customisation_Units.hf[int.Parse(nameParts[1]) - 1]) >= 25)
                        {
                            NGUITools.SetActive(lockObject, false);
                            countLabel.text = "";
                            thisToggle.enabled = true;
                        }
                        else
                        {
                            NGUITools.SetActive(lockObject, true);
                            thisToggle.enabled = false;
                        }
                    }
                    else
                    {
                        NGUITools.SetActive(lockObject, false);
                    }
                }
                break;

            case "jm":
                if (File.Exists(Application.persistentDataPath + "/nameindex.dll"))
                {
                    string fileData = File.ReadAllText(Application.persistentDataPath + "/nameindex.dll");
                    JSONNode nodes = JSONNode.Parse(fileData);
                    nameLabel.text = nodes["index"]["jm"][nameParts[1]].Value;
                    if (nameParts[1] != "0")
                    {
                        countLabel.text = "" + Customisation_Units.jm[int.Parse(nameParts[1]) - 1] + "/" + 25;
                        thisToggle.enabled = false;
                        if (int.Parse(Customisation_Units.jm[int.Parse(nameParts[1]) - 1]) >= 25)
                        {
                            NGUITools.SetActive(lockObject, false);
                            countLabel.text = "";
                            thisToggle.enabled = true;
                        }
                        else
                        {
                            NGUITools.SetActive(lockObject, true);
                            thisToggle.enabled = false;
                        }
                    }
                    else
                    {
                        NGUITools.SetActive(lockObject, false);
                    }
                }
                break;

            case "jf":
                if (File.Exists(Application.persistentDataPath + "/nameindex.dll"))
                {
                    string fileData = File.ReadAllText(Application.persistentDataPath + "/nameindex.dll");
                    JSONNode nodes = JSONNode.Parse(fileData);
                    nameLabel.text = nodes["index"]["jf"][nameParts[1]].Value;

                    if (nameParts[1] != "0")
                    {
                        countLabel.text = "" + Customisation_Units.jf[int.Parse(nameParts[1]) - 1] + "/" + 25;
                        thisToggle.enabled = false;
                        if (int.Parse(Customisation_Units.jf[int.Parse(nameParts[1]) - 1]) >= 25)
                        {
                            NGUITools.SetActive(lockObject, false);
                            countLabel.text = "";
                            thisToggle.enabled = true;
                        }
                        else
                        {
                            NGUITools.SetActive(lockObject, true);
                            thisToggle.enabled = false;
                        }
                    }
                    else
                    {
                        NGUITools.SetActive(lockObject, false);
                    }
                }
                break;

            case "pm":
                if (File.Exists(Application.persistentDataPath + "/nameindex.dll"))
                {
                    string fileData = File.ReadAllText(Application.persistentDataPath + "/nameindex.dll");
                    JSONNode nodes = JSONNode.Parse(fileData);
                    nameLabel.text = nodes["index"]["pm"][nameParts[1]].Value;
                    if (nameParts[1] != "0")
                    {
                        countLabel.text = "" + Customisation_Units.pm[int.Parse(nameParts[1]) - 1] + "/" + 25;
                        thisToggle.enabled = false;
                        if (int.Parse(Customisation_Units.pm[int.Parse(nameParts[1]) - 1]) >= 25)
                        {
                            NGUITools.SetActive(lockObject, false);
                            countLabel.text = "";
                            thisToggle.enabled = true;
                        }
                        else
                        {
                            NGUITools.SetActive(lockObject, true);
                            thisToggle.enabled = false;
                        }
                    }
                    else
                    {
                        NGUITools.SetActive(lockObject, false);
                    }
                }
                break;

            case "pf":
                if (File.Exists(Application.persistentDataPath + "/nameindex.dll"))
                {
                    string fileData = File.ReadAllText(Application.persistentDataPath + "/nameindex.dll");
                    JSONNode nodes = JSONNode.Parse(fileData);
                    nameLabel.text = nodes["index"]["pf"][nameParts[1]].Value;

                    if (nameParts[1] != "0")
                    {
                        countLabel.text = "" + Customisation_Units.pf[int.Parse(nameParts[1]) - 1] + "/" + 25;
                        thisToggle.enabled = false;
                        if (int.Parse(Customisation_Units.pf[int.Parse(nameParts[1]) - 1]) >= 25)
                        {
                            NGUITools.SetActive(lockObject, false);
                            countLabel.text = "";
                            thisToggle.enabled = true;
                        }
                        else
                        {
                            NGUITools.SetActive(lockObject, true);
                            thisToggle.enabled = false;
                        }
                    }
                    else
                    {
                        NGUITools.SetActive(lockObject, false);
                    }
                }
                break;

            case "sm":
                if (File.Exists(Application.persistentDataPath + "/nameindex.dll"))
                {
                    string fileData = File.ReadAllText(Application.persistentDataPath + "/nameindex.dll");
                    JSONNode nodes = JSONNode.Parse(fileData);
                    nameLabel.text = nodes["index"]["sm"][nameParts[1]].Value;
                    if (nameParts[1] != "0")
                    {
                        countLabel.text = "" + Customisation_Units.sm[int.Parse(nameParts[1]) - 1] + "/" + 25;
                        thisToggle.enabled = false;
                        if (int.Parse(Customisation_Units.sm[int.Parse(nameParts[1]) - 1]) >= 25)
                        {
                            NGUITools.SetActive(lockObject, false);
                            countLabel.text = "";
                            thisToggle.enabled = true;
                        }
                        else
                        {
                            NGUITools.SetActive(lockObject, true);
                            thisToggle.enabled = false;
                        }
                    }
                    else
                    {
                        NGUITools.SetActive(lockObject, false);
                    }
                }
                break;

            case "sf":
                if (File.Exists(Application.persistentDataPath + "/nameindex.dll"))
                {
                    string fileData = File.ReadAllText(Application.persistentDataPath + "/nameindex.dll");
                    JSONNode nodes = JSONNode.Parse(fileData);
                    nameLabel.text = nodes["index"]["sf"][nameParts[1]].Value;

                    if (nameParts[1] != "0")
                    {
                        countLabel.text = "" + Customisation_Units.sf[int.Parse(nameParts[1]) - 1] + "/" + 25;
                        thisToggle.enabled = false;
                        if (int.Parse(Customisation_Units.sf[int.Parse(nameParts[1]) - 1]) >= 25)
                        {
                            NGUITools.SetActive(lockObject, false);
                            countLabel.text = "";
                            thisToggle.enabled = true;
                        }
                        else
                        {
                            NGUITools.SetActive(lockObject, true);
                            thisToggle.enabled = false;
                        }
                    }
                    else
                    {
                        NGUITools.SetActive(lockObject, false);
                    }
                }
                break;

            // hgm and hgf are matched as whole strings, so they do not clash with hm and hf, even
            // though they share letters.
            case "hgm":
                if (File.Exists(Application.persistentDataPath + "/nameindex.dll"))
                {
                    string fileData = File.ReadAllText(Application.persistentDataPath + "/nameindex.dll");
                    JSONNode nodes = JSONNode.Parse(fileData);
                    nameLabel.text = nodes["index"]["hgm"][nameParts[1]].Value;
                    if (nameParts[1] != "0")
                    {
                        countLabel.text = "" + Customisation_Units.hgm[int.Parse(nameParts[1]) - 1] + "/" + 25;
                        thisToggle.enabled = false;
                        if (int.Parse(Customisation_Units.hgm[int.Parse(nameParts[1]) - 1]) >= 25)
                        {
                            NGUITools.SetActive(lockObject, false);
                            countLabel.text = "";
                            thisToggle.enabled = true;
                        }
                        else
                        {
                            NGUITools.SetActive(lockObject, true);
                            thisToggle.enabled = false;
                        }
                    }
                    else
                    {
                        NGUITools.SetActive(lockObject, false);
                    }
                }
                break;

            case "hgf":
                if (File.Exists(Application.persistentDataPath + "/nameindex.dll"))
                {
                    string fileData = File.ReadAllText(Application.persistentDataPath + "/nameindex.dll");
                    JSONNode nodes = JSONNode.Parse(fileData);
                    nameLabel.text = nodes["index"]["hgf"][nameParts[1]].Value;

                    if (nameParts[1] != "0")
                    {
                        countLabel.text = "" + Customisation_Units.hgf[int.Parse(nameParts[1]) - 1] + "/" + 25;
                        thisToggle.enabled = false;
                        if (int.Parse(Customisation_Units.hgf[int.Parse(nameParts[1]) - 1]) >= 25)
                        {
                            NGUITools.SetActive(lockObject, false);
                            countLabel.text = "";
                            thisToggle.enabled = true;
                        }
                        else
                        {
                            NGUITools.SetActive(lockObject, true);
                            thisToggle.enabled = false;
                        }
                    }
                    else
                    {
                        NGUITools.SetActive(lockObject, false);
                    }
                }
                break;


            // This pair is the last to read the name file; the pad cases after gf do not depend on
            // it.
            case "gm":
                if (File.Exists(Application.persistentDataPath + "/nameindex.dll"))
                {
                    string fileData = File.ReadAllText(Application.persistentDataPath + "/nameindex.dll");
                    JSONNode nodes = JSONNode.Parse(fileData);
                    nameLabel.text = nodes["index"]["gm"][nameParts[1]].Value;
                    if (nameParts[1] != "0")
                    {
                        countLabel.text = "" + Customisation_Units.gm[int.Parse(nameParts[1]) - 1] + "/" + 25;
                        thisToggle.enabled = false;
                        if (int.Parse(Customisation_Units.gm[int.Parse(nameParts[1]) - 1]) >= 25)
                        {
                            NGUITools.SetActive(lockObject, false);
                            countLabel.text = "";
                            thisToggle.enabled = true;
                        }
                        else
                        {
                            NGUITools.SetActive(lockObject, true);
                            thisToggle.enabled = false;
                        }
                    }
                    else
                    {
                        NGUITools.SetActive(lockObject, false);
                    }
                }
                break;

            case "gf":
                if (File.Exists(Application.persistentDataPath + "/nameindex.dll"))
                {
                    string fileData = File.ReadAllText(Application.persistentDataPath + "/nameindex.dll");
                    JSONNode nodes = JSONNode.Parse(fileData);
                    nameLabel.text = nodes["index"]["gf"][nameParts[1]].Value;

                    if (nameParts[1] != "0")
                    {
                        countLabel.text = "" + Customisation_Units.gf[int.Parse(nameParts[1]) - 1] + "/" + 25;
                        thisToggle.enabled = false;
                        if (int.Parse(Customisation_Units.gf[int.Parse(nameParts[1]) - 1]) >= 25)
                        {
                            NGUITools.SetActive(lockObject, false);
                            countLabel.text = "";
                            thisToggle.enabled = true;
                        }
                        else
                        {
                            NGUITools.SetActive(lockObject, true);
                            thisToggle.enabled = false;
                        }
                    }
                    else
                    {
                        NGUITools.SetActive(lockObject, false);
                    }
                }
                break;

            // Pad colours are never locked and read no file. The index goes straight into
            // colorNames without the minus one, so nameParts[1] must be between 0 and 5. For example,
            // "padm_3" shows colorNames[3]. An index past 5 throws IndexOutOfRangeException.
            case "padm":
                // The "" + makes the result a string. padm and padf read the same colorNames list,
                // so both codes show the same name for the same index. The toggle is enabled on
                // every refresh, so a pad entry is always selectable.
                nameLabel.text = "" + colorNames[int.Parse(nameParts[1])];
                countLabel.text = "";
                NGUITools.SetActive(lockObject, false);
                thisToggle.enabled = true;
                break;

            case "padf":
                nameLabel.text = "" + colorNames[int.Parse(nameParts[1])];
                countLabel.text = "";
                NGUITools.SetActive(lockObject, false);
                thisToggle.enabled = true;
                break;
        }

        // Runs for every code, including unmatched ones and the cases where the name file was
        // missing.
        SetToggledItem();
    }

    /// <summary>
    /// Turns the toggle on when the entry's index equals the stored choice for its code on
    /// ScriptHandler.Instance.customisationPage. It never turns it off, so it depends on SetValues
    /// having cleared the toggle first. An unknown code leaves the toggle as it was.
    /// </summary>
    private void SetToggledItem()
    {
        switch (nameParts[0])
        {
            case "fm":
                // For example, "fm_2" is switched on when m_headVal is 2, and the index-0 entry is
                // switched on when the stored value is 0.
                if (int.Parse(nameParts[1]) == ScriptHandler.Instance.customisationPage.m_headVal)
                {
                    thisToggle.value = true;
                }
                break;

            case "ff":
                if (int.Parse(nameParts[1]) == ScriptHandler.Instance.customisationPage.f_headVal)
                {
                    thisToggle.value = true;
                }
                break;
            // Each case compares against its own field, such as hm against m_hair and hf against
            // f_hair. The m_ and f_ prefixes line up with the m and f endings of the codes.
            case "hm":
                if (int.Parse(nameParts[1]) == ScriptHandler.Instance.customisationPage.m_hair)
                {
                    thisToggle.value = true;
                }
                break;

            case "hf":
                if (int.Parse(nameParts[1]) == ScriptHandler.Instance.customisationPage.f_hair)
                {
                    thisToggle.value = true;
                }
                break;

            case "jm":
                if (int.Parse(nameParts[1]) == ScriptHandler.Instance.customisationPage.m_jerseyVal)
                {
                    thisToggle.value = true;
                }
                break;

            case "jf":
                if (int.Parse(nameParts[1]) == ScriptHandler.Instance.customisationPage.f_jerseyVal)
                {
                    thisToggle.value = true;
                }
                break;

            case "pm":
                if (int.Parse(nameParts[1]) == ScriptHandler.Instance.customisationPage.m_pantVal)
                {
                    thisToggle.value = true;
                }
                break;

            case "pf":
                if (int.Parse(nameParts[1]) == ScriptHandler.Instance.customisationPage.f_pantVal)
                {
                    thisToggle.value = true;
                }
                break;
            case "sm":
                if (int.Parse(nameParts[1]) == ScriptHandler.Instance.customisationPage.m_sPad)
                {
                    thisToggle.value = true;
                }
                break;

            case "sf":
                if (int.Parse(nameParts[1]) == ScriptHandler.Instance.customisationPage.f_sPad)
                {
                    thisToggle.value = true;
                }
                break;

            case "hgm":
                if (int.Parse(nameParts[1]) == ScriptHandler.Instance.customisationPage.m_helmet)
                {
                    thisToggle.value = true;
                }
                break;

            case "hgf":
                if (int.Parse(nameParts[1]) == ScriptHandler.Instance.customisationPage.f_helmet)
                {
                    thisToggle.value = true;
                }
                break;

            case "gm":
                if (int.Parse(nameParts[1]) == ScriptHandler.Instance.customisationPage.m_glass)
                {
                    thisToggle.value = true;
                }
                break;

            case "gf":
                if (int.Parse(nameParts[1]) == ScriptHandler.Instance.customisationPage.f_glass)
                {
                    thisToggle.value = true;
                }
                break;

            // Pad codes compare their raw index with m_padsSwatch or f_padsSwatch. This is the
            // same number used above to pick from colorNames.
            case "padm":
                if (int.Parse(nameParts[1]) == ScriptHandler.Instance.customisationPage.m_padsSwatch)
                {
                    thisToggle.value = true;
                }
                break;

            case "padf":
                if (int.Parse(nameParts[1]) == ScriptHandler.Instance.customisationPage.f_padsSwatch)
                {
                    thisToggle.value = true;
                }
                break;
        }

        // Called once the toggle state is final, so a selected entry loses its progress text.
        ValueChanged();
    }

    /// <summary>
    /// Public, so it can also be called from outside this class. When the toggle is on, it clears
    /// countLabel; when the toggle is off, it leaves the text as SetValues set it.
    /// </summary>
    public void ValueChanged()
    {
        // Reads the toggle's current value at call time, so the result depends on SetToggledItem
        // having run first within SetValues.
        if (thisToggle.value)
        {
            countLabel.text = "";
        }
        else
        {
        }
    }
}
