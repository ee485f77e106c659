/*
 * Moves an aiming marker each frame and, on a shot, spawns a projectile prefab toward it and hands
 * that player's view to it. With any joystick connected, stick input steps the marker within a 17
 * to 40 unit ring around the player; otherwise a ray from this object's camera through the mouse
 * places it on the masked layers. Start must run first: it caches the attach points, the
 * MainCamera-tagged cameras and the parent player object that Update and Shoot rely on. Shoot sets
 * PooCamEnabled, and while that flag is set Update holds the player's MoveTo speed at zero.
 */
using UnityEngine;
using System;
using com.ootii.Input;

public class TargetMover : MonoBehaviour
{
    /// <summary>
    /// Layers hit by both the mouse placement ray and the Shoot ray.
    /// </summary>
    public LayerMask mask;
    /// <summary>
    /// Working marker position: reset from the marker at the start of each UpdateTargetPosition,
    /// given the ground height, then offset in x and z by MoveTarget.
    /// </summary>
    private Vector3 _newPos;
    public MoveTo moveTo;
    public float speed = 1f;
    public bool canRotate;
    private MagicSplitscreen _ms;

    /// <summary>
    /// The marker being moved; its name, "Target1" or "Target2", decides which stick pair in
    /// MoveTarget may move it.
    /// </summary>
    public GameObject target;
    public GameObject altitudeGO;
    public GameObject separator;

    private Vector3 _theHit;
    private Transform _pooAttachPoint1;
    private Transform _pooAttachPoint2;

    /// <summary>
    /// Every camera tagged MainCamera, inactive ones included, since Resources.FindObjectsOfTypeAll
    /// also returns inactive objects; Shoot disables the one under the shooting player.
    /// </summary>
    private Camera[] cams;
    public GameObject pooPrefab;

    public GameObject mouseGraphics;
    public GameObject gamepadGraphics;

    private GameObject _player;
    private GameObject _currentPooGO;
    /// <summary>
    /// Set by Shoot; while true, further Shoot calls return at once and Update keeps the player
    /// still. Nothing in this class clears it.
    /// </summary>
    private bool _pooCamEnabled;
    /// <summary>
    /// When true, Start leaves Time.timeScale as it is; the first Shoot call clears it.
    /// </summary>
    private bool _fromIntroMenu;

    private Altitude _altitudeScript;

    private float _sensitivity;


    public bool PooCamEnabled
    {
        get
        {
            return _pooCamEnabled;
        }

        set
        {
            _pooCamEnabled = value;
        }
    }

    public bool FromIntroMenu
    {
        get
        {
            return _fromIntroMenu;
        }

        set
        {
            _fromIntroMenu = value;
        }
    }

    void Start()
    {
        if (!FromIntroMenu)
        {
            Time.timeScale = 1f;
        }

        // An unset sensitivity is 1.
        _sensitivity = PlayerPrefs.GetFloat("Sensitivity", 1f);
        
        // GetInt returns 0 when the key is absent, which is treated as one player.
        int playerCount = PlayerPrefs.GetInt("PlayerNum");
        if (playerCount == 0){
            playerCount = 1;
        }
       
        if (playerCount == 1)
        {
            separator.SetActive(false);
        }

        GameObject go1 = GameObject.Find("PooAttachPoint1");
        _pooAttachPoint1 = go1.transform;

        // The second attach point is looked up only in two-player mode; otherwise it stays null.
        if (playerCount == 2)
        {
            GameObject go2 = GameObject.Find("PooAttachPoint2");
            _pooAttachPoint2 = go2.transform;
        }

        var tmpCam = Resources.FindObjectsOfTypeAll(typeof(Camera)) as Camera[];
        
        cams = Array.FindAll(tmpCam, search => search.tag.Equals("MainCamera", StringComparison.Ordinal));
        // The player is this object's parent, and its name must hold a number after a space, which
        // Shoot reads.
        _player = transform.parent.gameObject;
        
        // If either graphics object is unassigned, Start returns before the first marker update;
        // Update still makes that call every frame.
        if (mouseGraphics == null)
        {
            return;
        }
        
        if (gamepadGraphics == null)
        {
            return;
        }
        
        if (IsGamepad())
        {
            mouseGraphics.SetActive(false);
            gamepadGraphics.SetActive(true);
        }
        else
        {
            mouseGraphics.SetActive(true);
            gamepadGraphics.SetActive(false);
        }

        UpdateTargetPosition(); 
       
    }

