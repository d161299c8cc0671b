using UnityEngine;

/// <summary>
/// Fires the held weapons while the fire buttons are down, and shows the hit effects on every
/// client.
/// </summary>
public class WeaponController : Photon.PunBehaviour
{
    public static WeaponController instance;

    void Start()
    {
        if (photonView.isMine)
            instance = this;
    }

    /// <summary>
    /// A weapon fires again once its cooldown has run out; ammo and hits stay the weapon's own.
    /// </summary>
    void Update()
    {
        if (!photonView.isMine)
            return;

        Weapon weaponR = WeaponManager.instance.currentWeaponR;
        if (FireTouchR.pushR && weaponR != null && weaponR.GetcurrentFireRate() <= 0)
            weaponR.Fire();

        Weapon weaponL = WeaponManager.instance.currentWeaponL;
        if (FireTouchL.pushL && weaponL != null && weaponL.GetcurrentFireRate() <= 0)
            weaponL.Fire();
    }

    /// <summary>
    /// The hit effect, plus the muzzle flash when this player's weapon of that name is a gun.
    /// </summary>
    [PunRPC]
    void RpcHitR(Vector3 point, Vector3 normal, string weaponName)
    {
        RpcHitL(point, normal, weaponName);

        BaseDistanceWeapon gun = GetComponent<WeaponManager>().GetEquipPointR().Find(weaponName).GetComponent<BaseDistanceWeapon>();
        if (gun != null)
            Destroy(Instantiate(ParticleInfo.GetMuzzle(weaponName), gun.GetMuzzleFlashObject().transform), gun.GetDestroyMuzzleTime());
    }

    /// <summary>
    /// The hit effect. Another player's effect is only shown here: its trigger, which deals the
    /// damage and credits this client's player, works on the shooter's client alone.
    /// </summary>
    [PunRPC]
    void RpcHitL(Vector3 point, Vector3 normal, string weaponName)
    {
        GameObject effect = Instantiate(ParticleInfo.GetEffect(weaponName), point, Quaternion.LookRotation(normal));
        if (!photonView.isMine)
            foreach (Collider trigger in effect.GetComponentsInChildren<Collider>())
                trigger.enabled = false;
        Destroy(effect, ItemInfo.GetItemParticleSpawnTime(weaponName));
    }

    /// <summary>
    /// After the attack animations, only the held weapons are shown.
    /// </summary>
    public void TempPartsCheck()
    {
        foreach (Transform weapon in WeaponManager.instance.GetEquipPointR())
            weapon.gameObject.SetActive(weapon.gameObject == WeaponManager.instance.go_currentWeaponR);

        foreach (Transform weapon in WeaponManager.instance.GetEquipPointL())
            weapon.gameObject.SetActive(weapon.gameObject == WeaponManager.instance.go_currentWeaponL);
    }
}
