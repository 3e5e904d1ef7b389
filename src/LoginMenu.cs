/*
 * An empty serializable component with no fields or methods; it adds no behaviour.
 */
using UnityEngine;

[System.Serializable]
public class LoginMenu : MonoBehaviour
{
}
