/*
 * Maps item and event names to audio clips in static tables and plays them through AudioManager,
 * either placed in 3D with a per-item distance or as a 2D sound. Start fills the tables from
 * inspector clips. The static play methods strip Unity's "(Clone)" suffix, so an instantiated
 * weapon's name can be passed directly. Distances exist only for the base guns (100) and the
 * unique weapons (50); every other sound falls back to 30.
 */
using System.Collections.Generic;
using TanksMP;
using UnityEngine;

public class SoundInfo : MonoBehaviour {
  
    #region 사운드 직렬화
    [SerializeField]
    private AudioClip Sound_baseGunBlue;

    [SerializeField]
    private AudioClip Sound_baseGunPink;

    [SerializeField]
    private AudioClip Sound_baseGunBlack;

    [SerializeField]
    private AudioClip Sound_baseGunYellow;

    [SerializeField]
    private AudioClip Sound_baseGunMilitary;

    [SerializeField]
    private AudioClip Sound_axe;

    [SerializeField]
    private AudioClip Sound_cudel;

    [SerializeField]
    private AudioClip Sound_sword;

    [SerializeField]
    private AudioClip Sound_hammer;

    [SerializeField]
    private AudioClip Sound_mace;

    [SerializeField]
    private AudioClip Sound_staff;

    [SerializeField]
    private AudioClip Sound_dagger;

    [SerializeField]
    private AudioClip Sound_dragonBlade;

    [SerializeField]
    private AudioClip Sound_skeletonStaff;

    [SerializeField]
    private AudioClip Sound_doubleAxe;

    [SerializeField]
    private AudioClip Sound_cannon;

    [SerializeField]
    private AudioClip Sound_flameThrower;

    [SerializeField]
    private AudioClip Sound_Buy;

    [SerializeField]
    private AudioClip Sound_Damage;

    [SerializeField]
    private AudioClip Sound_Die;

    [SerializeField]
    private AudioClip Sound_EmptyBullet;

    [SerializeField]
    private AudioClip Sound_GameOver;

    [SerializeField]
    private AudioClip Sound_Jump;

    [SerializeField]
    private AudioClip Sound_Kill;

    [SerializeField]
    private AudioClip Sound_Reload;

    [SerializeField]
    private AudioClip Sound_Sold;

    [SerializeField]
    private AudioClip Sound_StoreActive;

    [SerializeField]
    private AudioClip Sound_StoreClick;

    [SerializeField]
    private AudioClip Sound_StoreDeActive;

    [SerializeField]
    private AudioClip Sound_UniqueWeaponEquip;

    [SerializeField]
    private AudioClip Sound_Win;

    [SerializeField]
    private AudioClip Sound_Lose;

    [SerializeField]
    private AudioClip Sound_Critical;

    [SerializeField]
    private AudioClip Sound_FootStep;

    [SerializeField]
    private AudioClip Sound_OverlapEquip;

    #endregion

    #region 사운드 딕셔너리
    /// <summary>
    /// These tables are static and shared by all instances. Unity does not serialize them, so they
    /// hold only what Start adds.
    /// </summary>
    [SerializeField]
    private static Dictionary<string, AudioClip> audioDic = new Dictionary<string, AudioClip>();
    /// <summary>
    /// Names absent from this table, such as the melee weapons and every ETC sound, get the 30
    /// fallback in PlayBroadCastSound.
    /// </summary>
    static Dictionary<string, float> audioDistanceDic = new Dictionary<string, float>();
    #endregion

