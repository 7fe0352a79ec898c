/*
 * Groups serializable zoom tuning values, editable as plain public fields, with two internal
 * fields that Unity does not serialize.
 */
using UnityEngine;

[System.Serializable]
public class ZoomParameters
{
	//parameters
	public float shootPreviewZoomTime = 0.2f;
	public float postShootZoomTime = 0.1f;
	public float zoomTime = 0.05f;
	public float zoomTimeScale = 0.2f;
	public bool zoomOnShoot;
	public bool zoomOnReload;
	public float cameraZoomDist = 3;
	public float playerToEnemySizeRatio = 0.5f;
	public float playerScreenSize = 300;
	public float zoomCenterPercent = 0.5f;
	public float zoomFrameRotAngle = 30;
	//references
	internal float cameraZoomTimer;
	internal GunEnemy cameraZoomTarget;
}
