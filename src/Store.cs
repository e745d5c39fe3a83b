using UnityEngine;

public class Store : MonoBehaviour
{
}
