/*
 * Drives the player. Input sets a flap, and FixedUpdate moves the player right, turns a pending
 * flap into a fixed upward velocity, and tilts the nose down while falling. Tagged triggers take
 * the player through the bonus level: a spring jump, a pull toward the start point, fades, and a
 * jump back to MainPoint. Other tags switch the boss enemy's movers. The flags isAlive,
 * OnCheckPoint and OnMovingPlatform gate both movement and flapping, and other scripts such as
 * ResetSprite read isAlive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerOfGame : MonoBehaviour
{


    /// <summary>
    /// Set in Awake by the first instance only.
    /// </summary>
    public static PlayerOfGame instance;

    [SerializeField]
    public Rigidbody2D PlayerRigidBody;

    [SerializeField]
    public Animator CharacterAnimation;

    [SerializeField]
    public AudioSource PlayerAudio;

    public AudioClip FlapClip, DieClip, CheckPointLandClip, StarPickUpClip, KeyPickUpClip, LevelCompleteClip, BoosterPickUpClip, BounceClip, EnemyDieClip, GameOverClip;

    public float forwardSpeed;

    /// <summary>
    /// TempFS is the forward speed used in each physics step; TempFS_2 is the speed
    /// HideBoosterEffect restores when a booster ends.
    /// </summary>
    public float TempFS, TempFS_2;

    /// <summary>
    /// This is 1 from Start and becomes 0.5 when the magnet effect expires.
    /// </summary>
    [HideInInspector]
    public float HideSeconds;

    [HideInInspector]
    public int StarCount;

    [HideInInspector]
    public Collider2D CheckPointCollider;

    [HideInInspector]
    public int RequiredKey;

    [HideInInspector]
    public Vector3 SaveMePoint;

    /// <summary>
    /// SetRBKinematic places the player here before making the body kinematic.
    /// </summary>
    [HideInInspector]
    public Vector3 TempSaveMePoint;

    [HideInInspector]
    public int CheckpointNumber;

    [HideInInspector]
    public bool isAlive, didFlap, IsPlayerTriggered, IsEuler, IsWalk, isBoosting, GameStarted, MagnetPickedUp, OnMovingPlatform, OnCheckPoint, CheckPointOneCleared, CheckPointTwoCleared;

    [HideInInspector]
    public bool ColliderChanged, ShouldMoveEnemy, MoveToBonus, BonusStarted, UpdateMissionValue, CameraStop;

    [SerializeField]
    public GameObject FlapButton, StartSaveMePoint;

    private Camera mainCamera;

    [SerializeField]
    public GameObject EnemyTempPosition;

    public float BoosterTime;

    [SerializeField]
    public GameObject BossEnemy;

    private Transform EnemyParent;

    [SerializeField]
    private GameObject Fader;

    [SerializeField]
    public GameObject BonusLevelCompletedPoint, SaveMePointAfterBonus;

    [SerializeField]
    private GameObject[] Background;

    [SerializeField]
    private GameObject MainPoint;

    /// <summary>
    /// Each flap sets the vertical velocity to this value rather than adding to it, so every flap
    /// gives the same lift whatever the fall speed.
    /// </summary>
    private float bounceSpeed = 6f;


    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        isAlive = true;
        mainCamera = Camera.main;
        // The camera's x gap is taken in Awake, while the player is still at its scene position.
        SetCameraX();
    }

    // Use this for initialization
    void Start()
    {
        // Each run starts unstarted, off any platform or checkpoint, with no stars and the
        // original collider.
        CameraStop = false;
        IsWalk = false;
        OnCheckPoint = false;
        CheckPointOneCleared = false;
        CheckPointTwoCleared = false;
        OnMovingPlatform = false;
        StarCount = 0;
        GameStarted = false;
        isBoosting = false;
        ColliderChanged = false;
        MoveToBonus = false;
        UpdateMissionValue = false;

        HideSeconds = 1.0f;

    }

    // Update is called once per frame
    void Update()
    {
        // The keyboard goes through the same FlapTheBird gate, after asking GamePlayController to
        // start play.
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            GamePlayController.instance.PlayGame();
            FlapTheBird();
        }
    }

    void FixedUpdate()
    {
        // Movement, flapping and tilt only run while the player is alive, off checkpoints and
        // moving platforms, and after the first flap has set GameStarted.
        if (isAlive && !OnCheckPoint && !OnMovingPlatform && GameStarted)
        {
            // A forwardSpeed of 5 gives a TempFS of 5.1.
            TempFS = forwardSpeed + 0.1f;



            if (isAlive && !GamePlayController.instance.IsMissionCompleted)
            {
                // The fixed step's own length, so the speed is TempFS units a second at any frame
                // rate.
                transform.Translate(Vector3.right * TempFS * Time.fixedDeltaTime);
            }

            // FlapTheBird sets didFlap during Update and it is used up here, so each flap acts
            // once, in the next physics step.
            if (didFlap && !OnCheckPoint)
            {
                // This makes the body dynamic again so gravity acts after any earlier kinematic
                // phase.
                GamePlayController.instance.Player.GetComponent<Rigidbody2D>().isKinematic = false;


                didFlap = false;
                OnMovingPlatform = false;
                PlayerRigidBody.velocity = new Vector2(0, bounceSpeed);
                PlayerAudio.PlayOneShot(FlapClip);
                CharacterAnimation.SetTrigger("Flap");


            }

            if (IsEuler && !GamePlayController.instance.IsMissionCompleted)
            {
                if (PlayerRigidBody.velocity.y >= 0)
                {
                    transform.rotation = Quaternion.Euler(0, 0, 0);
                }
                else
                {
                    float angle = 0;
                    // The tilt scales with fall speed, using t = -vy / 7 clamped to 0..1 by Lerp.
                    // A vy of -3.5 gives -22.5 degrees, and any fall of 7 or faster gives -45.
                    angle = Mathf.Lerp(0, -45, (-PlayerRigidBody.velocity.y / 7));
                    transform.rotation = Quaternion.Euler(0, 0, angle);
                }
            }


        }
    }

    void OnCollisionEnter2D(Collision2D target)
    {

        // The platform turns dynamic on contact so physics moves it.
        if (target.gameObject.CompareTag("RBPlatform"))
        {
            target.gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
        }
        else if (target.gameObject.CompareTag("TargetJointPlatform"))
        {
            if (isAlive && !IsWalk)
            {
                // IsWalk limits the walk trigger to once per landing; the next flap clears it.
                IsWalk = true;
                target.transform.GetComponent<Rigidbody2D>().isKinematic = false;
                CharacterAnimation.SetTrigger("Walk");
                isAlive = true;

            }
        }
        else if (target.gameObject.CompareTag("ChainPlatform"))
        {
            if (isAlive && !IsWalk)
            {
                IsWalk = true;
                // The player is pushed left at 10 units a second with no vertical speed.
                PlayerRigidBody.velocity = new Vector2(-10, 0);
                CharacterAnimation.SetTrigger("Walk");
            }
        }

    }



    void OnTriggerEnter2D(Collider2D target)
    {

        if (target.CompareTag("BonusGate"))
        {
            if (isAlive)
            {
                AdjustVolumeGamePlay.instance.BonusMusic.Play();
                AdjustVolumeGamePlay.instance.ThemeMusic.Pause();
                // Entering the bonus gate stops forward motion and flapping, makes the body
                // kinematic, and enables MoveTowardsBonus to pull the player toward the
                // StartBonusLevel object.
                OnCheckPoint = true;
                PlayerAudio.PlayOneShot(BounceClip);
                target.GetComponent<Animator>().Play("BonusSpringJump");
                GetComponent<MoveTowardsBonus>().enabled = true;
                PlayerRigidBody.isKinematic = true;
                PlayerRigidBody.velocity = new Vector2(0, 20f);
            }
        }
        else if (target.CompareTag("LoadBonus"))
        {
            // The bonus runs at speed 8 with camera follow restored.
            forwardSpeed = 8f;
            BonusStarted = true;
            mainCamera.GetComponent<CameraScript>().enabled = true;
            instance.CameraStop = false;
            Fader.SetActive(true);
            Fader.GetComponent<Animator>().Play("FadeIn");
            // Comparing FindChild's result to true uses Unity's object-to-bool conversion, so the
            // particle step is skipped when the camera has no _Particle child.
            if (mainCamera.transform.FindChild("_Particle") == true)
            {
                mainCamera.transform.FindChild("_Particle").gameObject.SetActive(false);
            }

            
        }
        else if (target.CompareTag("BonusLevelCompleted"))
        {
            // After fading in, MoveToMainPoint moves the player to MainPoint a second later, and
            // the MainPoint branch below restores the main level.
            OnCheckPoint = true;
            BonusStarted = true;
            mainCamera.GetComponent<CameraScript>().enabled = true;
            instance.CameraStop = false;
            Fader.SetActive(true);
            Fader.GetComponent<Animator>().Play("FadeIn");
            StartCoroutine(MoveToMainPoint());
        }
        else if (target.CompareTag("MainPoint"))
        {
            // This undoes the bonus: theme music plays again, the body is dynamic, the speed is 5,
            // the main background is back, and the fader fades out.
            AdjustVolumeGamePlay.instance.BonusMusic.Pause();
            AdjustVolumeGamePlay.instance.ThemeMusic.Play();
            PlayerRigidBody.isKinematic = false;
            forwardSpeed = 5f;
            Background[1].SetActive(false);
            Background[0].SetActive(true);
            BonusStarted = false;
            OnCheckPoint = false;
            Fader.GetComponent<Animator>().Play("FadeOut");
            StartCoroutine(StopFaderAnimation());
            Vector3 temPos = Camera.main.transform.position;
            // The camera keeps its x but snaps to y 0.
            temPos.y = 0;
            mainCamera.transform.position = temPos;
            UpdateMissionValue = true;


           
            if (mainCamera.transform.FindChild("_Particle") == true)
            {
                mainCamera.transform.FindChild("_Particle").gameObject.SetActive(true);
            }
            
        }
        else if (target.CompareTag("StartBonusLevel"))
        {
            // Reaching the start point ends the pull, launches the player upward at 20, and swaps
            // in the bonus background.
            GetComponent<MoveTowardsBonus>().enabled = false;
            GamePlayController.instance.Player.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 20f);
            PlayerRigidBody.isKinematic = false;
            Background[0].SetActive(false);
            Background[1].SetActive(true);
            BonusStarted = false;
            OnCheckPoint = false;
            Fader.GetComponent<Animator>().Play("FadeOut");
            StartCoroutine(StopFaderAnimation());

        }
        else if(target.CompareTag("BounceCollider"))
        {
            // The boss movers stay off while ShouldMoveEnemy is set; each Stop tag clears it and
            // enables the mover for the next leg.
            ShouldMoveEnemy = true;
            BossEnemy.GetComponent<MoveToFirstPoint>().enabled = false;
            BossEnemy.GetComponent<MoveToSecondPoint>().enabled = false;
        }
        else if(target.CompareTag("StopBounceColliderOne"))
        {
            ShouldMoveEnemy = false;
            BossEnemy.GetComponent<MoveToFirstPoint>().enabled = true;
        }
        else if (target.CompareTag("StopBounceColliderTwo"))
        {
            ShouldMoveEnemy = false;
            BossEnemy.GetComponent<MoveToSecondPoint>().enabled = true;
        }
        else if (target.CompareTag("StopBounceCollider"))
        {
            ShouldMoveEnemy = false;
            BossEnemy.GetComponent<MoveToEndPoint>().enabled = true;
        }

    }


    public void FlapTheBird()
    {
        // Flapping needs a live player, an unfinished mission, and no checkpoint, booster or
        // moving platform.
        if (isAlive && !GamePlayController.instance.IsMissionCompleted && !OnCheckPoint && !isBoosting && !OnMovingPlatform)
        {
            GameStarted = true;
            didFlap = true;
            IsWalk = false;


            // The collider swap happens on the first flap of a run only, because Start resets
            // ColliderChanged.
            if (!ColliderChanged)
            {
                ColliderChanged = true;
                GamePlayController.instance.Player.GetComponent<PolygonCollider2D>().enabled = false;
                GamePlayController.instance.Player.GetComponent<CircleCollider2D>().enabled = true;
            }
        }
    }

    public void Die()
    {
        // The isAlive check means repeated hits play the death sound and call SaveMe only once.
        if (isAlive)
        {
            isAlive = false;
            PlayerAudio.PlayOneShot(DieClip);
            CharacterAnimation.SetTrigger("Died");
            GamePlayController.instance.SaveMe();

        }
    }

    public void FocusPlayer()
    {

        // The player is stopped before GamePlayController handles the death.
        PlayerRigidBody.velocity = Vector2.zero;
        GamePlayController.instance.PlayerDie();
    }

    private void SetCameraX()
    {
        // This static offset is shared with CameraScript.
        CameraScript.offsetX = mainCamera.transform.position.x - transform.position.x;
    }

    public float getPositionX()
    {
        return transform.position.x;
    }

    public void CountStar(Collider2D target)
    {
        PlayerAudio.PlayOneShot(StarPickUpClip);
        // Disabling the collider and zeroing the alpha stop a second pickup while the star object
        // stays in the scene.
        target.GetComponent<Collider2D>().enabled = false;
        Color tempColor = target.transform.GetComponent<SpriteRenderer>().color;
        tempColor.a = 0;
        target.transform.GetComponent<SpriteRenderer>().color = tempColor;
        target.transform.FindChild("StarParticle").gameObject.SetActive(false);
        target.transform.FindChild("StarParticle_Picked").gameObject.SetActive(true);
        // The picked-up effect is hidden one second later.
        StartCoroutine(HidePickedStarParticle(target));
    }
    public IEnumerator HideBoosterEffect()
    {
        // After BoosterTime, the player gets back a dynamic body, an enabled collider, and the
        // speed saved in TempFS_2.
        yield return new WaitForSeconds(BoosterTime);
        transform.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        transform.GetComponent<Collider2D>().enabled = true;
        forwardSpeed = TempFS_2;
    }

    private IEnumerator WaitToDisableMagnetEffect()
    {
        // The magnet lasts 10 seconds.
        yield return new WaitForSeconds(10);
        MagnetPickedUp = false;
        HideSeconds = 0.5f;
    }

    public IEnumerator SetRBKinematic()
    {
        // The wait moves the reposition to a later frame before the body turns kinematic.
        yield return new WaitForSeconds(0.001f);
        GamePlayController.instance.Player.transform.position = TempSaveMePoint;
        GamePlayController.instance.Player.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
    }

    private IEnumerator HidePickedStarParticle(Collider2D target)
    {
        yield return new WaitForSeconds(1.0f);
        target.transform.FindChild("StarParticle_Picked").gameObject.SetActive(false);
    }

    private IEnumerator WaitToLoadBonusLevel()
    {
        yield return new WaitForSeconds(1.0f);
        SceneManager.LoadScene("BonusLevel");
    }

    private IEnumerator HideBlood()
    {
        yield return new WaitForSeconds(0.5f);
        transform.FindChild("Blood").gameObject.SetActive(false);
    }

    private IEnumerator StopFaderAnimation()
    {
        yield return new WaitForSeconds(0.5f);
        // The fader is disabled 0.5 seconds after a fade-out starts.
        Fader.SetActive(false);
    }

    private IEnumerator MoveToMainPoint()
    {
        yield return new WaitForSeconds(1.0f);
        // The player jumps to MainPoint, where the MainPoint trigger branch runs.
        GamePlayController.instance.Player.transform.position = MainPoint.transform.position;
    }




}
