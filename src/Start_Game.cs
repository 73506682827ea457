/*
 * Starts the Level_Switch curtain transition when the start button is clicked, through a listener
 * added at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class Start_Game : MonoBehaviour
{
    [SerializeField]
    private Button startButton;
    [SerializeField]
    private Level_Switch switch_level;
    // Start is called before the first frame update
    void Start()
    {
        startButton.onClick.AddListener(() => {
            RunStartButton();
        });
    }

    private void RunStartButton() {
        switch_level.RunSceneChange();
    }
}
