/*
 * A bullet that grows into a four-part chain on its first update by spawning three more copies
 * behind itself. Every part keeps a list of the chain's controllers, and a part's index in its own
 * list is its rank. The part at index 0 leads: it weaves sideways along an animation curve while
 * moving forward. Each other part moves toward the part one index ahead of it, and removing dead
 * parts from the lists moves the rest up the chain.
 */
using System.Collections.Generic;
using UnityEngine;

public class WigglerBulletController : BulletController
{
    [Header("Wave Properties")]
    public AnimationCurve sineCurve;
    protected float sineTimer = 0f;

    [Header("Wiggler Prefabs")]
    public List<GameObject> wigglerBulletPrefabs = new List<GameObject>();

    /// <summary>
    /// The spawned copies have this cleared, so only the first bullet spawns a chain.
    /// </summary>
    protected bool firstUpdate = true;

    public List<WigglerBulletController> controllersInWiggler = new List<WigglerBulletController>();

    private void FirstUpdate()
    {
        firstUpdate = false;
        controllersInWiggler.Add(this);
        // Spawn in Wiggler
        GameObject secondWiggler = Object.Instantiate(wigglerBulletPrefabs[1], transform.position - Vector3.forward, transform.rotation);
        // The copies are placed 1, 2 and 3 units back along world Z and are added in that order,
        // so their list index matches their place in the chain.
        controllersInWiggler.Add(secondWiggler.GetComponent<WigglerBulletController>());
        secondWiggler.GetComponent<WigglerBulletController>().firstUpdate = false;
        GameObject thirdWiggler = Object.Instantiate(wigglerBulletPrefabs[2], transform.position - 2 * Vector3.forward, transform.rotation);
        controllersInWiggler.Add(thirdWiggler.GetComponent<WigglerBulletController>());
        thirdWiggler.GetComponent<WigglerBulletController>().firstUpdate = false;
        GameObject fourthWiggler = Object.Instantiate(wigglerBulletPrefabs[3], transform.position - 3 * Vector3.forward, transform.rotation);
        controllersInWiggler.Add(fourthWiggler.GetComponent<WigglerBulletController>());
        fourthWiggler.GetComponent<WigglerBulletController>().firstUpdate = false;

        // Appends this bullet's list, with itself first, to each copy's list, giving the copies
        // the same order of parts.
        for (int i = 0; i < controllersInWiggler.Count; i++)
        {
            controllersInWiggler[1].controllersInWiggler.Add(controllersInWiggler[i]);
            controllersInWiggler[2].controllersInWiggler.Add(controllersInWiggler[i]);
            controllersInWiggler[3].controllersInWiggler.Add(controllersInWiggler[i]);
        }
        
    }

    // Update is called once per frame
    protected override void Update()
    {
        if (firstUpdate)
        {
            FirstUpdate();

        }
        
        base.Update();
    }

    protected override void Move()
    {
        // A destroyed Unity object compares equal to null, so dropping it lets the next part
        // become the lead.
        if (controllersInWiggler[0] == null)
        {
            controllersInWiggler.RemoveAt(0);
        }
        sineTimer += Time.deltaTime;
        if (IsLeadWiggler())
        {
            // The sideways offset is scaled by the curve's value at the part's elapsed time, so
            // the curve sets the shape of the weave.
            transform.Translate(transform.right * Time.deltaTime * speed * sineCurve.Evaluate(sineTimer), Space.World);
            transform.Translate(Vector3.forward * Time.deltaTime * speed);
          
        }
        else
        {

            // Each frame the part closes a share of the gap equal to deltaTime, so at 0.02 s per
            // frame a 1-unit gap shrinks by 0.02 units.
            transform.Translate((WigglerThisOneFollows().transform.position - transform.position) * Time.deltaTime, Space.World);
        }
    }

    protected GameObject WigglerThisOneFollows()
    {
        if (IsLeadWiggler())
        {
            return null;
        }
        else
        {
            return controllersInWiggler[ThisWigglersRank() - 1].gameObject;
        }
    }

    protected bool IsLeadWiggler()
    {
        return this == controllersInWiggler[0];
    }

    /// <summary>
    /// Returns the index of this part in its own list, or 0 if it is not found.
    /// </summary>
    protected int ThisWigglersRank()
    {
        for (int i = 0; i < controllersInWiggler.Count; i++)
        {
            if (this.gameObject == controllersInWiggler[i].gameObject)
            {
                return i;
            }
        }
        return 0;
    }

    public override void Die()
    {
        // Removes itself from every member's list, including its own, so the survivors close up
        // the chain. Walking backwards, its own list shrinking skips no member.
        for (int i = controllersInWiggler.Count - 1; i >= 0; i--)
        {
            if (controllersInWiggler[i].controllersInWiggler.Contains(this))
            {
                controllersInWiggler[i].controllersInWiggler.Remove(this);
            }
        }
        base.Die();
    }
}
