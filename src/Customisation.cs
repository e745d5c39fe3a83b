/*
 * Dresses the match's players when the scene starts. It gives the jersey, pant and face renderers
 * random textures, puts hair on the bowler, fielder 10 and nine fielders, and swaps some of that
 * hair for randomly chosen headgear. It then builds the batsman and a UI preview copy from the
 * stored character choices. Start fixes the order: head bones are copied from GroundController
 * first, hair is created before any headgear because SetHeadGear destroys that hair, and
 * hGearIndex is filled before the first headgear draw. Most steps branch on
 * UserProfile.assetDownloaded: with 1 they pull textures from AssetManager.assetDock, otherwise
 * they use fixed Resources textures or skip the step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Customisation : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awoken instance, so other code can reach this component
    /// without a lookup.
    /// </summary>
    public static Customisation instance;
    /// <summary>
    /// These three renderer arrays get random dock textures in CallForRandomCustomisation, which
    /// skips each array's last element and gives element 12 the same texture as element 2.
    /// </summary>
    public Renderer[] o_jersey;
    public Renderer[] o_pant;
    public Renderer[] o_face;
    /// <summary>
    /// Copied in Start from the first nine of GroundController's fielder bones; index i here
    /// matches fielderHairGO[i] and fielderHGearGO[i].
    /// </summary>
    private GameObject[] fielderHeadBone;
    private GameObject bowlerHeadBone;
    private GameObject fielder10HeadBone;
    private GameObject batsmanHeadBone;
    /// <summary>
    /// Per-fielder hair and headgear instances; the size of 9 matches the fielder bones, and
    /// SetHeadGear maps its values 3 to 11 onto indices 0 to 8.
    /// </summary>
    private GameObject[] fielderHairGO = new GameObject[9];
    private GameObject[] fielderHGearGO = new GameObject[9];
    /// <summary>
    /// Start copies Fielder10Hair and BowlerHair from GroundController, then SetHairStyle replaces
    /// them with its own instances, and SetHeadGear destroys both when it gives the bowler
    /// headgear.
    /// </summary>
    private GameObject Fielder10Hair;
    private GameObject BowlerHair;
    private GameObject Fielder10HGear;
    private GameObject BowlerHGear;
    private GameObject RunnerHGear;
    /// <summary>
    /// Pool of headgear numbers 0 to 16, filled in Start; each draw removes a number, and the
    /// fielder branch of SetHeadGear refills the pool before each of its draws.
    /// </summary>
    private List<int> hGearIndex = new List<int>();
    /// <summary>
    /// Becomes true once the bowler and fielder 10 have headgear, so SetHeadGear values 2 and 12
    /// together create at most one pair.
    /// </summary>
    private bool isSetForBowler;
    /// <summary>
    /// The stored sPad choice is 1-based, so choice N activates element N-1 and 0 activates none.
    /// </summary>
    public GameObject[] sPad;
    /// <summary>
    /// SetPlayersBatsman writes textures and colours straight into these material assets, so every
    /// renderer that uses one of them changes with it.
    /// </summary>
    public Material sPad_Mat;
    public Material jersey_Mat;
    public Material pant_Mat;
    public Material face_Mat;
    public Material glass_Mat;
    public Material pad_Mat;
    /// <summary>
    /// Pad tint palette indexed by the stored padsSwatch value, so that value must lie between 0
    /// and 5.
    /// </summary>
    private Color[] colorVals = new Color[]{
        new Color32(54,48,80,255),
        Color.white,
        Color.gray,
        Color.red,
        Color.yellow,
        Color.green
    };
    /// <summary>
    /// ui_sPad is indexed like sPad; the UI material arrays and ui_headBone use index 0 for the
    /// male character and 1 for the female.
    /// </summary>
    public GameObject[] ui_sPad;
    public Material[] ui_sPad_Mat;
    public Material[] ui_jersey_Mat;
    public Material[] ui_pant_Mat;
    public Material[] ui_face_Mat;
    public GameObject[] ui_headBone;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Start runs after every Awake, so any instance GroundController assigns in its own Awake
        // is already available here.
        fielderHeadBone = new GameObject[9];

        for (int i = 0; i < fielderHeadBone.Length; i++)
        {
            fielderHeadBone[i] = GroundController.instance.FielderHaedBone[i];
        }

        bowlerHeadBone = GroundController.instance.BowlerHeadBone;
        fielder10HeadBone = GroundController.instance.Fielder10HeadBone;
        batsmanHeadBone = GroundController.instance.BatsmanHeadBone;
        Fielder10Hair = GroundController.instance.Fielder10Hair;
        BowlerHair = GroundController.instance.BowlerHair;

        char genderTag = '0';

        if (!SettingsPrefs.selectedGender)
        {
            genderTag = 'M';
        }
        else
        {
            genderTag = 'F';
        }

        CallForRandomCustomisation(genderTag);

        // Hair has to exist before the headgear loop below, because SetHeadGear destroys the hair
        // it replaces.
        SetHairStyle("forall");

        // Headgear numbers 0 to 16; SetHeadGear removes each number it draws.
        for (int i = 0; i < 17; i++)
            hGearIndex.Add(i);


        // Each of the 13 values 0 to 12 gets its own coin flip, since Range(0, 2) returns 0 or 1.
        // SetHeadGear ignores 0 and 1, lets 2 or 12 equip the bowler and fielder 10 once, and maps
        // 3 to 11 onto the nine fielders.
        for (int i = 0; i < 13; i++)
        {
            if (UnityEngine.Random.Range(0, 2) == 1)
                SetHeadGear(genderTag, i);
        }

        // The batsman is built last and uses none of the random pools above.
        SetPlayersBatsman(genderTag);
    }
    /// <summary>
    /// Does nothing unless assets are downloaded. Each loop stops one short of its array's end and
    /// requests a new texture for each renderer, with the flag true and no index, unlike the
    /// indexed calls elsewhere. When a loop reaches index 2 it also gives that texture to element
    /// 12, so those two renderers always match.
    /// </summary>
    void CallForRandomCustomisation(char gender)
    {
        if (UserProfile.assetDownloaded == 1)
        {

            int index = 0;

            // The male and female branches differ only in dock numbers: 4, 6 and 0 here against 5,
            // 7 and 1 below.
            if (gender == 'M')
            {
                for (index = 0; index < o_jersey.Length - 1; index++)
                {
                    Texture i = AssetManager.assetDock.GetAssetFromDock(4, true);
                    // Renderer.material hands back a per-renderer material instance, so each
                    // texture set here stays on this one renderer.
                    o_jersey[index].material.mainTexture = i;
                    if (index == 2)
                        o_jersey[12].material.mainTexture = i;
                }

                for (index = 0; index < o_pant.Length - 1; index++)
                {
                    Texture t = AssetManager.assetDock.GetAssetFromDock(6, true);
                    o_pant[index].material.mainTexture = t;
                    if (index == 2)
                        o_pant[12].material.mainTexture = t;
                }

                for (index = 0; index < o_face.Length - 1; index++)
                {
                    Texture h = AssetManager.assetDock.GetAssetFromDock(0, true);
                    o_face[index].material.mainTexture = h;
                    if (index == 2)
                        o_face[12].material.mainTexture = h;
                }
            }
            else
            {
                for (index = 0; index < o_jersey.Length - 1; index++)
                {
                    Texture i = AssetManager.assetDock.GetAssetFromDock(5, true);
                    o_jersey[index].material.mainTexture = i;
                    if (index == 2)
                        o_jersey[12].material.mainTexture = i;

                }

                for (index = 0; index < o_pant.Length - 1; index++)
                {
                    Texture t = AssetManager.assetDock.GetAssetFromDock(7, true);
                    o_pant[index].material.mainTexture = t;
                    if (index == 2)
                        o_pant[12].material.mainTexture = t;

                }

                for (index = 0; index < o_face.Length - 1; index++)
                {
                    Texture h = AssetManager.assetDock.GetAssetFromDock(1, true);
                    o_face[index].material.mainTexture = h;
                    if (index == 2)
                        o_face[12].material.mainTexture = h;
                }
            }
        }
    }
    /// <summary>
    /// With downloaded assets, only the "forall" argument does anything. Without them the argument
    /// is ignored, and every player gets Hair 1 with the default hair texture for the gender.
    /// </summary>
    void SetHairStyle(string HairChangeType)
    {
        int random;
        string HairPath;
        string gender;
        // Gender is read straight from SettingsPrefs here rather than passed in, and the
        // lower-case word becomes part of the Resources path.
        if (SettingsPrefs.selectedGender == true)
            gender = "female";
        else
            gender = "male";

        if (UserProfile.assetDownloaded == 1)
        {
            if (HairChangeType == "forall")
            {
                List<int> randomIndex = new List<int>();
                for (int i = 0; i < 15; i++)
                    randomIndex.Add(i + 1);

                // Range with int bounds excludes the maximum, so this yields 1 to 15. Hair number
                // N loads prefab Hair N and dock texture N-1; for example, 7 gives Hair 7 with
                // texture index 6. The bowler and fielder 10 both get this same number.
                random = UnityEngine.Random.Range(1, randomIndex.Count + 1);
                randomIndex.Remove(random);
                HairPath = "Hairs/" + gender + "/Hair " + random;

                //bowlerHair
                GameObject hairPrefob = Instantiate(Resources.Load(HairPath) as GameObject);

                // Only the first Renderer found, searching the prefab itself and then its
                // children, receives the texture.
                Material hairMat = hairPrefob.GetComponentInChildren<Renderer>().material;

                if (gender == "male")
                {
                    hairMat.mainTexture = AssetManager.assetDock.GetAssetFromDock(2, false, random - 1);
                }
                else
                {
                    hairMat.mainTexture = AssetManager.assetDock.GetAssetFromDock(3, false, random - 1);
                }

                // Parenting to the head bone and zeroing local position and rotation at unit scale
                // makes the hair follow that bone exactly.
                hairPrefob.transform.parent = bowlerHeadBone.transform;
                hairPrefob.transform.localPosition = Vector3.zero;
                hairPrefob.transform.localEulerAngles = Vector3.zero;
                hairPrefob.transform.localScale = Vector3.one;
                // This overwrites the reference Start took from GroundController; the earlier
                // object is not destroyed here.
                BowlerHair = hairPrefob;

                //fielder10Hair
                GameObject hairFielder10Prefob = Instantiate(Resources.Load(HairPath) as GameObject);

                hairMat = hairFielder10Prefob.GetComponentInChildren<Renderer>().material;


                if (gender == "male")
                {
                    hairMat.mainTexture = AssetManager.assetDock.GetAssetFromDock(2, false, random - 1);
                }
                else
                {
                    hairMat.mainTexture = AssetManager.assetDock.GetAssetFromDock(3, false, random - 1);
                }


                hairFielder10Prefob.transform.parent = fielder10HeadBone.transform;
                hairFielder10Prefob.transform.localPosition = Vector3.zero;
                hairFielder10Prefob.transform.localEulerAngles = Vector3.zero;
                hairFielder10Prefob.transform.localScale = Vector3.one;
                Fielder10Hair = hairFielder10Prefob;


                // The 1 to 15 pool is dropped here, so a fielder may get the same hair number as
                // the bowler.
                randomIndex.Clear();

                // Fielders draw from a separate pool of 1..10. Each draw takes a number still in
                // the pool and removes it, so no two fielders share a hair.
                for (int i = 0; i < 10; i++)
                    randomIndex.Add(i + 1);

                //Randomize all the fielder hair
                for (int i = 0; i < fielderHeadBone.Length; i++)
                {

                    // Picks a random position in what is left of the pool and takes the value
                    // stored there. Nine fielders use nine of the ten values and leave one unused;
                    // more than ten fielder bones would empty the pool.
                    random = randomIndex[UnityEngine.Random.Range(0, randomIndex.Count)];
                    randomIndex.Remove(random);
                    HairPath = "Hairs/" + gender + "/Hair " + random;

                    GameObject hairFeilderPrefob = Instantiate(Resources.Load(HairPath) as GameObject);

                    hairMat = hairFeilderPrefob.GetComponentInChildren<Renderer>().material;

                    if (gender == "male")
                    {
                        hairMat.mainTexture = AssetManager.assetDock.GetAssetFromDock(2, false, random - 1);
                    }
                    else
                    {
                        hairMat.mainTexture = AssetManager.assetDock.GetAssetFromDock(3, false, random - 1);
                    }

                    hairFeilderPrefob.transform.parent = fielderHeadBone[i].transform;
                    hairFeilderPrefob.transform.localPosition = Vector3.zero;
                    hairFeilderPrefob.transform.localEulerAngles = Vector3.zero;
                    hairFeilderPrefob.transform.localScale = Vector3.one;
                    // Kept so that SetHeadGear can later destroy this fielder's hair.
                    fielderHairGO[i] = hairFeilderPrefob;
                }
            }
        }
        else
        {
            // Fallback: every player gets prefab Hair 1 with the single default texture for the
            // gender, and nothing is chosen at random.
            HairPath = "Hairs/" + gender + "/Hair 1";

            GameObject hairPrefob = Instantiate(Resources.Load(HairPath) as GameObject);

            Material hairMat = hairPrefob.GetComponentInChildren<Renderer>().material;

            if (gender == "male")
            {
                hairMat.mainTexture = (Texture)Resources.Load("DefaultTextures/diff_M_Hair_0");
            }
            else
            {
                hairMat.mainTexture = (Texture)Resources.Load("DefaultTextures/diff_F_Hair_0");
            }

            hairPrefob.transform.parent = bowlerHeadBone.transform;
            hairPrefob.transform.localPosition = Vector3.zero;
            hairPrefob.transform.localEulerAngles = Vector3.zero;
            hairPrefob.transform.localScale = Vector3.one;
            BowlerHair = hairPrefob;

            //fielder hair
            GameObject hairFielder10Prefob = Instantiate(Resources.Load(HairPath) as GameObject);

            hairMat = hairFielder10Prefob.GetComponentInChildren<Renderer>().material;

            if (gender == "male")
            {
                hairMat.mainTexture = (Texture)Resources.Load("DefaultTextures/diff_M_Hair_0");
            }
            else
            {
                hairMat.mainTexture = (Texture)Resources.Load("DefaultTextures/diff_F_Hair_0");
            }

            hairFielder10Prefob.transform.parent = fielder10HeadBone.transform;
            hairFielder10Prefob.transform.localPosition = Vector3.zero;
            hairFielder10Prefob.transform.localEulerAngles = Vector3.zero;
            hairFielder10Prefob.transform.localScale = Vector3.one;
            Fielder10Hair = hairFielder10Prefob;

            for (int i = 0; i < fielderHeadBone.Length; i++)
            {
                GameObject hairFeilderPrefob = Instantiate(Resources.Load(HairPath) as GameObject);

                hairMat = hairFeilderPrefob.GetComponentInChildren<Renderer>().material;

                if (gender == "male")
                {
                    hairMat.mainTexture = (Texture)Resources.Load("DefaultTextures/diff_M_Hair_0");
                }
                else
                {
                    hairMat.mainTexture = (Texture)Resources.Load("DefaultTextures/diff_F_Hair_0");
                }

                hairFeilderPrefob.transform.parent = fielderHeadBone[i].transform;
                hairFeilderPrefob.transform.localPosition = Vector3.zero;
                hairFeilderPrefob.transform.localEulerAngles = Vector3.zero;
                hairFeilderPrefob.transform.localScale = Vector3.one;
                fielderHairGO[i] = hairFeilderPrefob;
            }
        }
    }
    /// <summary>
    /// A value of 0 does nothing, and neither does any value when UserProfile.assetDownloaded is 0.
    /// Value 1 and values above 12 match neither branch below.
    /// </summary>
    void SetHeadGear(char gender, int val)
    {

        if (UserProfile.assetDownloaded == 0)
            val = 0;
        if (val == 0)
            return;
        // Values 2 and 12 both target the bowler and fielder 10, and isSetForBowler lets only the
        // first of them act.
        if (val == 2 || val == 12)
        {
            if (!isSetForBowler)
            {
                // The hair is destroyed before the headgear goes on, so the two never overlap;
                // Fielder10Status's null checks then skip these destroyed objects.
                Destroy(Fielder10Hair);
                Destroy(BowlerHair);

                // The draw picks a number below the pool's current size and uses that number as
                // the headgear number itself, and Remove then deletes that value from the pool.
                // The same number selects prefab geo_Headgear_N and dock 10 texture N.
                int random = UnityEngine.Random.Range(0, hGearIndex.Count);
                hGearIndex.Remove(random);
                string PrePath = "HGear/geo_Headgear_" + random;

                GameObject hairPrefob = Instantiate(Resources.Load(PrePath) as GameObject);
                Material hairMat = hairPrefob.GetComponentInChildren<Renderer>().material;

                Texture tex_2D = AssetManager.assetDock.GetAssetFromDock(10, false, random);

                hairMat.mainTexture = tex_2D;

                // The bowler's gear sits at the bone origin at unit scale. Fielder 10's copy below
                // gets a small offset, a -4.5 degree turn about Y and a scale of 1.01, the same
                // placement the fielders' and batsman's headgear use.
                hairPrefob.transform.parent = bowlerHeadBone.transform;
                hairPrefob.transform.localPosition = Vector3.zero;
                hairPrefob.transform.localEulerAngles = Vector3.zero;
                hairPrefob.transform.localScale = Vector3.one;
                BowlerHGear = hairPrefob;

                GameObject hairFielder10Prefob = Instantiate(Resources.Load(PrePath) as GameObject);
                hairMat = hairFielder10Prefob.GetComponentInChildren<Renderer>().material;
                tex_2D = AssetManager.assetDock.GetAssetFromDock(10, false, random);
                hairMat.mainTexture = tex_2D;

                hairFielder10Prefob.transform.parent = fielder10HeadBone.transform;
                hairFielder10Prefob.transform.localPosition = new Vector3(-0.00004f, 0, -0.00002f);
                hairFielder10Prefob.transform.localEulerAngles = new Vector3(0, -4.5f, 0);
                hairFielder10Prefob.transform.localScale = new Vector3(1.01f, 1.01f, 1.01f);

                Fielder10HGear = hairFielder10Prefob;

                isSetForBowler = true;
            }
        }

        // Values 3 to 11 map to fielder index val - 3; for example, 5 replaces fielder 2's hair.
        if (val > 2 && val < 12)
        {
            Destroy(fielderHairGO[val - 3]);

            // Refilling before every draw means fielders can end up with the same headgear, and
            // any number the bowler's draw removed comes back into the pool.
            hGearIndex.Clear();

            for (int i = 0; i < 17; i++)
                hGearIndex.Add(i);

            // With the refilled pool this is Range(0, 17), giving a headgear number from 0 to 16.
            int random = UnityEngine.Random.Range(0, hGearIndex.Count);
            hGearIndex.Remove(random);
            string PrePath = "HGear/geo_Headgear_" + random;

            GameObject hairPrefob = Instantiate(Resources.Load(PrePath) as GameObject);
            Material hairMat = hairPrefob.GetComponentInChildren<Renderer>().material;
            Texture tex_2D = AssetManager.assetDock.GetAssetFromDock(10, false, random);
            hairMat.mainTexture = tex_2D;

            hairPrefob.transform.parent = fielderHeadBone[val - 3].transform;
            hairPrefob.transform.localPosition = new Vector3(-0.00004f, 0, -0.00002f);
            hairPrefob.transform.localEulerAngles = new Vector3(0, -4.5f, 0);
            hairPrefob.transform.localScale = new Vector3(1.01f, 1.01f, 1.01f);
            fielderHGearGO[val - 3] = hairPrefob;
        }
    }

    /// <summary>
    /// Builds the batsman from the stored M_Character or F_Character choices and, with downloaded
    /// assets, also textures the UI preview copy. Stored jersey, pant, head and hair values are
    /// used directly as 0-based dock indices, while sPad, glass and helmet use 0 for none and N for
    /// index N-1.
    /// </summary>
    void SetPlayersBatsman(char gender)
    {
        // Glasses start hidden under a fully transparent colour, and the pad tint is set before
        // the branch so the fallback path gets it too.
        glass_Mat.color = Color.clear;
        pad_Mat.color = colorVals[gender == 'M' ? M_Character.padsSwatch : F_Character.padsSwatch];
        if (UserProfile.assetDownloaded == 1)
        {
            if (gender == 'M')
            {
                // For example, sPad 3 activates sPad[2] and ui_sPad[2] and loads dock 8 texture 2,
                // which ui_sPad_Mat[0] shares.
                if (M_Character.sPad != 0)
                {
                    sPad[M_Character.sPad - 1].SetActive(true);
                    ui_sPad[M_Character.sPad - 1].SetActive(true);
                    Texture tex_2D = AssetManager.assetDock.GetAssetFromDock(8, false, M_Character.sPad - 1);
                    sPad_Mat.mainTexture = tex_2D; ui_sPad_Mat[0].mainTexture = tex_2D;
                }

                // Each texture is fetched twice with the same index, once for the world material
                // and once for the UI material.
                jersey_Mat.mainTexture = AssetManager.assetDock.GetAssetFromDock(4, false, M_Character.jerseyVal);
                ui_jersey_Mat[0].mainTexture = AssetManager.assetDock.GetAssetFromDock(4, false, M_Character.jerseyVal);
                pant_Mat.mainTexture = AssetManager.assetDock.GetAssetFromDock(6, false, M_Character.pantVal);
                ui_pant_Mat[0].mainTexture = AssetManager.assetDock.GetAssetFromDock(6, false, M_Character.pantVal);
                face_Mat.mainTexture = AssetManager.assetDock.GetAssetFromDock(0, false, M_Character.headVal);
                ui_face_Mat[0].mainTexture = AssetManager.assetDock.GetAssetFromDock(0, false, M_Character.headVal);
                pad_Mat.color = colorVals[M_Character.padsSwatch];
                // Glass 0 leaves the material clear; any other value turns it white with dock 11
                // texture glass - 1.
                if (M_Character.glass != 0)
                {
                    glass_Mat.color = Color.white;
                    glass_Mat.mainTexture = AssetManager.assetDock.GetAssetFromDock(11, false, M_Character.glass - 1);
                }
                else glass_Mat.color = Color.clear;

                // A helmet takes the place of hair: stored helmet N loads prefab
                // geo_Headgear_(N-1) and dock 10 texture N-1, for both the world batsman and the
                // UI copy.
                if (M_Character.helmet > 0)
                {
                    string PrePath = "HGear/geo_Headgear_" + (M_Character.helmet - 1);

                    GameObject hairPrefob = Instantiate(Resources.Load(PrePath) as GameObject);
                    Material hairMat = hairPrefob.GetComponentInChildren<Renderer>().material;

                    GameObject uiHairPrefone = Instantiate(Resources.Load(PrePath) as GameObject);
                    // The UI copy moves to layer 18 on its root, its children and their children;
                    // any deeper descendants keep the prefab's layer.
                    uiHairPrefone.layer = 18;

                    foreach (Transform o_child in uiHairPrefone.transform)
                    {
                        o_child.gameObject.layer = 18;
                        if (o_child.childCount > 0)
                        {
                            for (int i = 0; i < o_child.childCount; i++)
                            {
                                o_child.GetChild(i).gameObject.layer = 18;
                            }
                        }
                    }

                    Material uiHairMat;

                    uiHairMat = uiHairPrefone.GetComponentInChildren<Renderer>().material;

                    hairMat.mainTexture = AssetManager.assetDock.GetAssetFromDock(10, false, M_Character.helmet - 1);
                    uiHairMat.mainTexture = AssetManager.assetDock.GetAssetFromDock(10, false, M_Character.helmet - 1);
                    hairPrefob.transform.parent = batsmanHeadBone.transform;
                    uiHairPrefone.transform.parent = ui_headBone[0].transform;

                    hairPrefob.transform.localPosition = new Vector3(-0.00004f, 0, -0.00002f);
                    uiHairPrefone.transform.localPosition = new Vector3(-0.00004f, 0, -0.00002f);

                    hairPrefob.transform.localEulerAngles = new Vector3(0, -4.5f, 0);
                    uiHairPrefone.transform.localEulerAngles = new Vector3(0, -4.5f, 0);

                    hairPrefob.transform.localScale = new Vector3(1.01f, 1.01f, 1.01f);
                    uiHairPrefone.transform.localScale = new Vector3(1.01f, 1.01f, 1.01f);
                }
                else
                {

                    // Hair value H loads prefab Hair H+1 with dock 2 texture H, the same
                    // number-to-index pairing that SetHairStyle uses.
                    string PrePath = "Hairs/Male/Hair " + (M_Character.hair + 1);

                    GameObject hairPrefob = Instantiate(Resources.Load(PrePath) as GameObject);
                    Material hairMat = hairPrefob.GetComponentInChildren<Renderer>().material;



                    GameObject uiHairPrefone = Instantiate(Resources.Load(PrePath) as GameObject);
                    Material uiHairMat = uiHairPrefone.GetComponentInChildren<Renderer>().material;
                    uiHairPrefone.layer = 18;

                    foreach (Transform o_child in uiHairPrefone.transform)
                    {
                        o_child.gameObject.layer = 18;
                        if (o_child.childCount > 0)
                        {
                            for (int i = 0; i < o_child.childCount; i++)
                            {
                                o_child.GetChild(i).gameObject.layer = 18;
                            }
                        }
                    }

                    hairMat.mainTexture = AssetManager.assetDock.GetAssetFromDock(2, false, M_Character.hair);
                    uiHairMat.mainTexture = AssetManager.assetDock.GetAssetFromDock(2, false, M_Character.hair);
                    hairPrefob.transform.parent = batsmanHeadBone.transform;
                    uiHairPrefone.transform.parent = ui_headBone[0].transform;

                    hairPrefob.transform.localPosition = Vector3.zero;
                    uiHairPrefone.transform.localPosition = Vector3.zero;

                    hairPrefob.transform.localEulerAngles = Vector3.zero;
                    uiHairPrefone.transform.localEulerAngles = Vector3.zero;

                    // Only the world copy of male hair is stretched to (1.1, 1.0, 1.05); the UI
                    // copy stays at unit scale, and female hair uses unit scale for both copies.
                    hairPrefob.transform.localScale = new Vector3(1.1f, 1.0f, 1.05f);
                    uiHairPrefone.transform.localScale = new Vector3(1, 1, 1);
                }
            }
            else
            {
                // The female branch mirrors the male one with docks 9, 5, 7, 1 and 3 and UI slot
                // 1; glasses and helmet still use docks 11 and 10.
                if (F_Character.sPad != 0)
                {
                    sPad[F_Character.sPad - 1].SetActive(true);
                    ui_sPad[F_Character.sPad - 1].SetActive(true);
                    Texture tex_2D = AssetManager.assetDock.GetAssetFromDock(9, false, F_Character.sPad - 1);
                    sPad_Mat.mainTexture = tex_2D; ui_sPad_Mat[1].mainTexture = tex_2D;
                }
                jersey_Mat.mainTexture = AssetManager.assetDock.GetAssetFromDock(5, false, F_Character.jerseyVal);
                ui_jersey_Mat[1].mainTexture = AssetManager.assetDock.GetAssetFromDock(5, false, F_Character.jerseyVal);
                pant_Mat.mainTexture = AssetManager.assetDock.GetAssetFromDock(7, false, F_Character.pantVal);
                ui_pant_Mat[1].mainTexture = AssetManager.assetDock.GetAssetFromDock(7, false, F_Character.pantVal);
                face_Mat.mainTexture = AssetManager.assetDock.GetAssetFromDock(1, false, F_Character.headVal);
                ui_face_Mat[1].mainTexture = AssetManager.assetDock.GetAssetFromDock(1, false, F_Character.headVal);
                pad_Mat.color = colorVals[F_Character.padsSwatch];
                if (F_Character.glass != 0)
                {
                    glass_Mat.color = Color.white;
                    glass_Mat.mainTexture = AssetManager.assetDock.GetAssetFromDock(11, false, F_Character.glass - 1);
                }
                else glass_Mat.color = Color.clear;
                if (F_Character.helmet > 0)
                {
                    string PrePath = "HGear/geo_Headgear_" + (F_Character.helmet - 1);
                    GameObject hairPrefob = Instantiate(Resources.Load(PrePath) as GameObject);
                    Material hairMat = hairPrefob.GetComponentInChildren<Renderer>().material;


                    GameObject uiHairPrefone = Instantiate(Resources.Load(PrePath) as GameObject);
                    Material uiHairMat = uiHairPrefone.GetComponentInChildren<Renderer>().material;
                    uiHairPrefone.layer = 18;
                    foreach (Transform o_child in uiHairPrefone.transform)
                    {
                        o_child.gameObject.layer = 18;
                        if (o_child.childCount > 0)
                        {
                            for (int i = 0; i < o_child.childCount; i++)
                            {
                                o_child.GetChild(i).gameObject.layer = 18;
                            }
                        }
                    }

                    hairMat.mainTexture = AssetManager.assetDock.GetAssetFromDock(10, false, F_Character.helmet - 1);
                    uiHairMat.mainTexture = AssetManager.assetDock.GetAssetFromDock(10, false, F_Character.helmet - 1);
                    hairPrefob.transform.parent = batsmanHeadBone.transform;
                    uiHairPrefone.transform.parent = ui_headBone[1].transform;

                    hairPrefob.transform.localPosition = new Vector3(-0.00004f, 0, -0.00002f);
                    uiHairPrefone.transform.localPosition = new Vector3(-0.00004f, 0, -0.00002f);

                    hairPrefob.transform.localEulerAngles = new Vector3(0, -4.5f, 0);
                    uiHairPrefone.transform.localEulerAngles = new Vector3(0, -4.5f, 0);

                    hairPrefob.transform.localScale = new Vector3(1.01f, 1.01f, 1.01f);
                    uiHairPrefone.transform.localScale = new Vector3(1.01f, 1.01f, 1.01f);
                }
                else
                {
                    string PrePath = "Hairs/Female/Hair " + (F_Character.hair + 1);

                    GameObject hairPrefob = Instantiate(Resources.Load(PrePath) as GameObject);
                    Material hairMat = hairPrefob.GetComponentInChildren<Renderer>().material;


                    GameObject uiHairPrefone = Instantiate(Resources.Load(PrePath) as GameObject);
                    Material uiHairMat = uiHairPrefone.GetComponentInChildren<Renderer>().material;
                    uiHairPrefone.layer = 18;
                    foreach (Transform o_child in uiHairPrefone.transform)
                    {
                        o_child.gameObject.layer = 18;
                        if (o_child.childCount > 0)
                        {
                            for (int i = 0; i < o_child.childCount; i++)
                            {
                                o_child.GetChild(i).gameObject.layer = 18;
                            }
                        }
                    }

                    hairMat.mainTexture = AssetManager.assetDock.GetAssetFromDock(3, false, F_Character.hair);
                    uiHairMat.mainTexture = AssetManager.assetDock.GetAssetFromDock(3, false, F_Character.hair);
                    hairPrefob.transform.parent = batsmanHeadBone.transform;
                    uiHairPrefone.transform.parent = ui_headBone[1].transform;

                    hairPrefob.transform.localPosition = Vector3.zero;
                    uiHairPrefone.transform.localPosition = Vector3.zero;

                    hairPrefob.transform.localEulerAngles = Vector3.zero;
                    uiHairPrefone.transform.localEulerAngles = Vector3.zero;

                    hairPrefob.transform.localScale = Vector3.one;
                    uiHairPrefone.transform.localScale = Vector3.one;
                }
            }
        }
        else
        {
            // Without downloaded assets, only default world textures are set. Pads, glasses and
            // helmet are skipped, the glasses stay clear, and the UI materials keep their current
            // textures. The stored hair choice still picks the prefab.
            if (gender == 'M')
            {
                jersey_Mat.mainTexture = (Texture)Resources.Load("DefaultTextures/diff_M_Jersey_0");
                pant_Mat.mainTexture = (Texture)Resources.Load("DefaultTextures/diff_M_Pant_0");
                face_Mat.mainTexture = (Texture)Resources.Load("DefaultTextures/diff_M_Head_0");

                string PrePath = "Hairs/Male/Hair " + (M_Character.hair + 1);

                GameObject hairPrefob = Instantiate(Resources.Load(PrePath) as GameObject);
                Material hairMat = hairPrefob.GetComponentInChildren<Renderer>().material;


                GameObject uiHairPrefone = Instantiate(Resources.Load(PrePath) as GameObject);
                Material uiHairMat = uiHairPrefone.GetComponentInChildren<Renderer>().material;
                uiHairPrefone.layer = 18;


                // In this branch only the direct children of the male UI hair move to layer 18.
                foreach (Transform o_child in uiHairPrefone.transform)
                {
                    o_child.gameObject.layer = 18;
                }

                hairMat.mainTexture = (Texture)Resources.Load("DefaultTextures/diff_M_Hair_0");
                uiHairMat.mainTexture = (Texture)Resources.Load("DefaultTextures/diff_M_Hair_0");
                hairPrefob.transform.parent = batsmanHeadBone.transform;
                uiHairPrefone.transform.parent = ui_headBone[0].transform;

                hairPrefob.transform.localPosition = Vector3.zero;
                uiHairPrefone.transform.localPosition = Vector3.zero;

                hairPrefob.transform.localEulerAngles = Vector3.zero;
                uiHairPrefone.transform.localEulerAngles = Vector3.zero;

                hairPrefob.transform.localScale = Vector3.one;
                uiHairPrefone.transform.localScale = Vector3.one;
            }
            else
            {
                jersey_Mat.mainTexture = (Texture)Resources.Load("DefaultTextures/diff_F_Jersey_0");
                pant_Mat.mainTexture = (Texture)Resources.Load("DefaultTextures/diff_F_Pant_0");
                face_Mat.mainTexture = (Texture)Resources.Load("DefaultTextures/diff_F_Head_0");

                string PrePath = "Hairs/Female/Hair " + (F_Character.hair + 1);

                GameObject hairPrefob = Instantiate(Resources.Load(PrePath) as GameObject);
                Material hairMat = hairPrefob.GetComponentInChildren<Renderer>().material;



                GameObject uiHairPrefone = Instantiate(Resources.Load(PrePath) as GameObject);
                Material uiHairMat = uiHairPrefone.GetComponentInChildren<Renderer>().material;
                uiHairPrefone.layer = 18;
                foreach (Transform o_child in uiHairPrefone.transform)
                {
                    o_child.gameObject.layer = 18;
                    if (o_child.childCount > 0)
                    {
                        for (int i = 0; i < o_child.childCount; i++)
                        {
                            o_child.GetChild(i).gameObject.layer = 18;
                        }
                    }
                }

                hairMat.mainTexture = (Texture)Resources.Load("DefaultTextures/diff_F_Hair_0");
                uiHairMat.mainTexture = (Texture)Resources.Load("DefaultTextures/diff_F_Hair_0");
                hairPrefob.transform.parent = batsmanHeadBone.transform;
                uiHairPrefone.transform.parent = ui_headBone[1].transform;

                hairPrefob.transform.localPosition = Vector3.zero;
                uiHairPrefone.transform.localPosition = Vector3.zero;

                hairPrefob.transform.localEulerAngles = Vector3.zero;
                uiHairPrefone.transform.localEulerAngles = Vector3.zero;

                hairPrefob.transform.localScale = Vector3.one;
                uiHairPrefone.transform.localScale = Vector3.one;
            }
        }
    }

    /// <summary>
    /// Passing true shows fielder 10's hair and headgear and hides the bowler's, and false does the
    /// reverse. The null checks skip objects that were never created, and Unity also treats objects
    /// destroyed by SetHeadGear as null.
    /// </summary>
    public void Fielder10Status(bool fielder10Status)
    {
        if (Fielder10Hair != null)
            Fielder10Hair.SetActive(fielder10Status);
        if (Fielder10HGear != null)
            Fielder10HGear.SetActive(fielder10Status);
        if (BowlerHair != null)
            BowlerHair.SetActive(!fielder10Status);
        if (BowlerHGear != null)
            BowlerHGear.SetActive(!fielder10Status);
    }
}
