/*
 * A single Player object that handles weapon and prop choice and reads input. Start builds
 * availableWeapons from the saved unlock flags, puts every weapon away, and equips a weapon: the
 * last saved one in battle scenes, or slot 0 otherwise. Each frame, Update fires the current
 * weapon on trigger input. Outside the menu it also switches weapons by swipe, arrow keys, axis or
 * pad, and toggles pause.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour {
	//Player Singleton
	public GameObject Reticle;
	public static Player m_Instance;
	public WeaponType weaponType;
	public enum SceneType {none = 0,menu = 1, battle = 2};
	public SceneType sceneType;
	/// <summary>
	/// Every weapon, where index i holds the weapon for saved key i+1.
	/// </summary>
	public Weapon[] weapons;
	/// <summary>
	/// Six slots, with unlocked weapons packed from slot 1 on. Slots past the last unlocked weapon
	/// are null.
	/// </summary>
	public Weapon[] availableWeapons;
	public Prop[] props;
	public Weapon currentWeapon;
	public int preWeapon;
	public Prop currentProp;
	public int hp = 100;
	//Audio
	public xmAudioCtrl audioCtrl;
	//Weapon list
	public Weapon UIWeapon;
	//Screen Texture
	public Image screen;
	private bool isFading = false;
	private float fadeTimer = 0f;
	//Screen Combo	
	public Text comboText;
	public Animator comboAnimator;
	public Transform comboRoot;

	//GameUIPositon
	public Transform GameUIPosition;
	public GameObject UICanvas;
	//Weapon position
	public Transform weaponRoot;
	public Transform weaponParent;
	public Transform cameraRoot;

	public Text text_1;
	public Text text_2;
	private Quaternion originalRotation;
	public int weaponIndex = 0;
	public int weaponNum = 0;
	/// <summary>
	/// Maps each slot to its saved key number. Slot 0 and any empty slot keep 0.
	/// </summary>
	private int[] weaponNo;
	private Transform originalWeaponTransform;

	public bool selectingWeapon;

	//Touch input
	private float touchx;
	private float touchy;
	private float prex;
	private float prey;
	private float touchTimer;
	/// <summary>
	/// 0 allows a switch. A switch sets it to 1, and ResetSwitchGap clears it 0.5 s later, so a
	/// held key or axis switches at most twice a second.
	/// </summary>
	private float swithGap;

	void Awake(){
		if(m_Instance == null){
			m_Instance = this;
		}

	}

	// Use this for initialization
	void Start () {
		GameUIPosition = transform.FindChild("GameUIPosition");
		UICanvas = GameUIPosition.FindChild("Canvas").gameObject;
		UICanvas._SetActiveRecursively(false);

		if(UIWeapon != null){
			UIWeapon.WeaponOut();
		}

		availableWeapons = new Weapon[6];
		weaponNo = new int[6];
		availableWeapons[0] = weapons[0];
		// Keys 2 to 6 are checked; key 1 is weapons[0], always in slot 0 whatever is saved.
		for(int i = 2;i < 7;i ++ ){
			if(PlayerPrefs.GetInt("AlienAttack_"+i.ToString()) == 1){
				// Example: with keys 3 and 5 unlocked, slot 1 gets weapons[2] with key 3, slot 2
				// gets weapons[4] with key 5, and slots 3 to 5 stay null.
				weaponNum ++;
				availableWeapons[weaponNum] = weapons[i-1];
				weaponNo[weaponNum] = i;
			}
		}
		for(int i = 0;i < weapons.Length;i++){
			if(weapons[i] != null){
				weapons[i].WeaponOut();
			}
		}

		if(sceneType != SceneType.menu){
			if(PlayerPrefs.HasKey("AlienAttackLastWeapon")){
				int lastWeapon = PlayerPrefs.GetInt("AlienAttackLastWeapon");
				for(int i = 0;i < weaponNo.Length;i++){

					if(weaponNo[i] == lastWeapon){
						
						// Empty slots also hold key 0, so this check stops a saved 0 from picking
						// an empty slot.
						if(availableWeapons[i] != null){
							SwitchWeapon(i);
						}
					}

				}		
			}else{
				SwitchWeapon(0);
			}
		}else{
			SwitchWeapon(0);
		}
		audioCtrl = xmAudioCtrl.m_Instance;
		for(int i = 0;i < weapons.Length;i++){
			weapons[i].m_audioCtrl = audioCtrl;
		}
		UIWeapon.m_audioCtrl = audioCtrl;
		for(int i = 0;i < props.Length;i++){
			props[i].m_audioCtrl = audioCtrl;
			props[i].PropOut();
		}
		currentProp = null;
	}
	
	public void ScreenOut(){
		screen.GetComponent<Animator>().PlayInFixedTime("screenOut");
	}

	/// <summary>
	/// Moves weaponIndex back by one, wrapping to the end, and recurses past null slots. Example:
	/// with slots 0 to 2 filled and the index at 0, it tries 5, 4 and 3, then returns 2.
	/// </summary>
	private int PreWeapon(){
		weaponIndex -= 1;
		if(weaponIndex < 0){
			weaponIndex = availableWeapons.Length - 1;
		}
		if(availableWeapons[weaponIndex] != null){
			return weaponIndex;
		}else{
			return PreWeapon();
		}
	}

	/// <summary>
	/// Moves weaponIndex forward with wraparound and skips null slots. Example: from 2 with slots 3
	/// to 5 empty, it wraps and returns 0.
	/// </summary>
	private int NextWeapon(){
		weaponIndex += 1;
		if(weaponIndex == availableWeapons.Length){
			weaponIndex = 0;
		}
		if(availableWeapons[weaponIndex] != null){
			return weaponIndex;
		}else{
			return NextWeapon();
		}
	}

	public void UIWeaponOut(){
		SwitchWeapon(weaponIndex);
		UIWeapon.WeaponOut();
	}

	public void SwitchUIWeapon(){
		for(int i = 0;i < availableWeapons.Length;i++){
			if(availableWeapons[i] != null){
				availableWeapons[i].WeaponOut();
			}
		}
		originalWeaponTransform = weaponParent;
		weaponParent = UIWeapon.transform;
		UIWeapon.WeaponIn();
		if(currentProp != null){
			currentProp.PropOut();
			currentProp = null;
		}
	}

	/// <summary>
	/// Puts every available weapon away before equipping the chosen one. The last weapon is saved
	/// only outside the menu, so the menu never overwrites it.
	/// </summary>
	public void SwitchWeapon(int weapon){
		for(int i = 0;i < availableWeapons.Length;i++){
			if(availableWeapons[i] != null){
				availableWeapons[i].WeaponOut();
			}
		}
		weaponParent = availableWeapons[weapon].transform;
		preWeapon = weapon;
		availableWeapons[weapon].WeaponIn();
		if(sceneType != SceneType.menu){
			PlayerPrefs.SetInt("AlienAttackLastWeapon",weaponNo[weapon]);
		}
		if(currentProp != null){
			currentProp.PropOut();
			currentProp = null;
		}
		weaponIndex = weapon;
	}

	private void SwitchProp(int prop){
		for(int i = 0;i < props.Length;i++){
			props[i].PropOut();
		}
		weaponParent = props[prop].transform;
		props[prop].PropIn();
		if(currentWeapon != null){
			currentWeapon.WeaponOut();
			currentWeapon = null;
		}
	}

	void Update () {
		//是否有reticle图标
		if((currentWeapon != null && currentWeapon.name.Equals("Revolver"))||!GlobalValue.isHandelModel) {
			if(!Reticle.activeInHierarchy) {
				Reticle.SetActive(true);
			}
		}else {
			if(currentWeapon != null && !currentWeapon.name.Equals("Revolver")&&Reticle.activeInHierarchy&&GlobalValue.isHandelModel) {
				Reticle.SetActive(false);
			}
		}

		//触控屏点击切换武器
		if(Input.GetMouseButton(0)){
			// Counts how long the press lasts and tracks the current pointer position. The
			// button-down block below resets the counter and sets the swipe start.
			touchTimer += Time.deltaTime;
			touchx = Input.mousePosition.x;
			touchy = Input.mousePosition.y;
		}
		if(Input.GetMouseButtonDown(0)){
			touchTimer = 0;
			prex = Input.mousePosition.x;
			prey = Input.mousePosition.y;
		}

		if(currentWeapon != null && !selectingWeapon){
			if(!currentWeapon.canAutoAttack){
				if(Input.GetKeyDown(KeyCode.Space) || Input.GetKeyUp(KeyCode.JoystickButton15) ||Y_Input.y_instance.isRightTriggerUp){
					// A horizontal drag of 300 px or more counts as a swipe, not a shot.
					if(Mathf.Abs(touchx - prex) >= 300){
					}else{
						if(currentWeapon.canShoot && !currentWeapon.isReloading){
							if(!GameManager.m_Instance.canShoot){
								// Returning here also skips the menu, swipe, pause and switch
								// handling for this frame.
								return;
							}
							currentWeapon.Shoot();
							currentWeapon.gunScript.WeaponShoot();
						}
					}
				}
			}
			// Automatic weapons keep firing for as long as the button is held, not just on
			// release.
			if(currentWeapon.canAutoAttack){
				if(Input.GetKey(KeyCode.Space) || Input.GetKey(KeyCode.JoystickButton15) || Y_Input.y_instance.getTrigger){
					if(currentWeapon.canShoot && !currentWeapon.isReloading){
						if(!GameManager.m_Instance.canShoot){
							return;
						}
						currentWeapon.Shoot();
						currentWeapon.gunScript.WeaponShoot();
					}
				}
			}
		}

		
		// In the menu only firing input is handled.
		if(sceneType == SceneType.menu){
			return;
		}
		

		//触控屏点击切换武器	
		if(Input.GetMouseButtonUp(0)){
			// A press held longer than 0.5 s is not taken as a swipe.
			if(touchTimer > 0.5f){
				return;
			}
			// A swipe must be mostly horizontal and longer than 300 px. A swipe to the right picks
			// the next weapon, and one to the left picks the previous one.
			if(Mathf.Abs(touchx - prex) > Mathf.Abs(touchy - prey)){
				if(Mathf.Abs(touchx - prex) > 300){
					if(touchx > prex){
							if((GameManager.m_Instance != null)&&(!GameManager.m_Instance.isGameEnd)&&(!GameManager.m_Instance.isPaused)){
								SwitchWeapon(NextWeapon());
								xmAudioCtrl.m_Instance.PlaySoundWithVol("switchWeapon",0.5f);
							}
					}else{
							if((GameManager.m_Instance != null)&&(!GameManager.m_Instance.isGameEnd)&&(!GameManager.m_Instance.isPaused)){
								SwitchWeapon(PreWeapon());
								xmAudioCtrl.m_Instance.PlaySoundWithVol("switchWeapon",0.5f);
							}
					}
				}
			}
		}
		

		if(OVRInput.GetDown(OVRInput.Button.Back) || OVRInput.GetDown(OVRInput.Button.Two) || Input.GetKeyDown(KeyCode.B)){
			if(!GameManager.m_Instance.isPaused){
				GameManager.m_Instance.Pause();
			}else{
				GameManager.m_Instance.Resume();
			}
		}

		// The axis must be fully at -1, so a partial tilt does not switch.
		if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetAxis("Horizontal") == -1||Y_Input.y_instance.isRightPadleftDown) {
			if(!GameManager.m_Instance.isGameEnd){
				if(swithGap == 0){
					swithGap = 1;
					this.Invoke("ResetSwitchGap",0.5f);
					SwitchWeapon(PreWeapon());
					xmAudioCtrl.m_Instance.PlaySoundWithVol("switchWeapon",0.5f);
				}
			}

		}
		
		if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetAxis("Horizontal") == 1|| Y_Input.y_instance.isRightPadrightDown){
			if(!GameManager.m_Instance.isGameEnd){
				if(swithGap == 0){
					swithGap = 1;
					this.Invoke("ResetSwitchGap",0.5f);
					SwitchWeapon(NextWeapon());
					xmAudioCtrl.m_Instance.PlaySoundWithVol("switchWeapon",0.5f);
				}
			}
		}

		// The Minus key takes prop 0 into the hand.
		if(Input.GetKeyDown(KeyCode.Minus)){
			SwitchProp(0);
		}
	}

	private void ResetSwitchGap(){
		swithGap = 0;
	}

}
