// Stand-in for MoreMountains.Tools (object pooling), not that library.
using System.Collections.Generic;
using UnityEngine;

namespace MoreMountains.Tools
{
    public abstract class MMObjectPooler : MonoBehaviour
    {
        protected GameObject _waitingPool;

        protected virtual void Awake()
        {
            FillObjectPool();
        }

        public virtual void FillObjectPool() { }

        public virtual GameObject GetPooledGameObject()
        {
            return null;
        }
    }

    // Keeps PoolSize inactive copies of GameObjectToPool and hands out the first inactive one.
    public class MMSimpleObjectPooler : MMObjectPooler
    {
        public GameObject GameObjectToPool;
        public int PoolSize = 20;
        public bool PoolCanExpand = true;

        protected List<GameObject> _pooledGameObjects;

        public override void FillObjectPool()
        {
            if (GameObjectToPool == null) return;
            _waitingPool = new GameObject("[MMSimpleObjectPooler] " + name);
            _pooledGameObjects = new List<GameObject>();
            for (int i = 0; i < PoolSize; i++) AddOneObjectToThePool();
        }

        public override GameObject GetPooledGameObject()
        {
            if (_pooledGameObjects == null) FillObjectPool();
            if (_pooledGameObjects == null) return null;
            for (int i = 0; i < _pooledGameObjects.Count; i++)
            {
                if (_pooledGameObjects[i] != null && !_pooledGameObjects[i].activeInHierarchy) return _pooledGameObjects[i];
            }
            return PoolCanExpand ? AddOneObjectToThePool() : null;
        }

        protected virtual GameObject AddOneObjectToThePool()
        {
            if (_waitingPool == null) _waitingPool = new GameObject("[MMSimpleObjectPooler] " + name);
            GameObject newGameObject = Instantiate(GameObjectToPool);
            newGameObject.SetActive(false);
            newGameObject.transform.SetParent(_waitingPool.transform);
            newGameObject.name = GameObjectToPool.name + "-" + _pooledGameObjects.Count;
            _pooledGameObjects.Add(newGameObject);
            return newGameObject;
        }
    }

    // A pooled object: its pool hands it out again once it is inactive.
    public class MMPoolableObject : MonoBehaviour
    {
        /// <summary>
        /// Empty in this stub. The library's poolable object counts down its LifeTime in Update and
        /// deactivates itself when that runs out. Here an object goes back to its pool only when
        /// other code deactivates it.
        /// </summary>
        protected virtual void Update() { }

        protected virtual void OnEnable() { }

        public virtual void TriggerOnSpawnComplete() { }
    }
}
