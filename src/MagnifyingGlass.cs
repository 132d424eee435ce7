/*
 * Shows an object that follows the pointer while a line is drawn. TouchHandle calls Move when a
 * stroke starts and Stop when it ends, and both do nothing unless isUseMagnif is set.
 */
using UnityEngine;

public class MagnifyingGlass : MonoBehaviour
{
    public bool isUseMagnif;

    private Vector3 pos;
    private bool mIsMoving;

    void Start()
    {
        gameObject.SetActive(false);
    }

    void Update()
    {
        // Update only runs while the object is active, which happens only between Move and Stop.
        if (mIsMoving) {
            pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // The depth is fixed at -1 instead of the camera-derived z.
            pos.z = -1f;
            this.transform.position = pos;
        }
    }
    public void Move() {
        if (isUseMagnif) {
            mIsMoving = true;
            gameObject.SetActive(true);
        }
    }
    public void Stop() {
        if (isUseMagnif) {
            mIsMoving = false;
            gameObject.SetActive(false);
        }
    }
}
