/*
 * Refills the attached UI Image completely whenever this component or its GameObject is disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;
using UnityEngine.Advertisements;
using UnityEngine.Tilemaps;

public class OnDisable_Controller : MonoBehaviour
{

    void OnDisable()
    {
        GetComponent<Image>().fillAmount = 1.0f;
    }
}
