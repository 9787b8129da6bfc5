/*
 * Runs a 2D platformer player character. FixedUpdate turns a left, right or stopped direction
 * state into horizontal velocity, adds a timed upward force while a jump is held and reshapes
 * falls. MuvingPlayer, ExitMuving and Jump set that state, called from arrow keys in Update or
 * from outside. Update also handles swimming, the ceiling and ground linecasts, clamping against
 * the camera and the walk to a win point. Trigger and collision callbacks dispatch on tag to
 * pickups, block bumps, enemy stomps, hurts or deaths, boss damage, win sequences and pipe entry,
 * while coroutines animate growing, shrinking, pipe transitions and death. Static flags (isplay,
 * continued, instance) and singletons such as ItemManager, Uimanager, Soundmanager, Camerafolow
 * and Playercheck carry the shared state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Awake stores the latest instance in the static field, so only one player is expected per scene;
/// a second one would replace the reference the other scripts use.
/// </summary>
public class PlayerMoving : MonoBehaviour
{

    /// <summary>
    /// paticspri1 and paticspri2 are always switched on or off together by GetModemushRoomred,
    /// showing the fire-mushroom state.
    /// </summary>
    public GameObject paticspri1;
    public GameObject paticspri2;
    /// <summary>
    /// Prefab spawned at an enemy's position when it is stomped; each copy is destroyed 2 seconds
    /// later.
    /// </summary>
    public GameObject killenamyefct;
    /// <summary>
    /// FixedUpdate shows this object while the player falls faster than 1.5 units per second and
    /// hides it otherwise, but only while onmovingbost is true.
    /// </summary>
    public GameObject checkfalling;

    /// <summary>
    /// Shot gate: X2SpeedMuving clears it when it fires and delaybuleet sets it back after 0.2 s,
    /// so at most one bullet leaves every 0.2 seconds.
    /// </summary>
    private bool buleer = true;
    /// <summary>
    /// Set in Awake to the latest PlayerMoving, so other scripts can reach the player from their
    /// own Start.
    /// </summary>
    public static PlayerMoving instance;
    public GameObject bullet;
    /// <summary>
    /// Horizontal speed that FixedUpdate applies each physics step. Several paths overwrite it: 5.5
    /// when running or holding, 3.5 after Delayx2, 3 on entering water, 1 or 3 while swimming, 4 on
    /// leaving the bonus area.
    /// </summary>
    public float _speed = 5.0f;
    public Rigidbody2D rb2d;
    public Animation animationn;
    /// <summary>
    /// Static gate for input, movement and jumping. Death, winning, the grow animation and the
    /// "die" trigger clear it; being static, it is shared by every script and keeps its value
    /// across scene loads.
    /// </summary>
    public static bool isplay;
    private Vector3 scalle = new Vector3(0.7f, 0.7f, 0.7f);

    //động năng rơi
    public float glavity;

    //kiểu di chuyển trong game sẽ chạy mỗi frame khi isplay = true
    private Stylemuving Stylemuve;

    //kiểu di chuyển
    public enum Stylemuving
    {
        left,
        right,
        emtynull
    }
    /// <summary>
    /// While true and not in water, FixedUpdate pushes upward each physics step until 0.25 s have
    /// built up in timedelayjump.
    /// </summary>
    public bool _isjump;

    //cho phép nhày
    public bool _alowjump;

    //lực nhảy
    public float _jump;

    //đã ăn nấm
    public bool mariobig;

    //màu để thay đổi cái màu của collider khi mario ăn item ngoài trời sao
    private Color corolchange = new Color();

    //mục tiêu di chuyển đên khi win
    public bool iswin;
    /// <summary>
    /// Update moves the player towards this transform while iswin is true; the boss defeat code and
    /// the "win" trigger assign it.
    /// </summary>
    public Transform targetwin;

    //ánh xạ rì con game
    public GameObject killenamy;

    //chơi với số mạnh cũ
    public static bool continued;

    //di chuyển khi trong nước
    //kiểm tra có trong nước hay không
    private float delaywater = 0;
    /// <summary>
    /// Turns on the swimming branch in Update and Jump and turns off the held-jump force in
    /// FixedUpdate.
    /// </summary>
    public bool Onwater;

    #region TestDie
    /// <summary>
    /// Clock for the NeverDie colour flash; it wraps back to 0 once it passes 0.2 s.
    /// </summary>
    private float timedelay = 0;
    /// <summary>
    /// Filled in Start from the first child of the starting sprite object.
    /// </summary>
    private SpriteRenderer spiternotdie;
    #endregion


    //canh gian hieu ung chu hien trên đầu nhân vật
    public GameObject DelayOPnen;
    #region Bosst

    //game object chưa hiệu ứng chuyển cảnh
    public GameObject maps;
    // game object chư hieụ ung thế giới ngầm
    public GameObject bost;
    //game object cha object folor
    public GameObject folow;
    //tham chiếu đến anmitor được gắn vào player
    public Animator amin3D;

    //object nhân vật cầm khiên
    private GameObject spiterrotay;
    //object mặc định
    private GameObject spiternomol;
    //object khi ăn nấm
    private GameObject spiterred;

    #endregion

    #region BosstControll
    //dùng để check jump
    private bool checjump;
    //dùng để thoát tường
    private bool kt;
    //đang di chuyển trên mày xanh
    private bool onmovingbost;
    //gán thời gian cho hệ thống nhày
    private float timedelayjump;

    /// <summary>
    /// Player position saved as the bonus area is entered.
    /// </summary>
    private Vector2 positiongotobost;
    //kiểm tra nhân vật có đang cầm cây gậy đánh quái hay không
    private bool holl;
    //kiểm tra xem có đang trong bosst hay k7ho6ng
    private bool OngoBost;
    //kiểm tra xem có thể mở bosst hay khong
    private bool alowopenbost;
    /// <summary>
    /// UpBlock only acts while this is true and clears it on its first bump, so later bumps give no
    /// block hit until something sets it true again.
    /// </summary>
    public bool alowblok = true;
    //câu lệnh để xem là có ở trong bosst hay không bằng cách check vào bosst băng rock
    private bool Onbost;

    //dùng để delay cho hành động nhày quái
    private float delay;
    #endregion

    #region ActionToady
    //hiệu ứng nổ khi hủy quái bằng out đang trong hiệu ứng nấm nhày
    public GameObject Bom;
    //hiệu ứng chết khi hiện ra điểm hồi sinh
    public GameObject showstardie;
    //vị trí chết
    public Vector3 positiondie;
    //vị trí chết check đất
    public Vector3 positiondiegroud;
    /// <summary>
    /// Set by OnDie and cleared by PlayOnWhachADS; while set, Jump returns at once and Update stops
    /// refreshing checjump.
    /// </summary>
    private bool isdie;
    /// <summary>
    /// Last surface the player left from above, recorded in OnCollisionExit2D; PlayOnWhachADS can
    /// respawn 3 units above it.
    /// </summary>
    public GameObject backads;


    #endregion
    /// <summary>
    /// Stomp margin: the player's origin must be more than 0.3 units above the enemy's origin for a
    /// contact to count as landing on top.
    /// </summary>
    private float distin = 0.3f;
    /// <summary>
    /// While false, DelayAniSmall is running, and HandlingEnamy and further DelayAniSmall calls do
    /// nothing, so the shrink animation doubles as a short period without damage.
    /// </summary>
    private bool callsmall = true;

    void Awake()
    {
        // Assigned in Awake rather than Start so the reference exists before any other script's
        // Start reads it.
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
        // Replaces whatever was set in the inspector with the Rigidbody2D on this object.
        rb2d = GetComponent<Rigidbody2D>();
        // continued is set by OnDie once the player has reached the checkpoint, so the next load
        // starts at the object named "SavePosition"; that object must exist in the scene.
        if (continued)
            transform.position = GameObject.Find("SavePosition").gameObject.transform.position;
        onmovingbost = true;
        Onwater = false;
        // Needs the UI hierarchy Panelplaying/Panel_openbost under Uimanager; if either child is
        // missing, FindChild returns null and the chained access throws.
        DelayOPnen = Uimanager.instance.gameObject.transform.FindChild("Panelplaying").transform.FindChild("Panel_openbost").gameObject;
        corolchange = Color.white;
        mariobig = false;
        // Both sprite variants are children of the player; spiterrotay starts as the normal one
        // and is the object flipped for facing and scaled by the grow and shrink animations.
        spiternomol = transform.FindChild("Spriteplayer").gameObject;
        spiterred = transform.FindChild("Spriteplayer1").gameObject;
        spiterrotay = spiternomol;
        spiternotdie = spiterrotay.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>();
        spiterred.SetActive(false);
        _isjump = false;
        // The player starts at rest; FixedUpdate will hold horizontal velocity at 0 until a
        // direction is chosen.
        Stylemuve = Stylemuving.emtynull;
        _alowjump = true;
        alowopenbost = false;
        OngoBost = false;
        Onbost = false;
        iswin = false;
    }
    /// <summary>
    /// Records the fire-mushroom state in ItemManager as well as showing the particles.
    /// X2SpeedMuving reads that flag to decide whether to shoot, and DelayAniBig reads it to skip
    /// growing.
    /// </summary>
    public void GetModemushRoomred(bool isred)
    {
        paticspri1.SetActive(isred);
        paticspri2.SetActive(isred);
        ItemManager.Instance.isbigmushroomfile = isred;
    }
    //set di chuyển nhân vật limit cái velocity ko bá
    void FixedUpdate()
    {
        // Only x is replaced each step, and y is carried over, so gravity, jumps and bounces set
        // elsewhere are kept. The stopped state halts sideways motion at once instead of letting
        // it slide.
        if (isplay)
        {//moving player
            switch (Stylemuve)
            {
                case Stylemuving.left:
                    rb2d.velocity = new Vector2(-_speed, rb2d.velocity.y);
                    break;
                case Stylemuving.right:
                    rb2d.velocity = new Vector2(_speed, rb2d.velocity.y);
                    break;
                case Stylemuving.emtynull:
                    rb2d.velocity = new Vector2(0, rb2d.velocity.y);
                    break;
            }
        }
        // Held-jump boost: a force of 25 each physics step until timedelayjump reaches 0.25.
        // Time.deltaTime inside FixedUpdate is the fixed step, so at 0.02 s the force is applied
        // 13 times (0.24 after twelve steps, 0.26 on the thirteenth). Setting timedelayjump to 0.3
        // or 1 from elsewhere ends the boost on the next step.
        if (!Onwater)
        {
            if (_isjump)
            {
                timedelayjump += Time.deltaTime;
                rb2d.AddForce(new Vector2(0, 25));
                if (timedelayjump >= 0.25f)
                {
                    _isjump = false;
                    timedelayjump = 0;
                }
            }
            else
            {
                // Keeps the clock at 0 between jumps, so each new jump gets the full 0.25 s.
                timedelayjump = 0;
            }
        }
        // Air shaping runs only while airborne (_alowjump false). Below -1.5 units/s an extra
        // downward force of 8 speeds the fall; between -1.5 and 0 an upward force of 12 softens
        // the top of the arc. For example, vy = -1 gets +12, while vy = -2 gets -8 and shows
        // checkfalling.
        if (rb2d.velocity.y != 0 && !_alowjump)
        {
            if (rb2d.velocity.y < -1.5f)
            {
                rb2d.AddForce(new Vector2(0f, -8));
                if (onmovingbost)
                {
                    checkfalling.SetActive(true);
                }
            }
            else
            {
                if (rb2d.velocity.y < 0)
                {
                    rb2d.AddForce(new Vector2(0, 12));
                }
                if (onmovingbost)
                {
                    checkfalling.SetActive(false);
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Feeds the time scale to the UI animator as an integer, so 1 gives 1 and both 0 and 0.8
        // give 0.
        Uimanager.instance.GetComponent<Animator>().SetInteger("times", (int)Time.timeScale);
        //controller limit
        if (isplay)
        {
            // Keyboard input is read only while playing, so paused, dead or winning states ignore
            // the arrow keys.
            InPutEditer();
            if (ItemManager.Instance.neverdie)
                NeverDie(true);
            if (Onwater)
            {
                // delaywater counts time since the last swim stroke; Jump only allows a new stroke
                // after 0.2 s.
                delaywater += Time.deltaTime;

                // First cast starts 0.5 above the origin and reaches 0.4 units up: anything
                // overhead slows swimming to 1, otherwise it is 3.
                Vector2 raydirection = transform.TransformDirection(Vector2.up) * .1f;
                RaycastHit2D hit = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y + 0.5f), raydirection, 0.4f);
                Debug.DrawRay(new Vector2(transform.position.x, transform.position.y + 0.5f), raydirection, Color.red);
                _speed = hit.collider != null ? 1 : 3;
                raydirection = transform.TransformDirection(Vector2.down) * .1f;
                // Second cast starts 0.7 below the origin: a hit forces speed 1 and turns the swim
                // animation off, while no hit keeps the first result and swimming on.
                hit = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y - 0.7f), raydirection, -0.05f);
                Debug.DrawRay(new Vector2(transform.position.x, transform.position.y - 0.7f), raydirection, Color.red);
                _speed = hit.collider != null ? 1 : _speed;
                amin3D.SetBool("swim", hit.collider == null);
            }
            kt = Physics2D.Linecast(transform.position, new Vector2(transform.position.x, transform.position.y + 0.35f), 1 << LayerMask.NameToLayer("title"));
            if (kt)
            {
                timedelayjump = 1;
            }
            // Keeps x from dropping below the camera's x minus 6.5, so the player cannot walk back
            // out of the left side of the view. For example, with the camera at x = 10, any x
            // under 3.5 is pulled back to 3.5.
            transform.position = new Vector3(Mathf.Clamp(transform.position.x, Camerafolow.instance.transform.position.x - 6.5f, transform.position.x + 5f), transform.position.y, transform.position.z);
        }
        //----------------------------------------------win
        if (iswin)
        {
            // The win walk runs at 2 units per second whatever isplay is, which lets it move the
            // player after play has been stopped.
            amin3D.SetBool("run", true);
            transform.position = Vector3.MoveTowards(transform.position, targetwin.position, 2f * Time.deltaTime);
        }
        //check nếu hout đâu thì checkjump là true mới cho kiểm tra nhày
        if (!isdie)
            checjump = Physics2D.Linecast(new Vector2(transform.position.x - .17f, transform.position.y - .5f), new Vector2(transform.position.x + .17f, transform.position.y - .5f), 1 << LayerMask.NameToLayer("title"));
    }
    #region KillBosst

    /// <summary>
    /// Handles a trigger contact from above with a boss. Each hit bounces the player up at 10,
    /// lowers the boss's head counter by one, updates its health slider and adds score. The boss
    /// dies only when the counter goes below 0, so a boss with head = 2 needs three hits (2, 1, 0,
    /// -1).
    /// </summary>
    private void CheckKillBostcld(Collider2D collider)
    {
        if (collider.gameObject.tag == "bostbohung")
        {
            rb2d.velocity = new Vector2(rb2d.velocity.x, 10);
            collider.gameObject.GetComponent<BostBohung>().head--;
            collider.gameObject.GetComponent<BostBohung>().GetValueSlider(1);
            Uimanager.instance.UpDateData(50, 1);
            if (collider.gameObject.GetComponent<BostBohung>().head < 0)
            {


                // Defeat sequence: the boss is flipped, loses its colliders and drifts, and a
                // scene object Map1 with a child pointwin must exist. The first MuvingPlayer(4)
                // runs while isplay is still true, so it faces the player right; then iswin lets
                // Update walk the player there.
                collider.gameObject.GetComponent<Animator>().SetBool("die", true);
                Uimanager.instance.UpDateData(2000, 100);
                MuvingPlayer(4);
                collider.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                collider.gameObject.GetComponent<CircleCollider2D>().enabled = false;
                collider.gameObject.transform.localScale = new Vector3(1, -1, 1);
                collider.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 1f);
                if (Soundmanager.instance != null)
                {
                    Soundmanager.instance.flag_down.Play();
                }
                targetwin = GameObject.Find("Map1").transform.FindChild("pointwin");
                targetwin.gameObject.GetComponent<BoxCollider2D>().enabled = true;
                isplay = false;
                //di chuyển player vào vị trí cây để win
                MuvingPlayer(4);
                iswin = true;
                rb2d.velocity = Vector2.zero;

            }
        }
        // The second boss takes damage only while its isactack flag is true; otherwise a trigger
        // contact with it does nothing here.
        if (collider.gameObject.tag == "boss2" && collider.gameObject.GetComponent<Bost2>().isactack)
        {
            rb2d.velocity = new Vector2(rb2d.velocity.x, 10);
            collider.gameObject.GetComponent<Bost2>().head--;
            collider.gameObject.GetComponent<Bost2>().GetValueSlider(1);
            Uimanager.instance.UpDateData(50, 1);
            if (collider.gameObject.GetComponent<Bost2>().head < 0)
            {
                Uimanager.instance.UpDateData(2000, 100);
                MuvingPlayer(4);
                collider.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                collider.gameObject.GetComponent<CircleCollider2D>().enabled = false;
                // Unlike the first boss, this one is finished through its own OnDie and a die
                // movement style instead of a direct flip.
                collider.gameObject.GetComponent<Bost2>().OnDie();
                collider.gameObject.GetComponent<Bost2>().movingstyle = Bost2.Stylemoving.die;
                collider.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 1f);
                if (Soundmanager.instance != null)
                {
                    Soundmanager.instance.flag_down.Play();
                }
                targetwin = GameObject.Find("Map1").transform.FindChild("pointwin");
                targetwin.gameObject.GetComponent<BoxCollider2D>().enabled = true;
                isplay = false;
                //di chuyển player vào vị trí cây để win
                MuvingPlayer(4);
                iswin = true;
                rb2d.velocity = Vector2.zero;

            }
        }
    }
    #endregion
    //never die
    public void NeverDie(bool nvdie)
    {
        // Flashes red for the first 0.1 s of each cycle and white for the rest, restarting once
        // the clock passes 0.2 s. For example, the clock at 0.05 gives red, at 0.15 white, and at
        // 0.21 it resets to 0. Calling it with false forces white.
        if (nvdie)
        {
            timedelay += Time.deltaTime;

            if (timedelay < 0.1f)
            {
                corolchange = Color.red;
            }
            else
            {
                corolchange = Color.white;
            }
            if (timedelay > 0.2f)
            {
                timedelay = 0;
            }
        }
        else
        {
            corolchange = Color.white;
        }
    }

    //input trong game
    private void InPutEditer()
    {
        // Left wins when both arrows are held, because right is only checked in the else branch.
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            MuvingPlayer(3);
            IsRun(true);
        }
        else if (Input.GetKey(KeyCode.RightArrow))
        {
            MuvingPlayer(4);
            IsRun(true);
        }
        // Releasing either arrow stops the player even if the other is still held; the held key's
        // GetKey then starts the movement again on the next frame.
        if (Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.RightArrow))
        {
            IsRun(false);
            ExitMuving();
        }

    }
    //mở bosst
    public void OpenBost()
    {
        // alowopenbost is only true while the player stands in a "treedowitem" trigger with the
        // game unpaused. Because Onbost flips on each call, the same call enters the bonus area or
        // leaves it.
        if (alowopenbost)
        {
            if (Soundmanager.instance != null)
            {
                Soundmanager.instance.pipe_enter.Play();
            }
            DelayOPnen.SetActive(true);
            Onbost = !Onbost;
            if (Onbost)
            {
                positiongotobost = transform.position;
            }
            StartCoroutine(DeLayGotoBost());
        }
    }
    //delay for hieu ung     
    IEnumerator DeLayGotoBost()
    {

        onmovingbost = false;
        //hiệu ứng khi mở bosst
        GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<CircleCollider2D>().enabled = false;
        GetComponent<Rigidbody2D>().gravityScale = 0;
        transform.FindChild("Player").gameObject.SetActive(false);
        // Each step waits at least 0.01 s, so the sink takes at least 0.5 s in total.
        for (int i = 0; i < 50; i++)
        {
            amin3D.SetBool("nam", true);
            yield return new WaitForSeconds(0.01f);
            transform.Translate(new Vector2(0, -0.02f));
        }
        // Fully transparent black; 20 steps of +0.05 bring alpha to 1, so the panel covers the
        // screen during the swap.
        Color cl = new Color();
        cl.r = 0;
        cl.g = 0;
        cl.b = 0;
        cl.a = 0;
        for (int i = 0; i < 20; i++)
        {
            yield return new WaitForSeconds(0.025f);
            cl.a += 0.05f;
            DelayOPnen.GetComponent<Image>().color = cl;
        }
        #region doimoi
        if (Onbost)
        {
            if (Soundmanager.instance != null)
            {
                // Requires scene names whose text after the first two characters parses as an
                // integer; anything else makes int.Parse throw and ends the coroutine
                // mid-transition. The four listed numbers get the water bonus track and every
                // other number gets the underground one.
                string getlevw = Application.loadedLevelName;
                string Str1 = getlevw.Substring(2);
                int checkvalue = int.Parse(Str1);
                if (checkvalue == 8 || checkvalue == 15 || checkvalue == 19 || checkvalue == 26)
                {
                    Soundmanager.instance.SetSoundBackground("water_bonus");
                }
                else
                {
                    Soundmanager.instance.SetSoundBackground("underground_bonus");
                }
            }
            // Entering: the water mesh and map are hidden and the bonus area is shown. The player
            // is placed at a fixed spot in the bonus area with motion stopped and colliders back
            // on, and gravity stays 0 until the end of the coroutine restores glavity.
            Water.instance.EnableMesh(false);
            maps.SetActive(false);
            bost.SetActive(true);
            Camerafolow.instance.inbosst = true;
            transform.position = new Vector3(-5.53f, 6.52F, 0);
            alowopenbost = false;
            rb2d.gravityScale = 0;
            rb2d.velocity = Vector2.zero;

            GetComponent<BoxCollider2D>().enabled = true;
            GetComponent<CircleCollider2D>().enabled = true;

        }
        else
        {
            Water.instance.EnableMesh(true);
            if (Soundmanager.instance != null)
            {
                Soundmanager.instance.SetSoundBackground("backgrod");
            }

            maps.SetActive(true);
            bost.SetActive(false);
            Camerafolow.instance.inbosst = false;
            // Requires a scene object named "Ourtbost". The player is placed 1 unit below it, so
            // the later 50 steps of +0.02 bring them back exactly to its position.
            transform.position = GameObject.Find("Ourtbost").transform.position;
            transform.Translate(new Vector2(0, -1));
            // Leaving always ends swimming and resets speed to 4, whatever the state was on entry.
            Onwater = false;
            _speed = 4f;
            Camerafolow.instance.FolowOnBost = false;
        }
        // Fade back: 20 steps of -0.05 return the alpha to about 0.
        for (int i = 0; i < 20; i++)
        {

            yield return new WaitForSeconds(0.025f);
            cl.a -= 0.05f;
            DelayOPnen.GetComponent<Image>().color = cl;
        }

        #endregion
        // Only the exit path rises out of the pipe and re-enables colliders here; the entry path
        // turned them on already during the swap.
        if (!Onbost)
        {
            Camerafolow.instance.OuretBost();
            for (int i = 0; i < 50; i++)
            {
                yield return new WaitForSeconds(0.010f);
                transform.Translate(new Vector2(0, 0.02f));
            }
            rb2d.velocity = Vector2.zero;
            GetComponent<BoxCollider2D>().enabled = true;
            GetComponent<CircleCollider2D>().enabled = true;
            ShowObject.instance.StartCoroutine(ShowObject.instance.ShowBoxCollider2D());
        }
        else
        {
            ShowObject.instance.StartCoroutine(ShowObject.instance.ShowBoxCollider2D());
        }
        // After a 0.3 s pause, visibility, gravity, the panel, the falling indicator and the UI
        // state are all restored for both directions.
        yield return new WaitForSeconds(0.3f);
        transform.FindChild("Player").gameObject.SetActive(true);
        amin3D.SetBool("nam", false);
        rb2d.gravityScale = glavity;
        DelayOPnen.SetActive(false);
        onmovingbost = true;
        Uimanager.instance.GetComponent<Animator>().SetTrigger("play");

    }
    //dưng di chuyaiern
    public void ExitMuving()
    {
        amin3D.SetBool("run", false);
        // The run-stop pose (dd = 1) plays only when speed is exactly 5.5, the value the run
        // methods assign, so stopping at any other speed skips it.
        if (_speed == 5.5f)
        {
            amin3D.SetInteger("dd", 1);
        }
        Stylemuve = Stylemuving.emtynull;
        // Zeroes x at once as well, so the stop takes effect before the next FixedUpdate.
        rb2d.velocity = new Vector2(0, rb2d.velocity.y);

    }
    //Delay biên bắn

    IEnumerator delaybuleet()
    {
        yield return new WaitForSeconds(0.2f);
        buleer = true;
    }

    //chạy nhanh
    public void X2SpeedMuving(bool x2speed)
    {
        // Pressing run sets speed 5.5 and doubles the animation speed. With the fire mushroom, it
        // also fires one bullet when the 0.2 s gate is open.
        if (x2speed)
        {

            if (ItemManager.Instance.isbigmushroomfile)
            {
                if (buleer)
                {
                    buleer = false;
                    amin3D.SetTrigger("gun");
                    amin3D.speed = 1;
                    // Facing comes from the sprite's x scale, which MuvingPlayer sets to 1 for
                    // right and -1 for left. The bullet spawns 0.33 units ahead and 0.178 up and
                    // is told to travel the same way.
                    bool faceright = spiterrotay.transform.localScale.x == 1;
                    Vector2 ve = new Vector2(transform.position.x + (faceright ? .33f : -.33f), transform.position.y + .178f);
                    GameObject Bullets = Instantiate(bullet, ve, Quaternion.identity) as GameObject;
                    Bullets.GetComponent<Bullet>().Style = (faceright ? Bullet.Stylemoving.right : Bullet.Stylemoving.left);
                    StartCoroutine(delaybuleet());
                }
                _speed = 5.5f;
            }
            else
                _speed = 5.5f;
            amin3D.speed = 2;
        }
        else
        {
            // Releasing run does not slow down at once: Delayx2 runs 0.7 s later.
            Invoke("Delayx2", 0.7f);
        }
    }

    //cầm khiên chạy
    public void Holl()
    {
        _speed = 5.5f;
        amin3D.speed = 2;
        holl = true;
    }
    //thoát chạy
    public void ExitHoll()
    {
        holl = false;
    }
    //delay động cơ chạy
    private void Delayx2()
    {
        // While holding, it reschedules itself every 0.7 s. Once holl is false, the next call
        // drops to walking speed 3.5 with normal animation speed.
        if (!holl)
        {
            _speed = 3.5f;
            amin3D.speed = 1;
        }
        else
        {
            Invoke("Delayx2", 0.7f);
        }
    }
    //thực hiện nhày
    public void Jump(bool isjumpp)
    {
        // Dead or non-playing players ignore jump input entirely.
        if (isdie)
        {
            return;
        }
        if (isplay)
        {
            if (Onwater)
            {
                // In water a press is a swim stroke, allowed only 0.2 s after the previous one. It
                // sets gravity scale 2 and an upward speed of 5; the gravity scale stays 2 until
                // something else sets it.
                if (delaywater > 0.2f)
                {
                    delaywater = 0;
                    rb2d.gravityScale = 2;
                    rb2d.velocity = new Vector2(rb2d.velocity.x, 5f);
                }
            }
            else
            {
                // On land the body only runs when grounded. Unparenting detaches the player from
                // any moving platform it was riding.
                if (_alowjump)
                {
                    gameObject.transform.parent = null;
                    if (Soundmanager.instance != null)
                    {
                        Soundmanager.instance.jump.Play();
                    }
                    if (isjumpp)
                    {
                        // A press sets the upward speed to _jump at once and marks the player
                        // airborne. It uses jump style 1 when Playercheck reports an enemy, and
                        // otherwise 0 or 1 at random (Random.Range with ints excludes the
                        // maximum).
                        _alowjump = false;
                        amin3D.SetBool("jump", true);

                        if (Playercheck.instance.Checkhaveenamy)
                        {
                            amin3D.SetInteger("stylejump", 1);
                        }
                        else
                        {
                            amin3D.SetInteger("stylejump",Random.Range(0,2));
                        }

                        rb2d.velocity = new Vector2(rb2d.velocity.x, _jump);
                    }
                    if (!isjumpp)
                        timedelayjump = 0;
                    // This flag drives the held-jump force in FixedUpdate: true keeps pushing,
                    // false stops.
                    _isjump = isjumpp;
                }
                // Release, grounded or not, sets the clock past 0.25, so any held force ends on
                // the next physics step.
                if (!isjumpp)
                    timedelayjump = 0.3f;
            }

        }
    }
    //dùng cho write keyboard
    public void Down(bool down)
    {
        amin3D.SetBool("nam", down);
    }
    //di chuyển theo thời gian khi chọn kiểu di chuyển
    public void MuvingPlayer(int _value)
    {
        if (isplay)
        {
            amin3D.SetInteger("dd", 0);
            if (!alowopenbost)
            {
                Uimanager.instance.GetComponent<Animator>().SetTrigger("play");
            }
            switch (_value)
            {
                case 3:
                    Stylemuve = Stylemuving.left;
                    amin3D.SetBool("run", true);
                    spiterrotay.transform.localScale = new Vector3(-1, 1, 1);
                    break;
                case 4:
                    amin3D.SetBool("run", true);
                    Stylemuve = Stylemuving.right;
                    spiterrotay.gameObject.transform.localScale = new Vector3(1, 1, 1);
                    break;
            }
        }

    }

    //darkt tree
    void OnTriggerExit2D(Collider2D collision)
    {
        // Leaving the pipe trigger removes the prompt and the ability to open it.
        if (collision.gameObject.tag == "treedowitem")
        {
            alowopenbost = false;
            Uimanager.instance.GetComponent<Animator>().SetTrigger("play");
        }
    }
    //chek từng frame nếu thấy ống treedow thì hien nut
    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "treedowitem")
        {
            // Fires every physics step inside the pipe trigger, but only while unpaused (time
            // scale exactly 1). Touching any other trigger except "sowanimation" cancels the
            // prompt.
            if (Time.timeScale == 1)
            {
                alowopenbost = true;
                Uimanager.instance.GetComponent<Animator>().SetTrigger("dow");
            }
        }
        else if (collision.gameObject.tag != "sowanimation")
        {
            if (alowopenbost)
            {
                alowopenbost = false;
                Uimanager.instance.GetComponent<Animator>().SetTrigger("play");
            }
        }
    }

    //Handing triger for player
    void OnTriggerEnter2D(Collider2D collision)
    {
        // Tags are checked in a fixed order: boss damage, pickups, enemy contact, hazards and
        // goals, then item blocks hit from below. One contact can pass through more than one of
        // these sections.
        if (collision.gameObject.tag == "bostbohung" || collision.gameObject.tag == "boss2")
        {
            CheckKillBostcld(collision);
        }
        switch (collision.gameObject.tag)
        {
            #region GetItems
            case "notdie":
                if (Soundmanager.instance != null)
                {
                    Soundmanager.instance.killed_by_bullet.Play();
                }
                Destroy(collision.gameObject);
                // The coroutine is started on ItemManager, so it belongs to that object rather
                // than to the player.
                ItemManager.Instance.StartCoroutine(ItemManager.Instance.EnambeItemNotdie());
                break;
            case "coin":
                if (Soundmanager.instance != null)
                {
                    Soundmanager.instance.coin.Play();
                }
                Uimanager.instance.nowcoinlenth++;
                Uimanager.instance.UpDateData(50, 1);
                ItemManager.Instance.Effctcoin(collision.gameObject.transform.position);
                // Coins are deactivated rather than destroyed, unlike diamonds below.
                collision.gameObject.SetActive(false);
                break;
            case "diamond":
                if (Soundmanager.instance != null)
                {
                    Soundmanager.instance.coin.Play();
                }
                Uimanager.instance.nowcoinlenth++;
                Uimanager.instance.UpDateData(50, 1);
                Destroy(collision.gameObject);
                break;
                #endregion
        }
        // With the never-die item, fish and octopus touched by trigger are knocked out: their
        // script and collider are turned off, and a Rigidbody2D is added and launched up at 6 so
        // they fall away.
        if (ItemManager.Instance.neverdie)
        {
            switch (collision.gameObject.tag)
            {
                case "fish":
                    collision.gameObject.GetComponent<Fish>().enabled = false;
                    Uimanager.instance.nowenmylength += 1;
                    Uimanager.instance.UpDateData(100, 0);
                    collision.gameObject.AddComponent<Rigidbody2D>();
                    collision.gameObject.GetComponent<Rigidbody2D>().gravityScale = glavity;
                    collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                    collision.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 6f);
                    break;
                case "octopus":
                    collision.gameObject.GetComponent<Octopus>().enabled = false;
                    Uimanager.instance.nowenmylength += 1;
                    Uimanager.instance.UpDateData(100, 0);
                    collision.gameObject.AddComponent<Rigidbody2D>();
                    collision.gameObject.GetComponent<Rigidbody2D>().gravityScale = glavity;
                    collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                    collision.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 6f);
                    break;
            }
            if (Soundmanager.instance != null && (collision.gameObject.tag == "fish" || collision.gameObject.tag == "octopus"))
            {
                Soundmanager.instance.killed_by_bullet.Play();
            }
        }
        else
        {
            // Without the item, every trigger contact goes through HandlingEnamy. Tags it does not
            // handle change nothing except the jump style parameter.
            HandlingEnamy(collision.gameObject);
        }

        switch (collision.gameObject.tag)
        {
            case "checkmv":
                // Stops the player and turns the object solid; OnCollisionExit2D turns it back
                // into a trigger when the player leaves.
                rb2d.velocity = Vector2.zero;
                collision.gameObject.GetComponent<BoxCollider2D>().isTrigger = false;
                break;
            case "die":
                // Kill zone: goes straight to the UI death screen without the local OnDie
                // animation.
                Uimanager.instance.OnDie();
                ExitMuving();
                isplay = false;
                break;

            case "win":
                if (Soundmanager.instance != null)
                {
                    Soundmanager.instance.flag_down.Play();
                }
                // Reaching the goal only counts while playing. It stores the goal's pointwin child
                // as the target, hands the player's height to the Win component, sets gravity 1.5
                // and freezes input and motion.
                if (isplay)
                {
                    amin3D.SetTrigger("dow");

                    rb2d.gravityScale = 1.5f;
                    targetwin = collision.transform.FindChild("pointwin").gameObject.transform;
                    collision.gameObject.GetComponent<Animator>().SetTrigger("win");
                    collision.gameObject.GetComponent<Win>().distin = transform.position.y;
                    isplay = false;

                    rb2d.velocity = Vector2.zero;

                }

                break;
            case "openneck":

                StartCoroutine(Win());

                break;
            case "cactus":
                // The never-die item removes the cactus. Without it the player dies even when big,
                // because this path has no shrink branch.
                if (ItemManager.Instance.neverdie)
                {
                    Destroy(collision.gameObject);
                }
                else
                    OnDie();
                break;
            case "chong":
                // Never-die ignores this hazard; otherwise a big player shrinks and a small one
                // dies. A Bomwater object also plays its "bum" animation.
                if (!ItemManager.Instance.neverdie)
                {
                    if (ItemManager.Instance.isbigmushroom)
                    {
                        StartCoroutine(DelayAniSmall(collision.gameObject));
                    }
                    else
                        OnDie();
                    if (collision.gameObject.GetComponent<Bomwater>())
                    {
                        collision.gameObject.GetComponent<Animator>().SetTrigger("bum");
                    }
                }
                break;
            case "bostbig":
                // Both tags show the bonus-area background and have the camera follow it; "water"
                // also starts swimming at speed 3.
                Camerafolow.instance.inbosst = false;
                bost.SetActive(true);
                Camerafolow.instance.FlowBackGroudBost(bost);
                break;
            case "water":
                Onwater = true;
                _speed = 3f;
                Camerafolow.instance.inbosst = false;
                bost.SetActive(true);
                Camerafolow.instance.FlowBackGroudBost(bost);
                break;
            case "cannon":
                HandlingEnamy(collision.gameObject);
                break;
            default:
                break;
        }
        #region CheckItem
        // Item blocks that are triggers count as hit only from below. The block must be above the
        // player and within 0.25 units sideways; for example, with the player at x = 2.0 the block
        // must lie between 1.75 and 2.25.
        if (collision.gameObject.tag == "getdiamond" || collision.gameObject.tag == "itemblock" || collision.gameObject.tag == "itemnam" || collision.gameObject.tag == "itemblockcoin" || collision.gameObject.tag == "getneverdie")
        {
            if (collision.gameObject.transform.position.y > transform.position.y)
            {
                if (collision.gameObject.transform.position.x < transform.position.x + 0.25f && collision.gameObject.transform.position.x > transform.position.x - 0.25f)
                {
                    ItemManager.Instance.Effctcoin(collision.gameObject.transform.position);
                    // Every qualifying block gets the coin effect and its animator enabled, even
                    // when it has nothing left to give.
                    collision.gameObject.GetComponent<Animator>().enabled = true;
                    switch (collision.gameObject.tag)
                    {
                        case "getdiamond":
                            // haveitem is cleared at the end, so a block gives its diamond only
                            // once; the block also turns solid so later contacts collide instead
                            // of triggering.
                            if (collision.gameObject.GetComponent<ItemBlock>().haveitem)
                            {
                                collision.gameObject.GetComponent<BoxCollider2D>().isTrigger = false;
                                collision.gameObject.GetComponent<Animator>().SetTrigger("getitem");
                                collision.gameObject.GetComponent<ItemBlock>().ShowBoxItemInvisible();
                                collision.gameObject.GetComponent<Animator>().enabled = true;
                                StartCoroutine(UpBlock(collision.gameObject));
                                ItemManager.Instance.StartCoroutine(ItemManager.Instance.Getdiamond(collision.gameObject.transform.position));

                                collision.gameObject.GetComponent<ItemBlock>().haveitem = false;

                            }
                            break;
                        case "itemblock":
                            // Coin block: a single payout of score and a coin sound, then it is
                            // solid and empty.
                            if (collision.gameObject.GetComponent<ItemBlock>().haveitem)
                            {
                                collision.gameObject.GetComponent<BoxCollider2D>().isTrigger = false;
                                Uimanager.instance.UpDateData(50, 1);
                                collision.gameObject.GetComponent<ItemBlock>().haveitem = false;
                                collision.gameObject.GetComponent<ItemBlock>().HideAnimation();
                                StartCoroutine(UpBlock(collision.gameObject));


                                if (Soundmanager.instance != null)
                                {
                                    Soundmanager.instance.coin.Play();
                                }
                            }
                            break;
                        case "itemnam":
                            if (collision.gameObject.GetComponent<ItemBlock>().itembig)
                            {
                                collision.gameObject.GetComponent<BoxCollider2D>().isTrigger = false;
                                if (Soundmanager.instance != null)
                                {
                                    Soundmanager.instance.mushroom_appear.Play();
                                }
                                StartCoroutine(UpBlock(collision.gameObject));
                                Uimanager.instance.UpDateData(100, 0);
                                collision.gameObject.GetComponent<ItemBlock>().HideAnimation();
                            }
                            break;
                        // "getneverdie" and "itemblockcoin" have no case here; as triggers they
                        // only get the effect and animator above.
                        default:
                            break;
                    }
                }
            }
        }
        #endregion
    }
    /// <summary>
    /// Win sequence, timed from the "openneck" trigger. At once it stops the win walk and poses the
    /// sprite; after 2 s it hides the moving-controls panel and stops the body; after 2 s more it
    /// hands over to Uimanager.Win.
    /// </summary>
    IEnumerator Win()
    {
        iswin = false;
        amin3D.SetTrigger("win");

        Camerafolow.instance.GetComponent<Animator>().enabled = true;
        // Fixed local pose and rotation for the win animation; spiterrotay keeps them afterwards.
        spiterrotay.transform.localPosition = new Vector3(0, 0.024f, -0.258f);
        spiterrotay.transform.localEulerAngles = new Vector3(0, 83.686f, 7.632f);
        yield return new WaitForSeconds(2f);
        Uimanager.instance.gameObject.transform.FindChild("Panelplaying").transform.FindChild("Panelinformoving").gameObject.SetActive(false);


        rb2d.velocity = Vector2.zero;
        yield return new WaitForSeconds(2f);
        Uimanager.instance.StartCoroutine(Uimanager.instance.Win());
    }

    //check khi bien mât
    void OnCollisionExit2D(Collision2D collision)
    {
        // Records the last surface left from above as the respawn anchor. Falling platforms are
        // skipped unless they carry a HingeJoint2D, and "ptatformledown" is always skipped.
        if (collision.gameObject.transform.position.y < transform.position.y && collision.gameObject.tag != "freefall" && collision.gameObject.tag != "ptatformledown")
        {
            backads = collision.gameObject;
        }
        if (collision.gameObject.tag == "freefall")
        {
            if (collision.gameObject.GetComponent<HingeJoint2D>())
                backads = collision.gameObject;
        }
        if (collision.gameObject.tag == "checkmv")
        {
            collision.gameObject.GetComponent<BoxCollider2D>().isTrigger = true;
        }
        // Leaving any non-falling surface while moving downward tells Playercheck to start
        // checking for a jump.
        if (rb2d.velocity.y < 0 && collision.gameObject.tag != "freefall")
        {
            Playercheck.checkjump = true;
        }

        // Leaving any collider other than the pipe also cancels the pipe prompt.
        if (collision.gameObject.tag != "treedowitem" && alowopenbost)
        {
            alowopenbost = false;
            Uimanager.instance.GetComponent<Animator>().SetTrigger("play");
        }
    }


    //traing hop x0 endlee
    private void HandlingEnamy(GameObject enamy)
    {
        // Ignored while a shrink animation is running.
        if (!callsmall)
            return;
        // Stomp test: higher than the enemy by the margin and not rising faster than 1. For
        // example, a player at y 2.5 over an enemy at 2.0 passes (2.5 > 2.3), but not if vy is 2.
        bool ontop = transform.position.y > enamy.transform.position.y + distin;
        if (rb2d.velocity.y > 1)
        {
            ontop = false;
        }
        GameObject killefct1;

        GameObject saoeffct1;
        // Set for every call, whatever the tag.
        amin3D.SetInteger("stylejump", 1);
        switch (enamy.tag)
        {
            // Typical enemy rule: a stomp kills with effect, bounce (vy 7), 100 points and a kill
            // count. A side hit shrinks a big player or kills a small one.
            case "saudo":
                if (ontop)
                {
                    killefct1 = Instantiate(killenamyefct, enamy.transform.position, Quaternion.identity) as GameObject;
                    Destroy(killefct1, 2f);
                    Uimanager.instance.UpDateData(100, 0);
                    amin3D.SetBool("jump", true);
                    Uimanager.instance.nowenmylength++;
                    rb2d.velocity = new Vector2(0, 7f);
                    enamy.GetComponent<BugsEnamy>().Die();
                    enamy.GetComponent<Animator>().SetBool("diie", true);
                    if (Soundmanager.instance != null)
                    {
                        Soundmanager.instance.killenamysaudo.Play();
                    }
                }
                else if (ItemManager.Instance.isbigmushroom)
                {
                    this.StartCoroutine(DelayAniSmall(enamy));
                }
                else
                {
                    OnDie();
                    enamy.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                }
                break;
            case "cannon":
                if (ontop)
                {
                    // A stomp hides the player's own third child (index 2), not the cannon's, and
                    // marks the cannon as down through its parent's Cannon component.
                    transform.GetChild(2).transform.gameObject.SetActive(false);
                    enamy.GetComponent<CircleCollider2D>().enabled = false;
                    rb2d.velocity = new Vector2(0, 7f);

                    enamy.transform.parent.GetComponent<Cannon>().down = true;
                }
                else if (ItemManager.Instance.isbigmushroom)
                {
                    this.StartCoroutine(DelayAniSmall(enamy));
                }
                else
                {
                    // A side hit kills a small player only when the cannon is not down and the
                    // player's vertical speed is within ±1, so touching it mid-jump or mid-fall
                    // does nothing.
                    if (
                        (!enamy.transform.parent.GetComponent<Cannon>().down)
                        && (rb2d.velocity.y >= -1 && rb2d.velocity.y <= 1)
                     )
                    {
                        OnDie();
                        saoeffct1 = Instantiate(killenamyefct, enamy.transform.position, Quaternion.identity) as GameObject;
                        Destroy(saoeffct1, 2f);
                    }
                }
                break;
            case "snail":
                if (enamy.GetComponent<SnailEnamy>().call)
                {
                    amin3D.SetBool("jump", true);
                    enamy.GetComponent<SnailEnamy>().Again();

                    switch (enamy.GetComponent<SnailEnamy>().CheckStyle())
                    {
                        // Style 0: effect, kill count and score happen before the stomp test, so
                        // they are given even if the player is then hurt.
                        case 0:
                            GameObject killefct = Instantiate(killenamyefct, enamy.transform.position, Quaternion.identity) as GameObject;
                            Destroy(killefct, 2f);
                            Uimanager.instance.nowenmylength++;
                            Uimanager.instance.UpDateData(100, 0);
                            if (ontop)
                            {
                                if (Soundmanager.instance != null)
                                {
                                    Soundmanager.instance.killenamysaudo.Play();
                                }
                                rb2d.velocity = new Vector2(0, 7f);
                                enamy.GetComponent<SnailEnamy>().Die();
                            }
                            else if (ItemManager.Instance.isbigmushroom)
                            {
                                this.StartCoroutine(DelayAniSmall(enamy));
                            }
                            else
                            {
                                enamy.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                                OnDie();
                            }
                            break;
                        // Style 1 always counts as a stomp, with no side damage.
                        case 1:
                            Uimanager.instance.UpDateData(100, 0);
                            if (Soundmanager.instance != null)
                            {
                                Soundmanager.instance.killenamysaudo.Play();
                            }
                            rb2d.velocity = new Vector2(0, 7f);
                            enamy.GetComponent<SnailEnamy>().Die();
                            break;
                        // Style 2 follows the stomp, shrink or die rule of style 0 but without the
                        // effect or kill count.
                        case 2:
                            Uimanager.instance.UpDateData(100, 0);
                            if (ontop)
                            {
                                rb2d.velocity = new Vector2(0, 7f);
                                enamy.GetComponent<SnailEnamy>().Die();
                            }
                            else if (ItemManager.Instance.isbigmushroom)
                            {
                                this.StartCoroutine(DelayAniSmall(enamy));
                            }
                            else
                            {
                                OnDie();
                                enamy.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                            }
                            break;
                    }
                }
                break;
            case "frog":
                if (ontop)
                {
                    amin3D.SetBool("jump", true);
                    GameObject killefct = Instantiate(killenamyefct, enamy.transform.position, Quaternion.identity) as GameObject;
                    Destroy(killefct, 2f);
                    Uimanager.instance.UpDateData(100, 0);
                    Uimanager.instance.nowenmylength++;
                    rb2d.velocity = new Vector2(0, 7f);
                    enamy.GetComponent<Animator>().SetTrigger("die");
                    // The frog's script and collider are turned off so it cannot act or be hit
                    // again, and it is removed 3 s later.
                    enamy.gameObject.GetComponent<FlogEnamy>().enabled = false;
                    enamy.GetComponent<BoxCollider2D>().enabled = false;
                    Destroy(enamy, 3f);
                    if (Soundmanager.instance != null)
                    {
                        Soundmanager.instance.killenamysaudo.Play();
                    }
                    enamy.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                }
                else if (ItemManager.Instance.isbigmushroom)
                {
                    this.StartCoroutine(DelayAniSmall(enamy));
                }
                else
                {
                    OnDie();
                    enamy.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                }
                break;
            case "bird":
                if (ontop)
                {
                    amin3D.SetBool("jump", true);
                    GameObject killefct = Instantiate(killenamyefct, enamy.transform.position, Quaternion.identity) as GameObject;
                    Destroy(killefct, 2f);
                    Uimanager.instance.UpDateData(100, 0);
                    Uimanager.instance.nowenmylength++;
                    rb2d.velocity = new Vector2(0, 7f);
                    enamy.GetComponent<Animator>().SetBool("die", true);
                    // A "bird" may carry a Bird or a Dragon component, each with its own collider
                    // type to turn off. An added Rigidbody2D lets it fall before removal after 5
                    // s.
                    if (enamy.GetComponent<Bird>())
                    {
                        enamy.GetComponent<Bird>().enabled = false;
                        enamy.GetComponent<CircleCollider2D>().enabled = false;
                    }
                    if (enamy.GetComponent<Dragon>())
                    {
                        enamy.GetComponent<Dragon>().enabled = false;
                        enamy.GetComponent<BoxCollider2D>().enabled = false;
                    }
                    enamy.AddComponent<Rigidbody2D>();
                    Destroy(enamy, 5f);
                    if (Soundmanager.instance != null)
                    {
                        Soundmanager.instance.killenamysaudo.Play();
                    }
                }
                else if (ItemManager.Instance.isbigmushroom)
                {
                    this.StartCoroutine(DelayAniSmall(enamy));
                }
                else
                {
                    OnDie();

                }
                break;
            case "fish":
                // Fish, crab and octopus cannot be stomped: every contact shrinks a big player or
                // kills a small one.
                if (ItemManager.Instance.isbigmushroom)
                {
                    if (Soundmanager.instance != null)
                    {
                        Soundmanager.instance.killenamysaudo.Play();
                    }
                    this.StartCoroutine(DelayAniSmall(enamy));
                }
                else
                {
                    OnDie();
                }
                break;
            case "crab":
                if (ItemManager.Instance.isbigmushroom)
                {
                    if (Soundmanager.instance != null)
                    {
                        Soundmanager.instance.killenamysaudo.Play();
                    }
                    this.StartCoroutine(DelayAniSmall(enamy));
                }
                else
                {
                    OnDie();
                }
                break;
            case "octopus":
                if (ItemManager.Instance.isbigmushroom)
                {
                    if (Soundmanager.instance != null)
                    {
                        Soundmanager.instance.killenamysaudo.Play();
                    }
                    this.StartCoroutine(DelayAniSmall(enamy));
                }
                else
                {
                    OnDie();
                }
                break;
        }
    }
    #region contrlblock
    public IEnumerator DelayAniBig()
    {

        // Does nothing when the fire mushroom is already held. If the game is paused, the time
        // scale is raised to 0.8 so WaitForSeconds can advance, and it goes back to 0 at the end
        // only if it is still 0.8.
        if (!ItemManager.Instance.isbigmushroomfile)
        {
            if (Time.timeScale == 0)
            {
                Time.timeScale = 0.8f;
            }
            yield return new WaitForSeconds(0.005f);
            // Reads isbigmushroom before setting it true: the first mushroom turns particles off
            // (small to big), and a second one while big turns the fire state on.
            if (!ItemManager.Instance.isbigmushroom)
                GetModemushRoomred(false);
            else
                GetModemushRoomred(true);
            // Freezes the player for the animation and saves the velocity in vt2, so the jump or
            // fall resumes afterwards.
            isplay = false;
            _isjump = false;
            GetComponent<BoxCollider2D>().enabled = false;
            GetComponent<CircleCollider2D>().enabled = false;
            Vector2 vt2 = GetComponent<Rigidbody2D>().velocity;
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            GetComponent<Rigidbody2D>().gravityScale = 0;
            ItemManager.Instance.isbigmushroom = true;
            rb2d.velocity = Vector2.zero;
            yield return 0;
            GameObject scalebig = spiterrotay.transform.GetChild(0).gameObject;
            // Grow wobble. Starting from the small scale 0.7, eight steps of +0.04 reach 1.02,
            // five of -0.04 give 0.82 and three of +0.04 give 0.94, before snapping to 0.9.
            for (int i = 0; i < 8; i++)
            {
                yield return new WaitForSeconds(0.005f);
                scalebig.transform.localScale += new Vector3(0.04f, 0.04f, 0.04f);
                scalebig.transform.Translate(new Vector2(0, 0.02f));
            }
            for (int i = 0; i < 8; i++)
            {
                yield return new WaitForSeconds(0.005f);
                if (i < 5)
                {
                    scalebig.transform.localScale -= new Vector3(0.04f, 0.04f, 0.04f);
                    scalebig.transform.Translate(new Vector2(0, -0.02f));
                }
                else
                {
                    scalebig.transform.localScale += new Vector3(0.04f, 0.04f, 0.04f);
                    scalebig.transform.Translate(new Vector2(0, 0.02f));
                }
            }
            scalebig.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            scalebig.transform.localPosition = new Vector3(0, 0.144f, 0);

            GetComponent<BoxCollider2D>().enabled = true;
            GetComponent<CircleCollider2D>().enabled = true;
            GetComponent<Rigidbody2D>().gravityScale = glavity;

            GetComponent<Rigidbody2D>().velocity = vt2;
            // Big hitbox: 0.6988 tall with offset 0.265, against 0.37 and 0.101 when small, so
            // block and enemy checks see the larger body.
            GetComponent<BoxCollider2D>().offset = new Vector2(-0.0094f, 0.265f);
            GetComponent<BoxCollider2D>().size = new Vector2(0.35f, 0.6988f);
            isplay = true;
            if (Time.timeScale == 0.8f)
            {
                Time.timeScale = 0f;
            }
        }
    }
    public IEnumerator DelayAniSmall(GameObject enamy)
    {
        // Only one shrink runs at a time; clearing callsmall also makes HandlingEnamy ignore
        // contacts until the end.
        if (callsmall)
        {
            Camerafolow.instance.GetViBer();
            GetModemushRoomred(false);
            if (Soundmanager.instance != null)
            {
                Soundmanager.instance.pipe_enter.Play();
            }
            callsmall = false;
            _isjump = false;
            // The enemy that caused the hit is frozen, with its collider off and zero gravity, so
            // it cannot hit again during the animation.
            if (enamy.GetComponent<Rigidbody2D>())
            {
                enamy.GetComponent<Collider2D>().enabled = false;

                enamy.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                enamy.GetComponent<Rigidbody2D>().gravityScale = 0;
            }
            showstardie.SetActive(true);
            YieldInstruction delaytime = new WaitForSeconds(.02f);

            yield return delaytime;
            GameObject scalebig = spiterrotay.transform.GetChild(0).gameObject;
            scalebig.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            scalebig.transform.localPosition = new Vector3(0, 0.144f, 0);
            // Shrink flicker: 0.9 drops to 0.66, rises to 0.9 and drops to 0.66 again, in 0.03
            // steps.
            for (int i = 0; i < 8; i++)
            {
                yield return new WaitForSeconds(0.01f);
                scalebig.transform.localScale -= new Vector3(0.03f, 0.03f, 0.03f);
                scalebig.transform.Translate(new Vector2(0, -0.02f));
            }

            for (int i = 0; i < 8; i++)
            {
                yield return new WaitForSeconds(0.005f);
                scalebig.transform.localScale += new Vector3(0.03f, 0.03f, 0.03f);
                scalebig.transform.Translate(new Vector2(0, 0.02f));
            }
            for (int i = 0; i < 8; i++)
            {
                yield return new WaitForSeconds(0.01f);
                scalebig.transform.localScale -= new Vector3(0.03f, 0.03f, 0.03f);
                scalebig.transform.Translate(new Vector2(0, -0.02f));
            }
            // Extra 1.5 s (30 × 0.05) of protection; with the earlier waits, the shrink lasts at
            // least about 1.72 s.
            for (int i = 0; i < 30; i++)
            {
                yield return new WaitForSeconds(0.05f);
            }
            scalebig.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            scalebig.transform.localPosition = new Vector3(0, 0.024f, 0);
            transform.GetChild(0).gameObject.SetActive(true);
            ItemManager.Instance.isbigmushroom = false;
            // The enemy may have been destroyed during the wait. Unity's overloaded null test
            // catches that, so only a surviving enemy gets its collider and gravity back.
            if (enamy != null && enamy.GetComponent<Rigidbody2D>())
            {
                enamy.GetComponent<Collider2D>().enabled = true;
                enamy.GetComponent<Rigidbody2D>().gravityScale = glavity;
            }
            showstardie.SetActive(false);

            // Back to the small hitbox; only after this does callsmall allow damage again.
            GetComponent<BoxCollider2D>().offset = new Vector2(-0.0094f, 0.101f);
            GetComponent<BoxCollider2D>().size = new Vector2(0.35f, 0.37f);
       
                callsmall = true;
        }
    }
    #endregion
    void OnCollisionStay2D(Collision2D collision)

    {

        // Landing check while airborne, run every physics step of contact with a ground-type tag
        // whose origin is below the player's y + 0.1.
        if (!_alowjump)
        {
            if (collision.gameObject.tag == "blockblack" || collision.gameObject.tag == "tile" || collision.gameObject.tag == "tilelvclose" || collision.gameObject.tag == "treedowitem" || collision.gameObject.tag == "itemblock" || collision.gameObject.tag == "getdiamond" || collision.gameObject.tag == "freefall" || collision.gameObject.tag == "ptatformleftright" || collision.gameObject.tag == "ptatformledown" || collision.gameObject.tag == "ptatformledownup" || collision.gameObject.tag == "ptatformledownuplr" || collision.gameObject.tag == "getneverdie" || collision.gameObject.tag == "itemnam" || collision.gameObject.tag == "itemblockcoin" || collision.gameObject.tag == "cannon")
            {
                if (collision.gameObject.transform.position.y < transform.position.y + 0.1f)
                {
                    // Needs vertical speed exactly 0 and the ground probe; then the player is
                    // grounded, stopped, and given the landing smoke.
                    if (rb2d.velocity.y == 0 && checjump)
                    {
                        if (!_alowjump)
                        {
                            Playercheck.instance.GetSmoke(transform);
                        }
                        _alowjump = true;
                        rb2d.velocity = Vector2.zero;
                        amin3D.SetBool("jump", false);
                    }
                }
                // Moving platforms may never bring vy to exactly 0, so after 0.1 s of accumulated
                // contact they ground the player anyway.
                if (collision.gameObject.tag == "freefall" || collision.gameObject.tag == "ptatformledown" || collision.gameObject.tag == "ptatformledownup")
                {
                    delay += Time.deltaTime;
                    if (delay >= 0.1f)
                    {
                        if (!_alowjump)
                        {
                            Playercheck.instance.GetSmoke(transform);
                        }
                        _alowjump = true;
                        amin3D.SetBool("jump", false);
                        rb2d.velocity = Vector2.zero;
                        delay = 0;
                    }
                }
            }
        }
    }

    //handing cld for player
    void OnCollisionEnter2D(Collision2D collision)
    {
        #region GetItems
        //--------------------------------------------------------getra đựng từng frame để an item col
        if (collision.gameObject.tag == "mushroom")
        {
            // Mushroom pickup by solid contact: the item is removed and the grow animation starts.
            Destroy(collision.gameObject);
            StartCoroutine(DelayAniBig());
            Getitem.instance.OnEnableefct();
            if (Soundmanager.instance != null)
            {
                Soundmanager.instance.mushroom_catch.Play();
            }
        }
        #endregion

        #region Bosst

        // Touching a boss's body, rather than its trigger, hurts: a big player shrinks and a small
        // one dies. The second boss hurts only while attacking.
        if (collision.gameObject.tag == "bostbohung")
        {
            if (ItemManager.Instance.isbigmushroom)
            {
                StartCoroutine(DelayAniSmall(collision.gameObject));
            }
            else
                OnDie();
        }
        if (collision.gameObject.tag == "boss2" && collision.gameObject.GetComponent<Bost2>().isactack)
        {
            if (ItemManager.Instance.isbigmushroom)
            {
                StartCoroutine(DelayAniSmall(collision.gameObject));
            }
            else
                OnDie();
        }
        #endregion
        #region Enamy
        if (collision.gameObject.tag == "saudo" || collision.gameObject.tag == "snail" || collision.gameObject.tag == "frog" || collision.gameObject.tag == "bird" || collision.gameObject.tag == "crab")
        {
            // With never-die, enemies touched as solid bodies are knocked out: their scripts and
            // colliders are turned off and they are launched up at 6 under glavity. Crabs give no
            // score. The player gets 5 units/s of extra downward speed.
            if (ItemManager.Instance.neverdie)
            {
                switch (collision.gameObject.tag)
                {
                    case "saudo":
                        collision.gameObject.GetComponent<BugsEnamy>().enabled = false;
                        Uimanager.instance.nowenmylength++;
                        Uimanager.instance.UpDateData(100, 0);
                        collision.gameObject.GetComponent<Rigidbody2D>().gravityScale = glavity;
                        collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        collision.gameObject.GetComponent<CircleCollider2D>().enabled = false;
                        // Flipping the y scale turns the bug upside down as it falls.
                        collision.gameObject.transform.localScale = new Vector2(collision.gameObject.transform.localScale.x, collision.gameObject.transform.localScale.y * -1);
                        collision.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 6f);
                        break;
                    case "snail":
                        collision.gameObject.GetComponent<SnailEnamy>().enabled = false;
                        collision.gameObject.GetComponent<Animator>().SetBool("issnail", true);
                        Uimanager.instance.nowenmylength += 1;
                        Uimanager.instance.UpDateData(100, 0);
                        collision.gameObject.GetComponent<Rigidbody2D>().gravityScale = glavity;
                        collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        collision.gameObject.GetComponent<CircleCollider2D>().enabled = false;
                        collision.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 6f);
                        break;
                    case "frog":
                        collision.gameObject.GetComponent<FlogEnamy>().enabled = false;
                        Uimanager.instance.nowenmylength += 1;
                        Uimanager.instance.UpDateData(100, 0);
                        collision.gameObject.GetComponent<Rigidbody2D>().gravityScale = glavity;
                        collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        collision.gameObject.GetComponent<CircleCollider2D>().enabled = false;
                        collision.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 6f);
                        break;
                    case "bird":
                        if (collision.gameObject.GetComponent<Bird>())
                        {
                            collision.gameObject.GetComponent<Bird>().enabled = false;
                            collision.gameObject.GetComponent<CircleCollider2D>().enabled = false;
                        }
                        if (collision.gameObject.GetComponent<Dragon>())
                        {
                            collision.gameObject.GetComponent<Dragon>().enabled = false;
                            collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        }


                        Uimanager.instance.nowenmylength++;
                        Uimanager.instance.UpDateData(100, 0);

                        collision.gameObject.AddComponent<Rigidbody2D>();
                        collision.gameObject.GetComponent<Rigidbody2D>().gravityScale = glavity;
                        collision.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 6f);
                        collision.gameObject.GetComponent<Animator>().SetBool("die", true);
                        break;
                    case "crab":
                        collision.gameObject.GetComponent<Crab>().enabled = false;
                        collision.gameObject.GetComponent<Rigidbody2D>().gravityScale = glavity;
                        collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        break;
                }
                if (Soundmanager.instance != null)
                {
                    Soundmanager.instance.killed_by_bullet.Play();
                }
                rb2d.velocity = new Vector2(rb2d.velocity.x, rb2d.velocity.y - 5f);
            }
            else
            {
                // Without never-die, the shared stomp, shrink or die rules decide.
                HandlingEnamy(collision.gameObject);
            }

        }
        #endregion
        if (collision.gameObject.tag == "blockblack" || collision.gameObject.tag == "tile" || collision.gameObject.tag == "tilelvclose" || collision.gameObject.tag == "treedowitem" || collision.gameObject.tag == "itemblock" || collision.gameObject.tag == "getdiamond" || collision.gameObject.tag == "freefall" || collision.gameObject.tag == "ptatformleftright" || collision.gameObject.tag == "ptatformledown" || collision.gameObject.tag == "ptatformledownup" || collision.gameObject.tag == "ptatformledownuplr" || collision.gameObject.tag == "getneverdie" || collision.gameObject.tag == "itemnam" || collision.gameObject.tag == "itemblockcoin")
        {
            // Landing on first contact allows vertical speed up to ±1, looser than the exactly-0
            // test in OnCollisionStay2D.
            if (collision.gameObject.transform.position.y < transform.position.y + 0.1f)
            {
                if (rb2d.velocity.y < 1 && rb2d.velocity.y > -1 && checjump)
                {
                    if (!_alowjump)
                    {
                        Playercheck.instance.GetSmoke(transform);
                    }
                    _alowjump = true;
                    rb2d.velocity = Vector2.zero;
                    amin3D.SetBool("jump", false);
                }
            }
            // Falling and drop platforms ground the player on contact whatever the relative
            // height.
            if (collision.gameObject.tag == "freefall" || collision.gameObject.tag == "ptatformledown")
            {
                if (!_alowjump)
                {
                    Playercheck.instance.GetSmoke(transform);
                }
                _alowjump = true;
                rb2d.velocity = Vector2.zero;
            }
        }
        if (collision.gameObject.tag == "getneverdie" || collision.gameObject.tag == "blockblack" || collision.gameObject.tag == "itemblock" || collision.gameObject.tag == "itemblockcoin" || collision.gameObject.tag == "itemnam" || collision.gameObject.tag == "getdiamond" || collision.gameObject.tag == "bostup")
        {
            // Head bump: the block must be above and within 0.34 units sideways, a wider window
            // than the 0.25 used for trigger blocks. Any head contact with these tags ends the
            // held-jump force.
            if (collision.gameObject.transform.position.y > transform.position.y)
            {
                if (collision.gameObject.transform.position.x < transform.position.x + 0.34f && collision.gameObject.transform.position.x > transform.position.x - 0.34f)
                {
                    _isjump = false;
                    switch (collision.gameObject.tag)
                    {
                        case "blockblack":
                            // A big player breaks plain blocks; a small one only bumps them.
                            if (ItemManager.Instance.isbigmushroom)
                            {
                                StartCoroutine(UpBlockItem(collision.gameObject));
                            }
                            else
                                StartCoroutine(UpBlock(collision.gameObject));
                            break;
                        case "itemblock":
                            if (collision.gameObject.GetComponent<ItemBlock>().haveitem)
                            {
                                Uimanager.instance.UpDateData(50, 1);
                                collision.gameObject.GetComponent<ItemBlock>().haveitem = false;
                                collision.gameObject.GetComponent<ItemBlock>().HideAnimation();
                                StartCoroutine(UpBlock(collision.gameObject));
                                if (Soundmanager.instance != null)
                                {
                                    Soundmanager.instance.coin.Play();
                                }
                            }
                            break;
                        case "itemblockcoin":
                            // Multi-coin block: each hit uses one coin, and once coins reach 0 it
                            // falls back to its single item if it still has one. For example, coin
                            // = 3 pays on three hits, then the haveitem branch pays once.
                            if (collision.gameObject.GetComponent<ItemBlock>().coin > 0)
                            {
                                collision.gameObject.GetComponent<ItemBlock>().HideAnimationmoritem();
                                Uimanager.instance.UpDateData(50, 1);
                                StartCoroutine(UpBlock(collision.gameObject));
                                collision.gameObject.GetComponent<ItemBlock>().coin--;
                            }
                            else if (collision.gameObject.GetComponent<ItemBlock>().haveitem)
                            {
                                Uimanager.instance.UpDateData(50, 1);
                                collision.gameObject.GetComponent<ItemBlock>().haveitem = false;
                                collision.gameObject.GetComponent<ItemBlock>().HideAnimation();
                                StartCoroutine(UpBlock(collision.gameObject));
                            }
                            break;
                        case "itemnam":
                            if (collision.gameObject.GetComponent<ItemBlock>().itembig)
                            {
                                if (Soundmanager.instance != null)
                                {
                                    Soundmanager.instance.mushroom_appear.Play();
                                }
                                StartCoroutine(UpBlock(collision.gameObject));
                                Uimanager.instance.UpDateData(100, 0);
                                collision.gameObject.GetComponent<ItemBlock>().HideAnimation();
                            }
                            break;
                        case "getneverdie":
                            if (collision.gameObject.GetComponent<ItemBlock>().neverdie)
                            {
                                StartCoroutine(UpBlock(collision.gameObject));
                                Uimanager.instance.UpDateData(100, 0);
                                collision.gameObject.GetComponent<ItemBlock>().HideAnimation();
                            }
                            break;
                        case "bostup":
                            // One-shot block: coin is set to 0 right after paying, so it triggers
                            // its BostUp child only once.
                            if (collision.gameObject.GetComponent<ItemBlock>().coin > 0)
                            {
                                Debug.Log("cldt");
                                collision.gameObject.GetComponent<Animator>().SetTrigger("getitem");
                                Uimanager.instance.UpDateData(50, 1);
                                StartCoroutine(UpBlock(collision.gameObject));
                                collision.gameObject.GetComponent<ItemBlock>().coin = 0;
                                collision.gameObject.transform.GetChild(0).gameObject.GetComponent<BostUp>().GetDeLay(true);
                            }
                            break;
                        case "getdiamond":
                            if (collision.gameObject.GetComponent<ItemBlock>().haveitem)
                            {
                                collision.gameObject.GetComponent<ItemBlock>().haveitem = false;
                                collision.gameObject.GetComponent<BoxCollider2D>().isTrigger = false;
                                collision.gameObject.GetComponent<Animator>().SetTrigger("getitem");
                                collision.gameObject.GetComponent<ItemBlock>().ShowBoxItemInvisible();
                                collision.gameObject.GetComponent<Animator>().enabled = true;
                                StartCoroutine(UpBlock(collision.gameObject));
                                ItemManager.Instance.StartCoroutine(ItemManager.Instance.Getdiamond(collision.gameObject.transform.position));
                            }
                            break;
                        default:
                            break;
                    }
                }
                else
                    _isjump = false;

            }
            else if (checjump)
            {
                // Contact with one of these tags not above the player, such as standing on it,
                // grounds the player when the ground probe agrees.
                if (!_alowjump)
                {
                    Playercheck.instance.GetSmoke(transform);
                }
                _alowjump = true;
            }
        }
    }
    /// <summary>
    /// Big-player block break: an explosion prefab, 5 points, and the block destroyed. The
    /// killenamy hitbox sits at the block's spot for 0.5 s so enemies on top are hit.
    /// </summary>
    IEnumerator UpBlockItem(GameObject block)
    {

        amin3D.SetTrigger("nojump");

        if (Soundmanager.instance != null)
        {
            Soundmanager.instance.falling_block.Play();
        }
        killenamy.transform.position = block.transform.position;

        Instantiate(Bom, block.transform.position, block.transform.rotation);
        Uimanager.instance.UpDateData(5, 0);
        Destroy(block);
        killenamy.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        killenamy.SetActive(false);
    }
    IEnumerator UpBlock(GameObject block)
    {

        amin3D.SetTrigger("nojump");

        // Places the killenamy hitbox at the block and gives Playercheck the block with a height
        // window from its y to 0.3 above. Playercheck.checkupblock then switches on Playercheck's
        // block handling.
        if (alowblok)
        {
            if (Soundmanager.instance != null)
            {
                Soundmanager.instance.hitblock.Play();
            }
            yield return new WaitForSeconds(0.0075f);
            killenamy.transform.position = block.transform.position;
            killenamy.SetActive(true);
            alowblok = false;
            Playercheck.instance.block = block;
            Playercheck.instance.checktdmin = block.transform.position.y;
            Playercheck.instance.checktdmax = block.transform.position.y + 0.3f;
            Playercheck.checkupblock = true;
        }
    }
    //chạy anmi
    public void IsRun(bool isruning)
    {
        if (isplay)
            amin3D.SetBool("run", isruning);
    }
    private void OnDie()
    {
        // The death position is kept for PlayOnWhachADS.
        positiondie = transform.position;
        showstardie.SetActive(true);

        isdie = true;
        onmovingbost = false;
        checjump = false;
        if (Soundmanager.instance != null)
        {
            Soundmanager.instance.over.Play();
        }
        Camerafolow.instance.GetViBer();
        ExitMuving();
        // Passing the checkpoint's x sets continued, so Start places the next run at
        // "SavePosition"; that object must exist here too.
        if (transform.position.x >= GameObject.Find("SavePosition").gameObject.transform.position.x)
        {
            continued = true;
        }
        transform.FindChild("Player").gameObject.SetActive(false);
        isplay = false;
        _alowjump = false;
        // Root motion lets the death animation move the model while the body is frozen with
        // gravity 0 and colliders off.
        amin3D.applyRootMotion = true;
        amin3D.SetBool("die", true);
        rb2d.velocity = Vector2.zero;
        rb2d.gravityScale = 0;
        GetComponent<CircleCollider2D>().enabled = false;
        GetComponent<BoxCollider2D>().enabled = false;
        _alowjump = false;
        StartCoroutine(DieNow());

    }
    //return old position
    IEnumerator DieNow()
    {
        yield return new WaitForSeconds(0.5f);
        ItemManager.showbox = false;
        // The pop-up goes against the facing: a right-facing sprite (positive x scale) flies to
        // (-3, 10) and a left-facing one to (3, 10). Camera follow is turned off so the body falls
        // out of view before the death screen 1 s later.
        float directionofrotation = spiterrotay.gameObject.transform.localScale.x;
        _isjump = false;
        rb2d.velocity = Vector2.zero;
        rb2d.gravityScale = glavity;
        if (directionofrotation > 0)
        {
            rb2d.velocity = new Vector2(-3, 10);
        }
        else
        {
            rb2d.velocity = new Vector2(3, 10);
        }
        Camera.main.gameObject.GetComponent<Camerafolow>().enabled = false;
        yield return new WaitForSeconds(1);
        Uimanager.instance.OnDie();
    }
    //những viecj phác làm khi bam nut quangr cáo mục đích là đặt lại vị trí nhân vật trước khi chết
    public void PlayOnWhachADS()
    {
        // Restores the player at the death spot. When the death marker is no longer active, it
        // uses 3 units above backads instead, which then must have been set by an earlier
        // OnCollisionExit2D.
        transform.position = positiondie;
        if (!showstardie.active)
        {
            transform.position = new Vector3(backads.transform.position.x, backads.transform.position.y + 3, backads.transform.position.z);
        }
        gameObject.transform.parent = null;
        // Unparents from any platform and applies a strong downward push so the player settles
        // quickly.
        rb2d.AddForce(new Vector2(0, -5000));
        amin3D.SetTrigger("ads");
        isdie = false;
        amin3D.SetBool("die", false);

        transform.FindChild("Player").gameObject.SetActive(true);
        Camera.main.gameObject.GetComponent<Camerafolow>().enabled = true;
        showstardie.gameObject.SetActive(false);
        isplay = true;
        _alowjump = true;
        amin3D.applyRootMotion = false;
        amin3D.gameObject.transform.localPosition = new Vector3(0.033f, -0.52f, 0);
        rb2d.velocity = Vector2.zero;
        rb2d.gravityScale = glavity;
        GetComponent<CircleCollider2D>().enabled = true;
        GetComponent<BoxCollider2D>().enabled = true;
        // Everything OnDie turned off is turned back on. ItemManager.timedelaydie is set to 3
        // before its coroutine starts, giving a period on revival that depends on that value.
        ItemManager.Instance.timedelaydie = 3;
        ItemManager.Instance.StartCoroutine(ItemManager.Instance.EnambeItemNotdie());
    }
}
