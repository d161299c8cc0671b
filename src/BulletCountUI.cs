/*
 * Polls WeaponManager every frame and writes the right-hand weapon's current and carried bullet
 * counts into two Text fields. The first two child objects are shown when that weapon is a
 * BaseDistanceWeapon and hidden when it is another type. With no weapon the texts are blanked, but
 * the children keep whatever state they last had.
 */
using UnityEngine;
using UnityEngine.UI;
public class BulletCountUI : MonoBehaviour
{
    [SerializeField]
    private Text text_CurrentBulletCount;
    [SerializeField]
    private Text text_CarryBulletCount;

    BaseDistanceWeapon baseDistanceWeapon;

    void Update()
    {
        BulletCountUpdate();
    }

    void BulletCountUpdate()
    {

        if (WeaponManager.instance == null)
            return;

        if (WeaponManager.instance.currentWeaponR != null)
        {
            try
            {
                // A direct cast throws InvalidCastException for any other weapon type. The catch
                // reads that as "no ammo to show", hides the panel and skips the count update.
                baseDistanceWeapon = (BaseDistanceWeapon)WeaponManager.instance.currentWeaponR;
            }
            catch
            {
                this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
                this.gameObject.transform.GetChild(1).gameObject.SetActive(false);

                text_CurrentBulletCount.text = string.Empty;
                text_CarryBulletCount.text = string.Empty;

                return;
            }

            if(baseDistanceWeapon != null)
            {
                this.gameObject.transform.GetChild(0).gameObject.SetActive(true);
                this.gameObject.transform.GetChild(1).gameObject.SetActive(true);

                text_CurrentBulletCount.text = baseDistanceWeapon.GetCurrentBulletCount().ToString();
                text_CarryBulletCount.text = baseDistanceWeapon.GetCarryBulletCount().ToString();
            }
        }
        else
        {
            text_CurrentBulletCount.text = string.Empty;
            text_CarryBulletCount.text = string.Empty;
        }


    }

}
