// The level's objects of the item jobs: the loot pools (items that jump out when spawned), the chest's loot, the bird
// that restores health and mana, and an enemy (layer "Enemies") with a weak spot and a gun that shoots from random
// points around it while it sees the hero (its bullets on the "Projectiles" layer), with an invisibility potion on the
// way to it. The hero is on the "Player" layer, which the enemies' damage and sight aim at.
using System.Collections.Generic;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.Events;

namespace ClunkyHero.Example
{
    public static partial class Scenes
    {
        static void ItemsInLevel()
        {
            GameObject.FindWithTag("Player").layer = LayerMask.NameToLayer("Player");
            ObjectPooler pooler = GameObject.Find("ObjectPooler").GetComponent<ObjectPooler>();
            foreach (string id in new[] { "ManaPotion", "PsyloShroom", "BlueFeather" })
                pooler.pools.Add(new ObjectPooler.Pool { tag = id, prefab = LootPrefab(id), size = 3 });

            // the chest drops three coins, a mana potion, a shroom and now and then a feather
            GameObject chest = GameObject.Find("Chest");
            CoinsSpawner coins = chest.AddComponent<CoinsSpawner>();
            coins.totCoins = 3;
            ItemSpawner potion = chest.AddComponent<ItemSpawner>();
            potion.tagItem = "ManaPotion";
            potion.totItems = 1;
            MultiItemsSpawner extras = chest.AddComponent<MultiItemsSpawner>();
            extras.items = new List<MultiItemsSpawner.Items> { new MultiItemsSpawner.Items { ItemTag = "PsyloShroom", Amount = 1 } };
            extras.RandomItem1_10perc = "BlueFeather";
            UnityEvent open = chest.GetComponent<ClunkyHeroButtonActivated>().OnActivation;
            open.AddListener(coins.SpawnCoins);
            open.AddListener(potion.SpawnItems);
            open.AddListener(extras.SpawnItems);

            BigTit bird = Zone("BigTit").AddComponent<BigTit>();
            ButtonActivatedWithDelay perch = bird.gameObject.AddComponent<ButtonActivatedWithDelay>();
            perch.OnActivation = Actions(bird.BigTitEffect);

            int enemies = LayerMask.NameToLayer("Enemies");
            GameObject enemy = Obj("Enemy");
            Drawn(enemy);
            enemy.layer = enemies;
            enemy.transform.position = new Vector3(-8f, 1f, 0f);
            enemy.AddComponent<BoxCollider2D>();
            enemy.AddComponent<CorgiController>();
            enemy.AddComponent<Character>().CharacterType = Character.CharacterTypes.AI;
            Health health = enemy.AddComponent<Health>();
            health.InitialHealth = health.MaximumHealth = 100;
            GameObject weakSpot = Zone("EnemyWeakSpot", enemy.transform);
            weakSpot.layer = enemies;
            weakSpot.AddComponent<DamageParentHealth>();
            CharacterHandleWeapon gun = enemy.AddComponent<CharacterHandleWeapon>();
            gun.InitialWeapon = EnemyGunPrefab();
            // it shoots while it sees the hero within 5 units (the invisibility potion blinds that detection)
            AIBrain brain = enemy.AddComponent<AIBrain>();
            AIDecisionDetectTargetRadius sees = enemy.AddComponent<AIDecisionDetectTargetRadius>();
            sees.Radius = 5f;
            sees.TargetLayer = LayerMask.GetMask("Player");
            brain.States.Add(AiState("Watch", sees, "Shoot"));
            AIState shoot = AiState("Shoot", sees, null, enemy.AddComponent<AIActionShoot>());
            shoot.Transitions[0].FalseState = "Watch";
            brain.States.Add(shoot);
            // and, a few steps before it, an invisibility potion
            GenericItemsPicker invisibility = Pickup<GenericItemsPicker>("InvisibilityPotion", "UnauthorizedPotion");
            invisibility.GenericItemID = IdsPerScene - 1;
            invisibility.transform.position = new Vector3(-2f, 1f, 0f);
        }

        static GameObject LootPrefab(string id) => Host.Prefab(id + "Loot", g =>
        {
            g.AddComponent<SpriteRenderer>().sprite = Placeholder(id);
            g.AddComponent<BoxCollider2D>().isTrigger = true;
            g.AddComponent<Rigidbody2D>();
            g.AddComponent<ClunkyLootPickableItem>().Item = Items[id];
            g.AddComponent<ItemJumping>();
        });

        static Weapon EnemyGunPrefab()
        {
            GameObject bullet = Host.Prefab("EnemyBullet", g =>
            {
                g.layer = LayerMask.NameToLayer("Projectiles");
                g.AddComponent<SpriteRenderer>().sprite = Placeholder("EnemyBullet");
                g.AddComponent<BoxCollider2D>().isTrigger = true;
                g.AddComponent<Projectile>();
                g.AddComponent<ClunkyDamageOnTouch>().TargetLayerMask = LayerMask.GetMask("Player");
            });
            ProjectileWeaponRandomAttachment weapon = null;
            Host.Prefab("EnemyGun", g =>
            {
                weapon = g.AddComponent<ProjectileWeaponRandomAttachment>();
                weapon.WeaponName = "EnemyGun";
                weapon.TriggerMode = Weapon.TriggerModes.Auto;
                MMSimpleObjectPooler pool = g.AddComponent<MMSimpleObjectPooler>();
                pool.GameObjectToPool = bullet;
                pool.PoolSize = 3;
                g.AddComponent<ClunkyHeroProjectileDamageChanger>()._damage = 5;
            });
            return weapon;
        }
    }
}
