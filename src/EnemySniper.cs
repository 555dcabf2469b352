using System.Collections;
using UnityEngine;

/// <summary>
/// Shoots the player on a fixed loop. The Animator integer "animCount" picks the clip: 0 shoot, 1
/// reload, 2 idle, 3 hurt.
/// </summary>
public class EnemySniper : MonoBehaviour
{
    float fallvelocity;
    Vector3 moveDirection;
    public Transform Myself;
    CharacterController  characterController;
    public float GravityMult = 1;
    bool isGrounded;
    public float Slip = 10;
    public float DistanceToGround = 0.1f; 
	// Use this for initialization
	void Start ()
    {
        if (Myself == null)
        {
            Myself = gameObject.transform;
        }
        characterController = GetComponent<CharacterController>();
        StartCoroutine("CheckAnimation");
    }
    void ShootAnimationCount()
    {
        Myself.GetComponent<Animator>().SetInteger("animCount", 0);
    }
    void ReloadAnimation()
    {
        Myself.GetComponent<Animator>().SetInteger("animCount", 1);
    }
    void Idle()
    {
        Myself.GetComponent<Animator>().SetInteger("animCount", 2);
    }
    void hurtAnimationCount()
    {
        Myself.GetComponent<Animator>().SetInteger("animCount", 3);
    }
    /// <summary>
    /// One pass fires two shots and then restarts itself. Shots land at 1.5 s and 9.5 s, and the
    /// restart comes at 17.5 s, so the next shot is at 19 s. Each shot is followed by 1 s shoot, 2
    /// s reload and 5 s idle.
    /// </summary>
    IEnumerator CheckAnimation()
    {
        yield return new WaitForSeconds(1.5f);
        GetComponentInChildren<EnemyShoot>().Shoot();
        // The player takes damage on every shot; nothing here tests whether the shot hits.
        HUD._instance.HurtPlayer(GameManager.PlayerHurtValueForEnemies);
        ShootAnimationCount();                                     //Time For Change Animation To Shooting
        yield return new WaitForSeconds(1);                         // 1 Sec Time Should pass
        ReloadAnimation();                                          //Play Enemy Animation "Reload"
        yield return new WaitForSeconds(2);                         //2 Sec Time Should pass
        Idle();                                                     //Play Enemy Animation "Idle"
        yield return new WaitForSeconds(5);                         //5 Sec Time Should pass
        GetComponentInChildren<EnemyShoot>().Shoot();
        HUD._instance.HurtPlayer(GameManager.PlayerHurtValueForEnemies);
        ShootAnimationCount();                                     //Time For Change Animation To Shooting
        yield return new WaitForSeconds(1);                         // 1 Sec Time Should pass
        ReloadAnimation();                                          //Play Enemy Animation "Reload"
        yield return new WaitForSeconds(2);                         //2 Sec Time Should pass
        Idle();                                                     //Play Enemy Animation "Idle"
        yield return new WaitForSeconds(5);                         //5 Sec Time Should pass
        // Started by name, like the first run, so StopCoroutine("CheckAnimation") can end the
        // loop. Otherwise it runs until the object is disabled or destroyed.
        StartCoroutine("CheckAnimation");
    }
	// Update is called once per frame
	void Update()
    {
        isGrounded = GroundChecking();
    }
    /// <summary>
    /// Returns false when there is no Collider. The ray starts at the collider's centre, not its
    /// base. With the default 0.1 it reaches 0.2 units below the centre.
    /// </summary>
    public bool GroundChecking()
    {
        if(GetComponent<Collider>())
        {
            if(characterController.isGrounded)
            {
                return true;
            }
            RaycastHit hit;
            if (Physics.Raycast(GetComponent<Collider>().bounds.center, -Vector3.up, out hit, DistanceToGround + 0.1f))
            {
                return true;
            }
        }
        return false;
    }
}
