/*
 * Opens and closes the store UI. OnClickStore flips a flag and calls open or close, which show or
 * hide the StoreImage child of the StoreCanvas-tagged object, hide or restore the crosshair, play
 * a sound and set IsStoreActivate. Open and close return early unless the local PlayerController
 * owns its photon view. Start sets instance and StoreCanvas, so both are null before it runs.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 상점을 제어합니다(텍스쳐 온/오프)
/// </summary>
public class Store : MonoBehaviour
{
    public static Store instance;
    
    GameObject StoreCanvas;
    GameObject storeCanvasImage;

    private bool toggle = false;
    private CrossHair crossHair;

    public bool IsStoreActivate = false; // 상점이 열린 상태인지 체크. 조이스틱 조작에서 참조하는 변수

    void Awake()
    {
        crossHair = FindObjectOfType<CrossHair>();
    }
    
    void Start()
    {
        instance = this;

        StoreCanvas = GameObject.FindGameObjectWithTag("StoreCanvas");
        
    }

    public void OnClickStore()
    {
        toggle = !toggle;
        
        if(toggle)
        {
            OnClickStoreOpen();
        }
        else
        {
            OnClickStoreClose();
        }
    
    }

    public void OnClickStoreOpen()
    {
        if (!PlayerController.instance.photonView.isMine) return;

        crossHair.CrossHairDisappear(true);

        SoundInfo.PlaySound("StoreActive");
        StoreCanvas.transform.FindChild("StoreImage").gameObject.SetActive(true);
        IsStoreActivate = true;
    }

    public void OnClickStoreClose()
    {
        if (!PlayerController.instance.photonView.isMine) return;

        crossHair.CrossHairDisappear(false);

        StoreCanvas.transform.FindChild("StoreImage").gameObject.SetActive(false);
        IsStoreActivate = false;

        SoundInfo.PlaySound("StoreDeactive");
        // Closing also hides a DescriptionImage child when the canvas has one.
        if (StoreCanvas.transform.FindChild("DescriptionImage") != null)
        {
            StoreCanvas.transform.FindChild("DescriptionImage").gameObject.SetActive(false);
        }
    }
}