    // Use this for initialization
    void Start () {
        // The tables are static and outlive a scene, so a later instance's Start refills them.
        audioDic.Clear();
        audioDistanceDic.Clear();
        #region Weapon

        // Base guns get distance 100, twice the 50 used for the unique weapons below.
        audioDic.Add("BaseGunBlue", Sound_baseGunBlue);
        audioDistanceDic.Add("BaseGunBlue", 100.0f);

        audioDic.Add("BaseGunPink", Sound_baseGunPink);
        audioDistanceDic.Add("BaseGunPink", 100.0f);

        audioDic.Add("BaseGunBlack", Sound_baseGunBlack);
        audioDistanceDic.Add("BaseGunBlack", 100.0f);

        audioDic.Add("BaseGunYellow", Sound_baseGunYellow);
        audioDistanceDic.Add("BaseGunYellow", 100.0f);

        audioDic.Add("BaseGunMilitary", Sound_baseGunMilitary);
        audioDistanceDic.Add("BaseGunMilitary", 100.0f);

        // Melee weapons get a clip but no distance entry.
        audioDic.Add("axe", Sound_axe);
        audioDic.Add("cudel", Sound_cudel);
        audioDic.Add("sword", Sound_sword);
        audioDic.Add("hammer", Sound_hammer);
        audioDic.Add("mace", Sound_mace);

        audioDic.Add("Staff", Sound_staff);
        audioDistanceDic.Add("Staff", 50.0f);

        audioDic.Add("Dagger", Sound_dagger);
        audioDistanceDic.Add("Dagger", 50.0f);

        audioDic.Add("DragonBlade", Sound_dragonBlade);
        audioDistanceDic.Add("DragonBlade", 50.0f);

        audioDic.Add("SkeletonStaff", Sound_skeletonStaff);
        audioDistanceDic.Add("SkeletonStaff", 50.0f);

        audioDic.Add("DoubleAxe", Sound_doubleAxe);
        audioDistanceDic.Add("DoubleAxe", 50.0f);

        audioDic.Add("Cannon", Sound_cannon);
        audioDistanceDic.Add("Cannon", 50.0f);

        audioDic.Add("FlameThrower", Sound_flameThrower);
        audioDistanceDic.Add("FlameThrower", 50.0f);
        #endregion

        #region ETC

        // Non-weapon sounds are played by key. Keys are case-sensitive, and the key is
        // "StoreDeactive" even though the field is Sound_StoreDeActive.
        audioDic.Add("Buy", Sound_Buy);
        audioDic.Add("Damage", Sound_Damage);
        audioDic.Add("Die", Sound_Die);
        audioDic.Add("EmptyBullet", Sound_EmptyBullet);
        audioDic.Add("GameOver", Sound_GameOver);
        audioDic.Add("Jump", Sound_Jump);
        audioDic.Add("Kill", Sound_Kill);
        audioDic.Add("Reload", Sound_Reload);
        audioDic.Add("Sold", Sound_Sold);
        audioDic.Add("StoreActive", Sound_StoreActive);
        audioDic.Add("StoreClick", Sound_StoreClick);
        audioDic.Add("StoreDeactive", Sound_StoreDeActive);
        audioDic.Add("UniqueWeaponEquip", Sound_UniqueWeaponEquip);
        audioDic.Add("Win", Sound_Win);
        audioDic.Add("Lose", Sound_Lose);
        audioDic.Add("Critical", Sound_Critical);
        audioDic.Add("FootStep", Sound_FootStep);
        audioDic.Add("OverlapEquip", Sound_OverlapEquip);
        #endregion

    }
	
    public static void PlayBroadCastSound(string _ItemName,Vector3 _pos)
    {
        // For example, "Staff(Clone)" becomes "Staff", which gives the Staff clip and distance 50.
        string itemName = _ItemName.Replace("(Clone)", string.Empty);
        // This lookup sits outside the try, so an unknown name throws KeyNotFoundException to the
        // caller. Only an unassigned clip reaches the log branch.
        AudioClip sound = audioDic[itemName];

        if (sound != null)
        {
            try
            {
                // A name with no distance entry throws here and is caught below, so "axe(Clone)"
                // plays at 30. Any exception from the first Play3D call also lands in the catch.
                float distance = audioDistanceDic[itemName];
                AudioManager.Play3D(sound, _pos, distance, 0f);
            }
            catch
            {
                AudioManager.Play3D(sound, _pos, 30.0f, 0f);
            }
        }
        else
        {
            Debug.Log("클립애러");
        }


    }

    public static void PlaySound(string _ItemName)
    {
        // Same stripping and lookup as PlayBroadCastSound, so an unknown name throws here too.
        string itemName = _ItemName.Replace("(Clone)", string.Empty);
        AudioClip sound = audioDic[itemName];

        if(sound != null)
        {
            // Plays with no position or distance, so the distance table is not consulted.
            AudioManager.Play2D(sound);

        }
        else
        {
            Debug.Log("클립애러");
        }  

    }




}
