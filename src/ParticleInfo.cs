/*
 * Builds static tables that map weapon names to muzzle and effect prefabs, filled from inspector
 * fields when an instance starts, and hands the prefabs out through two static getters. Unlike
 * ItemInfo, the keys already include Unity's "(Clone)" suffix, so callers pass an instantiated
 * weapon's name as it stands.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParticleInfo : MonoBehaviour {

    #region 프리팹 직렬화
    [SerializeField]
    private GameObject baseGunBlue_Effect;

    [SerializeField]
    private GameObject baseGunBlue_Muzzle;

    [SerializeField]
    private GameObject baseGunPink_Effect;

    [SerializeField]
    private GameObject baseGunPink_Muzzle;

    [SerializeField]
    private GameObject baseGunBlack_Effect;

    [SerializeField]
    private GameObject baseGunBlack_Muzzle;

    [SerializeField]
    private GameObject baseGunYellow_Effect;

    [SerializeField]
    private GameObject baseGunYellow_Muzzle;

    [SerializeField]
    private GameObject BaseGunMilitary_Effect;

    [SerializeField]
    private GameObject BaseGunMilitary_Muzzle;

    [SerializeField]
    private GameObject axe_Effect;

    [SerializeField]
    private GameObject cudgel_Effect;

    [SerializeField]
    private GameObject sword_Effect;

    [SerializeField]
    private GameObject hammer_Effect;

    [SerializeField]
    private GameObject mace_Effect;

    [SerializeField]
    private GameObject subMachineGun_Effect;

    [SerializeField]
    private GameObject staff_Effect;

    [SerializeField]
    private GameObject dagger_Effect;

    [SerializeField]
    private GameObject shield_Effect;

    [SerializeField]
    private GameObject wand_Effect;

    [SerializeField]
    private GameObject dragonBlade_Effect;

    [SerializeField]
    private GameObject skeletonStaff_Effect;

    [SerializeField]
    private GameObject doubleAxe_Effect;

    [SerializeField]
    private GameObject cannon_Effect;

    [SerializeField]
    private GameObject flameThrower_Effect;

    [SerializeField]
    private GameObject dead_Effect;
    #endregion

    #region 프리팹 딕셔너리
    /// <summary>
    /// Unity does not serialize static fields. These tables belong to the class, are shared by all
    /// instances and are filled only by Setup.
    /// </summary>
    [SerializeField]
    private static Dictionary<string, GameObject> muzzleDic = new Dictionary<string, GameObject>();

    [SerializeField]
    private static Dictionary<string, GameObject> effectDic = new Dictionary<string, GameObject>();
    #endregion

    // Use this for initialization
    void Start () {
        Setup();
    }
	
    /// <summary>
    /// Setup is public, so it can be called again to rebuild the tables; clearing first keeps Add
    /// from throwing on a second run.
    /// </summary>
    public void Setup()
    {
        // The tables are static and outlive a scene, so a later instance refills them.
        muzzleDic.Clear();
        effectDic.Clear();
        #region 딕셔너리

        #region 총알

        // Only the five base guns have a muzzle entry, so GetMuzzle throws KeyNotFoundException
        // for any melee or unique weapon name.
        muzzleDic.Add("BaseGunBlue(Clone)", baseGunBlue_Muzzle);
        muzzleDic.Add("BaseGunPink(Clone)", baseGunPink_Muzzle);
        muzzleDic.Add("BaseGunBlack(Clone)", baseGunBlack_Muzzle);
        muzzleDic.Add("BaseGunYellow(Clone)", baseGunYellow_Muzzle);
        muzzleDic.Add("BaseGunMilitary(Clone)", BaseGunMilitary_Muzzle);

        #endregion

        #region 근접무기 타격이펙트

        // Keys are instance names such as "BaseGunBlue(Clone)"; a prefab name without the suffix
        // is not found.
        effectDic.Add("BaseGunBlue(Clone)", baseGunBlue_Effect);
        effectDic.Add("BaseGunPink(Clone)", baseGunPink_Effect);
        effectDic.Add("BaseGunBlack(Clone)", baseGunBlack_Effect);
        effectDic.Add("BaseGunYellow(Clone)", baseGunYellow_Effect);
        effectDic.Add("BaseGunMilitary(Clone)", BaseGunMilitary_Effect);

        // The key "cudel(Clone)" is spelled differently from the cudgel_Effect field, and callers
        // must use the key as written. Keys are case-sensitive, so "axe(Clone)" and "Axe(Clone)"
        // differ.
        effectDic.Add("cudel(Clone)", cudgel_Effect);
        effectDic.Add("axe(Clone)", axe_Effect);
        effectDic.Add("sword(Clone)", sword_Effect);
        effectDic.Add("hammer(Clone)", hammer_Effect);
        effectDic.Add("mace(Clone)", mace_Effect);
        effectDic.Add("SubMachineGun(Clone)", subMachineGun_Effect);

        effectDic.Add("Staff(Clone)", staff_Effect);
        effectDic.Add("Wand(Clone)", wand_Effect);
        effectDic.Add("Dagger(Clone)", dagger_Effect);
        effectDic.Add("Shield(Clone)", shield_Effect);
        effectDic.Add("DragonBlade(Clone)", dragonBlade_Effect);
        effectDic.Add("SkeletonStaff(Clone)", skeletonStaff_Effect);
        effectDic.Add("DoubleAxe(Clone)", doubleAxe_Effect);
        effectDic.Add("Cannon(Clone)", cannon_Effect);
        effectDic.Add("FlameThrower(Clone)", flameThrower_Effect);
        // This is the one key with no "(Clone)" suffix, so callers must ask for exactly
        // "DeadEffect".
        effectDic.Add("DeadEffect", dead_Effect);
        #endregion

        #endregion
    }

    public static GameObject GetMuzzle(string _WeaponName)
    {
        // This is an exact-key lookup with no suffix handling; an unknown name throws
        // KeyNotFoundException rather than returning null.
        return muzzleDic[_WeaponName];

    }

    public static GameObject GetEffect(string _WeaponName)
    {
        // Same contract as GetMuzzle, over the 21 effect entries.
        return effectDic[_WeaponName];
    }



}
