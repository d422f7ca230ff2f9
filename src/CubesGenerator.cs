/*
 * At start, builds a grid of prefab instances parented to this object. Each instance gets a random
 * height between minSize and maxSize.
 */
using UnityEngine;

public class CubesGenerator : MonoBehaviour 
{
	public GameObject wireCubePrefab;
	
	public int nCubes = 100;
	public int rows = 10;
	
	public float minSize = 5f;
	public float maxSize = 15f;
	public float cubeDepth = 1f;
	
	void Start ()
	{
		GenerateCubes();
	}
	
	void GenerateCubes () 
	{
		for (int w = 0; w < rows; w++)
		{
			// Integer division sets the cubes per row, so 100 cubes in 10 rows gives 10 each. Any
			// remainder is dropped, so 105 cubes still gives 10.
			for (int h = 0; h < nCubes / rows; h++)
			{
				GameObject go = (GameObject)Instantiate(wireCubePrefab);
				
				Vector3 pos = Vector3.zero;
				// Rows are spaced 1.1 units apart in depth. Columns are spaced 1 unit apart and
				// offset by half a unit.
				pos.z = w * 1.1f;
				pos.x = h + 0.5f;
				
				Vector3 scale = Vector3.one;
				scale.y = Random.Range(minSize, maxSize);
				
				go.transform.position = pos;
				go.transform.localScale = scale;
				
				go.transform.parent = transform;
			}
		}
	}
}