    void Update()
    {
        if (PooCamEnabled)
        {
            _player.GetComponent<MoveTo>().speed = 0f;
        }
        else
        {
            if (_altitudeScript)
            {
                _altitudeScript.currentPoo = null;
            }

            
            // Speed is restored only while the player has not died, so a dead player keeps
            // whatever speed it had.
            if (!_player.GetComponent<MoveTo>().died)
            {
                _player.GetComponent<MoveTo>().speed = GetPlayerSpeed();
            }
        }
        
        UpdateTargetPosition(); 
    }

    /// <summary>
    /// Distance is measured to the player at height 0 while newPos keeps the marker's ground
    /// height, so that height counts too: a candidate at (20, 2, 0) with the player at the origin
    /// is about 20.1 away and is applied.
    /// </summary>
    private void MoveTarget(int pIndex, Vector2 moveVector)
    {
        Vector3 targetDir = new Vector3(moveVector.x, 0, moveVector.y);
 
        Vector3 newPos = _newPos;
        newPos.x = target.transform.position.x + targetDir.x;     
        newPos.z = target.transform.position.z + targetDir.z;  

        Vector3 playerPos = new Vector3(_player.transform.position.x, 0, _player.transform.position.z);

        float dis = Vector3.Distance(newPos, playerPos);
       
        // A step is applied only when it leaves the marker 17 to 40 units from the player.
        // Otherwise it is dropped and the marker stays where it was, so a step landing at
        // 40.5 does nothing.
        if (dis <= 40 && dis >= 17)
        {
            // A step is applied only when the stick index matches the marker's name; any other
            // pairing leaves the marker untouched.
            if (pIndex == 1 && target.name == "Target1")
            {
                target.transform.position = _newPos = newPos;
            }

            if (pIndex == 2 && target.name == "Target2")
            {
                target.transform.position = _newPos = newPos;
            }
        }
    }

    public void UpdateTargetPosition()
    {
        _newPos = target.transform.position;
       
        RaycastHit pooDownHit;
        // The ray runs straight down from the player; if it hits nothing, the marker keeps its
        // current height.
        if (Physics.Raycast(_player.transform.position, -Vector3.up, out pooDownHit))
        {
            _theHit = pooDownHit.point;
            // The marker sits 1.5 above the ground under the player.
            _newPos.y = _theHit.y + 1.5f;
        }
        
        if (IsGamepad())
        {
            float stickx = InputManager.LeftStickX;
            float stickY = InputManager.RightStickY;
 
            if (stickx != 0f || stickY != 0f)
            {
                // Stick Y is negated to form the z step, and the step is the raw stick value each
                // frame, scaled neither by time nor by speed.
                Vector2 moveVector = new Vector2(stickx, -stickY);
                MoveTarget(1, moveVector); 
            }
            else
            {
                // With no stick input, the marker is still written back so that it follows the
                // ground height found above.
                target.transform.position = _newPos;
            }

            float stick2X = InputManager.LeftStick2X;
            float stick2Y = InputManager.RightStick2Y;

            if (stick2X != 0f || stick2Y != 0f)
            {
                Vector2 moveVector2 = new Vector2(stick2X, -stick2Y);
                MoveTarget(2, moveVector2);
            }
            else
            {
                target.transform.position = _newPos;
            }
        }
        else
        {
            RaycastHit hit;
            
            Vector2 inputMouseVector = new Vector2(InputManager.MouseX, InputManager.MouseY);
           
            // This needs a Camera on this same object. On a hit, the marker sits 0.3 above the hit
            // point; on a miss, it stays where it was.
            if (Physics.Raycast(GetComponent<Camera>().ScreenPointToRay(inputMouseVector), out hit, Mathf.Infinity, mask))
            {
                Vector3 targetPosition = new Vector3(hit.point.x, hit.point.y + 0.3f, hit.point.z);
                target.transform.position = targetPosition;
            }

        }
    }

