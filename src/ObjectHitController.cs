/*
 * Turns a player entering this object's trigger into one game event, chosen by CurrentHitType.
 * Start makes the collider a trigger so OnTriggerEnter fires. The handler then passes the matching
 * amount field to ImpactHitsManager. For treasures, checkpoints and destructible props it also
 * explodes AncestorObject, shows feedback, moves the checkpoint or plays a sound. AlreadyEntered
 * is set after the switch, so later entries are ignored once one has been handled.
 */
using System;
using UnityEngine;

public class ObjectHitController : MonoBehaviour
{
    /// <summary>
    /// Chooses the branch OnTriggerEnter takes and which amount field it passes on.
    /// </summary>
    public enum ObjectHitType
    {
        Enemy,
        Cash,
        Bomb,
        Traffic,
        Treasure,
        CheckPoint,
        DestroyObject,
    }


    public Collider _collider;
    public ObjectHitType CurrentHitType;
    /// <summary>
    /// Each of these ints is passed to ImpactHitsManager only for its own hit type: CashPrize for
    /// Cash and Treasure, TrafficHitPenalty for Traffic, EnemyHitIndex for Enemy.
    /// </summary>
    public int CashPrize;
    public int TrafficHitPenalty;
    public int EnemyHitIndex;
    public float ExplosionRadius;
    public float ExplosionPower;
    public int ExplosionDamage;
    /// <summary>
    /// This is the object handed to the exploder. When left unset it falls back to this GameObject.
    /// </summary>
    public GameObject AncestorObject;
    /// <summary>
    /// Read only for the CheckPoint type, so it must be assigned whenever that type is chosen.
    /// </summary>
    public Checkpoint CheckpointScript;
    int ObjectIndex;
    bool AlreadyEntered;

    private void Awake()
    {
    }
    void Start()
    {
        _collider = GetComponent<Collider>();
        // A collider that is already a trigger needs no change, so the method returns here.
        if (_collider.isTrigger)
        {
            return;
        }

        // Without isTrigger, Unity reports collisions instead of trigger entries, and
        // OnTriggerEnter would not run.
        _collider.isTrigger = true;
        if (AncestorObject == null)
        {
            AncestorObject = gameObject;
        }

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (AlreadyEntered)
            {
                return;
            }

            // Checked again here because Start's own fallback is skipped when the collider was
            // already a trigger.
            if (AncestorObject == null)
            {
                AncestorObject = gameObject;
            }


            switch (CurrentHitType)
            {
                case ObjectHitType.Enemy:
                    ImpactHitsManager.Instance.ObjectHitManager(CurrentHitType, EnemyHitIndex);
                    break;
                case ObjectHitType.Cash:
                    ImpactHitsManager.Instance.ObjectHitManager(CurrentHitType, CashPrize);
                    break;
                case ObjectHitType.Bomb:
                    ImpactHitsManager.Instance.ObjectHitManager(CurrentHitType, ExplosionDamage);
                    break;
                case ObjectHitType.Traffic:
                    ImpactHitsManager.Instance.ObjectHitManager(CurrentHitType, TrafficHitPenalty);
                    break;
                case ObjectHitType.Treasure:
                    // The treasure is exploded before the reward is recorded. The counter text
                    // reads the stored hit and total treasure counts from PlayerPrefsManager.
                    Exploder.Utils.ExploderSingleton.ExploderInstance.ExplodeObject(AncestorObject);
                    ImpactHitsManager.Instance.ObjectHitManager(CurrentHitType, CashPrize);
                    FeedbackManager.Instance.FeedbackSystem(FeedbackManager.FeedbackType.Reward, "Found Treasure + " + CashPrize);
                    FeedbackManager.Instance.SmallTextFeedback(FeedbackManager.FeedbackType.Normal, PlayerPrefsManager.GetHitTreasureCount()+ " / " + PlayerPrefsManager.GetTotalTreasure());
                    break;
                case ObjectHitType.CheckPoint:
                    CheckpointScript.ChangeCheckpoint();
                    break;
                case ObjectHitType.DestroyObject:
                    Exploder.Utils.ExploderSingleton.ExploderInstance.ExplodeObject(AncestorObject);
                    // Passes this transform's position among its siblings instead of an amount
                    // field.
                    ImpactHitsManager.Instance.ObjectHitManager(CurrentHitType, transform.GetSiblingIndex());
                    SoundManager.instance.PlaySingle(SoundManager.instance.DestructionObjectSounds);
                    break;
                default:
                    // Reached only for a value outside the enum, such as one cast from an int.
                    // AlreadyEntered stays false in that case.
                    throw new ArgumentOutOfRangeException();
            }

            // Set only after a branch completes, so a branch that throws leaves the object able to
            // react again.
            AlreadyEntered = true;

        }
    }
}
