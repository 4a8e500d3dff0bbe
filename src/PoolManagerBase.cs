using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Inactive copies of a prefab, one root object per stage ("Stage0"...). A copy is out while
/// active; pop takes one, push puts it back.
/// </summary>
public class PoolManagerBase : MonoBehaviour
{
    public GameObject objectToInstantiate;
    public int numberOfStages = 1;
    public int countPerStage = 20;
    public List<GameObject> roots = new List<GameObject>();
    public int currentSpawned;

    protected virtual void Start()
    {
        for (int s = 0; s < numberOfStages; s++)
        {
            GameObject root = new GameObject("Stage" + s);
            root.transform.SetParent(transform, false);
            root.AddComponent<PoolManagerDebug>().etage = s;
            roots.Add(root);
            for (int i = 0; i < countPerStage; i++)
            {
                makeOne(root);
            }
        }
    }

    GameObject makeOne(GameObject root)
    {
        GameObject go = Instantiate(objectToInstantiate);
        go.transform.SetParent(root.transform, false);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// An inactive copy of that stage, activated; one more is made when the stage is empty.
    /// </summary>
    public GameObject pop(int stage)
    {
        Transform root = roots[stage].transform;
        GameObject go = null;
        for (int i = 0; i < root.childCount && go == null; i++)
        {
            if (!root.GetChild(i).gameObject.activeSelf)
            {
                go = root.GetChild(i).gameObject;
            }
        }
        if (go == null)
        {
            go = makeOne(roots[stage]);
        }
        go.SetActive(true);
        currentSpawned++;
        return go;
    }

    /// <summary>
    /// Back to the pool: it stays under its stage root, inactive. Pushing an inactive copy does nothing.
    /// </summary>
    public void push(GameObject go)
    {
        if (go.activeSelf)
        {
            go.SetActive(false);
            currentSpawned--;
        }
    }
}