    public void Shoot(int playerIndex)
    {
        if (PooCamEnabled)
        {
            return;
        }

        if (FromIntroMenu)
        {
            FromIntroMenu = false;
        }

        // "Player 2" splits to give 2. A name with no space throws here, and an unparsable token
        // leaves pNum at 0.
        string[] split = _player.name.Split(' ');
        int pNum;
        int.TryParse(split[1], out pNum);

        if (pNum != playerIndex)
        {
            return;
        }

        RaycastHit hit;
        
        // The ray runs from this camera through the marker.
        if (Physics.Raycast(new Ray(transform.position, target.transform.position - transform.position), out hit, Mathf.Infinity, mask))
        {
            var particles = target.GetComponent<ParticleSystem>();
            var renderer = particles.GetComponent<Renderer>();
            
            bool targetCanLock = LayerCanLockTarget(hit.transform.gameObject);
    
            if (targetCanLock && !PooCamEnabled)
            {
                // Only the camera whose parent is named after the shooting player is disabled, so
                // in split screen the other player's view keeps running.
                for (int i = 0; i < cams.Length; i++)
                {
                    Camera c = cams[i];
                    if (c.transform.parent.gameObject.name == "Player 1" && playerIndex == 1)
                    {
                        c.enabled = false;
                    }else if (c.transform.parent.gameObject.name == "Player 2" && playerIndex == 2)
                    {
                        c.enabled = false;
                    }
                }

                // The prefab spawns at this camera's position and is parented to the shooter's
                // attach point.
                _currentPooGO = Instantiate(pooPrefab, transform.position, Quaternion.identity) as GameObject;

                if (playerIndex == 1)
                {
                    _currentPooGO.transform.parent = _pooAttachPoint1;
                }

                if (playerIndex == 2)
                {
                    _currentPooGO.transform.parent = _pooAttachPoint2;
                }

                Vector3 playerPos = _player.transform.position;
                Poo pooScript = _currentPooGO.GetComponent<Poo>();
                // These fields are static and shared by every Poo, so each shot overwrites the
                // target and start point for all of them.
                Poo.target = target;
                Poo.shootPosition = playerPos;
                
                pooScript.playerIndex = playerIndex;
                // Once this is set, Update zeroes the player's speed and later shots are ignored
                // until other code clears the flag.
                PooCamEnabled = true;
            }
        }
    }

    private bool IsMouse()
    {
        string[] joystickNames = Input.GetJoystickNames();
        if (joystickNames.Length == 0)
        {
            return true;
        }

        return false;
    }

    private bool IsGamepad()
    {
        string[] joystickNames = Input.GetJoystickNames();
        if (joystickNames.Length > 0)
        {
            return true;
        }

        return false;

    }

    private bool LayerCanLockTarget(GameObject gameObject)
    {
        int layer = gameObject.layer;

        string layerName = LayerMask.LayerToName(layer);
       
        return true;
    }

    /// <summary>
    /// The current scene name selects the speed: 16 in "Traffic", 8.5 everywhere else.
    /// </summary>
    private float GetPlayerSpeed()
    {
        if (Application.loadedLevelName == "Traffic")
        {
            return 16f;
        }
        
        return 8.5f;
    }

    public void SetSpeed(float value)
    {
        speed = value;
    }
}
