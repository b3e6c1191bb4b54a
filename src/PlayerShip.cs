/*
 * Drives the player's ship. It reads movement, shooting, slow and dash input, and turns four
 * chosen augments into weapons, spawn points, extra objects, hit points, shield and dash speed.
 * SetupShip must run before play, because it picks one augment per category and the setup steps
 * and several per-frame paths read them. Update gathers input each frame into m_desiredMove and
 * m_dashVelocity, and FixedUpdate writes their sum into the rigidbody's velocity. Hit spends
 * shield before hit points, starts shield regeneration, and raises OnDie before destroying the
 * ship.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;

/// <summary>
/// Carries true when the slow input is first pressed and false when it is released.
/// </summary>
public class TimeFreezeEvent : UnityEvent<bool>
{}

public class PlayerShip : MonoBehaviour
{
    /// <summary>
    /// Raised just before the ship's object is destroyed.
    /// </summary>
    [HideInInspector]
    public UnityEvent OnDie = new UnityEvent();
    [HideInInspector]
    public TimeFreezeEvent OnFreeze = new TimeFreezeEvent();

    public PlayerInput PlayerInput;

    [SerializeField]
    private WeaponBase[] WeaponBay;
    
    [SerializeField]
    private Transform[] DefaultSpawns;
    
    [SerializeField]
    private Transform[] Tier1Spawns;

    [SerializeField]
    private Transform[] Tier2Spawns;
    
    [SerializeField]
    private Transform[] Tier3Spawns;

    [SerializeField]
    private GameObject ShieldRepresentation;

    [SerializeField]
    private GameObject[] T1Objects;

    [SerializeField]
    private GameObject[] T2Objects;

    [SerializeField]
    private GameObject[] T3Objects;

    protected Quaternion targetOrientation;
    protected Vector3 targetDirection;
    protected Rigidbody m_RigidBody;

    /// <summary>
    /// Summed by ForwardInput and SidewayInput during a physics step and zeroed at the end of each
    /// FixedUpdate.
    /// </summary>
    protected float m_forwardInput;
    protected float m_sidewayInput;

    /// <summary>
    /// Flat, unit-length move direction from Move, clipped at the play area's edges and scaled by
    /// FlySpeed in FixedUpdate.
    /// </summary>
    protected Vector3 m_desiredMove;

    private PlayerInputActions m_playerInputActions;

    /// <summary>
    /// Starts at 3 or 8 depending on the defensive tier; the ship dies when it drops below 1.
    /// </summary>
    private int m_hitpoints;

    private int m_shieldMaxHitpoints; // up to 5
    /// <summary>
    /// Set by any hit that lands on a positive shield, and cleared by RegenField once the shield is
    /// full again.
    /// </summary>
    private bool m_isForcefieldRegenerating;
    private float m_internalshieldValue; // the visual shield below 1 says how regenerated it is

    private bool m_isSlowedPressed;

    private bool m_isInvulnerable;

    /// <summary>
    /// 0 means no dash, and 1 to 4 mean left, right, forward and back; Dash picks the value from
    /// the dominant input axis.
    /// </summary>
    private int m_dashDirection;
    /// <summary>
    /// Seconds left in the current dash, refilled from m_startDashTime when a dash ends.
    /// </summary>
    private float m_dashTime;
    private float m_dashSpeed;
    private float m_startDashTime;

    private Vector2 DashMoveInput;
    /// <summary>
    /// Added on top of the normal move velocity in FixedUpdate and zeroed when the dash ends.
    /// </summary>
    private Vector3 m_dashVelocity;

    /// <summary>
    /// False from the moment a dash direction is chosen until the cooldown that follows the dash
    /// has finished.
    /// </summary>
    private bool m_isReadyForDash;

    private const int MaxTeleportCD = 10; // Should be 10 secs
    private float m_internalTeleportCD;

    private const int FlySpeed = 50;

    private AugmentSO OffensiveAugment;
    private AugmentSO DefensiveAugment;
    private AugmentSO AgilityAugment;
    private AugmentSO SupportAugment;

    /// <summary>
    /// Input actions are created here and enabled in OnEnable, which Unity calls after Awake.
    /// </summary>
    private void Awake()
    {
        m_RigidBody = GetComponent<Rigidbody>();
        m_playerInputActions = new PlayerInputActions();
    }

    private void OnEnable()
    {
        m_playerInputActions.Enable();
    }

    private void OnDisable()
    {
        m_playerInputActions.Disable();
    }

    /// <summary>
    /// The list must hold one augment of each of the four categories; a missing one comes back
    /// null, and the setup steps that read its tier would throw.
    /// </summary>
    public void SetupShip(AugmentData augments)
    {
        OffensiveAugment = augments.GetByCategory(AugmentCategory.Offensive);
        DefensiveAugment = augments.GetByCategory(AugmentCategory.Defensive);
        AgilityAugment = augments.GetByCategory(AugmentCategory.Agility);
        SupportAugment = augments.GetByCategory(AugmentCategory.Support);

        SetupWeaponSpawns();
        SetupSupport();
        SetupDefense();
        SetupAgility();
    }

    private void SetupWeaponSpawns()
    {
        List<Transform> transformList = new List<Transform>();
        // Determine spawns
        if (SupportAugment.Tier == AugmentTier.Default)
        {
            for (int i = 0; i < DefaultSpawns.Length; i++)
            {
                transformList.Add(DefaultSpawns[i]);
            }
        }

        if (SupportAugment.Tier == AugmentTier.Tier1)
        {
            for (int i = 0; i < Tier1Spawns.Length; i++)
            {
                transformList.Add(Tier1Spawns[i]);
            }
        }

        if (SupportAugment.Tier == AugmentTier.Tier2)
        {
            for (int i = 0; i < Tier2Spawns.Length; i++)
            {
                transformList.Add(Tier2Spawns[i]);
            }
        }

        if (SupportAugment.Tier == AugmentTier.Tier3)
        {
            for (int i = 0; i < Tier3Spawns.Length; i++)
            {
                transformList.Add(Tier3Spawns[i]);
            }
        }

        // Only weapons matching the offensive augment receive the spawn points.
        for (int i = 0; i < WeaponBay.Length; i++)
        {
            if (WeaponBay[i].IsAugment(OffensiveAugment))
            {
                WeaponBay[i].Init(transformList);
            }
        }
    }

    private void SetupSupport()
    {
        // The Default tier enables no extra objects.
        switch(SupportAugment.Tier)
        {
            case AugmentTier.Tier1:
                for (int i = 0; i < T1Objects.Length; i++)
                {
                    T1Objects[i].SetActive(true);
                }
                break;
            case AugmentTier.Tier2:
                for (int i = 0; i < T2Objects.Length; i++)
                {
                    T2Objects[i].SetActive(true);
                }
                break;
            case AugmentTier.Tier3:
                for (int i = 0; i < T3Objects.Length; i++)
                {
                    T3Objects[i].SetActive(true);
                }
                break;
        }
    }

    private void SetupAgility()
    {
        // Every tier dashes for 0.05 s, Default at 200 and the others at 350 units per second, so
        // a Tier1 dash covers about 17.5 units.
        switch(AgilityAugment.Tier)
        {
            case AugmentTier.Default:
                m_startDashTime = 0.05f;
                m_dashSpeed = 200;
                break;
            case AugmentTier.Tier1:
                m_startDashTime = 0.05f;
                m_dashSpeed = 350;
                break;
            case AugmentTier.Tier2:
                m_startDashTime = 0.05f;
                m_dashSpeed = 350;
                break;
            case AugmentTier.Tier3:
                m_startDashTime = 0.05f;
                m_dashSpeed = 350;
                break;
        }

        m_dashTime = m_startDashTime;
        // The first dash is available at once, without waiting for a cooldown.
        m_isReadyForDash = true;
    }

    private void SetupDefense()
    {
        // Resulting defense: Default has 3 hit points, Tier1 has 8, Tier2 has 3 plus a 3-point
        // shield, and Tier3 has 3 plus a 5-point shield; Default and Tier1 leave the shield max at
        // 0.
        m_hitpoints = 3;
        switch(DefensiveAugment.Tier)
        {
            case AugmentTier.Default:
                break;
            case AugmentTier.Tier1:
                m_hitpoints = 8;
                break;
            case AugmentTier.Tier2:
                ShieldRepresentation.SetActive(true);
                m_shieldMaxHitpoints = 3;
                break;
            case AugmentTier.Tier3:
                ShieldRepresentation.SetActive(true);
                m_shieldMaxHitpoints = 5;
                break;
        }
        // Starts the shield full; with a max of 0, Hit sends all damage straight to hit points.
        m_internalshieldValue = m_shieldMaxHitpoints;
    }

    private void Update()
    {
        if (m_isForcefieldRegenerating)
        {
            RegenField();
        }

        Move();

        // The weapons' Shoot is called every frame while the input is held.
        if (m_playerInputActions.Player.Shoot.ReadValue<float>() > 0)
        {
            Shoot();
        }

        // Tracks the slow input by its edges, so OnFreeze fires once on press and once on release
        // rather than every frame.
        if (!m_isSlowedPressed)
        {
            if (m_playerInputActions.Player.Slow.ReadValue<float>() > 0)
            {
                m_isSlowedPressed = true;
                OnFreeze.Invoke(true);
            }
        }
        else
        {
            if (m_playerInputActions.Player.Slow.ReadValue<float>() <= 0)
            {
                Debug.Log("theoretisch kommt das sobald ich die taste loslasse...");
                m_isSlowedPressed = false;
                OnFreeze.Invoke(false);
            }
        }

        // A dash can only start while slow is held, which the check above has just updated.
        Dash();
    }

    /// <summary>
    /// Regenerate the shield over time
    /// </summary>
    private void RegenField()
    {
        if (m_internalshieldValue >= m_shieldMaxHitpoints) // We reached a max regeneration, stop from being able to regenerate more
        {
            m_isForcefieldRegenerating = false;
            return;
        }
        // Tier2 regains 0.1 points per second and Tier3 regains 0.5, so an empty Tier3 shield
        // refills its 5 points in 10 s and an empty Tier2 shield refills its 3 points in 30 s.
        m_internalshieldValue += Time.deltaTime * (DefensiveAugment.Tier == AugmentTier.Tier2 ? 0.1f : 0.5f);

        // The shield visual returns only once more than one point has regrown, although a partial
        // value still absorbs damage in Hit.
        if(m_internalshieldValue > 1)
        {
            if (!ShieldRepresentation.activeSelf)
            {
                ShieldRepresentation.SetActive(true);
            }
        }
    }

    private void Move()
    {
        var inputVector = m_playerInputActions.Player.Move.ReadValue<Vector2>();
        m_desiredMove = transform.forward * inputVector.y + transform.right * inputVector.x;
        // Projecting onto the plane with normal Vector3.down removes the vertical part, and
        // normalizing gives diagonal input the same speed as straight input.
        m_desiredMove = Vector3.ProjectOnPlane(m_desiredMove, Vector3.down).normalized;

        // Near an edge only the outward component is dropped, so the ship can still slide along
        // the edge or move back in. The result is not renormalized, so a diagonal press against an
        // edge moves at about 0.71 of full speed.
        if (m_desiredMove.x < 0)
        {
            // Checking the negative bound x
            if(transform.localPosition.x < -94) 
            {
                // Remove movement here
                m_desiredMove = new Vector3(0, m_desiredMove.y, m_desiredMove.z);
            }
        }
        else
        {
            // Checking the positive bound x
            if (transform.localPosition.x > 94)
            {
                // Remove movement here
                m_desiredMove = new Vector3(0, m_desiredMove.y, m_desiredMove.z);
            }
        }
        // The same check is made for z, with local limits of -50 and 50.5.
        if (m_desiredMove.z < 0)
        {
            // Checking the negative bound z
            if (transform.localPosition.z < -50)
            {
                // Remove movement here
                m_desiredMove = new Vector3(m_desiredMove.x, m_desiredMove.y, 0);
            }
        }
        else
        {
            // Checking the positive bound z
            if (transform.localPosition.z > 50.5f)
            {
                // Remove movement here
                m_desiredMove = new Vector3(m_desiredMove.x, m_desiredMove.y, 0);
            }
        }
    }

    private void Dash()
    {
        if (m_isReadyForDash)
        {
            DashMoveInput = m_playerInputActions.Player.Teleport.ReadValue<Vector2>();
            // A dash starts only while slow is held and the dash stick is outside a 0.2 dead zone.
            if (m_isSlowedPressed)
            {
                // find dash direction:
                if (DashMoveInput.magnitude > 0.2f)
                {
                    if (m_dashDirection == 0)
                    {
                        // The larger axis wins, and a tie goes to the vertical branch; for
                        // example, (0.5, -0.5) dashes back.
                        if(Mathf.Abs(DashMoveInput.x) > Mathf.Abs(DashMoveInput.y))
                        {
                            if(DashMoveInput.x > 0)
                            {
                                m_dashDirection = 2;
                            }
                            else
                            {
                                m_dashDirection = 1;
                            }
                        }
                        else if(DashMoveInput.y > 0)
                        {
                            m_dashDirection = 3;
                        }
                        else
                        {
                            m_dashDirection = 4;
                        }
                        // The dash starts in this same call, because the block below sees the new
                        // direction at once.
                        m_isReadyForDash = false;
                    }
                }
            }
        }
        else
        {
            // The 10-second cooldown counts only after the dash has ended, so the wait between
            // dash starts is about the dash length plus 10 s.
            if(m_dashDirection == 0)
            {
                if(m_internalTeleportCD < MaxTeleportCD)
                {
                    m_internalTeleportCD += Time.deltaTime;
                }
                else
                {
                    m_internalTeleportCD = 0;
                    m_isReadyForDash = true;
                }
            }
        }

        if(m_dashDirection != 0)
        {
            if (m_dashTime > 0)
            {
                // The ship ignores hits for as long as the dash lasts.
                m_isInvulnerable = true;
                m_dashTime -= Time.deltaTime;

                switch (m_dashDirection)
                {
                    case 1:
                        m_dashVelocity = (Vector3.left * m_dashSpeed);
                        break;
                    case 2:
                        m_dashVelocity = (Vector3.right * m_dashSpeed);
                        break;
                    case 3:
                        m_dashVelocity = (Vector3.forward * m_dashSpeed);
                        break;
                    case 4:
                        m_dashVelocity = (Vector3.back * m_dashSpeed);
                        break;
                }
            }
            else
            {
                // Ending the dash restores vulnerability, clears the direction and refills the
                // dash timer for the next dash.
                m_isInvulnerable = false;
                m_dashDirection = 0;
                m_dashTime = m_startDashTime;
                m_dashVelocity = Vector3.zero;
            }
        }
    }

    private void Shoot()
    {
        for (int i = 0; i < WeaponBay.Length; i++)
        {
            if (WeaponBay[i].IsAugment(OffensiveAugment))
            {
                WeaponBay[i].Shoot();
            }
        }
    }

    private void FixedUpdate()
    {
        // Full right input during a Tier1 dash gives 50 + 350 = 400 units per second along x.
        m_RigidBody.velocity = (m_desiredMove * FlySpeed) + m_dashVelocity;

        m_forwardInput = 0;
        m_sidewayInput = 0;
    }

    public void ForwardInput(float input)
    {
        m_forwardInput += input;
    }

    public void SidewayInput(float input)
    {
        m_sidewayInput += input;
    }

    /// <summary>
    /// Hit event
    /// </summary>
    /// <param name="damage"></param>
    public void Hit(int damage)
    {
        // Damage taken during a dash, or after the ship has died, is ignored entirely.
        if (!m_isInvulnerable && m_hitpoints >= 1)
        {
            // A positive shield takes the hit first, and any overflow goes to hit points, counted
            // as at least 1. With 3 shield and 5 damage, the shield falls to -2 and 2 hit points
            // are lost; with 0.5 shield and 1 damage, the cast of -0.5 gives 0, which is raised to
            // 1.
            if (m_internalshieldValue > 0)
            {
                m_internalshieldValue -= damage;
                if (m_internalshieldValue < 0)
                {
                    int backupDamage = Mathf.Abs((int)m_internalshieldValue);
                    if (backupDamage < 1)
                    {
                        backupDamage = 1;
                    }
                    m_hitpoints -= backupDamage;
                    m_internalshieldValue = 0;
                }
                if (m_internalshieldValue <= 0 && ShieldRepresentation.activeSelf)
                {
                    ShieldRepresentation.SetActive(false);
                }
                // Any hit on the shield restarts regeneration, including one that breaks it.
                m_isForcefieldRegenerating = true;
            }
            else
            {
                m_hitpoints -= damage;
            }

            // This check follows both branches, so a shield overflow can also kill the ship.
            if (m_hitpoints < 1)
            {
                Die();
            }
        }
    }

    /// <summary>
    /// Die
    /// </summary>
    void Die()
    {
        OnDie.Invoke();
        // Destroying the object also runs OnDisable, which disables the input actions.
        Destroy(transform.gameObject);
    }
}
