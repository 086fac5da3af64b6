/*
 * Each Space key press shows a new numbered notification (0, 1, 2, …) in the first
 * NotificationPanel found.
 */
using UnityEngine;

public class NotificationController : MonoBehaviour
{
    private int _counter;

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            FindObjectOfType<NotificationPanel>().Show((_counter++).ToString());
        }
    }
}
