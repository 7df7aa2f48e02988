/// <summary>
/// Implemented by pooled objects (CoinJumping, ItemJumping); ObjectPooler and FartsPooler call OnObjectSpawn
/// each time they hand the object out.
/// </summary>
public interface IPooledObject
{
    void OnObjectSpawn();
}
