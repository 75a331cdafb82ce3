/*
 * Keeps a growing list of reusable laser objects. It creates poolSize inactive copies at Start,
 * and RequestLaser activates and returns a free one. A laser counts as free whenever it is
 * inactive, which happens when it deactivates itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class LasserPool : MonoBehaviour
{
    [SerializeField]
    private int poolSize = 10;
    [SerializeField]
    private GameObject lasserPrefab;
    [SerializeField]
    private List<GameObject> laserList;

    public static LasserPool instance;

    private void Awake()
    {
        // The first pool to wake becomes the static instance. A later copy destroys itself, and
        // the instance is not kept across scene loads.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        AddLasersToPool(poolSize);
    }

    void AddLasersToPool(int amount)
    {
        for(int x = 0; x < amount; x++)
        {
            var laser = Instantiate(lasserPrefab);
            laser.SetActive(false);
            laserList.Add(laser);
            // Each laser is parented under the pool object.
            laser.transform.parent = transform;
        }
    }

    public GameObject RequestLaser()
    {
        // Returns the first inactive laser it finds. If every laser is in use, the pool grows by
        // one and hands out the new laser, and the list never shrinks.
        for (var i = 0; i < laserList.Count; i++)
        {
            if (!laserList[i].activeSelf)
            {
                laserList[i].SetActive(true);
                return laserList[i];
            }
        }

        AddLasersToPool(1);

        laserList[laserList.Count - 1].SetActive(true);
        return laserList[laserList.Count - 1];
    }
}
