/*
 * Drives one answer balloon: it shows and hides the sprite, text and shadow, pops on tap, and
 * animates the balloon. Update runs one movement state at a time. FlyIn eases toward a target and
 * then floats; FlyOut eases ten units upward, then stops and raises windup. Idle drifts and tilts
 * randomly around where the flight ended, and Static does nothing. A text fade can run alongside
 * any state. Pop plays a random sound, spawns a colored explosion, hides the balloon and passes
 * its answer to the popped callback.
 */
using UnityEngine;
using System;

public class BalloonController : MonoBehaviour
{ 
    private enum State
    {
        Static,
        Idle,
        FlyIn,
        FlyOut,
    }

    private const float TotalFadeTime = 3.0f;

    public GameObject textObject;
    public GameObject shadowObject;
    public AudioClip[] popSounds;
    public Sprite[] balloons;
    public GameObject explosionPrefab;
    public Item answer;
    /// <summary>
    /// Set by the owner and invoked from Pop with the stored answer, at most once per Show.
    /// </summary>
    public Action<Item> popped;
    /// <summary>
    /// Invoked when a FlyOut finishes.
    /// </summary>
    public Action windup;

    private BalloonColor color;
    private State state;
    private TextMesh textMesh;
    private TextMesh shadowMesh;
    /// <summary>
    /// Guards Pop against running twice. Show clears it, while Hide leaves it set.
    /// </summary>
    private bool isPopped = false;
    
    // fly animation
    private Vector3 startPosition;
    private Vector3 endPosition;
    private float elapsedFlyTime;
    private float totalFlyTime;

    // floating animation (idle)
    private Vector3 floatingInitialPosition;
    private Vector3 floatingStartPosition;
    private Vector3 floatingEndPosition;
    private float elapsedMoveTime;
    private float totalMoveTime;

    private Quaternion floatingStartAngle;
    private Quaternion floatingEndAngle;
    private float elapsedRotateTime;
    private float totalRotateTime;

    // fade animation
    private bool isTextFading = false;
    private float elapsedFadeTime = 0.0f;

    void Awake()
    {
        // Fetched in Awake, which runs before Start, so UpdateSortingOrder can use both meshes.
        textMesh = textObject.GetComponent<TextMesh>();
        shadowMesh = shadowObject.GetComponent<TextMesh>();
    }

    // Use this for initialization
    void Start()
    {
        UpdateSortingOrder();
    
        // There's a bug in Unity that causes the balloons to be different in size when
        // instantiated and scaled on iPad during the runtime.
        if (Utils.IsIpad())
        {
            // Example: a scale of 1 becomes 0.85 on every axis.
            var scale = new Vector3(transform.localScale.x * 0.85f, 
                transform.localScale.y * 0.85f,
                transform.localScale.z * 0.85f);

            transform.localScale = scale;
        }
    }

    void Update()
    {
        // Movement states exclude each other. The fade is checked separately, so text can fade
        // while the balloon moves or idles.
        if (state == State.FlyIn || state == State.FlyOut)
        {
            UpdateFlyAnimation();
        }
        else if (state == State.Idle)
        {
            UpdateIdleAnimation();
        }

        if (isTextFading == true)
            UpdateFadeAnimation();
    }

    private void UpdateFadeAnimation()
    {
        // Example: after 1.5 s the text alpha is 0.5 and the shadow alpha about 0.17. Past 3 s the
        // fade stops at the value it last set.
        if (elapsedFadeTime <= TotalFadeTime)
        {
            SetTextAlpha(1.0f - (elapsedFadeTime / TotalFadeTime));          
            elapsedFadeTime += Time.deltaTime;
        }
        else
        {
            isTextFading = false;
        }
    }

    // This method is used for perfoming primitive fly in/out animation
    private void UpdateFlyAnimation()
    {
        // Elapsed time is tested before it grows, and the finishing branch doesn't write
        // endPosition. The balloon therefore rests at the last interpolated point, close to the
        // target.
        if (elapsedFlyTime <= totalFlyTime)
        {
            var t = 0.0f;

            // Halfway through, ease-out gives t = 0.75 and ease-in gives t = 0.25.
            if (state == State.FlyIn)
            {
                // (-x * (x - 2)) -- ease out quad function
                t = -(elapsedFlyTime / totalFlyTime) * (elapsedFlyTime / totalFlyTime - 2);
            }
            else if (state == State.FlyOut)
            {
                // (x^2) -- ease in quad function
                t = (elapsedFlyTime / totalFlyTime) * (elapsedFlyTime / totalFlyTime);
            }
            
            transform.position = Vector3.Lerp(startPosition, endPosition, t);

            elapsedFlyTime += Time.deltaTime;
        }
        else
        {   
            if (state == State.FlyIn)
                state = State.Idle;
            else
            {
                state = State.Static;

                if (windup != null)
                    windup();
            }

            // Floating is anchored at the landing point. After FlyOut it is prepared but only
            // plays if the state later becomes Idle.
            floatingInitialPosition = transform.position;
            GenerateFloatMoveAnimation();
            GenerateFloatRotateAnimation();
        }
    }

    private void UpdateIdleAnimation()
    {
        // update position
        if (elapsedMoveTime <= totalMoveTime)
        {
            // Position and rotation run on separate random timers, so drift and tilt fall out of
            // step.
            transform.position = Vector3.Lerp(floatingStartPosition,
                floatingEndPosition, elapsedMoveTime / totalMoveTime);

            elapsedMoveTime += Time.deltaTime;
        }
        else
        {
            // A new leg starts from the current position, so consecutive legs join without a jump.
            GenerateFloatMoveAnimation();
        }

        // update angle
        if (elapsedRotateTime <= totalRotateTime)
        {
            transform.rotation = Quaternion.Slerp(floatingStartAngle,
                floatingEndAngle, elapsedRotateTime / totalRotateTime);

            elapsedRotateTime += Time.deltaTime;
        }
        else
        {
            GenerateFloatRotateAnimation();
        }
    }

