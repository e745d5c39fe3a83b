using UnityEngine;

public class Help : MonoBehaviour
{
}
