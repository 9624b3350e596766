/*
 * Runs the tilt-to-aim plugging game. While Aiming, Update turns rotatingPiece from the
 * accelerometer or the A and D keys, and a jolt, Space or overrideWin switches to Inserting and
 * starts InsertPlug. That coroutine moves the plug between three marker objects and judges the aim
 * by how far rot is from a multiple of 360 degrees, compared with varianceToWin. It then plays the
 * hit or miss feedback, fires the static events and returns to Aiming, re-randomizing the socket
 * on a hit or widening the tolerance on a miss. UpgradeToGold, wired to a Hud event, swaps the
 * texture and raises the tolerance.
 */
using UnityEngine;
using System.Collections;

public class UsbController : MonoBehaviour
{
    public enum State { Aiming, Inserting, Ads, Win };

    public static UsbController instance;

    public GameObject usbSocket;
    public GameObject rotatingPiece;

    public GameObject usbStartPos, usbAtPlugPos, usbInsertedPos;

    public Light greenLight;
    public AudioSource usbSuccessSound, usbFailSound;
    public Renderer usbRenderer;
    public Texture2D goldTexture;

    private State state;

    private float rot;

    /// <summary>
    /// Angular tolerance in degrees for a hit; it grows on misses toward varianceCap and falls back
    /// to defaultVarianceToWin after each hit.
    /// </summary>
    private float varianceToWin = .5f;
    private float varianceCap = 2.5f;
    private float defaultVarianceToWin = .5f;
    private float goldBoostFactor = 1.01f;

    private int timesRandomizedRotation;
    private int failsInARow;

    private Vector3 camStartLocalPos;

    [HideInInspector]
    public bool overrideWin = false;

    /// <summary>
    /// Initialized to empty lambdas so the calls in InsertPlug work with no subscribers.
    /// </summary>
    public static System.Action OnSuccessfulInsertion = () => { };
    public static System.Action OnFailedInsertion = () => { };

    public static System.Action AfterSuccessfulInsertion = () => { };
    public static System.Action AfterFailedInsertion = () => { };

    void Awake()
    {
        greenLight.enabled = false;
        usbRenderer.enabled = false;
        instance = this;
        Hud.OnGoldPlatedBought += UpgradeToGold;
        StartCoroutine( EnableRenderer() );
        camStartLocalPos = Camera.main.transform.localPosition;
    }

    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        gameObject.transform.position = usbStartPos.transform.position;

