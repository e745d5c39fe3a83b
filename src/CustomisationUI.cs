/*
 * Runs a character customisation screen. It keeps a working copy of male and female appearance
 * indices, builds scrollable item buttons for each category, and applies the chosen indices to
 * materials and head attachments on a preview model. ShowMenu(true) copies the saved values from
 * M_Character and F_Character into the working fields. On the first show it also sizes the button
 * arrays from AssetManager.assetDock and spawns the buttons, then loads their icons and dresses
 * the model. Each button is named prefix_index; EquipItemOnPlayer parses that name, updates one
 * working field and redraws through SetOnCharacter. Nothing is written back until BackBtnPressed
 * calls SetNewValues and saves through PlayerPrefsManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CustomisationUI : MonoBehaviour
{
	/// <summary>
	/// Camera object toggled by EnableCamera. Every pop-up opener here turns it off, and every
	/// pop-up closer turns it back on.
	/// </summary>
	public GameObject uiCharCam;
	
	public GameObject maleModel;
	public GameObject femaleModel;
	
	public GameObject resetPopUp;
	public GameObject warningPopUp;
	
	/// <summary>
	/// Shows the gender the button would switch to, not the current one: "SELECT FEMALE" while
	/// isMale is true.
	/// </summary>
	public UILabel genderLabel;
	
	/// <summary>
	/// Static list that ShowUnlockedPopUp empties; it is not filled anywhere in this class.
	/// </summary>
	public static List<string> unlockedVal;
	
	#region NEWSTUFF
	/// <summary>
	/// Decides which working fields, button arrays, model and scroll views every method here reads
	/// or writes.
	/// </summary>
	bool isMale = true;
	
	/// <summary>
	/// SetOnCharacter uses these slots by index: 0 head texture, 1 jersey, 2 pants, 3 hair, 4
	/// shoulder pad, 5 glasses (hidden by a clear colour), 6 pad colour tint. femaleMat uses the
	/// same layout.
	/// </summary>
	public Material[] maleMat = new Material[5];
	public Material[] femaleMat = new Material[5];
	
	/// <summary>
	/// One material shared by male and female headgear; SetOnCharacter swaps its texture to the
	/// chosen helmet.
	/// </summary>
	public Material hMat;

	/// <summary>
	/// Shoulder pad objects on the models. SetOnCharacter treats entries 0 and 1 as male (m_sPad n
	/// shows entry n - 1) and entries 2 onward as female (f_sPad n shows entry 1 + n). For example,
	/// f_sPad 1 shows sPad[2].
	/// </summary>
	public GameObject[] sPad = new GameObject[4];

	/// <summary>
	/// Bones that spawned hair or headgear is parented to, so the attachment follows the head.
	/// </summary>
	public GameObject mHeadBone;
	public GameObject fHeadBone;
	
	/// <summary>
	/// Holds the hair or headgear instance last spawned by SetOnCharacter, for either gender, so
	/// the next call can destroy it before spawning a replacement.
	/// </summary>
	GameObject mHeadAddOn;
	GameObject fHeadAddOn;
	
	/// <summary>
	/// Prefab cloned for every item button. SetScrollerOnShow, SetImagesForUI and EquipItemOnPlayer
	/// need it to carry a UIButton, a child UITexture and a CustomisationItem.
	/// </summary>
	public GameObject itemGO;
	
	/// <summary>
	/// Parents for the spawned buttons, sixteen entries. Entries 0–7 hold the male hair, headgear,
	/// glasses, face, shoulder, jersey, pants and pads lists, and entries 8–15 hold the female
	/// lists in the same order.
	/// </summary>
	public GameObject[] uiElements;
	public UIGrid[] uiGridElements;
		
	/// <summary>
	/// Button instances per category. An element's index is the number in its name and the value
	/// EquipItemOnPlayer writes to the matching working field.
	/// </summary>
	GameObject[] m_hair_GO;
	GameObject[] f_hair_GO;
	
	GameObject[] m_jer_GO;
	GameObject[] f_jer_GO;
	
	GameObject[] m_pan_GO;
	GameObject[] f_pan_GO;
	
	GameObject[] m_spad_GO;
	GameObject[] f_spad_GO;
	
	GameObject[] m_face_GO;
	GameObject[] f_face_GO;
	
	GameObject[] m_hGear_GO;
	GameObject[] f_hGear_GO;
	
	GameObject[] m_glasses_GO;
	GameObject[] f_glasses_GO;
	
	GameObject[] m_pads_GO;
	GameObject[] f_pads_GO;
	#endregion NEWSTUFF

	#region MALE	

		/// <summary>
		/// Working male values edited by the buttons. They are loaded from M_Character by
		/// SetDefaultValues, ResetToDefault and ResetCustomisations, and are copied back only by
		/// SetNewValues.
		/// </summary>
		[HideInInspector]
		public int m_headVal;
		[HideInInspector]
		public int m_jerseyVal;
		[HideInInspector]
		public int m_pantVal;
		
		[HideInInspector]
		public int m_l_ForeArm;
		[HideInInspector]
		public int m_r_ForeArm;
		
		[HideInInspector]
		public int m_padsSwatch;
		[HideInInspector]
		public int m_sPad;
		[HideInInspector]
		public int m_nLace;
		[HideInInspector]
		public int m_band;
		[HideInInspector]
		public int m_bLet;
		[HideInInspector]
		public int m_eRing;
		[HideInInspector]
		public int m_hair;
		[HideInInspector]
		public int m_helmet;
		[HideInInspector]
		public int m_glass;
	#endregion

	#region FEMALE
		/// <summary>
		/// Working female values, handled the same way as the male set but against F_Character.
		/// </summary>
		[HideInInspector]
		public int f_headVal;
		[HideInInspector]
		public int f_jerseyVal;
		[HideInInspector]
		public int f_pantVal;
		
		[HideInInspector]
		public int f_l_ForeArm;
		[HideInInspector]
		public int f_r_ForeArm;
		
		[HideInInspector]
		public int f_padsSwatch;
		[HideInInspector]
		public int f_sPad;
		[HideInInspector]
		public int f_nLace;
		[HideInInspector]
		public int f_band;
		[HideInInspector]
		public int f_bLet;
		[HideInInspector]
		public int f_eRing;
		[HideInInspector]
		public int f_hair;
		[HideInInspector]
		public int f_helmet;
		[HideInInspector]
		public int f_glass;
	#endregion
	
	bool _down;
	
	/// <summary>
	/// Pad swatch colours. The pad button number and m_padsSwatch/f_padsSwatch index this array, so
	/// its six entries line up with the six pad buttons made in SetObjectLengths.
	/// </summary>
	private Color[] colorVals = new Color[6] {
		new Color32(54, 48, 80,255),
		Color.white,
		Color.gray,
		Color.red,
		Color.yellow,
		Color.green,
	};
	
	#region Misc. Variable
		/// <summary>
		/// Stays true until the first SetOnCharacter call. ShowMenu reads it before that call to
		/// decide whether to build the buttons and load the first icons.
		/// </summary>
		bool setOnFirstShowForMale = true;
		/// <summary>
		/// Idle spin speed. Traced through _360Rotation: 5 * 500 * Deg2Rad ≈ 43.6, negated, so the
		/// model turns about 43.6 degrees per second the other way round the Y axis when nobody is
		/// touching.
		/// </summary>
		private float _sensitivity = 5;
		
		/// <summary>
		/// Loads both genders' working values from the saved static state, dropping any unsaved
		/// edits. The model is not redrawn here.
		/// </summary>
		void SetDefaultValues(){
			m_headVal = M_Character.headVal;
			m_jerseyVal = M_Character.jerseyVal;
			m_pantVal = M_Character.pantVal;
			
			m_l_ForeArm = M_Character.l_ForeArm;
			m_r_ForeArm = M_Character.r_ForeArm;
			
			m_padsSwatch = M_Character.padsSwatch;
			m_sPad = M_Character.sPad;
			m_nLace = M_Character.nLace;
			m_band = M_Character.band;
			m_bLet = M_Character.bLet;
			m_eRing = M_Character.eRing;
			m_hair = M_Character.hair;
			m_helmet = M_Character.helmet;
			m_glass = M_Character.glass;
			
			f_headVal = F_Character.headVal;
			f_jerseyVal = F_Character.jerseyVal;
			f_pantVal = F_Character.pantVal;
			
			f_l_ForeArm = F_Character.l_ForeArm;
			f_r_ForeArm = F_Character.r_ForeArm;
			
			f_padsSwatch = F_Character.padsSwatch;
			f_sPad = F_Character.sPad;
			f_nLace = F_Character.nLace;
			f_band = F_Character.band;
			f_bLet = F_Character.bLet;
			f_eRing = F_Character.eRing;
			f_hair = F_Character.hair;
			f_helmet = F_Character.helmet;
			f_glass = F_Character.glass;
		}
		
		/// <summary>
		/// Copies both genders' working values into M_Character and F_Character. BackBtnPressed
		/// calls it before PlayerPrefsManager saves, so the save sees the edits.
		/// </summary>
		void SetNewValues(){
			M_Character.headVal = m_headVal;
			M_Character.jerseyVal = m_jerseyVal;
			M_Character.pantVal = m_pantVal;
			
			M_Character.l_ForeArm = m_l_ForeArm;
			M_Character.r_ForeArm = m_r_ForeArm;
			
			M_Character.padsSwatch = m_padsSwatch;
			M_Character.sPad = m_sPad;
			M_Character.nLace = m_nLace;
			M_Character.band = m_band;
			M_Character.bLet = m_bLet;
			M_Character.eRing = m_eRing;
			M_Character.hair = m_hair;
			M_Character.helmet = m_helmet;
			M_Character.glass = m_glass;
			
			F_Character.headVal = f_headVal;
			F_Character.jerseyVal = f_jerseyVal;
			F_Character.pantVal = f_pantVal;
			
			F_Character.l_ForeArm = f_l_ForeArm;
			F_Character.r_ForeArm = f_r_ForeArm;

			F_Character.padsSwatch = f_padsSwatch;
			F_Character.sPad = f_sPad;
			F_Character.nLace = f_nLace;
			F_Character.band = f_band;
			F_Character.bLet = f_bLet;
			F_Character.eRing = f_eRing;
			F_Character.hair = f_hair;
			F_Character.helmet = f_helmet;
			F_Character.glass = f_glass;
		}
		
		/// <summary>
		/// Sizes each button array to its asset list. Shoulder and glasses get one extra slot
		/// because index 0 stands for "none", so asset n - 1 belongs to button n. Both headgear
		/// arrays use the shared h_Gear list. The pad arrays are fixed at six to match colorVals.
		/// </summary>
		void SetObjectLengths(){
			m_hair_GO = new GameObject[AssetManager.assetDock.hair_M.Count];
			f_hair_GO = new GameObject[AssetManager.assetDock.hair_F.Count];
			
			m_jer_GO = new GameObject[AssetManager.assetDock.jersey_M.Count];
			f_jer_GO = new GameObject[AssetManager.assetDock.jersey_F.Count];
			
			m_pan_GO = new GameObject[AssetManager.assetDock.pant_M.Count];
			f_pan_GO = new GameObject[AssetManager.assetDock.pant_F.Count];
			
			m_spad_GO = new GameObject[AssetManager.assetDock.shoulder_M.Count + 1];
			f_spad_GO = new GameObject[AssetManager.assetDock.shoulder_F.Count + 1];
			
			m_face_GO = new GameObject[AssetManager.assetDock.head_M.Count];
			f_face_GO = new GameObject[AssetManager.assetDock.head_F.Count];
			
			m_hGear_GO = new GameObject[AssetManager.assetDock.h_Gear.Count];
			f_hGear_GO = new GameObject[AssetManager.assetDock.h_Gear.Count];
			
			m_glasses_GO = new GameObject[AssetManager.assetDock.glass.Count + 1];
			f_glasses_GO = new GameObject[AssetManager.assetDock.glass.Count + 1];
			
			m_pads_GO = new GameObject[6];
			f_pads_GO = new GameObject[6];
		}
		
		IEnumerator SetLockValues(){
			yield return null;
		}
		
		/// <summary>
		/// Count of pending unlocks. CheckForNewUnlocks calls ShowUnlockedPopUp when it is above
		/// zero, and ShowUnlockedPopUp resets it to zero and clears unlockedVal.
		/// </summary>
		static public int newUnlocked = 0;
		
		void ShowUnlockedPopUp(){
			EnableCamera(false);
			
			for(int a = 0; a <  newUnlocked; a++){
			}
			newUnlocked = 0;
			unlockedVal.Clear();
		}
		
		void CheckForNewUnlocks(){
			if(newUnlocked > 0){
				ShowUnlockedPopUp();
			}
		}
		
		bool initTouch;
		
		/// <summary>
		/// Called every frame from Update. A Began touch, or a first Moved touch, only arms
		/// initTouch, so the first delta is not applied. Later Moved touches turn the model by
		/// -deltaPosition.x degrees, so a 10-pixel drag right turns it by -10. Ended or Canceled
		/// touches disarm it, as does a touch whose delta is under one pixel, such as a held-still
		/// finger. This lets the idle spin below resume.
		/// </summary>
		void _360Rotation(){
			foreach(Touch _t in Input.touches){
				if( _t.phase == TouchPhase.Began || (_t.phase == TouchPhase.Moved && !initTouch)){
					initTouch = true;
				}
				else if(_t.phase == TouchPhase.Moved){
					BatmanModel.transform.localEulerAngles -= new Vector3(0f, _t.deltaPosition.x, 0);
				}
				else if(_t.phase == TouchPhase.Ended || _t.phase == TouchPhase.Canceled || _t.deltaPosition.magnitude  < 1f){
					initTouch = false;
				}
			}
			
			if(!initTouch){
				BatmanModel.transform.Rotate(Vector3.up * _sensitivity * 500 * -Mathf.Deg2Rad * Time.deltaTime);
			}
		}
		
		void ShowResetConfirmation(){
			EnableCamera(false);
		}
		
		/// <summary>
		/// Builds every category's buttons under uiElements, named with a prefix and index: hm/hf
		/// hair, hgm/hgf headgear, gm/gf glasses, fm/ff face, sm/sf shoulder, jm/jf jersey, pm/pf
		/// pants, padm/padf pads. EquipItemOnPlayer depends on these names. ShowMenu runs this only
		/// on first show, because each call adds a new set of children under the same parents.
		/// </summary>
		void SetScrollerOnShow(){
			for(int a = 0; a < m_hair_GO.Length; a++){
				m_hair_GO[a] = NGUITools.AddChild(uiElements[0], itemGO);
				m_hair_GO[a].name = "hm_" + a;
				NGUITools.SetActive(m_hair_GO[a], true);
				
				// The click handler is bound by method name through NGUI's EventDelegate, so
				// renaming EquipItemOnPlayer silently breaks every button. EventDelegate.Set
				// replaces any existing onClick entries rather than adding to them.
				EventDelegate del = new EventDelegate(this, "EquipItemOnPlayer");
				EventDelegate.Set(m_hair_GO[a].GetComponent<UIButton>().onClick, del);
			}
			
			for(int a = 0; a < m_hGear_GO.Length; a++){
				m_hGear_GO[a] = NGUITools.AddChild(uiElements[1], itemGO);
				m_hGear_GO[a].name = "hgm_" + a;
				NGUITools.SetActive(m_hGear_GO[a], true);
				
				EventDelegate del = new EventDelegate(this, "EquipItemOnPlayer");
				EventDelegate.Set(m_hGear_GO[a].GetComponent<UIButton>().onClick, del);
			}
			
			for(int a = 0; a < m_glasses_GO.Length; a++){
				m_glasses_GO[a] = NGUITools.AddChild(uiElements[2], itemGO);
				m_glasses_GO[a].name = "gm_" + a;
				NGUITools.SetActive(m_glasses_GO[a], true);
				
				EventDelegate del = new EventDelegate(this, "EquipItemOnPlayer");
				EventDelegate.Set(m_glasses_GO[a].GetComponent<UIButton>().onClick, del);
			}

			for(int a = 0; a < m_face_GO.Length; a++){
				m_face_GO[a] = NGUITools.AddChild(uiElements[3], itemGO);
				m_face_GO[a].name = "fm_" + a;
				NGUITools.SetActive(m_face_GO[a], true);
				
				EventDelegate del = new EventDelegate(this, "EquipItemOnPlayer");
				EventDelegate.Set(m_face_GO[a].GetComponent<UIButton>().onClick, del);
			}
			
			for(int a = 0; a < m_spad_GO.Length; a++){
				m_spad_GO[a] = NGUITools.AddChild(uiElements[4], itemGO);
				m_spad_GO[a].name = "sm_" + a;
				NGUITools.SetActive(m_spad_GO[a], true);
				
				EventDelegate del = new EventDelegate(this, "EquipItemOnPlayer");
				EventDelegate.Set(m_spad_GO[a].GetComponent<UIButton>().onClick, del);
			}
			
			for(int a = 0; a < m_jer_GO.Length; a++){
				m_jer_GO[a] = NGUITools.AddChild(uiElements[5], itemGO);
				m_jer_GO[a].name = "jm_" + a;
				NGUITools.SetActive(m_jer_GO[a], true);
				
				EventDelegate del = new EventDelegate(this, "EquipItemOnPlayer");
				EventDelegate.Set(m_jer_GO[a].GetComponent<UIButton>().onClick, del);
			}
			
			for(int a = 0; a < m_pan_GO.Length; a++){
				m_pan_GO[a] = NGUITools.AddChild(uiElements[6], itemGO);
				m_pan_GO[a].name = "pm_" + a;
				NGUITools.SetActive(m_pan_GO[a], true);
				
				EventDelegate del = new EventDelegate(this, "EquipItemOnPlayer");
				EventDelegate.Set(m_pan_GO[a].GetComponent<UIButton>().onClick, del);
			}
			
			for(int a = 0; a < m_pads_GO.Length; a++){
				m_pads_GO[a] = NGUITools.AddChild(uiElements[7], itemGO);
				m_pads_GO[a].name = "padm_" + a;
				NGUITools.SetActive(m_pads_GO[a], true);
				
				EventDelegate del = new EventDelegate(this, "EquipItemOnPlayer");
				EventDelegate.Set(m_pads_GO[a].GetComponent<UIButton>().onClick, del);
			}
			
			for(int a = 0; a < f_hair_GO.Length; a++){
				f_hair_GO[a] = NGUITools.AddChild(uiElements[8], itemGO);
				f_hair_GO[a].name = "hf_" + a;
				NGUITools.SetActive(f_hair_GO[a], true);
				
				EventDelegate del = new EventDelegate(this, "EquipItemOnPlayer");
				EventDelegate.Set(f_hair_GO[a].GetComponent<UIButton>().onClick, del);
			}
			
			for(int a = 0; a < f_hGear_GO.Length; a++){
				f_hGear_GO[a] = NGUITools.AddChild(uiElements[9], itemGO);
				f_hGear_GO[a].name = "hgf_" + a;
				NGUITools.SetActive(f_hGear_GO[a], true);
				
				EventDelegate del = new EventDelegate(this, "EquipItemOnPlayer");
				EventDelegate.Set(f_hGear_GO[a].GetComponent<UIButton>().onClick, del);
			}
			
			for(int a = 0; a < f_glasses_GO.Length; a++){
				f_glasses_GO[a] = NGUITools.AddChild(uiElements[10], itemGO);
				f_glasses_GO[a].name = "gf_" + a;
				NGUITools.SetActive(f_glasses_GO[a], true);
				
				EventDelegate del = new EventDelegate(this, "EquipItemOnPlayer");
				EventDelegate.Set(f_glasses_GO[a].GetComponent<UIButton>().onClick, del);
			}

			for(int a = 0; a < f_face_GO.Length; a++){
				f_face_GO[a] = NGUITools.AddChild(uiElements[11], itemGO);
				f_face_GO[a].name = "ff_" + a;
				NGUITools.SetActive(f_face_GO[a], true);
				
				EventDelegate del = new EventDelegate(this, "EquipItemOnPlayer");
				EventDelegate.Set(f_face_GO[a].GetComponent<UIButton>().onClick, del);
			}
			
			for(int a = 0; a < f_spad_GO.Length; a++){
				f_spad_GO[a] = NGUITools.AddChild(uiElements[12], itemGO);
				f_spad_GO[a].name = "sf_" + a;
				NGUITools.SetActive(f_spad_GO[a], true);
				
				EventDelegate del = new EventDelegate(this, "EquipItemOnPlayer");
				EventDelegate.Set(f_spad_GO[a].GetComponent<UIButton>().onClick, del);
			}
			
			for(int a = 0; a < f_jer_GO.Length; a++){
				f_jer_GO[a] = NGUITools.AddChild(uiElements[13], itemGO);
				f_jer_GO[a].name = "jf_" + a;
				NGUITools.SetActive(f_jer_GO[a], true);
				
				EventDelegate del = new EventDelegate(this, "EquipItemOnPlayer");
				EventDelegate.Set(f_jer_GO[a].GetComponent<UIButton>().onClick, del);
			}
			
			for(int a = 0; a < f_pan_GO.Length; a++){
				f_pan_GO[a] = NGUITools.AddChild(uiElements[14], itemGO);
				f_pan_GO[a].name = "pf_" + a;
				NGUITools.SetActive(f_pan_GO[a], true);
				
				EventDelegate del = new EventDelegate(this, "EquipItemOnPlayer");
				EventDelegate.Set(f_pan_GO[a].GetComponent<UIButton>().onClick, del);
			}
			
			for(int a = 0; a < f_pads_GO.Length; a++){
				f_pads_GO[a] = NGUITools.AddChild(uiElements[15], itemGO);
				f_pads_GO[a].name = "padf_" + a;
				NGUITools.SetActive(f_pads_GO[a], true);
				
				EventDelegate del = new EventDelegate(this, "EquipItemOnPlayer");
				EventDelegate.Set(f_pads_GO[a].GetComponent<UIButton>().onClick, del);
			}
			
			// Grids are repositioned after all children are added so the new buttons are laid out,
			// and the scroll views are then snapped back to their start.
			for(int a = 0; a < uiGridElements.Length; a++){
				uiGridElements[a].repositionNow = true;
			}
			
			for(int a = 0; a < uiScrollElements.Length; a++){
				uiScrollElements[a].ResetPosition();
			}
		}
		
		/// <summary>
		/// Loads icons only for the category named by buttonName and only for the current gender,
		/// then sizes each icon to 200 by 145. The names come from tab objects through ChangeTab
		/// and ChangeMainTab, so they must match these strings exactly. Any other name loads
		/// nothing.
		/// </summary>
		IEnumerator SetImagesForUI(string buttonName){
			yield return new WaitForSeconds(0.05f);
			if(buttonName == "Hair"){			
				if(isMale){
					for(int a = 0; a < m_hair_GO.Length; a++){
						UITexture tex = m_hair_GO[a].GetComponentInChildren<UITexture>();
						tex.mainTexture = AssetManager.assetDock.GetAssetFromDock(12, false, a);
						tex.mainTexture.wrapMode = TextureWrapMode.Repeat;
						tex.SetDimensions(200, 145);
					}
				}
				else{
					for(int a = 0; a < f_hair_GO.Length; a++){
						UITexture tex = f_hair_GO[a].GetComponentInChildren<UITexture>();
						tex.mainTexture = AssetManager.assetDock.GetAssetFromDock(19, false, a);
						tex.mainTexture.wrapMode = TextureWrapMode.Repeat;
						tex.SetDimensions(200, 145);
					}
				}
			}
			else if(buttonName == "HeadGear"){
				if(isMale){
					// Headgear, glasses and shoulder images start at slot 1 and read asset a - 1.
					// Slot 0 keeps the item prefab's own image as the "none" entry. Face paint has
					// no "none" entry: button a wears head texture a, so it shows icon a.
					for(int a = 1; a < m_hGear_GO.Length; a++){
						UITexture tex = m_hGear_GO[a].GetComponentInChildren<UITexture>();
						tex.mainTexture = AssetManager.assetDock.GetAssetFromDock(13, false, a - 1);
						tex.mainTexture.wrapMode = TextureWrapMode.Repeat;
						tex.SetDimensions(200, 145);
					}
				}
				else{
					for(int a = 1; a < f_hGear_GO.Length; a++){
						UITexture tex = f_hGear_GO[a].GetComponentInChildren<UITexture>();
						tex.mainTexture = AssetManager.assetDock.GetAssetFromDock(20, false, a - 1);
						tex.mainTexture.wrapMode = TextureWrapMode.Repeat;
						tex.SetDimensions(200, 145);
					}
				}
			}
			else if(buttonName == "WarPaint"){
				if(isMale){
					for(int a = 0; a < m_face_GO.Length; a++){
						UITexture tex = m_face_GO[a].GetComponentInChildren<UITexture>();
						tex.mainTexture = AssetManager.assetDock.GetAssetFromDock(14, false, a);
						tex.mainTexture.wrapMode = TextureWrapMode.Repeat;
						tex.SetDimensions(200, 145);
					}
				}
				else{
					for(int a = 0; a < f_face_GO.Length; a++){
						UITexture tex = f_face_GO[a].GetComponentInChildren<UITexture>();
						tex.mainTexture = AssetManager.assetDock.GetAssetFromDock(21, false, a);
						tex.mainTexture.wrapMode = TextureWrapMode.Repeat;
						tex.SetDimensions(200, 145);
					}
				}
			}
			else if(buttonName == "Glasses"){
				if(isMale){
					for(int a = 1; a < m_glasses_GO.Length; a++){
						UITexture tex = m_glasses_GO[a].GetComponentInChildren<UITexture>();
						tex.mainTexture = AssetManager.assetDock.GetAssetFromDock(15, false, a - 1);
						tex.mainTexture.wrapMode = TextureWrapMode.Repeat;
						tex.SetDimensions(200, 145);
					}
				}
				else{
					for(int a = 1; a < f_glasses_GO.Length; a++){
						UITexture tex = f_glasses_GO[a].GetComponentInChildren<UITexture>();
						tex.mainTexture = AssetManager.assetDock.GetAssetFromDock(22, false, a - 1);
						tex.mainTexture.wrapMode = TextureWrapMode.Repeat;
						tex.SetDimensions(200, 145);
					}
				}
			}
			else if(buttonName == "Armour"){
				// The Armour list also resets the views and disables the UIScrollView component of
				// the current gender's upper-body view (1 male, 4 female), so that view cannot be
				// dragged. The Jersey branch enables it again.
				for(int a = 0; a < uiScrollElements.Length; a++){
					uiScrollElements[a].ResetPosition();
				}
				
				if(isMale){
					
					uiScrollElements[1].enabled = false;
					
					for(int a = 1; a < m_spad_GO.Length ; a++){
						UITexture tex = m_spad_GO[a].GetComponentInChildren<UITexture>();
						tex.mainTexture = AssetManager.assetDock.GetAssetFromDock(16, false, a - 1);
						tex.mainTexture.wrapMode = TextureWrapMode.Repeat;
						tex.SetDimensions(200, 145);
					}
				}
				else{
					uiScrollElements[4].enabled = false;
					
					for(int a = 1; a < f_spad_GO.Length ; a++){
						UITexture tex = f_spad_GO[a].GetComponentInChildren<UITexture>();
						tex.mainTexture = AssetManager.assetDock.GetAssetFromDock(23, false, a - 1);
						tex.mainTexture.wrapMode = TextureWrapMode.Repeat;
						tex.SetDimensions(200, 145);
					}
				}
			}
			else if(buttonName == "Jersey"){
				if(isMale){
					for(int a = 0; a < m_jer_GO.Length ; a++){
						uiScrollElements[1].enabled = true;
						UITexture tex = m_jer_GO[a].GetComponentInChildren<UITexture>();
						tex.mainTexture = AssetManager.assetDock.GetAssetFromDock(17, false, a);
						tex.mainTexture.wrapMode = TextureWrapMode.Repeat;
						tex.SetDimensions(200, 145);
					}
				}
				else{
					uiScrollElements[4].enabled = true;
					
					for(int a = 0; a < f_jer_GO.Length ; a++){
						UITexture tex = f_jer_GO[a].GetComponentInChildren<UITexture>();
						tex.mainTexture = AssetManager.assetDock.GetAssetFromDock(24, false, a);
						tex.mainTexture.wrapMode = TextureWrapMode.Repeat;
						tex.SetDimensions(200, 145);
					}
				}
			}
			else if(buttonName == "Pants"){
				if(isMale){
					for(int a = 0; a < m_pan_GO.Length ; a++){
						UITexture tex = m_pan_GO[a].GetComponentInChildren<UITexture>();
						tex.mainTexture = AssetManager.assetDock.GetAssetFromDock(18, false, a);
						tex.mainTexture.wrapMode = TextureWrapMode.Repeat;
						tex.SetDimensions(200, 145);
					}
				}
				else{
					for(int a = 0; a < f_pan_GO.Length; a++){
						UITexture tex = f_pan_GO[a].GetComponentInChildren<UITexture>();
						tex.mainTexture = AssetManager.assetDock.GetAssetFromDock(25, false, a);
						tex.mainTexture.wrapMode = TextureWrapMode.Repeat;
						tex.SetDimensions(200, 145);
					}
				}
			}
			else if(buttonName == "Pads"){
				// Pad buttons all show the same swatch texture, tinted with colorVals[a]. This
				// loop relies on the pad arrays having no more entries than colorVals.
				if(isMale){
					for(int a = 0; a < m_pads_GO.Length ; a++){

						UITexture tex = m_pads_GO[a].GetComponentInChildren<UITexture>();
						tex.mainTexture = swatch;
						tex.color = colorVals[a];
						tex.SetDimensions(200, 145);
					}
				}
				else{
					for(int a = 0; a < f_pads_GO.Length; a++){
						UITexture tex = f_pads_GO[a].GetComponentInChildren<UITexture>();
						tex.mainTexture = swatch;
						tex.color = colorVals[a];
						tex.SetDimensions(200, 145);
					}
				}
			}
		}
		
		/// <summary>
		/// Opens the one-time gender warning. HideWarning closes it and restores the camera and
		/// page name.
		/// </summary>
		void ShowWarning(){
			CONTROLLER.CurrentPage = "GenderWarningPopUp";
			EnableCamera(false);
			NGUITools.SetActive(warningPopUp, true);
		}
	#endregion Misc. Variable	
	
	/// <summary>
	/// Name of the last category tab pressed. Gender and main-tab changes reuse it to reload icons
	/// for the visible list. It starts as "Hair" to match the first-show icon load in ShowMenu.
	/// </summary>
	string lastPressedButton = "Hair";
	/// <summary>
	/// Empty until ChangeMainTab stores a tab name; SetToggles treats empty as "Button-Head".
	/// </summary>
	string mainTabString = string.Empty;

	/// <summary>
	/// Transform turned by _360Rotation.
	/// </summary>
	public GameObject BatmanModel;
	/// <summary>
	/// Plain texture shown on every pad button and tinted per swatch.
	/// </summary>
	public Texture swatch;
	
	/// <summary>
	/// Coroutine used both to open (true) and close (false) the screen. When opening, it waits for
	/// PHPManager's unlock fetch before touching any values or buttons. Working values are then
	/// reloaded from saved state in both directions. On first show, SetObjectLengths must run
	/// before SetScrollerOnShow, since the spawn loops iterate the arrays it creates.
	/// </summary>
	public IEnumerator ShowMenu(bool isTrue){
		
		NGUITools.SetActive(gameObject, isTrue);
		
		if(isTrue){
			if(AdStatus.mainMenu_Customisation_Open)
				MoPubAndEventListener.Instance.showTheBannerAd();

			else 
				MoPubAndEventListener.Instance.hideTheBannerAd();
		}
		
		else{
			if(AdStatus.mainMenu_Customisation_Exit)
				MoPubAndEventListener.Instance.showTheInterestialAd();
		}

		if(isTrue)
		{
			yield return StartCoroutine(PHPManager.Instance.GetUnlocks());
		}	
		
		else
			yield return null;

		SetDefaultValues();
		CONTROLLER.tempCanPressBackBtn = true;
		ScriptHandler.Instance.HideLoadingScreen();
		
		EnableCamera(isTrue);
		// Both first-show checks read the flag before SetOnCharacter below clears it. Moving that
		// call above them would skip building the buttons.
		if(isTrue && setOnFirstShowForMale){
			SetObjectLengths();
			SetScrollerOnShow();
		}
		
		if(isTrue && setOnFirstShowForMale){
			StartCoroutine(SetImagesForUI("Hair"));
		}
		
		SetOnCharacter();

		// Applies the saved gender (true means female). This redraws the model again and reloads
		// icons for lastPressedButton.
		ChangeSexForSettings(SettingsPrefs.selectedGender);
		
		CONTROLLER.CurrentPage = "customisation";
		for(int a = 0; a < uiScrollElements.Length; a++){
			uiScrollElements[a].ResetPosition();
		}
	}
	
	/// <summary>
	/// Applies the current gender's working values to the model. The previous head attachment is
	/// destroyed first, so exactly one hair or headgear instance exists afterwards. Working values
	/// are reloaded from saved state only on the very first call.
	/// </summary>
	void SetOnCharacter(){
		if(setOnFirstShowForMale){
			SetDefaultValues();
		}
		setOnFirstShowForMale = false;
		
		Destroy(mHeadAddOn);
		
		if(isMale){
			for (int a = 0; a < sPad.Length - 2; a++){
				sPad[a].SetActive(false);
			}
			
			// A shoulder value of 0 means no pad. A value n shows the matching pad object and uses
			// shoulder texture n - 1.
			if(m_sPad != 0){
				sPad[m_sPad - 1].SetActive(true);
			
				Texture sTexture = AssetManager.assetDock.GetAssetFromDock(8, false, m_sPad - 1);
				maleMat[4].mainTexture = sTexture;
			}
			
			// Headgear replaces hair: helmet n loads "HGear/geo_Headgear_(n-1)" from Resources
			// with headgear texture n - 1. For example, m_helmet 2 loads geo_Headgear_1. With
			// helmet 0, hair value h loads "Hairs/Male/Hair (h+1)", so hair 0 loads "Hair 1".
			// These prefabs must exist under a Resources folder, or Instantiate receives null.
			if(m_helmet > 0){
				string hPath = "HGear/geo_Headgear_" + (m_helmet - 1);
				
				GameObject helGO = Instantiate(Resources.Load(hPath) as GameObject);
				SetLayerRecursively(helGO, 18);
				
				hMat.mainTexture = AssetManager.assetDock.GetAssetFromDock(10, false, m_helmet - 1);
				
				helGO.transform.parent = mHeadBone.transform;
				
				helGO.transform.localPosition = new Vector3(-4e-05f, 0f, -2e-05f);
				helGO.transform.localEulerAngles = new Vector3(0f, -4.5f, 0f);
				helGO.transform.localScale = new Vector3(1.01f, 1.01f, 1.01f);
				
				mHeadAddOn = helGO;
			}
			else{
				string hPath = "Hairs/Male/Hair " + (m_hair + 1);
				
				GameObject hairGO = Instantiate(Resources.Load(hPath) as GameObject);
				maleMat[3].mainTexture = AssetManager.assetDock.GetAssetFromDock(2, false, m_hair);
				
				SetLayerRecursively(hairGO, 18);
			
				hairGO.transform.parent = mHeadBone.transform;
				
				hairGO.transform.localPosition = new Vector3(0, 0, -4e-05f);
				hairGO.transform.localEulerAngles = Vector3.zero;
				hairGO.transform.localScale = new Vector3(1.02f, 1.02f, 1.02f);
				
				mHeadAddOn = hairGO;
			}
			
			// Glasses value 0 hides the glasses by making their colour clear. Value n shows them
			// in white with glasses texture n - 1.
			if(m_glass == 0){
				maleMat[5].color = Color.clear;
			}
			else{
				maleMat[5].color = Color.white;
				maleMat[5].mainTexture = AssetManager.assetDock.GetAssetFromDock(11, false, m_glass - 1);
			}
			
			maleMat[1].mainTexture = AssetManager.assetDock.GetAssetFromDock(4, false, m_jerseyVal);
			maleMat[2].mainTexture = AssetManager.assetDock.GetAssetFromDock(6, false, m_pantVal);
			maleMat[0].mainTexture = AssetManager.assetDock.GetAssetFromDock(0, false, m_headVal);
			
			maleMat[6].color = colorVals[m_padsSwatch];
			
		}
		else{
			// With four entries, this hides sPad 2 and 3, the female pads.
			for(int a = 2; a < sPad.Length ; a++){
				sPad[a].SetActive(false);
			}
			
			if(f_sPad != 0){
				sPad[1 + f_sPad].SetActive(true);
				
				Texture sTexture = AssetManager.assetDock.GetAssetFromDock(9, false, f_sPad - 1);
				femaleMat[4].mainTexture = sTexture;
			}
			
			if(f_helmet > 0){
				string hPath = "HGear/geo_Headgear_" + (f_helmet - 1);
				
				GameObject helGO = Instantiate(Resources.Load(hPath) as GameObject);
				SetLayerRecursively(helGO, 18);
				
				hMat.mainTexture = AssetManager.assetDock.GetAssetFromDock(10, false, f_helmet - 1);
				
				helGO.transform.parent = fHeadBone.transform;
				
				helGO.transform.localPosition = new Vector3(-6e-05f, 1.5e-05f, 0f);
				helGO.transform.localEulerAngles = Vector3.zero;
				helGO.transform.localScale = Vector3.one;
				
				mHeadAddOn = helGO;
			}
			else{
				string hPath = "Hairs/Female/Hair " + (f_hair + 1);
				
				GameObject hairGO = Instantiate(Resources.Load(hPath) as GameObject);
				femaleMat[3].mainTexture = AssetManager.assetDock.GetAssetFromDock(3, false, f_hair);
				
				SetLayerRecursively(hairGO, 18);
			
				hairGO.transform.parent = fHeadBone.transform;
				
				hairGO.transform.localPosition = Vector3.zero;
				hairGO.transform.localEulerAngles = Vector3.zero;
				hairGO.transform.localScale = Vector3.one;
				
				mHeadAddOn = hairGO;
			}
			
			if(f_glass == 0){
				femaleMat[5].color = Color.clear;
			}
			else{
				femaleMat[5].color = Color.white;
				femaleMat[5].mainTexture = AssetManager.assetDock.GetAssetFromDock(11, false, f_glass - 1);
			}
			
			femaleMat[1].mainTexture = AssetManager.assetDock.GetAssetFromDock(5, false, f_jerseyVal);
			femaleMat[2].mainTexture = AssetManager.assetDock.GetAssetFromDock(7, false, f_pantVal);
			femaleMat[0].mainTexture = AssetManager.assetDock.GetAssetFromDock(1, false, f_headVal);
			
			femaleMat[6].color = colorVals[f_padsSwatch];
		}
	}
	
	/// <summary>
	/// Sets the layer on the root and on every descendant, inactive ones included.
	/// GetComponentsInChildren(true) returns the root's own Transform as well.
	/// </summary>
	public static void SetLayerRecursively(GameObject go, int layerNumber){
		foreach(Transform trans in go.GetComponentsInChildren<Transform>(true)){
			trans.gameObject.layer = layerNumber;
		}
	}

	void Update(){
		_360Rotation();
	}
	
	/// <summary>
	/// Only this camera object changes; the pop-up objects are toggled by the callers.
	/// </summary>
	public void EnableCamera(bool isTrue){
		NGUITools.SetActive(uiCharCam, isTrue);
	}
	
	#region ButtonEvents
	/// <summary>
	/// Restores both genders' working values from saved state, the same as SetDefaultValues. It
	/// does not redraw the model or the lists.
	/// </summary>
	public void ResetToDefault(){
		m_headVal = M_Character.headVal;
		m_jerseyVal = M_Character.jerseyVal;
		m_pantVal = M_Character.pantVal;
			
		m_l_ForeArm = M_Character.l_ForeArm;
		m_r_ForeArm = M_Character.r_ForeArm;
		
		m_padsSwatch = M_Character.padsSwatch;
		m_sPad = M_Character.sPad;
		m_nLace = M_Character.nLace;
		m_band = M_Character.band;
		m_bLet = M_Character.bLet;
		m_eRing = M_Character.eRing;
		m_hair = M_Character.hair;
		m_helmet = M_Character.helmet;
		m_glass = M_Character.glass;
		
		f_headVal = F_Character.headVal;
		f_jerseyVal = F_Character.jerseyVal;
		f_pantVal = F_Character.pantVal;
		
		f_l_ForeArm = F_Character.l_ForeArm;
		f_r_ForeArm = F_Character.r_ForeArm;
		
		f_padsSwatch = F_Character.padsSwatch;
		f_sPad = F_Character.sPad;
		f_nLace = F_Character.nLace;
		f_band = F_Character.band;
		f_bLet = F_Character.bLet;
		f_eRing = F_Character.eRing;
		f_hair = F_Character.hair;
		f_helmet = F_Character.helmet;
		f_glass = F_Character.glass;
	}
	
	public void HideWarning(){
		EnableCamera(true);

		CONTROLLER.CurrentPage = "customisation";
		NGUITools.SetActive(warningPopUp, false);
	}
	
	/// <summary>
	/// Opens the reset confirmation. ResetCustomisations carries out the reset, and HidePopUp
	/// closes it without one.
	/// </summary>
	public void ResetButtonPressed(){
		EnableCamera(false);
		
		CONTROLLER.CurrentPage = "resetcustomisationpage";
		NGUITools.SetActive(resetPopUp, true);
	}
	
	/// <summary>
	/// Working values must be copied to the static state before PlayerPrefsManager saves. The
	/// screen is then closed through ShowMenu(false) and the main menu is shown.
	/// </summary>
	public void BackBtnPressed(){
		SetNewValues();
		PlayerPrefsManager.SaveCustomisedContent();
		
		EnableCamera(false);
		StartCoroutine(ShowMenu(false));
		ScriptHandler.Instance.ShowMainMenu();
	}
	
	/// <summary>
	/// Flips gender. The first time, when the PlayerPrefs key "warning" is missing or 0, it sets
	/// the key to 1 and shows the warning, but the switch still goes ahead. Scroll views 0–2 belong
	/// to the male lists and 3–5 to the female lists. Icons for lastPressedButton are then reloaded
	/// and the open main tab is refreshed.
	/// </summary>
	public void ChangeSex(){
		int value = 0;
		if(PlayerPrefs.HasKey("warning")){
			value = PlayerPrefs.GetInt("warning");
		}
			
		if(value == 0){
			PlayerPrefs.SetInt("warning", 1);
			ShowWarning();
		}
		
		isMale = !isMale;
		
		if(isMale){
			genderLabel.text = "SELECT FEMALE";
			
			SetOnCharacter();
			NGUITools.SetActive(maleModel, true);
			NGUITools.SetActive(femaleModel, false);
			
			for(int a = 0; a < uiScrollElements.Length; a++){
				if(a >= 3){
					NGUITools.SetActive(uiScrollElements[a].gameObject, false);
				}
				else{
					NGUITools.SetActive(uiScrollElements[a].gameObject, true);
				}
			}
		}
		else{
			genderLabel.text = "SELECT MALE";
			
			SetOnCharacter();
			NGUITools.SetActive(maleModel, false);
			NGUITools.SetActive(femaleModel, true);
			
			for(int a = 0; a < uiScrollElements.Length; a++){
				if(a < 3){
					NGUITools.SetActive(uiScrollElements[a].gameObject, false);
				}
				else{
					NGUITools.SetActive(uiScrollElements[a].gameObject, true);
				}
			}
		}
		
		StartCoroutine(SetImagesForUI(lastPressedButton));
		StartCoroutine(SetToggles());
	}
	
	/// <summary>
	/// Sets gender from a saved setting instead of toggling it. Unlike ChangeSex, it shows no
	/// warning and does not run SetToggles.
	/// </summary>
	public void ChangeSexForSettings(bool isFemale){
		isMale = !isFemale;
		
		if(isMale){
			genderLabel.text = "SELECT FEMALE";
			
			SetOnCharacter();
			NGUITools.SetActive(maleModel, true);
			NGUITools.SetActive(femaleModel, false);
			
			for(int a = 0; a < uiScrollElements.Length; a++){
				if(a >= 3){
					NGUITools.SetActive(uiScrollElements[a].gameObject, false);
				}
				else{
					NGUITools.SetActive(uiScrollElements[a].gameObject, true);
				}
			}
		}
		else{
			genderLabel.text = "SELECT MALE";
			
			SetOnCharacter();
			NGUITools.SetActive(maleModel, false);
			NGUITools.SetActive(femaleModel, true);
			
			for(int a = 0; a < uiScrollElements.Length; a++){
				if(a < 3){
					NGUITools.SetActive(uiScrollElements[a].gameObject, false);
				}
				else{
					NGUITools.SetActive(uiScrollElements[a].gameObject, true);
				}
			}
		}
		
		StartCoroutine(SetImagesForUI(lastPressedButton));
	}
	
	/// <summary>
	/// Restores only the current gender's working values from saved state; the other gender keeps
	/// its unsaved edits. It then closes the reset pop-up, redraws the model and refreshes the open
	/// tab.
	/// </summary>
	public void ResetCustomisations(){
		if(isMale){
			m_headVal = M_Character.headVal;
			m_jerseyVal = M_Character.jerseyVal;
			m_pantVal = M_Character.pantVal;
			
			m_l_ForeArm = M_Character.l_ForeArm;
			m_r_ForeArm = M_Character.r_ForeArm;
			
			m_padsSwatch = M_Character.padsSwatch;
			m_sPad = M_Character.sPad;
			m_nLace = M_Character.nLace;
			m_band = M_Character.band;
			m_bLet = M_Character.bLet;
			m_eRing = M_Character.eRing;
			m_hair = M_Character.hair;
			m_helmet = M_Character.helmet;
			m_glass = M_Character.glass;
		}
		else{
			f_headVal = F_Character.headVal;
			f_jerseyVal = F_Character.jerseyVal;
			f_pantVal = F_Character.pantVal;
			
			f_l_ForeArm = F_Character.l_ForeArm;
			f_r_ForeArm = F_Character.r_ForeArm;
			
			f_padsSwatch = F_Character.padsSwatch;
			f_sPad = F_Character.sPad;
			f_nLace = F_Character.nLace;
			f_band = F_Character.band;
			f_bLet = F_Character.bLet;
			f_eRing = F_Character.eRing;
			f_hair = F_Character.hair;
			f_helmet = F_Character.helmet;
			f_glass = F_Character.glass;

		}
		
		HidePopUp();
		
		SetOnCharacter();
		StartCoroutine(SetToggles());
	}
	
	/// <summary>
	/// Maps the main tab to a scroll view (Head to 0 or 3, UpperBody to 1 or 4, LowerBody to 2 or
	/// 5). It turns that view off, waits one frame and turns it back on, then resets every view.
	/// For any other tab name, only the reset happens.
	/// </summary>
	IEnumerator SetToggles(){
		if(mainTabString == string.Empty){
			mainTabString = "Button-Head";
		}
		
		switch(mainTabString){
		case "Button-Head":
			if(isMale)	NGUITools.SetActive(uiScrollElements[0].gameObject, false);
			else NGUITools.SetActive(uiScrollElements[3].gameObject, false);
			break;
		case "Button-UpperBody":
			if(isMale) NGUITools.SetActive(uiScrollElements[1].gameObject, false);
			else NGUITools.SetActive(uiScrollElements[4].gameObject, false);
			break;
		case "Button-LowerBody":
			if(isMale) NGUITools.SetActive(uiScrollElements[2].gameObject, false);
			else NGUITools.SetActive(uiScrollElements[5].gameObject, false);
			break;
		}
		
		yield return null;
		
		switch(mainTabString){
		case "Button-Head":
			if(isMale) NGUITools.SetActive(uiScrollElements[0].gameObject, true);
			else NGUITools.SetActive(uiScrollElements[3].gameObject, true);
			break;
		case "Button-UpperBody":
			if(isMale) NGUITools.SetActive(uiScrollElements[1].gameObject, true);
			else NGUITools.SetActive(uiScrollElements[4].gameObject, true);
			break;
		case "Button-LowerBody":
			if(isMale) NGUITools.SetActive(uiScrollElements[2].gameObject, true);
			else NGUITools.SetActive(uiScrollElements[5].gameObject, true);
			break;
		}
		
		for(int a = 0; a < uiScrollElements.Length; a++){
			uiScrollElements[a].ResetPosition();
		}
	}
	
	/// <summary>
	/// Six views expected: 0–2 male head, upper and lower body, and 3–5 the female ones. ChangeSex,
	/// SetToggles and SetImagesForUI all depend on this order.
	/// </summary>
	public UIScrollView[] uiScrollElements;
	
	/// <summary>
	/// The pressed object's name is the category string SetImagesForUI matches, such as "Hair" or
	/// "Armour". It is kept as lastPressedButton for later gender or tab switches.
	/// </summary>
	public void ChangeTab(){
		string buttonName = UICamera.selectedObject.name;
		for(int a = 0; a < uiScrollElements.Length; a++){
			uiScrollElements[a].ResetPosition();
		}
		
		lastPressedButton = buttonName;
		StartCoroutine(SetImagesForUI(buttonName));
	}
	
	/// <summary>
	/// Category toggles grouped by index: 0–3 head, 4–5 upper body, 6 onward lower body. Their
	/// GameObject names must be category names that SetImagesForUI knows.
	/// </summary>
	public UIToggle[] toggleObjects;
	
	/// <summary>
	/// Picks the checked toggle inside the chosen tab's index range as the category whose icons to
	/// load. If none is checked, the previous lastPressedButton is kept; if several are checked,
	/// the highest index wins.
	/// </summary>
	public void ChangeMainTab(){
		string tabName = UICamera.selectedObject.name;
		mainTabString = tabName;
		
		if(tabName == "Button-UpperBody"){
			for(int a = 4; a < toggleObjects.Length; a++){
				if(a < 6){
					if(toggleObjects[a].value){
						lastPressedButton = toggleObjects[a].gameObject.name;
					}
				}
			}
		}
		else if(tabName == "Button-LowerBody"){
			for(int a = 6; a < toggleObjects.Length; a++){
				if(toggleObjects[a].value){
					lastPressedButton = toggleObjects[a].gameObject.name;
				}
			}
		}
		else if(tabName == "Button-Head"){
			for(int a = 0; a < toggleObjects.Length; a++){
				if(a < 4){
					if(toggleObjects[a].value){
						lastPressedButton = toggleObjects[a].gameObject.name;
					}
				}
			}
		}

		StartCoroutine(SetImagesForUI(lastPressedButton));
	}
		
	public GameObject lockPage;
	public UILabel lockDesc;

	public void HidePopUp(){
		EnableCamera(true);

		CONTROLLER.CurrentPage = "customisation";
		NGUITools.SetActive(resetPopUp, false);
	}
	
	/// <summary>
	/// countVal is expected as "current/total", and only the part before '/' is parsed. For
	/// example, "18/25" gives curVal 18 and the text asks for 7 more pieces. The total in the
	/// message is fixed at 25, whatever countVal says. A non-numeric first part makes int.Parse
	/// throw.
	/// </summary>
	void OpenLockPage(string countVal, string nameVal){
		EnableCamera(false);

		CONTROLLER.CurrentPage = "LockWarning";
		NGUITools.SetActive(lockPage, true);
		
		int curVal = int.Parse(countVal.Split('/')[0]);
		
		
		lockDesc.text = "You have " + curVal + " out of 25 pieces of " + nameVal + ".\n"
							+ "You need "  + (25 - curVal) + " more pieces to unlock it.\n\n"
							+ "Get more pieces from 'Random Drops ' or by buying it from the 'Store ' found in the 'My Players ' section.";
	}
	
	public void CloseLockPage(){
		EnableCamera(true);
		
		CONTROLLER.CurrentPage = "customisation";
		NGUITools.SetActive(lockPage, false);
	}

	/// <summary>
	/// Handles every item button click. The name is split on '_', so "sm_2" gives prefix "sm" and
	/// index 2. The gender letter in the prefix is not consulted; isMale chooses the array and
	/// field. If the item's lockObject is active in the hierarchy, the lock page opens and the
	/// method returns without changing values or redrawing. Otherwise the index is stored, and
	/// SetOnCharacter redraws. For "sm_2" that shows sPad[1] with shoulder texture 1.
	/// </summary>
	public void EquipItemOnPlayer(){
		string buttonName = UICamera.selectedObject.name;
		string[] splitVal = buttonName.Split('_');
		
		// A name without a numeric part after '_' makes this line throw, so only names built by
		// SetScrollerOnShow are expected here.
		int val = int.Parse(splitVal[1]);
		//HAIR
		if(splitVal[0] == "hm" || splitVal[0] == "hf"){
			if(isMale){
				CustomisationItem tempItem = m_hair_GO[val].GetComponent<CustomisationItem>();
				if(tempItem.lockObject.activeInHierarchy){
					string countVal = tempItem.countLabel.text;
					string nameVal = tempItem.nameLabel.text;
				
					OpenLockPage(countVal, nameVal);
			
					return;
				}
				
				m_hair = int.Parse(splitVal[1]);
			}
			else{
				CustomisationItem tempItem = f_hair_GO[val].GetComponent<CustomisationItem>();
				if(tempItem.lockObject.activeInHierarchy){
					string countVal = tempItem.countLabel.text;
					string nameVal = tempItem.nameLabel.text;
				
					OpenLockPage(countVal, nameVal);
			
					return;
				}
				
				f_hair = int.Parse(splitVal[1]);
			}
			
			// Picking any hair clears headgear for both genders, because SetOnCharacter spawns
			// hair only when the helmet value is 0.
			m_helmet = 0;
			f_helmet = 0;
		}
		if(splitVal[0] == "hgm" || splitVal[0] == "hgf"){
			if(isMale){
				CustomisationItem tempItem = m_hGear_GO[val].GetComponent<CustomisationItem>();
				if(tempItem.lockObject.activeInHierarchy){
					string countVal = tempItem.countLabel.text;
					string nameVal = tempItem.nameLabel.text;
				
					OpenLockPage(countVal, nameVal);
			
					return;
				}
				
				// Headgear button 0 stores 0 here, which SetOnCharacter draws as hair rather than
				// headgear.
				m_helmet = int.Parse(splitVal[1]);
			}
			else{
				CustomisationItem tempItem = f_hGear_GO[val].GetComponent<CustomisationItem>();
				if(tempItem.lockObject.activeInHierarchy){
					string countVal = tempItem.countLabel.text;
					string nameVal = tempItem.nameLabel.text;
				
					OpenLockPage(countVal, nameVal);
			
					return;
				}
				
				f_helmet = int.Parse(splitVal[1]);
			}
		}
		
		//GLASSES
		if(splitVal[0] == "gm" || splitVal[0] == "gf"){
			if(isMale){
				CustomisationItem tempItem = m_glasses_GO[val].GetComponent<CustomisationItem>();
				if(tempItem.lockObject.activeInHierarchy){
					string countVal = tempItem.countLabel.text;
					string nameVal = tempItem.nameLabel.text;
				
					OpenLockPage(countVal, nameVal);
			
					return;
				}
				
				m_glass = int.Parse(splitVal[1]);
			}
			else{
				CustomisationItem tempItem = f_glasses_GO[val].GetComponent<CustomisationItem>();
				if(tempItem.lockObject.activeInHierarchy){
					string countVal = tempItem.countLabel.text;
					string nameVal = tempItem.nameLabel.text;
				
					OpenLockPage(countVal, nameVal);
			
					return;
				}
				
				f_glass = int.Parse(splitVal[1]);
			}
		}

		//WARPAINT
		if(splitVal[0] == "fm" || splitVal[0] == "ff"){
			if(isMale){
				CustomisationItem tempItem = m_face_GO[val].GetComponent<CustomisationItem>();
				if(tempItem.lockObject.activeInHierarchy){
					string countVal = tempItem.countLabel.text;
					string nameVal = tempItem.nameLabel.text;
				
					OpenLockPage(countVal, nameVal);
			
					return;
				}
				
				m_headVal = int.Parse(splitVal[1]);
			}
			else{
				CustomisationItem tempItem = f_face_GO[val].GetComponent<CustomisationItem>();
				if(tempItem.lockObject.activeInHierarchy){
					string countVal = tempItem.countLabel.text;
					string nameVal = tempItem.nameLabel.text;
				
					OpenLockPage(countVal, nameVal);
			
					return;
				}
				
				f_headVal = int.Parse(splitVal[1]);
			}
		}
		//SHOULDER
		if(splitVal[0] == "sf" || splitVal[0] == "sm"){
			if(isMale){
				CustomisationItem tempItem = m_spad_GO[val].GetComponent<CustomisationItem>();
				if(tempItem.lockObject.activeInHierarchy){
					string countVal = tempItem.countLabel.text;
					string nameVal = tempItem.nameLabel.text;
				
					OpenLockPage(countVal, nameVal);
			
					return;
				}
				
				m_sPad = int.Parse(splitVal[1]);
			}
			else{
				CustomisationItem tempItem = f_spad_GO[val].GetComponent<CustomisationItem>();
				if(tempItem.lockObject.activeInHierarchy){
					string countVal = tempItem.countLabel.text;
					string nameVal = tempItem.nameLabel.text;
				
					OpenLockPage(countVal, nameVal);
			
					return;
				}
				
				f_sPad = int.Parse(splitVal[1]);
			}
		}
		//JERSEY
		if(splitVal[0] == "jm" || splitVal[0] == "jf"){
			if(isMale){
				CustomisationItem tempItem = m_jer_GO[val].GetComponent<CustomisationItem>();
				if(tempItem.lockObject.activeInHierarchy){
					string countVal = tempItem.countLabel.text;
					string nameVal = tempItem.nameLabel.text;
				
					OpenLockPage(countVal, nameVal);
			
					return;
				}
				
				m_jerseyVal = int.Parse(splitVal[1]);
			}
			else{
				CustomisationItem tempItem = f_jer_GO[val].GetComponent<CustomisationItem>();
				if(tempItem.lockObject.activeInHierarchy){
					string countVal = tempItem.countLabel.text;
					string nameVal = tempItem.nameLabel.text;
				
					OpenLockPage(countVal, nameVal);
			
					return;
				}
				
				f_jerseyVal = int.Parse(splitVal[1]);
			}
		}
		//pants
		if(splitVal[0] == "pf" || splitVal[0] == "pm"){
			if(isMale){
				CustomisationItem tempItem = m_pan_GO[val].GetComponent<CustomisationItem>();
				if(tempItem.lockObject.activeInHierarchy){
					string countVal = tempItem.countLabel.text;
					string nameVal = tempItem.nameLabel.text;
				
					OpenLockPage(countVal, nameVal);
			
					return;
				}
				
				m_pantVal = int.Parse(splitVal[1]);
			}
			else{
				CustomisationItem tempItem = f_pan_GO[val].GetComponent<CustomisationItem>();
				if(tempItem.lockObject.activeInHierarchy){
					string countVal = tempItem.countLabel.text;
					string nameVal = tempItem.nameLabel.text;
				
					OpenLockPage(countVal, nameVal);
			
					return;
				}
				
				f_pantVal = int.Parse(splitVal[1]);
			}
		}
		//Pads
		if(splitVal[0] == "padm" || splitVal[0] == "padf"){
			if(isMale){
				CustomisationItem tempItem = m_pads_GO[val].GetComponent<CustomisationItem>();
				if(tempItem.lockObject.activeInHierarchy){
					string countVal = tempItem.countLabel.text;
					string nameVal = tempItem.nameLabel.text;
				
					OpenLockPage(countVal, nameVal);
			
					return;
				}
				
				m_padsSwatch = int.Parse(splitVal[1]);
			}
			else{
				CustomisationItem tempItem = f_pads_GO[val].GetComponent<CustomisationItem>();
				if(tempItem.lockObject.activeInHierarchy){
					string countVal = tempItem.countLabel.text;
					string nameVal = tempItem.nameLabel.text;
				
					OpenLockPage(countVal, nameVal);
			
					return;
				}
				
				f_padsSwatch = int.Parse(splitVal[1]);
			}
		}
		
		SetOnCharacter();
	}
	
	void LogValue(string val){
	}
	#endregion
	
}
