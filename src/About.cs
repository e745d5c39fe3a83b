using UnityEngine;

public class About : MonoBehaviour
{
}