        if (Debug.isDebugBuild)
        {
            Debug.Log("Dev build - should be easy to get in!");
            // Dev builds get a 4-degree tolerance with a cap equal to it, so misses never widen
            // it.
            varianceToWin = 4f;
            defaultVarianceToWin = 4f;
            varianceCap = 4f;
        }
    }

    IEnumerator EnableRenderer()
    {
        yield return null;
        yield return null;
        usbRenderer.enabled = true;
    }

    void UpgradeToGold()
    {
        usbRenderer.material.mainTexture = goldTexture;
        // For example, 0.5 becomes 0.505. The default takes whatever varianceToWin holds at that
        // moment, so later hits reset to that value.
        varianceToWin *= goldBoostFactor;
        defaultVarianceToWin = varianceToWin;
    }

    public void SetState(State newState)
    {
        state = newState;
    }

    void Update()
    {
        // Only Aiming reads input; every other state leaves the plug to InsertPlug, so no second
        // insertion starts until it sets Aiming again.
        switch(state)
        {
            case State.Aiming:
                UpdateAim();
                CheckForInsertionMotion();
                break;
            case State.Inserting:
                break;
        }
    }

    void UpdateAim()
    {
        // Tilt is scaled by frame time, so accel.x 0.2 at 60 fps adds about 1.67 degrees per
        // frame, while A and D add one degree per frame whatever the frame rate.
        rot += Input.acceleration.x * Time.deltaTime * 500;

        if(Input.GetKey(KeyCode.A))
        {
            rot--;
        }

        if (Input.GetKey(KeyCode.D))
        {
            rot++;
        }

        rotatingPiece.transform.localRotation = Quaternion.AngleAxis(rot, Vector3.back);
    }

    void CheckForInsertionMotion()
    {
        Vector3 accel = Input.acceleration;

        // The state switches at once, so the next Update skips this check and one gesture starts
        // InsertPlug only once.
        if (accel.y > .9f || accel.z < -1.9f || Input.GetKeyDown(KeyCode.Space) || overrideWin)
        {
            state = State.Inserting;
            StartCoroutine("InsertPlug");
        }
    }

    IEnumerator InsertPlug()
    {
        yield return StartCoroutine(TweenUsb(usbStartPos, usbAtPlugPos, .8f, TweenFuncs.EaseIn));

        // The remainder keeps the sign of rot, so Abs makes -0.3 and 0.3 count alike; 359.8 is
        // 0.2 off the other way.
        float modRot = Mathf.Abs(rot % 360f);
        // With rot = -721.3 the remainder is -1.3, giving a distance of 1.3, which is a miss at
        // the default 0.5 tolerance.
        modRot = Mathf.Min(modRot, 360f - modRot);
        bool success = modRot < varianceToWin;

        // overrideWin forces a single hit and clears itself.
        if (overrideWin)
        {
            success = true;
            overrideWin = false;
        }

        if (success)
        {
            yield return StartCoroutine(TweenUsb(usbAtPlugPos, usbInsertedPos, .8f));
            usbSuccessSound.Play();
            Stats.TotalHits++;
            OnSuccessfulInsertion();
            greenLight.enabled = true;
            yield return new WaitForSeconds(.8f);

            greenLight.enabled = false;
            yield return StartCoroutine(TweenUsb(usbInsertedPos, usbAtPlugPos, .8f));
        }
        else
        {
            usbFailSound.Play();
            yield return StartCoroutine(ShakeScreen(.1f));
            Stats.TotalMisses++;
            OnFailedInsertion();
        }

        // Both branches end at usbAtPlugPos and retract from there before control returns to
        // aiming.
        yield return StartCoroutine(TweenUsb(usbAtPlugPos, usbStartPos, .8f));
        state = State.Aiming;


        if (success)
        {
            Vector3 euler = usbSocket.transform.localRotation.eulerAngles;

            timesRandomizedRotation++;
            // The spread grows by 30 degrees per hit and caps at ±180 from the sixth hit on: the
            // first hit allows ±30, the third ±90.
            float rangeInDeg = 30f * Mathf.Min(timesRandomizedRotation, 6);
            float randomRot = UnityEngine.Random.Range(-rangeInDeg, rangeInDeg);
            float previous = euler.z;
            euler.z = randomRot;

            usbSocket.transform.localRotation = Quaternion.Euler(euler);

            // Shifts rot by the socket's change so the player has to re-aim: moving the socket
            // from 0 to 40 adds 40 to rot. eulerAngles reports 0 to 360, so a previous -40 reads
            // 320 and the shift is off by 360, which the modulo in the hit test ignores.
            rot -= (previous - randomRot);

            AfterSuccessfulInsertion();
            Hud.instance.ShowShare();

            failsInARow = 0;
            varianceToWin = defaultVarianceToWin;
        }
        else
        {
            failsInARow++;
            AfterFailedInsertion();

            if (varianceToWin < varianceCap)
            {
                // Each miss widens the tolerance by 5%, checked before multiplying, so it can step
                // just past the cap: 2.4 becomes 2.52 and then stops.
                varianceToWin *= 1.05f;
            }
        }
    }

    /// <summary>
    /// Lerps between the markers' current positions using eased normalized time. It reads
    /// Time.time, so it stalls while Time.timeScale is 0, and each following tween starts from its
    /// own from marker.
    /// </summary>
    IEnumerator TweenUsb(GameObject from, GameObject to, float duration, System.Func<float, float> tweenFunc = null)
    {
        if(tweenFunc == null)
        {
            tweenFunc = TweenFuncs.Linear;
        }

        float start = Time.time;
        while (Time.time - start < duration)
        {
            float normalizedTimePassed = (Time.time - start) / duration;
            gameObject.transform.position = Vector3.Lerp(from.transform.position, to.transform.position, tweenFunc(normalizedTimePassed));
            yield return null;
        }
    }

    /// <summary>
    /// Offsets the camera each frame by up to 0.2 units within a circle around the position
    /// captured in Awake, then restores that position exactly.
    /// </summary>
    IEnumerator ShakeScreen(float duration)
    {
        float start = Time.time;
        while (Time.time - start < duration)
        {
            Vector2 rand = Random.insideUnitCircle * .2f;
            Camera.main.transform.localPosition = new Vector3(camStartLocalPos.x + rand.x, camStartLocalPos.y + rand.y, camStartLocalPos.z);
            yield return null;
        }
        Camera.main.transform.localPosition = camStartLocalPos;
    }
}
