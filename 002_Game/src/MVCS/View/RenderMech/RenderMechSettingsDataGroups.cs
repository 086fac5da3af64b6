/*
 * Turns a snapshot of the camera and pivot pose into labelled numeric rows for a list widget.
 * Setup flattens each quaternion into x, y, z and w rows and the pivot position into x, y and z
 * rows. It then adds FOV and light intensity and passes the list to SetData, which fills one item
 * view per row. RenderMechScreen calls Setup every frame.
 */
using System.Collections.Generic;
using Solvovel.App.Components;
using Solvovel.App.Components.DataGroup;
using Solvovel.App.Components.Widgets;
using UnityEngine;
using UnityEngine.UI;

namespace MVCS.View.RenderMech
{
    public class RenderMechSettingsDataGroup : DataGroupWidget<RenderMechSettingsItem, RenderMechSettingsItemView>
    {
        /// <summary>
        /// The order is fixed at 13 rows: four for camera rotation, four for pivot rotation, three
        /// for pivot position, then FOV and light intensity.
        /// </summary>
        public void Setup(RenderMechSettings settings)
        {
            var list = new List<RenderMechSettingsItem>();
            
            list.AddRange(FromQuaternion(settings.CameraRotation, "CameraRotation"));
            list.AddRange(FromQuaternion(settings.PivotRotation, "PivotRotation"));
            list.AddRange(FromQuaternion(settings.PivotPosition, "PivotPos"));
            // The FOV label keeps the same _x suffix style as the vector rows.
            list.Add(new RenderMechSettingsItem("FOV_x:", settings.FOV));
            list.Add(new RenderMechSettingsItem("LightIntensity:", settings.LightIntensity));
            
            SetData(list);
        }

        private List<RenderMechSettingsItem> FromQuaternion(Quaternion rotation, string baseName)
        {
            return new List<RenderMechSettingsItem>()
            {
                new RenderMechSettingsItem(baseName + "_x:", rotation.x),
                new RenderMechSettingsItem(baseName + "_y:", rotation.y),
                new RenderMechSettingsItem(baseName + "_z:", rotation.z),
                new RenderMechSettingsItem(baseName + "_w:", rotation.w),
            };
        }
        
        /// <summary>
        /// This overload takes a Vector3 and emits only three rows; Setup uses it for the pivot
        /// position.
        /// </summary>
        private List<RenderMechSettingsItem> FromQuaternion(Vector3 rotation, string baseName)
        {
            return new List<RenderMechSettingsItem>()
            {
                new RenderMechSettingsItem(baseName + "_x:", rotation.x),
                new RenderMechSettingsItem(baseName + "_y:", rotation.y),
                new RenderMechSettingsItem(baseName + "_z:", rotation.z),
            };
        }
    }
    
    public class RenderMechSettingsItem
    {
        public string Name;
        public float Value;

        public RenderMechSettingsItem(string name, float value)
        {
            Name = name;
            Value = value;
        }
    }
    
    public class RenderMechSettings
    {
        public Quaternion CameraRotation;
        public Quaternion PivotRotation;
        public Vector3 PivotPosition;
        public float LightIntensity;
        public float FOV;
    }

    public class RenderMechSettingsItemView : BaseWidget, IItemRenderer<RenderMechSettingsItem>
    {
        [SerializeField]
        private Text Label;
        [SerializeField]
        private InputField Value;
        
        public void SetData(RenderMechSettingsItem data)
        {
            Label.text = data.Name;
            // float.ToString uses the current culture, so the decimal separator follows the device
            // locale.
            Value.text = data.Value.ToString();
        }
    }
}
