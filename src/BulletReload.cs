using UnityEngine;
using UnityEngine.UI;


public class BulletReload : MonoBehaviour {
    private Text overLapEquipText;

    private void OverlapTextClear() {
        overLapEquipText.text = string.Empty;
    }

    private void Awake() {
        overLapEquipText = GameObject.FindGameObjectWithTag("OverlapEquipText").GetComponent<Text>();
    }

    /// <summary>
    /// With no gun in the right hand, shows a 1.5 second message, but only if no other message is
    /// showing.
    /// </summary>
    public void Reload() {

        if (WeaponManager.instance.currentWeaponR is BaseDistanceWeapon) {
            WeaponManager.instance.currentWeaponR.GetComponent<BaseDistanceWeapon>().ButtonReload();
        } else {
            if (overLapEquipText.text == string.Empty) {
                overLapEquipText.text = "There is no Gun!";
                Invoke("OverlapTextClear", 1.5f);
            }
        }

    }
}
