using UnityEngine;

public class SortingHandler : MonoBehaviour
{
    public int sortingOrder;
    // Use this for initialization
    void Start()
    {
        // Sets the draw order on the TextMesh's Renderer. Requires a TextMesh on this object.
        GetComponent<TextMesh>().GetComponent<Renderer>().sortingOrder = sortingOrder;
    }
    // Update is called once per frame
    void Update()
    {

    }
}
