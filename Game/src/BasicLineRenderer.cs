/*
 * Redraws a line between two transforms every frame. Start adds the LineRenderer and sizes it to
 * numLines vertices, so it must run before Update fetches it. Update pins the first vertex to
 * startNode and the last to endNode, filling between with random y jitter or, if sineWave,
 * time-driven sine offsets.
 */
using UnityEngine;

public class BasicLineRenderer : MonoBehaviour {

public Transform startNode;
public Transform endNode;
private Vector3 startPos;
private Vector3 endPos;
public Color c1 = Color.yellow;
public Color c2 = Color.red;
public float width = 0.1f;
public int numLines = 100;
public float randomRange = 500;
public bool sineWave;


void Start () {
	LineRenderer lr = gameObject.AddComponent<LineRenderer>();
	lr.material = new Material (Shader.Find("Particles/Additive"));
	lr.SetColors(c1, c2);
	lr.SetWidth(width, width);
	lr.SetVertexCount(numLines);
	}


internal float spaceBetweenLines;
internal float newXPos;
internal float newYPos;
internal Vector3 pos;
internal float randRange;
internal float totalRandRange;

void Update () {
	startPos = startNode.position;
	endPos = endNode.position;
	// The x step per vertex; for example, x running from 0 to 10 with 100 vertices gives 0.1.
	spaceBetweenLines = (endPos.x - startPos.x) / numLines;
	LineRenderer lineRenderer = GetComponent<LineRenderer>();
	randRange = 0;
	totalRandRange = 0;
	//sets start of line
		
	lineRenderer.SetPosition(0, startPos);
	int n = 1;
	// This fills indices 1 to numLines-2, so the end point lands on index numLines-1, the last
	// vertex set in Start.
	while (n + 1 < numLines) {
				
		if(!sineWave)
		{

			// With randomRange 500 the jitter spans ±5 units in y.
			randRange = Random.Range(-randomRange, randomRange)/100;
				
					
						
			
			float progress = (float)n/(float)numLines;	
			if(progress > 0.7f)
			{
				totalRandRange = totalRandRange * (1-progress);
			}
										
				newXPos = startPos.x + (endPos.x - startPos.x) * (n / numLines);
			
				newYPos = startPos.y + (endPos.y - startPos.y) * progress ;
					
							
				pos  = new Vector3(n * spaceBetweenLines + startPos.x, newYPos + randRange, startPos.z );

					lineRenderer.SetPosition(n, pos);
						
				n++;
		}
		else
		{
				newXPos = Mathf.Sin(Time.time) * 3;
			
				newYPos =  Mathf.Sin(Time.time * 5) * 3;
					
							
				// Every vertex gets the same time offset, so the points shift together along one
				// row.
				pos  = new Vector3(n + newXPos, newYPos, 0);
					
				lineRenderer.SetPosition(n, pos);
				n++;
			}
		}
		//sets end of line
		
		lineRenderer.SetPosition(n, endPos);
	}
}
