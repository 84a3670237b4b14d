/*
 * Runs one shakeable container, with two ways to detect a shake that both call Shake(): each frame
 * it compares the accelerometer against a low-pass baseline, and a coroutine watches for
 * alternating vertical swipes. Shake() records the gap since the previous shake into a five-slot
 * history. The average of that history drives fillRate, audio pitch, animator speeds and the UI.
 * FixedUpdate turns fillRate into net fill through AddShake, and when currShake reaches maxShake
 * the container locks, the combo grows and GameScene is told. While locked, nothing is detected or
 * filled until SetContainerLock(false); the SetMode family and SetSafeShake configure each round.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Shakeable : MonoBehaviour
{
    // Customizable Vars
    public float maxShake = 50f;
    public float defaultMaxShake = 50.0f;
    public float maxMaxShake = 100;
    public float minMaxShake = 20;

    public float maxShakeWorth = 5.0f;
    public float minShakeWorth = 1.0f;

    public float shakeIncrement = 1.0f;
    public float shakeMultiplier = 2.0f;
    public float shakeDecayTime = 1.0f;

    /// <summary>
    /// Last accepted signs per axis and for swipes: a new shake must have the opposite sign, so
    /// only alternating motion counts, and the starting value of 0 lets the first one pass in
    /// either direction.
    /// </summary>
    [SerializeField]
    private float lastShakeDirX;
    private float lastShakeDirY;
    private float lastSwipeDir;

    /// <summary>
    /// Bounds of the consistent-shaking band, compared in CheckShakeOk with
    /// deltaTimesLastShookAverage in seconds; normally full fill only happens inside it, and when
    /// safeShakeReversed is set only below safeShakeMin.
    /// </summary>
    public float safeShakeMin = 0.1f;
    public float safeShakeMax = 0.5f;

    public Transform progressBar;

    public float currShake = 0.0f;
    public float currShakeWorth = 0.0f;

    public float timeLastShook = 0.0f;
    public float timeLastLastShook = 0.0f;

    public bool consistentShakingEnabled = false;
    public bool safeShakeReversed = false;

    public float deltaTimesLastShookAverage = 0.0f;
    /// <summary>
    /// Gaps in seconds between recent shakes, newest at index 0; deltaTimesRecorded counts the
    /// filled slots up to 5, so early averages divide by the real count rather than by 5.
    /// </summary>
    public float[] deltaTimesLastShook = new float[5];
    public int deltaTimesRecorded = 0;

    public float depletionRate = 2.0f;
    public float depletionMultiplier = 1.0f;

    public float shakeThreshold = 1.0f;
    public float defaultShakeThreshold = 1.0f;
    public float minShakeThreshold = 0.5f;
    public float maxShakeThreshold = 2.5f;

    public Vector3 defaultScale = new Vector3(1.0f, 1.0f, 1.0f);
    public Vector3 maxScale = new Vector3(1.75f, 1.25f, 1.0f);
    public Vector3 minScale = new Vector3(0.5f, 0.5f, 1.0f);
    public float shakeDistance = 0.25f;

    private Vector3 actualScale;

    public bool locked = true;

    public AudioClip shakeSound;
    public AudioClip shakeMusic;

    private AudioSource al;

    public float difficultyThreshold = 10;
    public float currDifficulty = 0;

    public GameObject shakeConsistencyBar;
    public RectTransform dangerZone;
    public RectTransform safeZone;

    /// <summary>
    /// Cleared by Shake() and set again after 0.5 s without a shake in Update; RecordDeltaShake
    /// averages differently depending on it.
    /// </summary>
    private bool notShaking = true;

    public RectTransform arrow;

    public Camera mc;

    // Debug
    public bool showShakeDebug = false;
    public bool showShakeTimeDebug = false;
    public bool showSwipeDebug = false;
    public bool showDeltaShakeDebug = false;
    public bool showLowPassDebug = false;

    public Text containerWorth;

    // Call when scene starts
    void Start()
    {
        // Caches the scene scale so UpdateContainer can multiply its size factors against it.
        actualScale = this.transform.localScale;
        al = GetComponent<AudioSource>();
        startingPos = this.transform.position;
        if (!anim)
        {
            anim = GetComponent<Animator>();
        }
        if (!mc)
        {
            mc = Camera.main;
        }
        // The swipe detector runs as a coroutine for the component's lifetime, one pass per frame.
        StartCoroutine("CheckHorizontalSwipes");

        // Seeds the filter baseline with the current acceleration, so the filter starts from the
        // present tilt.
        InitializeLowPass();

        UpdateContainerWorth();

        UpdateShakeBar();

        RandomizeColor();
    }

    /// <summary>
    /// Fill per second before modifiers, recomputed by RecordDeltaShake from the average shake gap.
    /// </summary>
    public float fillRate = 0;

    private Vector3 startingPos;

    public Animator anim;

    public Transform comboBar;
    public Text comboText;

    /// <summary>
    /// comboMult grows by comboIncrement for each finished container, up to maxCombo, and drops
    /// back to 1 when its expiry window passes.
    /// </summary>
    public float comboMult = 1.0f;
    public float maxCombo = 5.0f;
    public float comboIncrement = 0.5f;
    public float comboExpiration = 0.25f;
    public float timeLastFinishedCan = 0.0f;
    public bool comboExpiryBasedOnCans = false;
	public bool comboExpiryBasedOnShake = true;
	public bool useCombo;

    public GameObject sunrays;
    public GameObject logosBG;
    private void Update()
    {
        if (!locked)
        {
            // Only accelerometer shakes are polled here; swipe shakes arrive from the coroutine.
            if (CheckShakeWithLowPass())
            {
                Shake();
            }

            // A smaller average gap means faster shaking and a higher pitch: an average of 0.2 s
            // gives 1.8 - 0.2 = 1.6.
            al.pitch = 1.8f - deltaTimesLastShookAverage;
            if (sunrays)
            {
                // Speed is (1 - average) * 4 but never below normal: an average of 0.2 gives 3.2,
                // and any average of 0.75 or more gives 1.
                sunrays.GetComponent<Animator>().speed = Mathf.Max(1.0f, (1.0f - deltaTimesLastShookAverage) * 4);
            }
            if (logosBG)
            {
                logosBG.GetComponent<Animator>().speed = Mathf.Max(1.0f, (1.0f - deltaTimesLastShookAverage) * 8);
            }
        }
        else
        {
            // When locked, the idle values apply only once shaking has stopped, so the effects of
            // the last shake keep running until the 0.5 s idle check below fires.
            if (notShaking)
            {
                al.pitch = 0.8f;
                if (sunrays)
                {
                    sunrays.GetComponent<Animator>().speed = 1.0f;
                }
                if (logosBG)
                {
                    logosBG.GetComponent<Animator>().speed = 1.0f;
                }
            }
        }

		// Shake-based expiry wins when both flags are set. With comboExpiration 0.25, a gap of
		// more than 0.25 s between shakes resets the combo; the can-based window shrinks as the
		// combo grows, for example 0.25 / 2 = 0.125 s at x2.
		if(comboExpiryBasedOnShake)
		{
	        if (timeLastShook + comboExpiration < Time.time)
	        {
	            ResetCombo();
	        }
		}
		else if(comboExpiryBasedOnCans)
		{
			if(timeLastFinishedCan + (comboExpiration / comboMult) < Time.time)
			{
				ResetCombo();
			}
		}

        UpdateComboBar();

        // The arrow slides right as shaking speeds up: 135.5 * (1 - 0.2) = 108.4 for a 0.2 s
        // average, and 0 once the average reaches 1.
        arrow.anchoredPosition = new Vector2(Mathf.Max(0.0f, 135.5f * (1 - deltaTimesLastShookAverage)), arrow.anchoredPosition.y);

        // After 0.5 s without a shake, a 1.0 s gap is recorded and timeLastShook moves to now, so
        // this repeats every 0.5 s and pulls the average toward slow while the player is idle.
        if (timeLastShook + 0.5f < Time.time)
        {
            notShaking = true;
            timeLastShook = Time.time;
            anim.speed = 1f;
            RecordDeltaShake(1.0f);
        }

        // Runs every frame so the multipliers follow the idle-decayed average, not just the moment
        // of a shake.
        CheckShakeOk();

        UpdateProgressBar();
    }

    /// <summary>
    /// Filter constants: the factor (1/30) / 1 ≈ 0.033 moves the baseline about 3% toward the raw
    /// reading on each frame with no shake.
    /// </summary>
    private float accelerometerUpdateInterval = 1.0f / 30.0f;
    private float lowPassKernelWidthInSeconds = 1.0f;
    private float lowPassFilterFactor;
    private Vector3 lowPassValue;
    private float shakeDetectionThreshold = 2.0f;

    private void FixedUpdate()
    {
        // Net change per fixed step. With fillRate 1, skin modifiers of 1, a 0.02 s step, combo x2
        // and consistent shaking off, the gain is 1 * 1 * 0.02 * 2 = 0.04 and the drain is 2 *
        // 0.02 * 1² = 0.04, so the level holds.
        float shakeAddAmt = fillRate * statsFromSkin.shakeModifier * Time.deltaTime * (useCombo ? comboMult : 1.0f) * (consistentShakingEnabled ? shakeMultiplier : 1.0f);
        // drainModifier and depletionMultiplier are multiplied and then squared, so the 2.0
        // slow-shaking penalty drains four times as fast.
        float depleteAmt = depletionRate * Time.deltaTime * Mathf.Pow(statsFromSkin.drainModifier * depletionMultiplier,2);
        // Locked containers neither fill nor drain, so a full container stays at maxShake.
        if (!locked)
        {
            AddShake(shakeAddAmt - depleteAmt);
        }
    }

    public ShakeStats statsFromSkin;
    bool CheckValidShake()
    {
        if (showShakeDebug)
        {
            Debug.Log("X Acceleration: " + Input.acceleration.x + "   Y Acceleration: " + Input.acceleration.y + "   Z Acceleration: " + Input.acceleration.z);
        }

        // Same dominant-axis, threshold and alternating-sign test as CheckShakeWithLowPass, but on
        // raw acceleration with no baseline, and it shares the same last-direction state.
        if (Mathf.Abs(Input.acceleration.y) > Mathf.Abs(Input.acceleration.x))
        {
            if (Mathf.Abs(Input.acceleration.y) > shakeThreshold)
            {
                if (Mathf.Sign(Input.acceleration.y) != lastShakeDirY)
                {
                    lastShakeDirY = Mathf.Sign(Input.acceleration.y);
                    return true;
                }
            }
        }
        else
        {
            if (Mathf.Abs(Input.acceleration.x) > shakeThreshold)
            {
                if (Mathf.Sign(Input.acceleration.x) != lastShakeDirX)
                {
                    lastShakeDirX = Mathf.Sign(Input.acceleration.x);
                    return true;
                }
            }
        }

        return false;
    }




    void ResetCombo()
    {
        this.comboMult = 1.0f;
    }

    void Deplete()
    {
        // A linear drain without the squaring used in FixedUpdate, clamped at zero.
        currShake -= depletionRate * Time.deltaTime * statsFromSkin.drainModifier * depletionMultiplier;
        if (currShake <= 0)
        {
            currShake = 0;
        }
    }

    void Shake()
    {
        // Marks shaking as active before recording, so RecordDeltaShake divides by the sample
        // count instead of taking the idle path.
        notShaking = false;
        if (showShakeTimeDebug)
        {
            Debug.Log("Time Last Shook: " + timeLastShook + "  Current Time: " + Time.time);
        }

        CheckShakeOk();

        // The gap is measured from the previous timeLastShook, which Update's idle check keeps
        // from growing much past 0.5 s.
        RecordDeltaShake(Time.time - timeLastShook);

        // Worth restarts at minShakeWorth after a pause longer than shakeDecayTime; otherwise it
        // climbs by shakeIncrement up to the cap, so with increment 1 and cap 5 it goes 4 → 5 → 5.
        if (timeLastShook + shakeDecayTime < Time.time)
        {
            currShakeWorth = minShakeWorth;
        }
        else
        {
            currShakeWorth += shakeIncrement;
        }

        if (currShakeWorth > maxShakeWorth)
        {
            currShakeWorth = maxShakeWorth;
        }
        
        timeLastLastShook = timeLastShook;
        timeLastShook = Time.time;

        shakeDistance *= -1;

        if (al)
        {
            al.PlayOneShot(shakeSound);
        }
    }

    void AddShake(float amt)
    {
        // Animator speed is (2 - average)³: 1 at a 1 s average, 3.375 at 0.5 s, and close to 8 for
        // very fast shaking.
        shakeDistance = 1 - deltaTimesLastShookAverage;
        anim.speed = Mathf.Pow(2.0f - deltaTimesLastShookAverage,3);
        currShake += amt;
        // Clamped at zero because the net amount is negative whenever drain outweighs fill.
        if(currShake <= 0)
        {
            currShake = 0;
        }
        // Reaching the cap finishes the container. It locks, which stops further fill and
        // detection, and the combo steps up by comboIncrement to at most maxCombo. GameScene then
        // gets the floored multiplier (2.5 → 2), or 1 when combos are off.
        if(currShake >= maxShake)
        {
            locked = true;
            currShake = maxShake;
            comboMult += comboIncrement;
            if (comboMult >= maxCombo)
            {
                comboMult = maxCombo;
            }
            if (!consistentShakingEnabled)
            {
                RandomizeColor();
            }
            // Starts both the can-based combo window and the combo bar's countdown.
            timeLastFinishedCan = Time.time;

			if (useCombo)
			{
				GameScene.instance.OnFinishShake(Mathf.FloorToInt(comboMult));
			}
			else
			{
				GameScene.instance.OnFinishShake(1);
			}
        }
    }

    public void ResetColor()
    {
    }

    public void PlayLoseAnimation()
    {
        anim.Play("Can Vibrate");
    }

    void UpdateContainer()
    {
        Vector3 newScale = new Vector3(1.0f, 1.0f, 1.0f);
        if (maxShake >= defaultMaxShake)
        {
            //Determine difference between default and actual based on max
            //Determine max scale difference
            //Scale new size difference
            newScale.y = defaultScale.y + (maxScale.y - defaultScale.y) * (maxShake / maxMaxShake);
        }
        else
        {
            newScale.y = minScale.y + (defaultScale.y - minScale.y) * (minMaxShake / maxShake);
        }

        if(maxShakeThreshold >= defaultShakeThreshold)
        {
            newScale.x = defaultScale.x + (maxScale.x - defaultScale.x) * (shakeThreshold / maxShakeThreshold);
        }
        else
        {
            newScale.x = minScale.x + (defaultScale.x - minScale.x) * (minShakeThreshold / shakeThreshold);
        }

        this.transform.localScale = new Vector3(newScale.x * actualScale.x, newScale.y * actualScale.y, 1.0f);
    }

    public void SetContainerLock(bool setLocked)
    {
        locked = setLocked;
    }

    
    void UpdateProgressBar()
    {
        // Bar width is the fill fraction, for example 30 / 50 = 0.6. The colour runs from (0.25,
        // 0.5, 0.75) at a 1 s average to white at about 0.06 s, where every channel reaches its
        // 1.0 cap.
        progressBar.localScale = new Vector3((currShake / maxShake), progressBar.localScale.y, 1.0f);

        progressBar.gameObject.GetComponent<Image>().color = new Color(Mathf.Min(1.0f,0.25f + (1.0f - deltaTimesLastShookAverage) * 0.8f), Mathf.Min(1.0f,0.5f + (1.0f - deltaTimesLastShookAverage) * 0.55f), Mathf.Min(1.0f,0.75f + (1.0f - deltaTimesLastShookAverage) * 0.3f));
    }

    public void RandomizeColor()
    {
    }

    void ResetToDefault()
    {
        // Restores the base size and threshold, then refreshes the volume label to match.
        maxShake = defaultMaxShake;
        shakeThreshold = defaultShakeThreshold;
		UpdateContainerWorth();
    }

    public void ResetContainer()
    {
        // Empties the fill without unlocking; the lock is cleared separately through
        // SetContainerLock.
        currShake = 0;
        anim.Play("Can Shake");
    }

    public void ResetShakeSpeed()
    {
        // Five 1.0 s entries overwrite the whole history, so either averaging path ends with an
        // average of 1 and a fillRate of 1.
        for(int i = 0; i < 5; i++)
        {
            RecordDeltaShake(1.0f);
        }
    }

    private void IncreaseDifficulty()
    {
    }

    public void RandomizeContainer()
    {
        do
        {
            maxShake = Random.Range(minMaxShake,maxMaxShake);
            shakeThreshold = Random.Range(minShakeThreshold,maxShakeThreshold);
        }
        while (maxShake * shakeThreshold <= currDifficulty + difficultyThreshold && maxShake * shakeThreshold > currDifficulty - difficultyThreshold);
    }

    public void SetBackToDefault()
    {
        SetMode(defaultMaxShake, 2.0f);
    }

    public void SetMode(float newMax, float depRate)
    {
        // The cap is scaled by the skin's volumeModifier (50 * 1.2 = 60), and the threshold always
        // returns to its default.
        maxShake = newMax * statsFromSkin.volumeModifier;
        depletionRate = depRate;
        shakeThreshold = defaultShakeThreshold;
    }

    public void SetTo10sMode()
    {
        SetMode(10.0f,2.0f);
    }

    public void SetToStrongmanMode()
    {
        // Sets the cap directly, without the skin volumeModifier that SetMode applies.
        maxShake = 1000.0f;
        depletionRate = 2.0f;
        shakeThreshold = defaultShakeThreshold;
    }

    public void SetToEnduranceMode()
    {
        maxShake = 250.0f;
        depletionRate = 0.5f;
        shakeThreshold = 1.0f;
    }

    public void SetMaxShake(float newMax)
    {
        maxShake = newMax;
    }
    public void SetDepletionRate(float newRate)
    {
        depletionRate = newRate;
    }
    public void SetShakeThreshold(float newThresh)
    {
        shakeThreshold = newThresh;
    }

    public void SetSafeShake(float min, float max)
    {
        // The two-argument form always clears the reversed flag; both forms refresh the bar so its
        // zones match the new band.
        safeShakeMax = max;
        safeShakeMin = min;
        safeShakeReversed = false;
        UpdateShakeBar();
    }

    public void SetSafeShake(float min, float max, bool reversed)
    {
        safeShakeMax = max;
        safeShakeMin = min;
        safeShakeReversed = reversed;
        UpdateShakeBar();
    }

    public bool CheckShakeOk()
    {
        // With consistent shaking on, the average gap picks the multipliers that FixedUpdate uses;
        // with the band 0.1–0.5 s, 0.7 is too slow (fill x0.75, drain x2), 0.05 is too fast (fill
        // x-1 so gains become losses, drain x1.5) unless reversed, and 0.3 is in band (x1 each) or
        // penalised when reversed. Returns true only in the normal-fill case and always when the
        // mode is off, where the multipliers keep their last values.
        if (consistentShakingEnabled)
        {
            if (deltaTimesLastShookAverage > safeShakeMax)
            {
                if (showDeltaShakeDebug)
                {
                    Debug.Log("Shaking too slowly... Shake Time Ave.: " + deltaTimesLastShookAverage);
                }
                depletionMultiplier = 2.0f;
                shakeMultiplier = 0.75f;
            }
            else if (deltaTimesLastShookAverage < safeShakeMin)
            {
                if (showDeltaShakeDebug)
                {
                    Debug.Log("Shaking too fast!!! Shake Time Ave.: " + deltaTimesLastShookAverage);
                }
                if (safeShakeReversed)
                {
                    shakeMultiplier = 1.0f;
                    depletionMultiplier = 1.0f;
                }
                else
                {
                    shakeMultiplier = -1.0f;
                    depletionMultiplier = 1.5f;
                }
            }
            else
            {
                if (showDeltaShakeDebug)
                {
                    Debug.Log("Great shaking! Shake Time Ave.: " + deltaTimesLastShookAverage);
                }
                if (safeShakeReversed)
                {
                    shakeMultiplier = -1.0f;
                    depletionMultiplier = 1.5f;
                }
                else
                {
                    shakeMultiplier = 1.0f;
                    depletionMultiplier = 1.0f;
                }
                return true;
            }
            return false;
        }
        return true;
    }

    public void RecordDeltaShake(float newDelta)
    {
        // Shifts the history one slot older, dropping index 4 and summing the shifted entries,
        // then adds the new gap at index 0; with gaps 0.3, 0.3 and 0.2 while shaking, the count is
        // 3 and the average is 0.8 / 3 ≈ 0.27.
        deltaTimesLastShookAverage = 0;
        for(int i = 4; i > 0; i--)
        {
            deltaTimesLastShook[i] = deltaTimesLastShook[i - 1];
            deltaTimesLastShookAverage += deltaTimesLastShook[i];
        }

        deltaTimesLastShook[0] = newDelta;
        deltaTimesLastShookAverage += deltaTimesLastShook[0];

        if (deltaTimesRecorded < 5)
        {
            deltaTimesRecorded++;
        }

        // While idle the sum is not divided: it gains one frame's deltaTime and is capped at 1, so
        // any idle sum of at least 1 reads as the slowest average.
        if (!notShaking)
        {
            deltaTimesLastShookAverage /= deltaTimesRecorded;
        }
        else
        {
            deltaTimesLastShookAverage += Time.deltaTime;
            deltaTimesLastShookAverage = Mathf.Min(1.0f,deltaTimesLastShookAverage);
        }

        // fillRate is (1 / average)^1.5: 1 at a 1 s average, about 2.83 at 0.5 s and 8 at 0.25 s.
        fillRate = Mathf.Pow((1.0f / deltaTimesLastShookAverage), 1.5f);
    }

    /// <summary>
    /// minSwipeDist is compared with touch movement in screen pixels.
    /// </summary>
    public float maxSwipeTime = 0.5f;
    public float minSwipeDist = 0.5f;
    private float swipeDecayTime = 1.0f;
    bool couldBeSwipe = false;
    Vector2 startPos;
    float swipeStartTime;
    bool swipeStartedMoving = false;
    
    IEnumerator CheckHorizontalSwipes()
    {
        if (showSwipeDebug)
        {
            Debug.Log("Checking for swipes...");
        }

        // Loops forever with one pass per frame, acting only while unlocked and with exactly one
        // finger down, so a multi-finger frame leaves the swipe state unchanged.
        while (true)
        {
            if (!locked)
            {
                if (Input.touchCount == 1)
                {
                    Touch touch = Input.touches[0];

                    switch (touch.phase)
                    {
                        case TouchPhase.Began:
                            {
                                // A new touch sets the start only if no swipe is being tracked;
                                // the Moved case then sets it again where movement begins.
                                if (!swipeStartedMoving)
                                {
                                    startPos = touch.position;
                                    swipeStartTime = Time.time;
                                    if (showSwipeDebug)
                                    {
                                        Debug.Log("Start of swipe?");
                                    }
                                }
                                break;
                            }
                        case TouchPhase.Moved:
                            {
                                if (!swipeStartedMoving)
                                {
                                    swipeStartedMoving = true;
                                    startPos = touch.position;
                                    swipeStartTime = Time.time;

                                    if (showSwipeDebug)
                                    {
                                        Debug.Log("Start of swipe?");
                                    }
                                }
                                break;
                            }
                        case TouchPhase.Ended:
                            {
                                // Lifting the finger clears the direction, so the next swipe
                                // counts in either direction.
                                swipeStartedMoving = false;


                                if (showSwipeDebug)
                                {
                                    Debug.Log("Swiping stopped.");
                                }

                                lastSwipeDir = 0;

                                break;
                            }
                    }

                    // Only vertical travel from the start point counts.
                    float currSwipeDist = Mathf.Abs(touch.position.y - startPos.y);


                    if (swipeStartedMoving)
                    {
                        if (currSwipeDist > minSwipeDist)
                        {
                            // A stroke counts once it passes minSwipeDist and goes the opposite
                            // way to the last counted one. Clearing swipeStartedMoving makes the
                            // next Moved frame take a new start, so one continuous up-and-down
                            // drag yields a shake per reversal.
                            if (Mathf.Sign(touch.position.y - startPos.y) != lastSwipeDir)
                            {
                                if (showSwipeDebug)
                                {
                                    Debug.Log("Swipe detected!");
                                }
                                lastSwipeDir = Mathf.Sign(touch.position.y - startPos.y);
                                swipeStartedMoving = false;
                                Shake();
                            }
                        }
                    }
                }
            }

            yield return null;
        }
    }

	public void UseCombo(bool use)
	{
		useCombo = use;
	}

    public void UpdateComboBar()
	{
		if(comboBar)
		{
            if (comboMult > 1)
            {
                if (comboExpiryBasedOnCans)
                {
                    comboBar.localScale = new Vector3(Mathf.Max(0.0f, ((comboExpiration / comboMult) - Mathf.Min((comboExpiration / comboMult), Time.time - timeLastFinishedCan)) / (comboExpiration / comboMult)), 1, 1);
                }
                else if (comboExpiryBasedOnShake)
                {
                    // Shows the time left in the expiry window as a fraction: with comboExpiration
                    // 0.25 and 0.1 s since the last shake, (0.25 - 0.1) / 0.25 = 0.6.
                    comboBar.localScale = new Vector3(Mathf.Max(0.0f, (comboExpiration - Mathf.Min(comboExpiration, Time.time - timeLastShook)) / comboExpiration), 1, 1);
                }
                else
                {
                    // With neither expiry mode, the bar shows the fractional part of the
                    // multiplier (2.5 → 0.5).
                    comboBar.localScale = new Vector3(Mathf.Max(0.0f, (comboMult - Mathf.Floor(comboMult)) / 1.0f), 1, 1);
                }
            }
            else
            {
                comboBar.localScale = new Vector3(0.0f, 1, 1);
            }
		}
		if(comboText)
		{
			comboText.text = "x" + comboMult.ToString("0");

			// The exact comparison holds at the top because AddShake clamps comboMult to maxCombo.
			if(comboMult == maxCombo)
			{
                comboText.color = Color.yellow;
			}
			else
			{
                comboText.color = Color.white;
			}
		}
    }



    private void InitializeLowPass()
    {
        // Per-frame blend factor: one 1/30 s sample over a 1 s kernel.
        lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds;
        shakeDetectionThreshold *= shakeDetectionThreshold;
        lowPassValue = Input.acceleration;

        Debug.Log("Low Pass: " + lowPassValue);
    }

    private bool CheckShakeWithLowPass()
    {
        Vector3 rawAcceleration = Input.acceleration;

        // Measured against the slowly following baseline, so a steady tilt is filtered out and
        // only sudden changes register.
        Vector3 diff = rawAcceleration - lowPassValue;

        if (Mathf.Abs(diff.y) > Mathf.Abs(diff.x))
        {
            if (Mathf.Abs(diff.y) > shakeThreshold)
            {
                if (Mathf.Sign(diff.y) != lastShakeDirY)
                {
                    lastShakeDirY = Mathf.Sign(diff.y);

                    // Returning here skips the baseline update, so the baseline moves only on
                    // frames with no detected shake.
                    return true;
                }
            }
        }
        else
        {
            if (Mathf.Abs(diff.x) > shakeThreshold)
            {
                if (Mathf.Sign(diff.x) != lastShakeDirX)
                {
                    lastShakeDirX = Mathf.Sign(diff.x);

                    return true;
                }
            }
        }

        lowPassValue = Vector3.Lerp(lowPassValue, rawAcceleration, lowPassFilterFactor);

        if (showLowPassDebug)
        {
            Debug.Log("Low Pass: " + lowPassValue);
        }

        return false;
    }

	public void UseConsistentShaking(bool use)
	{
		consistentShakingEnabled = use;
	}

	public void UpdateContainerWorth()
	{
		if (containerWorth)
		{
			// At 100 or more the cap is shown in litres with one decimal (250 → "2.5 L"); below
			// that it is multiplied by 10 and shown in millilitres (50 → "500 mL").
			if(maxShake >= 100)
			{
				containerWorth.text = (maxShake / 100.0f).ToString("0.0") + " L";
			}
			else
			{
				containerWorth.text = (maxShake * 10) + " mL";
			}
		}
	}

    public void UpdateShakeBar()
	{
		if(dangerZone)
		{
			// Zone widths come straight from the band values, so the bar reads the band on a 0–1 s
			// scale, and the zone colours swap when the band is reversed.
			dangerZone.localScale = new Vector3(safeShakeMin, 1, 1);
		}

		if(safeZone)
		{
            safeZone.localScale = new Vector3(safeShakeMax, 1, 1);
		}

		if(safeShakeReversed)
		{
			if(dangerZone) dangerZone.GetComponent<Image>().color = Color.green;
			if(safeZone) safeZone.GetComponent<Image>().color = Color.red;
		}
		else
		{
			if(dangerZone) dangerZone.GetComponent<Image>().color = Color.red;
			if(safeZone) safeZone.GetComponent<Image>().color = Color.green;
		}
		
	}
}
