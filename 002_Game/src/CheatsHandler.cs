/*
 * Component that destroys its own GameObject in Awake; Click has an empty body.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientCommon.DataStructures;
using Game;
using Game.Mail;
using Game.Settings;

public class CheatsHandler : MonoBehaviour
{
    public Canvas DebugCanvas;

    void Awake()
    {
        Destroy(gameObject);
    }

    private static CheatsHandler _instance;

    public void Click()
    {
      
    }
}
