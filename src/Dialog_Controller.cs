using UnityEngine;

/// <summary>
/// Marks a tutorial dialog; TutCanvas_Controller only holds references to it.
/// </summary>
public class Dialog_Controller : MonoBehaviour
{
}
