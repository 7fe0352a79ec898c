/// <summary>
/// Editor data for enemy spawning: each SpawnPoint lists target transforms, each paired with the
/// EnemyMoveType values allowed toward it, plus shared gizmo colors.
/// </summary>
[System.Serializable]
public class SpawnTargetConnection
{
	public UnityEngine.Transform target;
	public System.Collections.Generic.List<EnemyMoveType> validMoves;
}


public class SpawnPoint : UnityEngine.MonoBehaviour
{
	public System.Collections.Generic.List<SpawnTargetConnection> targets;
	public static UnityEngine.Color selectedGizmoColor = UnityEngine.Color.white;
	public static UnityEngine.Color unselectedGizmoColor = UnityEngine.Color.gray;
}
