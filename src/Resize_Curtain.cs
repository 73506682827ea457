/*
 * Once at start, sizes the curtain image to twice the screen resolution, places it at twice the
 * screen height above the origin, and tilts it 30 degrees.
 */
using UnityEngine;
using UnityEngine.UI;

public class Resize_Curtain : MonoBehaviour
{
    [SerializeField]
    private Image curtain;
    private Resolution user_resolution;
    // Start is called before the first frame update
    void Start()
    {
        UpdateCurtain();
    }

    private void UpdateCurtain() {
        user_resolution = Screen.currentResolution;
        float dynamic_height = user_resolution.height;
        // For example, a 1920 by 1080 screen gives a 3840 by 2160 curtain placed at y 2160.
        curtain.rectTransform.sizeDelta = new Vector2(user_resolution.width*2f, dynamic_height*2f);
        curtain.transform.position = new Vector2(0f, dynamic_height*2f);
        curtain.transform.eulerAngles = new Vector3(0, 0, 30);
    }
}
