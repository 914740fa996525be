/*
 * Moves a camera rig through its Rigidbody2D using the Move action, zooms the child camera with
 * Scroll, and on SunTzu plays a sound and shows two objects. Move callbacks store input in
 * moveDir, and FixedUpdate applies it each physics step while clamping the rig inside bounds that
 * widen or shrink with zoom. Two one-shot handlers set tutorial flags and then unsubscribe
 * themselves.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class CamMove : MonoBehaviour
{
    private PlayerInput _playerInput;
    private Vector3 moveDir;
    private Rigidbody2D rb;
    public float moveSpeed;
    private Camera cam;
    public int minOrthographicSize = 3;
    public int maxOrthographicSize = 10;
    public GameObject maoZedong;
    public GameObject shanghaiStockExchange;
    public Vector2 xBoundries;
    public Vector2 yBoundries;
    private Tutorial _tutorial;


    void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        _playerInput = GetComponent<PlayerInput>();
        _playerInput.actions["Move"].performed += ctx => moveDir = ctx.ReadValue<Vector2>();
        _playerInput.actions["Move"].canceled += ctx => moveDir = Vector2.zero;
    }

    void Start()
    {
        _tutorial = FindFirstObjectByType<Tutorial>();
        cam = transform.GetChild(0).GetComponent<Camera>();
        // Scroll handlers run in the order they were added: first subtract half the scroll y, then
        // clamp. For example, size 5 with a scroll y of 120 gives -55, which is clamped to 3.
        _playerInput.actions["Scroll"].performed += ctx => cam.orthographicSize -= ctx.ReadValue<Vector2>().y * 0.5f;
        _playerInput.actions["Scroll"].performed += ctx => cam.orthographicSize = Mathf.Clamp(cam.orthographicSize, minOrthographicSize,  maxOrthographicSize);
        _playerInput.actions["SunTzu"].started += ctx => AudioManager.instance.PlayRobotSound();
        _playerInput.actions["SunTzu"].started += ctx => maoZedong.SetActive(true);
        _playerInput.actions["SunTzu"].started += ctx => shanghaiStockExchange.SetActive(true);
        _playerInput.actions["SunTzu"].started += SetPressedE;
        _playerInput.actions["Move"].canceled += SetMove;
    }

    /// <summary>
    /// Fires on the first Move release only, because it removes itself.
    /// </summary>
    private void SetMove(InputAction.CallbackContext context)
    {
        _tutorial.moved = true;
        _playerInput.actions["Move"].canceled -= SetMove;
    }

    private void SetPressedE(InputAction.CallbackContext context)
    {
        _tutorial.pressedE = true;
        _playerInput.actions["SunTzu"].started -= SetPressedE;
    }

    void FixedUpdate()
    {
        // Margins grow with orthographicSize. With size 4 and xBoundries (0, 20), x is kept in [6,
        // 22]; y uses 0.75 × size from each side.
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, xBoundries.x + 1.5f * cam.orthographicSize, xBoundries.y + 0.5f * cam.orthographicSize),
            Mathf.Clamp(transform.position.y, yBoundries.x + 0.75f * cam.orthographicSize, yBoundries.y - 0.75f*cam.orthographicSize), 0);
        // Speed scales with zoom, so a zoomed-out view pans across more world per second.
        rb.linearVelocity = moveDir * moveSpeed * cam.orthographicSize;
    }
}
