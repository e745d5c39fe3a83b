using UnityEngine;

public class RateAndReview : MonoBehaviour
{
}
