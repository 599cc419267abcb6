/*
 * Keeps this object over a target on the ground and eases its first child's tint toward
 * colorTarget each frame.
 */
using UnityEngine;

public class ChangeColorScript : MonoBehaviour {
    Color curColor;
    public Color co1, co2, co3, colorTarget;
    float r, b2;
    public Transform target;
    float timeToChange = -1f;
    bool direct = true;
    float g = 101f;
    float b = 255f;
    float r1 = 255f;
    float g1 = 78f;
    float b1 = 78f;
    float r2 = 124f;
    float g2 = 106f;

    void Start() {
        // r and b2 keep their default 0, so co1 is (0, 101, 255)/255 and co3 has no blue.
        co1 = new Color(r / 255f, g / 255f, b / 255f, 1);
        co2 = new Color(r1 / 255f, g1 / 255f, b1 / 255f, 1);
        co3 = new Color(r2 / 255f, g2 / 255f, b2 / 255f, 1);
        colorTarget = curColor = co1;
        this.transform.GetChild(0).renderer.material.SetColor("_TintColor", curColor);
    }

    void FollowTarget() {
        // With no target the object stays put but still fades.
        if (!target) {
            return;
        }
        this.transform.position = new Vector3(target.position.x, 0.1f, target.position.z);
    }

    public void Update() {
        FollowTarget();
        UpdateColor();
    }

    public void UpdateColor() {
        // Each frame closes 2% of the remaining gap, so the tint only approaches colorTarget, at a
        // frame-rate-dependent speed.
        curColor = Color.Lerp(curColor, colorTarget, 0.02f);
        this.transform.GetChild(0).renderer.material.SetColor("_TintColor", curColor);
    }

}
