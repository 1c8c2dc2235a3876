/*
 * During play, the background moves opposite the selected character at a tenth of its offset,
 * which gives a parallax effect. Reset puts it back at the centre.
 */
using UnityEngine;

public class Background : MonoBehaviour {
    Transform CharPos;
    public Transform BackgroundImagePos;

    public void Reset() {
        BackgroundImagePos.position = Vector2.zero;
    }

    void Update() {
        if (Gdata.State == GameState.Play) {
            BackgroundImagePos.position = -(MonoSingleton<ResourceManager>.instance.CharList[Gdata.SelectCharIndex].transform.position * 0.1f);
        }

    }

}
