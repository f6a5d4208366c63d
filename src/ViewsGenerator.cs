/*
 * Places scenery objects around this generator, using the ViewGeneratorConfig components on the
 * same object. It runs each LateUpdate while the component is enabled. Each try picks a random
 * config and a random offset within that config's range. The try is dropped if the spot is too
 * close to the last spawn of any kind, or too close to where the generator stood at this kind's
 * last spawn. A spawn that is accepted resets the timer and draws the next interval. It then
 * reuses an inactive pooled object, or creates one with a RecycleDistanceItem that turns it off
 * once it is beyond recycleDistance from the player.
 */
using FluffyUnderware.Curvy;
using UnityEngine;

/// <summary>
/// One kind of spawnable scenery, with its own spacing, interval range and offset range.
/// LastGeneratedPosition stores the generator's position, not the object's, at this kind's last
/// spawn.
/// </summary>
public class ViewGeneratorConfig:MonoBehaviour
{
    [SerializeField] public GameObject prefab;
    [SerializeField] public float minViewDistance;
    [SerializeField] public RangeFloatSerializable generateTimeInterval;
    [SerializeField] public Vector3 positionAdditionStart;
    [SerializeField] public Vector3 positionAdditionEnd;

    public Vector3 LastGeneratedPosition { get; set; }
}
public class ViewsGenerator : MonoBehaviour, ItemPool<GameObject>.IsItemAvailable
{
    private ViewGeneratorConfig[] viewsPrefabs;

    [SerializeField] private float viewMinDistance;
    [SerializeField] private float recycleDistance = 240;
    private Vector3 lastViewPosition;
    private ItemPool<GameObject> viewsPool;
    private CurvySplineSegment lastCurvyPoint;
    private float generateViewTimer;
    private float nextGenerateTimeInterval = 1;

    private void Awake()
    {
        viewsPrefabs = GetComponents<ViewGeneratorConfig>();
        // The pool has one slot per config, and the slot index matches the config's index in
        // viewsPrefabs.
        viewsPool = new ItemPool<GameObject>(viewsPrefabs.Length, 10, this);

        foreach (var viewPrefab in viewsPrefabs)
        {
            viewPrefab.LastGeneratedPosition = transform.position;
        }
        lastViewPosition = transform.position;
    }

    private void Start()
    {
        GameController.Instance.onPlayerReady += OnPlayerReady;
    }


    public bool IsItemAvailable(GameObject item)
    {
        return !item.activeSelf;
    }

    public void StartGenerateViews()
    {
        // Turning the component on or off starts or stops LateUpdate, and with it the timed
        // generation.
        enabled = true;     
    }
    public void StopGenerateViews()
    {
        enabled = false;   
    }

    private void TryGenerateView()
    {
        generateViewTimer += Time.deltaTime;
        // A rejected try leaves the timer as it is, so the next frame tries again until a spot
        // passes the distance checks.
        if(generateViewTimer>= nextGenerateTimeInterval)
        {
            GenerateView();
        }
    }
    public void GenerateView()
    {
        int randomIndex = this.RandomRange(0, viewsPrefabs.Length);
        ViewGeneratorConfig randomViewConfig = viewsPrefabs[randomIndex];


        Vector3 additionPosition = new Vector3
        {
            x = this.RandomRange(randomViewConfig.positionAdditionStart.x,
                randomViewConfig.positionAdditionEnd.x),
            y = this.RandomRange(randomViewConfig.positionAdditionStart.y,
                randomViewConfig.positionAdditionEnd.y),
            z = this.RandomRange(randomViewConfig.positionAdditionStart.z,
                randomViewConfig.positionAdditionEnd.z),
        };
        Vector3 randomGenPosition = transform.position + additionPosition;



        // Example: with viewMinDistance 30, a spot 20 units from the last spawn is dropped.
        if (Vector3.Distance(lastViewPosition,randomGenPosition)<viewMinDistance||
            Vector3.Distance(randomGenPosition, randomViewConfig.LastGeneratedPosition) < randomViewConfig.minViewDistance)
        {
            return;
        }
        generateViewTimer = 0;
        nextGenerateTimeInterval = this.RandomRange(randomViewConfig.generateTimeInterval.start,
            randomViewConfig.generateTimeInterval.end);

        GameObject randomViewPrefab = viewsPool.GetAvailableItem(randomIndex);
        if (randomViewPrefab == null)
        {
            randomViewPrefab = Instantiate(randomViewConfig.prefab);
            viewsPool.PushNewItemInstance(randomIndex, randomViewPrefab);
            // A RecycleDistanceItem already on the prefab is reused and its settings are
            // overwritten.
            RecycleDistanceItem recycleDistance = randomViewPrefab.GetComponent<RecycleDistanceItem>();
            if (recycleDistance == null)
            {
                recycleDistance = randomViewPrefab.AddComponent<RecycleDistanceItem>();
            }
            recycleDistance.checkInterval = 1;
            recycleDistance.recycleDistance = this.recycleDistance;
            recycleDistance.distanceCompare = RecycleDistanceItem.DistanceCompare.Greater;
            recycleDistance.recycleType = RecycleDistanceItem.RecycleType.Deactive;
            // If no player exists yet, OnPlayerReady sets the target later.
            if(GameController.Instance.player!=null)
            {
                recycleDistance.theObject = GameController.Instance.player.transform;
            }
        }


       
        randomViewPrefab.SetActive(true);
        randomViewPrefab.transform.position = randomGenPosition;
        randomViewPrefab.transform.rotation = transform.parent.rotation;
        // This resets pooled objects as they are reused; ColorDoor, for example, turns its
        // collider back on and restores its scale and color.
        randomViewPrefab.BroadcastMessage("OnReset", SendMessageOptions.DontRequireReceiver);

        randomViewConfig.LastGeneratedPosition = transform.position;
        lastViewPosition = randomGenPosition;
    }

    private void OnPlayerReady(GameController sender, PlayerBase player)
    {
        // Every pooled object, whether active or not, gets the new player as its distance target.
        foreach (var views in viewsPool.Items)
        {
            foreach (var item in views)
            {
                RecycleDistanceItem recycleDistanceItem = item.GetComponent<RecycleDistanceItem>();
                if (recycleDistanceItem != null)
                {
                    recycleDistanceItem.theObject = player.transform;
                }
            }
        }
    }



    private void LateUpdate()
    {
        TryGenerateView();
    }


   
}
