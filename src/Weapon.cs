/*
 * Abstract base class for weapons, built on Item. It holds the stats (range, damage, fire rate),
 * the effect objects, the camera and the last raycast hit. Subclasses set currentFireRate to
 * fireRate in HitCalculate. FireRateCalc then counts it down by deltaTime each frame and keeps
 * isFire true while it is positive, so fireRate 0.1 at 60 fps stays busy for about 6 frames. Start
 * links playerController only when the WeaponManager's view is owned locally.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class Weapon : Item {
    protected Transform playerEquipPoint;

    //사거리
    [SerializeField]
    protected float range;

    //공격력
    [SerializeField]
    protected int damage;
    [SerializeField]
    protected GameObject hit_effect_prefab;
    [SerializeField]
    protected GameObject go_muzzleFlash;
    [SerializeField]
    protected GameObject muzzle;
    protected bool isFire = false;
    [SerializeField]
    protected string soundName;

    /// <summary>
    /// Filled by the raycasts in subclasses and reused as the shot's hit result.
    /// </summary>
    protected RaycastHit hitInfo;

    [SerializeField]
    protected Camera theCamera;

    //연사속도
    [SerializeField]
    protected float fireRate;
    //연사력 계산
    protected float currentFireRate;


    [SerializeField]
    protected AudioClip effectSound;

    /// <summary>
    /// Attack entry point. Each subclass decides whether and how a shot or swing happens.
    /// </summary>
    public abstract void Fire();

    public void SetDamage(int _damage) {
        damage = _damage;
    }

    protected abstract IEnumerator HitCoroutine();
    
    protected abstract void WeaponChangeCheck();
    protected abstract void HitMotion();
    protected abstract void Hit();
    protected abstract void HitCalculate();

    /// <summary>
    /// Default lifetimes, 2 s for hit effects and 0.5 s for the muzzle flash, returned by the
    /// getters below.
    /// </summary>
    protected float destroyEffectTime = 2f;
    protected float destroyMuzzleTime = 0.5f;

    private void Start() {
        if (WeaponManager.instance != null) {
            if (WeaponManager.instance.photonView.isMine) {
                playerController = PlayerController.instance;
            }
        }
    }

    private void Update() {
        FireRateCalc();
    }

    /// <summary>
    /// Positive time left means the weapon is still busy. Once it drops to 0 or below, isFire turns
    /// false and the value stops decreasing.
    /// </summary>
    protected void FireRateCalc() {
        if (currentFireRate > 0) {
            isFire = true;
            currentFireRate -= Time.deltaTime;
        } else {
            isFire = false;
        }
    }

    public void EquipPartsString(string EquipPoint) {
    }

    //발사 관련 오브젝트 반환
    public GameObject GetMuzzleFlashObject() {
        return go_muzzleFlash;
    }

    //데미지 반환
    public int GetDamage() {
        return damage;
    }

    //타격 이펙트 반환
    public GameObject GetHitEffectPrefab() {
        return hit_effect_prefab;
    }

    //사거리 반환
    public float GetRange() {
        return range;
    }

    public float GetcurrentFireRate() {
        return currentFireRate;
    }

    public float GetFireRate() {
        return fireRate;
    }

    public float GetDestroyMuzzleTime() {
        return destroyMuzzleTime;
    }

    public float GetDestroyEffectTime() {
        return destroyEffectTime;
    }
}
