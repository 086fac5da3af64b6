/*
 * Base for HUD parts that work only while the resurrection service is enabled. If it is disabled
 * at Start, the object is hidden and Initialize is deferred to the enable event; otherwise
 * Initialize runs at once. OnDestroy disposes whatever was registered with DisposeWith(this).
 */
using Game.Core;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using UnityEngine;

namespace UI.Battle.Resurrection
{
    public class ResurrectionDependentHudProvider : MonoBehaviour
    {
        protected void Start()
        {
            if (!MatchContext.ResurrectionService.IsEnabled)
            {
                MatchContext.ResurrectionService.OnResurrectionServiceEnabled.MapListener(Initialize).DisposeWith(this);
                gameObject.SetActive(false);
                return;
            }
            Initialize();
        }
        
        /// <summary>
        /// Empty by default; subclasses put their setup here and reactivate the object themselves
        /// if they need to be visible.
        /// </summary>
        protected virtual void Initialize()
        {}
        
        protected void OnDestroy()
        {
            this.DisposeBy();
        }
    }
}
