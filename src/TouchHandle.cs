/*
 * Turns a one-finger drag into a drawn line that becomes a physics body. On the Began phase
 * TouchDown spawns a pooled line, freezes time and shows the magnifier. While the finger is down,
 * Update samples the touch every 0.08 s and rejects or clamps points that would cross existing
 * lines or Default-layer colliders. On release, TouchUp builds box colliders along the points and
 * makes the body dynamic. Points are converted into this transform's local space, and InitLine
 * puts that transform at the origin.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using PathologicalGames;

public class TouchHandle : MonoBehaviour {
    private static TouchHandle _instance;

    public PhysicsMaterial2D material;
    public MagnifyingGlass magnif;

    private bool mIsTouchDown;
    /// <summary>
    /// True while the previous sample already hit an obstacle. The next blocked frame then slides
    /// along the surface instead of snapping to the hit point.
    /// </summary>
    private bool mIsCollision;

    private LineRenderer line;
    private float mTimeTouch;
    private float mTimeClaimp;
    /// <summary>
    /// Number of vertices written to the current LineRenderer. It is reset to 0 on release.
    /// </summary>
    private int mIndexLine;

    /// <summary>
    /// Accepted points of the current stroke. AddBoxCollder reads them before TouchUp clears the
    /// list.
    /// </summary>
    private List<Vector3> lstPositionTouch;
    private List<Vector2> lstPositionCollider;
    private List<GameObject> lstCollider;
    private List<GameObject> lstLine;

    private Vector3 mPositionTouch;
    private Vector3 mLastPosTouch;
    private Vector2 mPositionCollider;
    private Vector3 mDirection;

    private Rigidbody2D mRig;
    /// <summary>
    /// Bit for layer GameConfig.LayerLine plus bit 0, the Default layer. A stroke in progress sits
    /// on LayerLineCurrent and has no colliders yet, so only finished lines and Default objects
    /// block new points.
    /// </summary>
    private int mLayerMaskTotal = 1 << GameConfig.LayerLine | 1 << 0;
    private GameObject mLine;
    private LevelControl mLevel;

    public static TouchHandle Instance {
        get {
            return _instance;
        }
    }

    void Awake() {
        if (_instance == null) {
            _instance = this;
        } else {
            Destroy(this.gameObject);
        }
    }

    void Start() {
        lstPositionTouch = new List<Vector3>();
        lstPositionCollider = new List<Vector2>();
        lstCollider = new List<GameObject>();
        lstLine = new List<GameObject>();
        mIsTouchDown = false;
    }

    public void InitLine() {
        // Every stroke gets its own pooled line object, recorded in lstLine so ResetAllLine can
        // return it to the pool.
        mLine = PoolManager.Pools["Pool"].Spawn("Line").gameObject;
        lstLine.Add(mLine);
        mLine.layer = GameConfig.LayerLineCurrent;
        line = mLine.GetComponent<LineRenderer>();
        line.sortingOrder = 5;
        // The width of 0.1 matches the 0.1 box height that AddBoxCollder gives each segment.
        line.endWidth = line.startWidth = 0.1f;
        line.numCornerVertices = 2;
        mRig = line.GetComponent<Rigidbody2D>();
        // Static while drawing, so the half-built line does not fall. TouchUp switches it to
        // Dynamic.
        mRig.bodyType = RigidbodyType2D.Static;
        this.transform.position = Vector3.zero;
    }

    void Update() {
        if (GameManager.Instance.gameState != GameState.Playing)
            return;
        // TouchUp runs in the same frame after TouchDown, so a tap that ends immediately still
        // finalises its line.
        if (Input.touchCount > 0) {
            TouchDown();
            TouchUp();
        }
        if (mIsTouchDown) {
            // Time.timeScale is 0 while drawing, so Time.deltaTime would be zero. The unscaled
            // frame time is added instead so the 0.08 s sampling interval still advances.
            mTimeTouch += Time.unscaledDeltaTime;
            mPositionTouch = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
            mPositionTouch = this.transform.InverseTransformPoint(mPositionTouch);
            mPositionTouch.z = 0;
            // A touch inside an obstacle (radius 0.05) never becomes a sample itself. Only the
            // segment check may add a clamped point instead.
            if (Physics2D.OverlapCircle(mPositionTouch, 0.05f, mLayerMaskTotal) != null) {
                if (lstPositionTouch.Count > 0) {
                    CheckPosiblePosition(lstPositionTouch[lstPositionTouch.Count - 1], mPositionTouch);
                }
                return;
            }
            if (lstPositionTouch.Count > 0) {
                // A blocked segment also skips regular sampling for this frame.
                if (CheckPosiblePosition(lstPositionTouch[lstPositionTouch.Count - 1], mPositionTouch))
                    return;
            }
            if (mTimeTouch >= 0.08f) {
                mTimeTouch = 0;
                mPositionTouch.z = 0;
                RenderLine(true);
            }
        }

    }

    public void TouchDown() {
        for (int i = 0; i < Input.touchCount; i++) {
            // Touches over UI are ignored, so pressing buttons does not start a stroke.
            if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId)) {
                return;
            }
        }
        mPositionTouch = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
        mPositionTouch = this.transform.InverseTransformPoint(mPositionTouch);

        for (int i = 0; i < Input.touchCount; i++) {
            if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId)) {
                return;
            }
        }
        // Only the Began phase starts a stroke. Later phases of the same touch are handled by
        // Update and TouchUp.
        if (Input.touches[0].phase == TouchPhase.Began) {
            InitLine();
            mIsTouchDown = true;
            Time.timeScale = 0;
            magnif.Move();
        }
    }
    /// <summary>
    /// Slides the stroke along an obstacle by 0.05 toward the finger, trying the x axis first and
    /// then the y axis. Example: last point (1,1) and finger at (1.5,0.8) give the candidates
    /// (1.05,1) and then (1,0.95). The first candidate that is not blocked is appended. If both are
    /// blocked, nothing is added.
    /// </summary>
    private void ClaimpSurface(Vector3 pos) {
        mTimeClaimp += Time.fixedDeltaTime;
        mTimeClaimp = 0;
        Vector3 newPos1 = lstPositionTouch[lstPositionTouch.Count - 1];        // When colider x 
        Vector3 newPos2 = lstPositionTouch[lstPositionTouch.Count - 1];        // When colider y 
        pos.z = 0;
        Vector3 dir = pos - lstPositionTouch[lstPositionTouch.Count - 1];
        if(dir.x > 0) {
            newPos1.x += 0.05f;
        } else {
            newPos1.x -= 0.05f;
        }
        if(dir.y > 0) {
            newPos2.y += 0.05f;
        } else {
            newPos2.y -= 0.05f;
        }
        if (!CheckPosClaimp(lstPositionTouch[lstPositionTouch.Count - 1], newPos1)) {
            lstPositionTouch.Add(newPos1);
            RenderLine(false);
            mLastPosTouch = newPos1;
            Debug.Log("Render line claim surface 2");
        } else {
            if (!CheckPosClaimp(lstPositionTouch[lstPositionTouch.Count - 1], newPos2)) {
                lstPositionTouch.Add(newPos2);
                RenderLine(false) ;
                mLastPosTouch = newPos2;
                Debug.Log("Render line claim surface 1");
            }
        }
    }
    /// <summary>
    /// Returns true when the step is blocked: either the segment crosses a masked collider or its
    /// end lies within 0.06 of one.
    /// </summary>
    private bool CheckPosClaimp(Vector3 pos1, Vector3 pos2) {
        RaycastHit2D hit = Physics2D.Linecast(pos1, pos2, mLayerMaskTotal);
        if (hit.collider != null) {
            Debug.Log("Collision with " + hit.collider.name);
            return true;
        } else {
           if (Physics2D.OverlapCircle(pos2, 0.06f, mLayerMaskTotal) != null) {
                Debug.Log("Collision in direct point");
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Returns true when the segment from the last point to the touch crosses an obstacle. On the
    /// first hit it backs the hit point off by 0.1 on each axis against the movement, so a hit at
    /// (2,3) moving right and up becomes (1.9,2.9). That point is added only if it lies clear of
    /// colliders. A clear segment resets mIsCollision.
    /// </summary>
    private bool CheckPosiblePosition(Vector3 position1, Vector3 position2) {
        Vector3 dir = position2 - position1;
        RaycastHit2D hit = Physics2D.Linecast(position1, position2, mLayerMaskTotal);
        if (hit.collider != null) {
            if(mIsCollision) {
                ClaimpSurface(position2);
            } else {
                mPositionTouch = hit.point;
                if (dir.x > 0) {
                    mPositionTouch.x -= 0.1f;
                } else {
                    mPositionTouch.x += 0.1f;
                }
                if (dir.y > 0) {
                    mPositionTouch.y -= 0.1f;
                } else {
                    mPositionTouch.y += 0.1f;
                }
                if (Physics2D.OverlapCircle(mPositionTouch, 0.06f, mLayerMaskTotal) == null) {
                    RenderLine(true);
                }
            }
            mIsCollision = true;
            return true;
        }
        mIsCollision = false;
        return false;
    }
    /// <summary>
    /// Grows the LineRenderer by one vertex and sets it to the newest stored point. Pass false when
    /// the caller has already appended the point.
    /// </summary>
    public void RenderLine(bool addPosTouch) {
        if (addPosTouch) {
            lstPositionTouch.Add(mPositionTouch);
        }
        line.numPositions = mIndexLine + 1;
        line.SetPosition(mIndexLine, lstPositionTouch[lstPositionTouch.Count - 1]);
            mIndexLine++;
    }
    public void AddBoxCollder() {
        // Thins the stroke first: a point is kept only when it lies more than 0.1 from the last
        // kept point, so every segment has nonzero length.
        lstPositionCollider.Clear();
        if (lstPositionTouch.Count == 0) {
            return;
        }
        mPositionCollider = lstPositionTouch[0];
        lstPositionCollider.Add(mPositionCollider);
        for (int i = 0; i < lstPositionTouch.Count; i++) {
            if (Vector2.Distance(lstPositionTouch[i], mPositionCollider) > 0.1f) {
                mPositionCollider = lstPositionTouch[i];
                lstPositionCollider.Add(mPositionCollider);
            }
        }
        // One box per pair of kept points: its width is the segment length, its height 0.1 and its
        // centre the midpoint, in the line's local space.
        for (int i = 0; i < lstPositionCollider.Count - 1; i++) {
            BoxCollider2D bc = PoolManager.Pools["Pool"].Spawn("Collider").GetComponent<BoxCollider2D>();
            bc.transform.SetParent(mLine.transform);
            bc.size = new Vector2(Vector2.Distance(lstPositionCollider[i], lstPositionCollider[i + 1]), 0.1f);                               // Scale
            bc.transform.localPosition = (lstPositionCollider[i + 1] + lstPositionCollider[i] ) / 2;                                                                    // Position
            bc.sharedMaterial = material;
            bc.gameObject.layer = GameConfig.LayerLine;
            // The slope is taken as |dy|/|dx| and then signed below. A vertical segment gives dx
            // 0, an infinite ratio and an angle of 90 degrees.
            float angle = Mathf.Abs(lstPositionCollider[i].y - lstPositionCollider[i + 1].y) / Mathf.Abs(lstPositionCollider[i].x - lstPositionCollider[i + 1].x);
            // The sign becomes negative when the segment runs up-left or down-right, so (0,0) to
            // (1,1) rotates 45 degrees and (0,0) to (1,-1) rotates -45 degrees.
            if ((lstPositionCollider[i].y < lstPositionCollider[i + 1].y && lstPositionCollider[i].x > lstPositionCollider[i + 1].x)
                || (lstPositionCollider[i + 1].y < lstPositionCollider[i].y && lstPositionCollider[i + 1].x > lstPositionCollider[i].x)) {
                angle *= -1;
            }
            angle = (Mathf.Rad2Deg * Mathf.Atan(angle));                                                                                           //Rotation
            bc.transform.Rotate(0, 0, angle);
            lstCollider.Add(bc.gameObject);
        }
    }
    public void TouchUp() {
        if (!mIsTouchDown) {
            return;
        }
        if (Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled) {
            // Moving to LayerLine puts the finished line in mLayerMaskTotal, so later strokes
            // treat it as an obstacle.
            mLine.layer = GameConfig.LayerLine;
            AddBoxCollder();
            mIsTouchDown = false;
            magnif.Stop();
            mRig.bodyType = RigidbodyType2D.Dynamic;
            // From level 81 on, released lines fall upward, below it downward. This matches the
            // water effect InitLevel enables from the same level.
            if(GameManager.Instance.level >= 81) {
                mRig.gravityScale = -1;
            } else {
                mRig.gravityScale = 1;
            }
            // A stroke counts toward the result's line total only if it has at least three
            // vertices, although shorter ones still become physics bodies.
            if(mIndexLine >= 3) {
                GameManager.Instance.totalLine += 1;
            }
            mIndexLine = 0;
            lstPositionTouch.Clear();
            // Drawing the first line in level 2 hides that level's tutorial.
            if (GameManager.Instance.level == 2) {
                GameManager.Instance.levelCurrent.SetActiveTutor(false);
            }
            Time.timeScale = 1;
        }
    }

    public void ResetAllLine() {
        for (int i = 0; i < lstCollider.Count; i ++) {
            // Colliders are children of the lines, so they are moved back under the pool before
            // being despawned. Otherwise they would go along with their parent line below.
            lstCollider[i].transform.SetParent(PoolManager.Pools["Pool"].transform);
            PoolManager.Pools["Pool"].Despawn(lstCollider[i].transform);
        }
        for (int i = 0; i < lstLine.Count; i++) {
            // Clearing the vertices keeps a reused pooled line from showing its old drawing.
            lstLine[i].GetComponent<LineRenderer>().numPositions = 0;
            PoolManager.Pools["Pool"].Despawn(lstLine[i].transform);
            lstLine[i].gameObject.SetActive(false);
        }
        lstLine.Clear();
        lstCollider.Clear();
    }
}
