/*
 * Holds static name-to-prefab tables for ordinary and unique weapons, plus a table of particle
 * spawn times, all filled from inspector fields when an instance starts. Other classes read them
 * through the static getters, so no lookup works until some ItemInfo's Start has run. Ordinary and
 * unique prefabs live in separate tables, and each of the 17 names also gets a spawn time.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ItemInfo : MonoBehaviour{

    #region 프리팹 스폰 시간
    /// <summary>
    /// Spawn times are in seconds and are assigned per item in Setup; the base guns and melee
    /// weapons share the default.
    /// </summary>
    const float defaultParticleSpawnTime = 2.0f;
    const float staffParticleSpawnTime = 4.0f;
    const float wandParticleSpawnTime = 2.0f;
    const float daggerParticleSpawnTime = 3.0f;
    const float dragonBladeParticleSpawnTime = 3.0f;
    const float skeletonStaffParticleSpawnTime = 3.0f;
    const float doubleAxeParticleSpawnTime = 4.0f;
    const float cannonParticleSpawnTime = 4.0f;
    const float flameThrowerParticleSpawnTime = 3.0f;
    #endregion


    #region 프리팹 직렬화
    [SerializeField]
    private GameObject baseGunBlue;

    [SerializeField]
    private GameObject baseGunPink;

    [SerializeField]
    private GameObject baseGunBlack;

    [SerializeField]
    private GameObject baseGunYellow;

    [SerializeField]
    private GameObject baseGunMilitary;

    [SerializeField]
    private GameObject axe;

    [SerializeField]
    private GameObject cudel;

    [SerializeField]
    private GameObject sword;

    [SerializeField]
    private GameObject hammer;

    [SerializeField]
    private GameObject mace;

    [SerializeField]
    private GameObject subMachineGun;

    [SerializeField]
    private GameObject staff;

    [SerializeField]
    private GameObject dagger;

    [SerializeField]
    private GameObject shield;

    [SerializeField]
    private GameObject dragonBlade;

    [SerializeField]
    private GameObject skeletonStaff;

    [SerializeField]
    private GameObject doubleAxe;

    [SerializeField]
    private GameObject cannon;

    [SerializeField]
    private GameObject flameThrower;
    #endregion

    #region 프리팹 딕셔너리
    /// <summary>
    /// Unity does not serialize static fields, so these tables are filled only by Setup and are
    /// shared by every ItemInfo.
    /// </summary>
    [SerializeField]
    static Dictionary<string, GameObject> itemDic = new Dictionary<string, GameObject>();

    [SerializeField]
    static Dictionary<string, GameObject> UniqueitemDic = new Dictionary<string, GameObject>();

    [SerializeField]
    static Dictionary<string, float> ParticleSpawnTimeDic = new Dictionary<string, float>();
    #endregion


    // Use this for initialization
    void Start () {
        Setup();
    }

    void Setup()
    {
        // The tables are static and outlive a scene, so a later instance refills them.
        itemDic.Clear();
        UniqueitemDic.Clear();
        ParticleSpawnTimeDic.Clear();
        #region 딕셔너리
        // Add throws ArgumentException on a repeated key, so each name may appear only once per
        // table.
        itemDic.Add("BaseGunBlue", baseGunBlue);
        ParticleSpawnTimeDic.Add("BaseGunBlue", defaultParticleSpawnTime);

        itemDic.Add("BaseGunPink", baseGunPink);
        ParticleSpawnTimeDic.Add("BaseGunPink", defaultParticleSpawnTime);

        itemDic.Add("BaseGunBlack", baseGunBlack);
        ParticleSpawnTimeDic.Add("BaseGunBlack", defaultParticleSpawnTime);

        itemDic.Add("BaseGunYellow", baseGunYellow);
        ParticleSpawnTimeDic.Add("BaseGunYellow", defaultParticleSpawnTime);

        itemDic.Add("BaseGunMilitary", baseGunMilitary);
        ParticleSpawnTimeDic.Add("BaseGunMilitary", defaultParticleSpawnTime);

        itemDic.Add("axe", axe);
        ParticleSpawnTimeDic.Add("axe", defaultParticleSpawnTime);

        itemDic.Add("cudel", cudel);
        ParticleSpawnTimeDic.Add("cudel", defaultParticleSpawnTime);

        itemDic.Add("sword", sword);
        ParticleSpawnTimeDic.Add("sword", defaultParticleSpawnTime);

        itemDic.Add("hammer", hammer);
        ParticleSpawnTimeDic.Add("hammer", defaultParticleSpawnTime);

        itemDic.Add("mace", mace);
        ParticleSpawnTimeDic.Add("mace", defaultParticleSpawnTime);

        // Unique weapons go into their own table, which GetUniqueItemRendom picks from. Keys here
        // are capitalised, unlike the lower-case melee keys above.
        UniqueitemDic.Add("Staff", staff);
        ParticleSpawnTimeDic.Add("Staff", staffParticleSpawnTime);

        UniqueitemDic.Add("Dagger", dagger);
        ParticleSpawnTimeDic.Add("Dagger", daggerParticleSpawnTime);

        UniqueitemDic.Add("DragonBlade", dragonBlade);
        ParticleSpawnTimeDic.Add("DragonBlade", dragonBladeParticleSpawnTime);

        UniqueitemDic.Add("SkeletonStaff", skeletonStaff);
        ParticleSpawnTimeDic.Add("SkeletonStaff", skeletonStaffParticleSpawnTime);

        UniqueitemDic.Add("DoubleAxe", doubleAxe);
        ParticleSpawnTimeDic.Add("DoubleAxe", doubleAxeParticleSpawnTime);

        UniqueitemDic.Add("Cannon", cannon);
        ParticleSpawnTimeDic.Add("Cannon", cannonParticleSpawnTime);

        UniqueitemDic.Add("FlameThrower", flameThrower);
        ParticleSpawnTimeDic.Add("FlameThrower", flameThrowerParticleSpawnTime);

        #endregion


    }
    public static float GetItemParticleSpawnTime(string _itemName)
    {
        // Instantiated objects carry Unity's "(Clone)" suffix, so both prefab and instance names
        // work: "Staff(Clone)" becomes "Staff" and returns 4.0. An unknown name throws
        // KeyNotFoundException.
        string itemName = _itemName.Replace("(Clone)", string.Empty);

        return ParticleSpawnTimeDic[itemName];
    }
     
    public static GameObject GetItem(string _ItemName)
    {
        // There is no "(Clone)" stripping here, so the exact key, such as "axe", is required; a
        // missing key throws KeyNotFoundException.
        return itemDic[_ItemName];
    }

    public static GameObject GetUniqueItem(string _itemName)
    {
        // Same exact-key rule as GetItem, applied to the unique table.
        return UniqueitemDic[_itemName];
    }

    public static GameObject GetUniqueItemRendom()
    {
        // Random.Range with int bounds excludes the upper bound, so with the 7 unique entries the
        // index is 0 to 6, each equally likely. An empty table would make the array indexing
        // throw.
        string key = UniqueitemDic.Keys.ToArray()[Random.Range(0, UniqueitemDic.Keys.Count)];

        return UniqueitemDic[key];
    }



   

}
