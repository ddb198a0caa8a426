/*
 * Destroys this grid object on the first frame its whichGrid value differs from the runner's
 * Setup.gridSize.
 */
using UnityEngine;

public class GridCode : MonoBehaviour
{
    public GameObject Runner; //drag runner component into this
    public int gridsize;
    public int whichGrid;

    void Start()
    {
        gridsize = Runner.GetComponent<Setup>().gridSize;
    }

    void Update()
    {
        if (gridsize != whichGrid)
        {
            Destroy(this.gameObject);
        }
    }
}
