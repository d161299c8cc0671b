/*
 * Sells a refill of carried bullets for the gun in the right hand. Charge checks that the weapon
 * is a ranged one and that the player has enough gold. It then takes half the weapon's price in
 * gold and adds a fixed batch of carried bullets. Every outcome is reported in a shared message
 * text, which is written only while it is empty and clears itself after a delay.
 */
using UnityEngine;
using UnityEngine.UI;

public class BulletCharge : MonoBehaviour {

    /// <summary>
    /// Number of carried bullets added by each successful charge.
    /// </summary>
    private const int chargeBullet = 60;    //장전 탄수

    private Text overLapEquipText;

    private GameObject BulletChargeImage_arrow; //장전 버튼 화살표 이펙트

    public Text carryBulletText;

    private void Awake() {
        overLapEquipText = GameObject.FindGameObjectWithTag("OverlapEquipText").GetComponent<Text>();
        // The arrow effect is the second child (index 1) of the object tagged ChargeButton.
        BulletChargeImage_arrow = GameObject.FindGameObjectWithTag("ChargeButton").transform.GetChild(1).gameObject;
    }

    private void OverlapTextClear() {
        overLapEquipText.text = string.Empty;
    }

    public void Charge() {

        // A melee weapon has no bullets to charge, so it counts as no gun.
        if (!(WeaponManager.instance.currentWeaponR is BaseDistanceWeapon)) {

            if (overLapEquipText.text == string.Empty) {
                overLapEquipText.text = "There is No Gun!";
                Invoke("OverlapTextClear", 1.5f);
            }
            return;
        }

        if (WeaponManager.instance.currentWeaponR != null) {

            // The cost is half the price, by integer division. A weapon priced 301 costs 150 gold
            // to charge, and the charge is refused below that.
            if (InventoryBase.instance.GetGold() < WeaponManager.instance.currentWeaponR.GetPrice() / 2) {
                if (overLapEquipText.text == string.Empty) {
                    overLapEquipText.text = "No Money! Need <color=yellow>" + (WeaponManager.instance.currentWeaponR.GetPrice() / 2).ToString() + "Gold</color>";
                    Invoke("OverlapTextClear", 1.5f);
                }
                return;
            } else {
                if (overLapEquipText.text == string.Empty) {
                    overLapEquipText.text = "Bullet Charge Price - <color=yellow>" + (WeaponManager.instance.currentWeaponR.GetPrice() / 2).ToString() + "Gold</color>";
                    Invoke("OverlapTextClear", 2f);
                }

                // The arrow effect is hidden and the carried-bullet counter is animated before the
                // gold is taken.
                BulletChargeImage_arrow.SetActive(false);
                carryBulletText.GetComponent<Animator>().Play("Animation");

                InventoryBase.instance.GoldDecrease(WeaponManager.instance.currentWeaponR.GetPrice() / 2);
            }

        }

        if (WeaponManager.instance.currentWeaponR != null) {
            // Reached only after the gold was deducted, because the other branches return early.
            WeaponManager.instance.currentWeaponR.GetComponent<BaseDistanceWeapon>().CarryBulletCharge(chargeBullet);
        }

    }
}
