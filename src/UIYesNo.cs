using UnityEngine;

/// <summary>
/// Question dialog. The panel is a child (inactive in the scene) so this object stays active and
/// findable. The scene wires the buttons to Yes, No and Ok.
/// </summary>
public class UIYesNo : Singleton<UIYesNo>
{
    public GameObject panel;
    public UILabel text;
    public GameObject yesButton;
    public GameObject noButton;
    public GameObject okButton;
    public UILabel yesLabel;
    public UILabel noLabel;
    public UILabel okLabel;

    private System.Action _yes;
    private System.Action _no;

    // _viewZoomForce is accepted for the callers; nothing here depends on it.
    public void Activate(System.Action yes, System.Action no, string text, bool yesCancel = true, bool _viewZoomForce = false, string yesText = "Yes", string noText = "No", string okText = "Ok")
    {
        _yes = yes;
        _no = no;
        this.text.text = text;
        yesLabel.text = yesText;
        noLabel.text = noText;
        okLabel.text = okText;
        yesButton.SetActive(yesCancel);
        noButton.SetActive(yesCancel);
        okButton.SetActive(!yesCancel);
        panel.SetActive(true);
    }

    public void Yes()
    {
        Close(_yes);
    }

    public void No()
    {
        Close(_no);
    }

    public void Ok()
    {
        Close(_yes);
    }

    // Actions are cleared before running, so an action may open the dialog again.
    private void Close(System.Action action)
    {
        _yes = null;
        _no = null;
        panel.SetActive(false);
        AudioManager._this.PlaySound(AudioManager._this.bipMenu);
        if (action != null)
            action();
    }
}
