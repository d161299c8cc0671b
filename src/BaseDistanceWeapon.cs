/*
 * Ranged weapon logic built on BaseWeapon. Fire shoots while rounds are loaded and starts a reload
 * when the magazine is empty. A shot uses two rays: one from the camera to find the aim point,
 * then one from the muzzle toward that point. A hit on layer 8 sends an RPC, plays effects and
 * damages the target. isReload is the flag that blocks shots and double reloads, and an empty
 * message text marks that no notice is showing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BaseDistanceWeapon : BaseWeapon
{
    [SerializeField]
    protected float reloadTime; // 재장전 시간
    /// <summary>
    /// Magazine capacity: Reload caps currentBulletCount at this value, and ButtonReload treats
    /// equality as full.
    /// </summary>
    [SerializeField]
    protected int reloadBulletCount; // 재장전 총알 개수
    /// <summary>
    /// Rounds loaded: Fire shoots only while this is above zero, each landed shot lowers it by one,
    /// and Reload refills it.
    /// </summary>
    [SerializeField]
    protected int currentBulletCount; // 재장전 가능한 총알 개수
    [SerializeField]
    protected int carryBulletCount; // 소유하고 있는 전체 총알 개수

    /// <summary>
    /// Keeps the running Reload instance so ReloadCancle can stop that exact coroutine.
    /// </summary>
    private IEnumerator ReloadCoroutine;
    GameObject reloadUI;

    private Text overLapEquipText;
    private GameObject BulletChargeImage_arrow;

    private CrossHair crossHair;

    // 탄약 충전
    public void CarryBulletCharge(int _amount)
    {
        // Adds to the reserve only. The magazine fills on the next reload, and the amount is not
        // checked.
        carryBulletCount += _amount;
    }

    /// <summary>
    /// Invoked by name 1.5 s after a notice. Emptying the text lets the next notice show.
    /// </summary>
    void OverlapTextClear()
    {
        BulletChargeImage_arrow.SetActive(false);
        overLapEquipText.text = string.Empty;
    }

    private void Awake()
    {
        // Tagged scene objects are looked up once, so they must exist when this wakes.
        // ChargeButton needs at least two children.
        overLapEquipText = GameObject.FindGameObjectWithTag("OverlapEquipText").GetComponent<Text>();
        crossHair = FindObjectOfType<CrossHair>();
        BulletChargeImage_arrow = GameObject.FindGameObjectWithTag("ChargeButton").transform.GetChild(1).gameObject;
    }

    private void Start()
    {
        theCamera = PlayerController.instance.GetCamera();
    }
    public override void Fire()
    {
        if (isReload == false)
        {
            if (currentBulletCount > 0)
                Shoot();
            else
            {
                if (isReload)
                    return;

                ReloadCoroutine = Reload();
                StartCoroutine(ReloadCoroutine);
            }
        }
    }

    public void ButtonReload()
    {
        // A full magazine shows a notice instead of reloading. The empty-text check stops repeated
        // presses from stacking notices and timers.
        if(currentBulletCount == reloadBulletCount)
        {
            if(overLapEquipText.text == string.Empty)
            {
                overLapEquipText.text = "Bullet is Full!";
                Invoke("OverlapTextClear", 1.5f);
            }
            return;
        }

        if (isReload)
            return;

        ReloadCoroutine = Reload();
        StartCoroutine(ReloadCoroutine);
    }

    /// <summary>
    /// Clears isReload before stopping the coroutine, so the ammo transfer after the wait never
    /// runs and counts stay unchanged. The progress bar stops and hides too.
    /// </summary>
    public void ReloadCancle()
    {
        isReload = false;
        PlayerController.instance.AttackAnimation("ReloadCancle");
        StopCoroutine(ReloadCoroutine);
        StopCoroutine("ReloadTimeCalc");
        GameObject.FindGameObjectWithTag("ReloadUI").transform.GetChild(0).gameObject.SetActive(false);
    }

    protected virtual void Shoot()
    {
        Hit();
        MuzzleFlash();
        // Stops every coroutine this component has started.
        StopAllCoroutines();
    }

    protected override void Hit()
    {

        RaycastHit rayHit;

        // The camera ray finds the aim point; on a miss it is the end of the ray, along the aim.
        if (!Physics.Raycast(theCamera.transform.position, theCamera.transform.forward, out rayHit, range))
            rayHit.point = theCamera.transform.position + theCamera.transform.forward * range;

        Vector3 hitPos = rayHit.point - muzzle.transform.position;

        // The ray aims from the muzzle at the camera's aim point, so anything between the gun and
        // the target blocks the shot.
        if (Physics.Raycast(muzzle.transform.position, hitPos, out hitInfo, range))
        {
            // Any other layer, like a miss, skips the effects, the sound and HitCalculate, so no
            // round is spent.
            if (hitInfo.transform.gameObject.layer != 8)
                return;
            WeaponController.instance.photonView.RPC("RpcHitR", PhotonTargets.All, hitInfo.point, hitInfo.normal, transform.name);
            HitMotion();
            HitCalculate();
            PlayerController.instance.BroadCastSoundForRpc(transform.name, transform.position);
            PlayerController.instance.GetCamera().GetComponent<CameraController>().ShootAnim();
            crossHair.FireAnimation();
            // If the collider has no PlayerController, reading photonView throws and the catch
            // checks the parent. A hit on the local player's own object ends here, before damage.
            try
            {
                if (hitInfo.collider.GetComponent<PlayerController>().photonView.isMine)
                    return;
            }
            catch
            {
                if (hitInfo.collider.transform.parent.GetComponent<PlayerController>().photonView.isMine)
                    return;
            }

            // Damage goes to the TanksMP.Player on the collider, or on its parent if that fails.
            // It is credited to the local player's TanksMP.Player.
            try
            {
                hitInfo.collider.gameObject.GetComponent<TanksMP.Player>().TakeDamage(GetDamage(), PlayerController.instance.GetComponent<TanksMP.Player>());
            }
            catch
            {
                hitInfo.collider.gameObject.transform.parent.GetComponent<TanksMP.Player>().TakeDamage(GetDamage(), PlayerController.instance.GetComponent<TanksMP.Player>());
            }
        }
    }

    /// <summary>
    /// Fills the reload slider from 0 to maxValue = reloadTime by adding frame time until the end
    /// time passes, then hides it.
    /// </summary>
    IEnumerator ReloadTimeCalc()
    {
        GameObject go_reloadSlider = GameObject.FindGameObjectWithTag("ReloadUI").transform.GetChild(0).gameObject;
        go_reloadSlider.SetActive(true);

        Slider reloadTimeSlider = go_reloadSlider.GetComponent<Slider>();

        reloadTimeSlider.maxValue = reloadTime;
        float elapsedTime = 0f;
        float targetTime = Time.time + reloadTime;

        while ((targetTime - Time.time) > 0)
        {
            elapsedTime += Time.deltaTime;

            reloadTimeSlider.value = elapsedTime;
            yield return null;
        }

        go_reloadSlider.SetActive(false);
    }

    IEnumerator Reload()
    {
        
        if (carryBulletCount > 0 && isReload == false)
        {
            // Set before the wait, so input is rejected until the transfer ends or ReloadCancle
            // clears it.
            isReload = true;
            PlayerController.instance.AttackAnimation("Reload");
            SoundInfo.PlaySound("Reload");
            PlayerController.instance.BroadCastSoundForRpc("Reload", transform.position);

            StartCoroutine("ReloadTimeCalc");

            yield return new WaitForSeconds(reloadTime);

            // Example with capacity 30: 25 loaded plus 10 in reserve gives 35, so 5 go back to the
            // reserve and 30 stay loaded.
            if(carryBulletCount < reloadBulletCount)
            {
                currentBulletCount += carryBulletCount;
                carryBulletCount = 0;

                if(currentBulletCount > reloadBulletCount)
                {
                    carryBulletCount = currentBulletCount - reloadBulletCount;
                    currentBulletCount = reloadBulletCount;
                }
            }
            else
            {
                // Only the missing rounds move: with 5 loaded and 50 in reserve, the reserve
                // becomes 25 and 30 are loaded.
                carryBulletCount -= reloadBulletCount - currentBulletCount;
                currentBulletCount = reloadBulletCount;
            }

            isReload = false;
        }
        else if (overLapEquipText.text == string.Empty)
        {
            BulletChargeImage_arrow.SetActive(true);
            overLapEquipText.text = "Bullet Empty! Please Charge!";
            Invoke("OverlapTextClear", 1.5f);
        }
    }

    protected override void HitCalculate()
    {
        // Runs once per landed shot and restarts the fire-rate timer.
        currentBulletCount--;
        currentFireRate = fireRate;
    }

    protected void MuzzleFlash()
    {

    }

    public int GetReloadBulletCount()
    {
        return reloadBulletCount;
    }
    public int GetCurrentBulletCount()
    {
        return currentBulletCount;
    }
    public int GetCarryBulletCount()
    {
        return carryBulletCount;
    }
}
