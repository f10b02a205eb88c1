/*
 * Holds one grid node's four neighbor links; a null link means no move in that direction.
 */
using UnityEngine;

public class Node : MonoBehaviour
{
    //Node links
    public GameObject Node_UP;
    public GameObject Node_DOWN;
    public GameObject Node_RIGHT;
    public GameObject Node_LEFT;
}
