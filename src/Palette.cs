/*
 * Clicking a palette entry stores its mode in the static SelectMode that CreateBlock clicks read.
 * Each entry shows its check mark while its mode is selected.
 */
using UnityEngine;

public class Palette : MonoBehaviour
{

    public UISprite check;
    public int mode;

    public static int SelectMode;

    void Start()
    {
        // Each palette's Start sets the selection back to mode 1.
        SelectMode = 1;
    }

    void Update()
    {
        if (SelectMode == mode)
        {
            check.gameObject.SetActive(true);
        }
        else
        {
            check.gameObject.SetActive(false);
        }
    }

    void OnClick()
    {
        SelectMode = mode;
    }

}
