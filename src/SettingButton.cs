/*
 * Applies settings actions to the serialized ButtonPosition list: OpenSetting sets each one's
 * setting flag, Default calls GetPositionDefault on each, and Save calls PlayerSave.Save(true),
 * then opens PanelOk with a localized message.
 */
using UnityEngine;
public class SettingButton : MonoBehaviour {
    public static SettingButton instance;
    [SerializeField]
    private ButtonPosition[] button;
    
    private void Awake() {
        instance = this;
    }
    public void OpenSetting() {
        for (int i = 0; i < button.Length; i++) {
            button[i].setting = true;
        }
    }
    public void Default() {
        for (int i = 0; i < button.Length; i++) {
            button[i].GetPositionDefault();
        }
    }
    public void Save() {
        PlayerSave.Save(true);
        PanelOk.Open(LocalizationManager.GetWord("SetinngSave"));
    }
}
