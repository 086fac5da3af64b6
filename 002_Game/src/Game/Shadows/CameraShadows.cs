/*
 * Gives the camera on this object its own ShadowController, built from defaultShadowCollector and
 * that collector's Light. The controller is created at Start or on re-enable and torn down on
 * disable or destroy.
 */
using UnityEngine;

namespace Game.Shadows
{
   public class CameraShadows : MonoBehaviour
   {
      public ShadowCollector defaultShadowCollector;

      private ShadowController _shadowController;
      private Camera           _camera;
      private bool             _isStarted;

      void Start()
      {
         _isStarted = true;
         activate();
      }

      void OnEnable()
      {
         // Skips the first OnEnable, which Unity runs before Start, so that first activation
         // happens only once.
         if( _isStarted )
            activate();
      }

      void OnDisable()
      {
         deactivate();
      }

      void OnDestroy()
      {
         deactivate();
      }

      void activate()
      {
         if( defaultShadowCollector != null )
         {
            _camera = GetComponent<Camera>();
            if( _camera != null )
            {
               _shadowController = new ShadowController( defaultShadowCollector );
               _shadowController.SetViewCamera( _camera, defaultShadowCollector.GetComponent<Light>() );
            }
         }
      }

      void deactivate()
      {
         // OnDestroy follows OnDisable, so the second call finds the controller already null.
         if( _shadowController != null )
         {
            // Runs before Destroy, while _camera still holds the camera the controller was given.
            _shadowController.ClearViewCamera( _camera );
            _shadowController.Destroy();
            _shadowController = null;
         }

         _camera = null;
      }
   }
}
