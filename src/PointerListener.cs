/*
 * Gives a UI element press feedback: a press shrinks it to 90% of its scale at once, and after
 * release Update grows it back each frame until it reaches the scale captured in Start, then snaps
 * it to that exact scale.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[System.Serializable]
public enum eMovementDirection
{
    Up,
    Down,
    Left,
    Right
}


public class PointerListener : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public eMovementDirection Direction;
    /// <summary>
    /// Rest scale, read once in Start, so later scale changes made elsewhere become the new target
    /// only on restart.
    /// </summary>
    private Vector3 Tamini;
    private bool Pisado;
    private bool Soltado;

    void Start()
    {
        Tamini = transform.localScale;
    }
    bool _pressed;

    public void OnPointerDown(PointerEventData eventData)
    {
        _pressed = true;
        Vector3 sca = transform.localScale;
        sca *= 0.9f;
        this.transform.localScale = sca;
        Pisado = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _pressed = false;
        Soltado = true;
    }

    void Update()
    {
        if (!_pressed && !Soltado)
            return;

        Vector3 sca = this.transform.localScale;
        if (sca.x < Tamini.x)
        {
            if (Soltado)
            {
                // At 60 fps the factor is about 1.033 per frame, so going from 0.9 back to 1.0
                // takes about four frames.
                sca *= 1 + 2 * Time.deltaTime;
                this.transform.localScale = sca;
                if (sca.x >= Tamini.x)
                {
                    this.transform.localScale = Tamini;
                    Pisado = false;
                    Soltado = false;
                }

            }
        }
    }
}
