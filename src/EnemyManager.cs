/*
 * Pools enemies by type. Awake collects and deactivates every child. GetEnemyByType removes the
 * first free enemy of a type and activates it. ReturnEnemy puts it back, stops its coroutines,
 * reparents it here, zeroes its position and deactivates it.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyManager : MonoBehaviour {

    public static EnemyManager instance;
    public Dictionary<EnemyType, List<Enemy>> enemyDict = new Dictionary<EnemyType, List<Enemy>>();

    void Awake()
    {
        instance = this;
        for (int i = 0; i < transform.childCount; i++)
        {
            // Every child must carry an Enemy component, or the next line throws.
            Enemy newEnemy = transform.GetChild(i).GetComponent<Enemy>();
            if (!enemyDict.ContainsKey(newEnemy.enemyType))
            {
                enemyDict.Add(newEnemy.enemyType, new List<Enemy>());
            }
            enemyDict[newEnemy.enemyType].Add(newEnemy);
            newEnemy.gameObject.SetActive(false);
        }
    }

    public Enemy GetEnemyByType(EnemyType type)
    {
        if (!enemyDict.ContainsKey(type))
        {
            Debug.LogError("Could not find enemy with name " + type);
            return null;
        }
        // An empty list means every enemy of this type is out, and the caller gets null.
        if(enemyDict[type].Count == 0)
        {
            Debug.LogError("Enemy list does not contain any objects for enemy " + type);
            return null;
        }
        Enemy returnEnemy = enemyDict[type][0];
        enemyDict[type].Remove(returnEnemy);
        returnEnemy.gameObject.SetActive(true);
        return returnEnemy;

    }

    public void ReturnEnemy(Enemy enemyToReturn)
    {
        if (enemyToReturn == null)
        {
            return;
        }
        // The Contains check keeps a repeated return from listing the same enemy twice.
        if (!enemyDict[enemyToReturn.enemyType].Contains(enemyToReturn))
        {
            enemyDict[enemyToReturn.enemyType].Add(enemyToReturn);   
        }
        enemyToReturn.StopAllCoroutines();
        enemyToReturn.transform.parent = transform;
        enemyToReturn.transform.localPosition = Vector3.zero;
        enemyToReturn.gameObject.SetActive(false);
    }
}
