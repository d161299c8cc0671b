/*
 * Close weapon with no attack motion and no hit. Only its fire-rate timer runs.
 */
using UnityEngine;

public class Shield : UniqueCloseWeapon {
    
    protected override void HitMotion() {
    }

    private void Update() {
        FireRateCalc();
    }

    protected override void Hit() {
    }
}
