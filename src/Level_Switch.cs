/*
 * Runs a curtain transition to the next scene in build order. RunSceneChange sets
 * move_curtain_to_middle. Update then moves the object down each frame until its y reaches 0 and
 * loads the next build index. It keeps moving down until y reaches the negative of the starting
 * height, then snaps back to the start. scene_swapped makes sure each transition loads only one
 * scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Level_Switch : MonoBehaviour
{
    [SerializeField]
    private bool move_curtain_to_middle;
    [SerializeField]
    private bool move_curtain_to_bottom;
    [SerializeField]
    private bool scene_swapped;
    [SerializeField]
    private int current_scene;
    [SerializeField]
    private float wait_time = 0.1f;
    [SerializeField]
    private float move_speed = 500;

    private Vector2 start_pos;
    private SceneManager scene_manager;

    // Start is called before the first frame update
    void Start()
    {
        start_pos = new Vector2(transform.position.x, transform.position.y);
        current_scene = SceneManager.GetActiveScene().buildIndex;
        // This overwrites the Inspector speed with the screen height, used as units per second.
        move_speed = Screen.currentResolution.height;
    }

    // Update is called once per frame
    void Update()
    {

        MoveToMiddle();

        if (move_curtain_to_middle == false && move_curtain_to_bottom == true) {
            SwapScene();
        }

        MoveToBottom();
    }

    private void MoveToMiddle() {
        if (move_curtain_to_middle == true) {
            StartCoroutine(MovingCurtain());
            if (transform.position.y <= 0f) {
                move_curtain_to_middle = false;
                move_curtain_to_bottom = true;
            }
        }
    }

    IEnumerator MovingCurtain() {
            // Each call makes one frame's step at once; the wait after it delays nothing.
            transform.Translate(Vector2.down * move_speed * Time.deltaTime);
            yield return new WaitForSeconds(wait_time);
    }

    private void SwapScene()
    {
        if(scene_swapped == false)
        {
            // current_scene is incremented in place, so a later transition loads the scene after
            // that one.
            SceneManager.LoadScene(current_scene+=1);
            move_curtain_to_bottom = true;
            scene_swapped = true;
        }
    }

    private void MoveToBottom() {
        if (move_curtain_to_bottom == true && scene_swapped == true) {
            StartCoroutine(MovingCurtain());
            // The curtain stops at the mirror of its start height; for example, a start y of 1080
            // stops at -1080.
            float end_pos = (start_pos.y) * -1f;
            if (transform.position.y <= end_pos) {
                move_curtain_to_bottom = false;
                transform.position = start_pos;
                scene_swapped = false;
            }
        }
    }

    public void RunSceneChange() {
        move_curtain_to_middle = true;
    }
}
