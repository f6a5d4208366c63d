/*
 * Plays an explosion particle effect for a money gain. It reuses an inactive explosion from an
 * ItemPool, or instantiates a new one under explosionParent when none is free.
 */
using DG.Tweening;
using UnityEngine;
public class MoneyAdditionAnim : MonoBehaviour, ItemPool<GameObject>.IsItemAvailable
{
    [SerializeField] private GameObject explosionPrefab;
    [SerializeField] private Transform explosionParent;

    private ItemPool<GameObject> explosionPool;

    private void Awake()
    {
        explosionPool = new ItemPool<GameObject>(1, 3, this);
    }

    public void ShowMoneyAddtionAnim()
    {
        ExplosionEffect();
    }

    private void ExplosionEffect()
    {
        GameObject exp = explosionPool.GetAvailableItem(0);
        if (exp == null)
        {
            exp = Instantiate(explosionPrefab, explosionParent);
            exp.transform.localPosition = Vector3.zero;
            explosionPool.PushNewItemInstance(0, exp);
        }
        exp.SetActive(true);
        exp.GetComponent<ParticleSystem>().Play();
        // The tween to local X 0, where new instances already sit, works as a timer that
        // deactivates the explosion, and IsItemAvailable counts inactive objects as free for
        // reuse.
        exp.transform.DOLocalMoveX(0, 2).onComplete = () =>
        {
            exp.SetActive(false);
        };
    }
    public bool IsItemAvailable(GameObject item)
    {
        return !item.activeSelf;
    }
}
