/*
 * Creates an object pool for each egg kind that the level model gives a positive weight, finding
 * its template object by tag, and hands out pooled eggs by weighted random choice. Each pool it
 * creates goes into weightMap with its weight and into poolerMap under its tag. Callers can reach
 * a pool by tag or through the per-kind properties, which stay null for kinds with zero weight.
 * Subclasses override Start and Update and draw eggs through getEggObject. Destroy destroys every
 * object each pool reports and then clears the per-kind references.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class BaseLevelGenerator {

    /// <summary>
    /// One field per egg kind; each stays null unless the constructor found a positive weight for
    /// that kind or a caller set it through its property.
    /// </summary>
    protected ObjectPooler frankPooler, sammyPooler, bobPooler, lucyPooler, clarkPooler, valentinePooler, davePooler, willowPooler, tobyPooler, augustPooler, rudolphPooler;

    public ObjectPooler FrankPooler { get { return frankPooler; } set { frankPooler = value; } }
    public ObjectPooler SammyPooler { get { return sammyPooler; } set { sammyPooler = value; } }
    public ObjectPooler BobPooler { get { return bobPooler; } set { bobPooler = value; } }
    public ObjectPooler LucyPooler { get { return lucyPooler; } set { lucyPooler = value; } }
    public ObjectPooler ClarkPooler { get { return clarkPooler; } set { clarkPooler = value; } }
    public ObjectPooler DavePooler { get { return davePooler; } set { davePooler = value; } }
    public ObjectPooler ValentinePooler { get { return valentinePooler; } set { valentinePooler = value; } }
    public ObjectPooler WillowPooler { get { return willowPooler; } set { willowPooler = value; } }
    public ObjectPooler TobyPooler { get { return tobyPooler; } set { tobyPooler = value; } }
    public ObjectPooler AugustPooler { get { return augustPooler; } set { augustPooler = value; } }
    public ObjectPooler RudolphPooler { get { return rudolphPooler; } set { rudolphPooler = value; } }
    /// <summary>
    /// Upper bound of the random draw, copied from levelModel.TotalWeight rather than summed from
    /// weightMap.
    /// </summary>
    protected float totalWeight;
    /// <summary>
    /// Weight for each created pool; its keys are what getEggObject walks through.
    /// </summary>
    protected Dictionary<ObjectPooler, float> weightMap = new Dictionary<ObjectPooler, float>();
    /// <summary>
    /// Pool for each tag string, filled only for kinds with a positive weight.
    /// </summary>
    protected Dictionary<string, ObjectPooler> poolerMap = new Dictionary<string, ObjectPooler>();
	protected LevelModel levelModel;

	protected LevelGeneratorListener listener;

	/// <summary>
	/// Counts Lucy eggs handed out by getEggObject; it starts at zero and caps Lucy at one per
	/// generator.
	/// </summary>
	private int lucyGeneratorCount;

    /// <summary>
    /// Pools are built here, so the scene must already hold an object tagged for each weighted kind
    /// when a generator is created.
    /// </summary>
    public BaseLevelGenerator(LevelModel levelModel, LevelGeneratorListener listener) {
		this.levelModel = levelModel;
		this.listener = listener;
		lucyGeneratorCount = 0;

        InitEggPooler();
    }

    /// <summary>
    /// Kinds with weight zero or less get no pool, no weight entry and no tag entry; for the
    /// others, the same string is both the tag searched and the poolerMap key.
    /// </summary>
    void InitEggPooler() {
        totalWeight = levelModel.TotalWeight;

        if (levelModel.FrankWeight > 0) {
            frankPooler = new ObjectPooler(GameObject.FindGameObjectWithTag("Frank"), 10, true);
            weightMap.Add(frankPooler, levelModel.FrankWeight);
            poolerMap.Add("Frank", frankPooler);
        }

        if (levelModel.SammyWeight > 0) {
            sammyPooler = new ObjectPooler(GameObject.FindGameObjectWithTag("Sammy"), 10, true);
            weightMap.Add(sammyPooler, levelModel.SammyWeight);
            poolerMap.Add("Sammy", sammyPooler);
        }

        if (levelModel.BobWeight > 0) {
            bobPooler = new ObjectPooler(GameObject.FindGameObjectWithTag("Bob"), 10, true);
            weightMap.Add(bobPooler, levelModel.BobWeight);
            poolerMap.Add("Bob", bobPooler);
        }

        if (levelModel.LucyWeight > 0) {
            lucyPooler = new ObjectPooler(GameObject.FindGameObjectWithTag("Lucy"), 10, true);
            weightMap.Add(lucyPooler, levelModel.LucyWeight);
            poolerMap.Add("Lucy", lucyPooler);
        }

        if (levelModel.ClarkWeight > 0) {
            clarkPooler = new ObjectPooler(GameObject.FindGameObjectWithTag("Clark"), 10, true);
            weightMap.Add(clarkPooler, levelModel.ClarkWeight);
            poolerMap.Add("Clark", clarkPooler);
        }

        if (levelModel.ValentineWeight > 0) {
            valentinePooler = new ObjectPooler(GameObject.FindGameObjectWithTag("Valentine"), 10, true);
            weightMap.Add(valentinePooler, levelModel.ValentineWeight);
            poolerMap.Add("Valentine", valentinePooler);
        }

        if (levelModel.DaveWeight > 0) {
            davePooler = new ObjectPooler(GameObject.FindGameObjectWithTag("Dave"), 10, true);
            weightMap.Add(davePooler, levelModel.DaveWeight);
            poolerMap.Add("Dave", davePooler);
        }

        if (levelModel.WillowWeight > 0) {
            willowPooler = new ObjectPooler(GameObject.FindGameObjectWithTag("Willow"), 10, true);
            weightMap.Add(willowPooler, levelModel.WillowWeight);
            poolerMap.Add("Willow", willowPooler);
        }

        if (levelModel.TobyWeight > 0) {
            tobyPooler = new ObjectPooler(GameObject.FindGameObjectWithTag("Toby"), 10, true);
            weightMap.Add(tobyPooler, levelModel.TobyWeight);
            poolerMap.Add("Toby", tobyPooler);
        }

        if (levelModel.AugustWeight > 0) {
            augustPooler = new ObjectPooler(GameObject.FindGameObjectWithTag("August"), 10, true);
            weightMap.Add(augustPooler, levelModel.AugustWeight);
            poolerMap.Add("August", augustPooler);
        }

        if (levelModel.RudolphWeight > 0) {
            rudolphPooler = new ObjectPooler(GameObject.FindGameObjectWithTag("Rudolph"), 10, true);
            weightMap.Add(rudolphPooler, levelModel.RudolphWeight);
            poolerMap.Add("Rudolph", rudolphPooler);
        }
    }

    public virtual void Start() {}

	void RemoveAllObjects() {
		removeObjects(FrankPooler);
		removeObjects(SammyPooler);
		removeObjects(BobPooler);
		removeObjects(LucyPooler);
		removeObjects(ClarkPooler);
		removeObjects(DavePooler);
		removeObjects(ValentinePooler);
		removeObjects(WillowPooler);
		removeObjects(AugustPooler);
		removeObjects(TobyPooler);
		removeObjects(RudolphPooler);
	}

	/// <summary>
	/// Null pools are skipped, so kinds absent from the level need no special case; each object the
	/// pool lists is destroyed rather than deactivated.
	/// </summary>
	void removeObjects(ObjectPooler objectPooler) {
		if (objectPooler != null) {
			List<GameObject> objects = objectPooler.getAllGameObject();

			for(int i=0; i < objects.Count; i++){
				GameObject.Destroy(objects[i]);
			}
		}
	}

	/// <summary>
	/// The Dictionary indexer throws KeyNotFoundException for a tag whose kind had no positive
	/// weight, and RemoveObjects below does the same.
	/// </summary>
	public ObjectPooler GetObjectPoolerFromTag(string tag) {
		return poolerMap[tag];
	}

	public void RemoveObjects(string tag) {
		removeObjects(poolerMap[tag]);
	}

	/// <summary>
	/// Pooled objects are destroyed first, while the references are still set, and only then are
	/// the references nulled so later property reads see null.
	/// </summary>
	public void Destroy() {
		RemoveAllObjects();
		
		frankPooler = null;
		sammyPooler = null;
		bobPooler = null; 
		lucyPooler = null;
		clarkPooler = null;
		valentinePooler = null;
		davePooler = null;
		willowPooler = null;
		tobyPooler = null;
		augustPooler = null;
		rudolphPooler = null;
	}

    /// <summary>
    /// Draws a value from 0 to totalWeight and subtracts each pool's weight in the map's
    /// enumeration order until the value reaches zero or below; that pool supplies the egg.
    /// Example: with Frank 2 and Bob 3 in that order and a total of 5, a draw of 3.5 gives 3.5-2 =
    /// 1.5, still positive, then 1.5-3 = -1.5, which picks Bob. If the value never reaches zero,
    /// null is returned.
    /// </summary>
    protected GameObject getEggObject() {
        float value = Random.Range(0, totalWeight);

        foreach (ObjectPooler p in weightMap.Keys) {
            value -= weightMap[p];

            if (value <= 0) {
                // A draw that lands on Lucy after the first Lucy egg yields null rather than
                // falling through to another kind.
                if (p == lucyPooler) {
                    if (lucyGeneratorCount < 1) {
                        lucyGeneratorCount++;
                        return p.getPooledObject();
                    } else {
                        return null;
                    }
                } else {
                    return p.getPooledObject();
                }
            }
        }

        return null;
    }

    public virtual void Update() {}
}
