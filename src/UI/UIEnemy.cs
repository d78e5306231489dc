using UnityEngine;

public class UIEnemy : MonoBehaviour
{
    /// <summary>
    /// The names match the guard prefabs "Enemy" and "EnemyBig".
    /// </summary>
    public enum Type { Enemy, EnemyBig }
}