    private void GenerateFloatMoveAnimation()
    {
        elapsedMoveTime = 0.0f;
        totalMoveTime = UnityEngine.Random.value * 2 + 2; // from 2 to 4 seconds
        floatingStartPosition = transform.position;

        // Targets are offset from the anchor, not from the last target, so drift stays within 0.15
        // of where the flight ended. Only x and y are set; z keeps its previous value.
        floatingEndPosition.x = floatingInitialPosition.x + UnityEngine.Random.Range(-0.15f, 0.15f);
        floatingEndPosition.y = floatingInitialPosition.y + UnityEngine.Random.Range(-0.15f, 0.15f);
    }

    private void GenerateFloatRotateAnimation()
    {
        elapsedRotateTime = 0.0f;
        totalRotateTime = UnityEngine.Random.value * 3 + 3; // from 3 to 6 seconds
        floatingStartAngle = transform.rotation;

        // Range with integers excludes its maximum, so the tilt is a whole number of degrees from
        // -5 to 4.
        floatingEndAngle = Quaternion.Euler(0, 0, UnityEngine.Random.Range(-5, 5));
    }

    void OnMouseUpAsButton()
    {
        // Fires when a click or touch is released over this object's collider, which Hide
        // disables.
        Pop();
    }

    // Update sorting order of the balloon and its texts
    // according to balloon's color value
    void UpdateSortingOrder()
    {
        // Example: a color with value 3 gives order 30 to the balloon, 31 to the shadow and 32 to
        // the text. Text draws above shadow, and balloons of different colors never interleave
        // their layers.
        var coefficient = (int) color;
        var order = coefficient * 10;
        renderer.sortingOrder = order;
        textMesh.renderer.sortingLayerName = renderer.sortingLayerName;
        textMesh.renderer.sortingOrder = order + 2;
        shadowMesh.renderer.sortingLayerName = renderer.sortingLayerName;
        shadowMesh.renderer.sortingOrder = order + 1;        
    }

    // Play 'popping' sound randomly
    void PlayPopSound()
    {
        // With an empty list there is no sound; otherwise each pop picks a clip at random.
        if (popSounds.Length > 0)
        {
            audio.clip = popSounds[UnityEngine.Random.Range(0, popSounds.Length)];
            audio.Play();
        }
    }

    void SpawnExplosion()
    {
        var explosionObject = Instantiate(explosionPrefab, transform.position, transform.rotation) as GameObject;
        var explosionController = explosionObject.GetComponent<ExplosionController>();
        explosionController.SetColor(color);
    }

    void RestoreText()
    {
        isTextFading = false;
        SetTextAlpha(1.0f);
    }

    void SetTextAlpha(float alpha)
    {
        var color = textMesh.color;
        color.a = alpha;
        textMesh.color = color;

        // Also it occurs that the shadow's alpha values are too high to look good
        var shadowColor = shadowMesh.color;

        // At full alpha the shadow is fully opaque too. During a fade it stays at a third of the
        // text alpha.
        if (alpha < 1.0f)
            shadowColor.a = alpha / 3.0f;
        else
            shadowColor.a = alpha;

        shadowMesh.color = shadowColor;
    }    

    // Public methods section

    public void Show()
    {
        // Re-enables clicks and drawing and clears isPopped, so a popped balloon can be used
        // again.
        collider2D.enabled = true;
        renderer.enabled = true;
        textMesh.renderer.enabled = true;
        shadowMesh.renderer.enabled = true;
        isPopped = false;
    }

    public void Hide()
    {
        collider2D.enabled = false; // this fixes bug that allows to click invisible balloons
        renderer.enabled = false;
        textMesh.renderer.enabled = false;
        shadowMesh.renderer.enabled = false;
    }

    public void FadeText()
    {
        isTextFading = true;
        // Resets elapsed time, so a second call starts again from full opacity.
        elapsedFadeTime = 0.0f;
    }

    public void Wind()
    {
        // Leaves over 8 seconds, then turns Static and calls windup.
        FlyOut(8.0f);
    }

    public void FlyIn(Vector3 targetPosition, float time)
    {
        startPosition = transform.position;
        endPosition = targetPosition;
        totalFlyTime = time;
        elapsedFlyTime = 0.0f;
        state = State.FlyIn;
    }

    public void FlyOut(float time)
    {
        startPosition = transform.position;
        // Always rises 10 units straight up from the current position.
        endPosition = startPosition + new Vector3(0.0f, 10.0f, 0.0f);
        totalFlyTime = time;
        elapsedFlyTime = 0.0f;
        state = State.FlyOut;
    }

    public void Pop()
    {
        if (isPopped) // already popped
            return;

        // Set before the callback, so handlers that query IsPopped see this balloon as popped.
        isPopped = true;
        PlayPopSound();
        SpawnExplosion();
        // Hiding disables the collider, so further taps don't reach Pop.
        Hide();

        if (popped != null)
            popped(answer);
    }

    public bool IsPopped()
    {
        return isPopped;
    }

    public void SetColor(BalloonColor newColor)
    {
        // The balloons sprite array must be ordered like BalloonColor, since the enum value
        // indexes it.
        color = newColor;
        (renderer as SpriteRenderer).sprite = balloons[(int) newColor];
    }

    public void SetText(string text)
    {
        // Resets any fade, so a reused balloon shows its text at full opacity.
        RestoreText(); // to refresh text color before a new level showed

        textMesh.text = text;
        shadowMesh.text = text;        
    }
}
