/*
 * Fades a full-screen Image to clear when the scene starts, and to black before loading another
 * level.
 */
using UnityEngine.UI;
using UnityEngine;

public class SceneFadeInOut : MonoBehaviour
{
    public float fadeSpeed = 1.5f;

    private bool sceneStarting = true;
    private bool sceneEnding = false;
    Image image;

    void Awake()
    {
        image = GetComponent<UnityEngine.UI.Image>();
    }


    void Update()
    {
        if (sceneStarting)
            StartScene();
        else if (sceneEnding)
        {
            FadeToBlack();
        }
    }


    void FadeToClear()
    {
        // Lerp covers fadeSpeed*deltaTime of the remaining distance each frame (1.5 × 0.02 = 3%),
        // so it never quite reaches the target and StartScene snaps to clear at alpha 0.05.
        image.color = Color.Lerp(image.color, Color.clear, fadeSpeed * Time.deltaTime);

    }

    void FadeToBlack()
    {
        image.color = Color.Lerp(image.color, Color.black, fadeSpeed * Time.deltaTime);
    }



    void StartScene()
    {
        FadeToClear();

        if (image.color.a <= 0.05f)
        {
            image.color = Color.clear;
            image.enabled = false;
            sceneStarting = false;
        }
    }

    public void EndScene(string levelName)
    {
        image.enabled = true;
        sceneEnding = true;
        FadeToBlack();
        // The level loads only inside this call once alpha has reached 0.95; Update keeps
        // darkening but never loads, so EndScene must be called again after that.
        if (image.color.a >= 0.95f)
        {
            Application.LoadLevel(levelName);
        }
    }
}
