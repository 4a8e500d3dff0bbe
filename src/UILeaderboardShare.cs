/*
 * When the attached widget is pressed, opens a share page in the device browser for a store link.
 */
using UnityEngine;

public class UILeaderboardShare : MonoBehaviour
{
    private const string FACEBOOK_APP_ID = "123456789000";
    private const string FACEBOOK_URL = "http://www.facebook.com/dialog/feed";
    // Use this for initialization
    void Start()
    {

    }

    void OnPress(bool isPressed)
    {
        // Acts on press-down only; the release is ignored.
        if (isPressed)
        {
            ShareToFacebook("https://play.google.com/store/apps/details?id=com.example.spaceshooter", "Asteroids", "Share high Score", "Hey ! here is my new high score", "", "http://www.facebook.com/");
        }
    }

    private void ShareToFacebook(string linkParameter, string nameParameter, string captionParameter, string descriptionParameter, string pictureParameter, string redirectParameter)
    {
        // The link is added to the query string as it is, with no URL encoding.
        var urlFB = "https://www.facebook.com/sharer/sharer.php?u=" + linkParameter;
        UnityEngine.Application.OpenURL(urlFB);
    }
}
