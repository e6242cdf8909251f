using UnityEngine;

public class TrailController : MonoBehaviour
{
    public TrailRenderer trail;
    protected float trailTime;
    protected float timer;
    [Header("Width Management")]
    public bool scalesWithBullet;
    protected float baseWidth = 1.0f;
    [Range(0.01f, 5f)]
    public float trailTimeCoefficient = 1.0f;
    public bool managesEndTime = true;

    // Use this for initialization
    void Start()
    {
        trailTime = trail.time;
        // The trail starts short at 0.25 s and grows from there in Update.
        trail.time = .25f;

        baseWidth = trail.startWidth;
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime * trailTimeCoefficient;
        
        //Adds .25 seconds to the total trail life
        trail.time = timer + .25f;

        if(scalesWithBullet && transform.parent != null)
        {
            // Width tracks the parent's x scale relative to the width captured at Start.
            trail.startWidth = baseWidth * transform.parent.localScale.x;
        }
    }
}
