/*
 * Stages a mech in the workshop 3D view and saves a PNG of it. On show it subscribes to drag and
 * zoom input, lists the level 1, rank 1 mech types, and records each light's intensity so the
 * slider can scale it. Picking a mech builds a MechFullInfo and fills the skin and equipment
 * lists; each later change pushes the mech to the 3D slot again. Dragging orbits the camera or
 * moves and spins the pivot, depending on the mouse button, while Update copies the pose into the
 * settings panel every frame. OnMakeShot renders the camera to a square texture, scales it and
 * writes it to the item icon folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BattleMechs.Client.Message;
using Game.Core;
using GameUI;
using GameUI.WarBarracks;
using I2.Loc;
using MVCS.View;
using Solvovel.App.Utils.Extensions;
using Scripts.Utils;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Random = System.Random;

namespace MVCS.View.RenderMech
{
    public class RenderMechScreen : UIScreenWith3D<MechViewUI3DScreen>
    {
        [SerializeField]
        private DragControlEventsPanel _touchInput;
        [SerializeField]
        private float           _rotationSpeed = 360;
        [SerializeField]
        private float           _positionMultiplier = 100;
        
        
        [SerializeField]
        private RenderMechDataGroup _mechs;
        [SerializeField]
        private RenderMechDataGroup _skins;
        [SerializeField]
        private RenderMechDataGroup _equipment;
        [SerializeField]
        private RenderMechDataGroup _selectEquipment;
        [SerializeField]
        private Slider              _slider;
        [SerializeField]
        private Text                _width;
        [SerializeField]
        private Text                _height;

        [SerializeField] 
        private RenderMechSettingsDataGroup _settings;
        
        /// <summary>
        /// One reused instance, overwritten in Update every frame before it is passed to the
        /// settings panel.
        /// </summary>
        private RenderMechSettings _settingsData = new RenderMechSettings();
        
        private MechFullInfo _selectedMech;
        private WorkshopSceneController _mech3DView;
        /// <summary>
        /// Source of the random id suffix that UpdateSelectedMech sets on each push.
        /// </summary>
        private readonly Random _random = new Random();

        /// <summary>
        /// Holds each light's intensity at show time. The slider scales these stored values rather
        /// than the current ones, so returning it to 1 restores the originals.
        /// </summary>
        private Dictionary<Light, float> _originalLightValues = new Dictionary<Light, float>();

        /// <summary>
        /// Side length of the square render target that OnMakeShot always captures at.
        /// </summary>
        private const int MaxRenderTextureSize = 2048;
        
        /// <summary>
        /// The slider spans 0 to 3 and starts at 1; at a value of 2, a light recorded at 1.2
        /// becomes 2.4. Clear runs first because Dictionary.Add throws on a key that already
        /// exists, which would happen the next time the screen is shown. The lights are read from
        /// _mech3DView, so the view must be set before this runs.
        /// </summary>
        private void SetupLightSlide()
        {
            _slider.minValue = 0;
            _slider.maxValue = 3;
            _slider.value = 1;
            _originalLightValues.Clear();
            _mech3DView.lights.Foreach(x => { _originalLightValues.Add(x, x.intensity); });
            _slider.onValueChanged.AddListener(OnValueChanged);
        }
        
        protected override void UI3DScreenLoaded(UI3DScreen screen)
        {
            base.UI3DScreenLoaded(screen);

            // If the base class has no 3D screen, _mech3DView stays unset, and UpdateSelectedMech
            // and OnDrag then do nothing.
            if (UI3DScreen == null)
            {
	            return;
            }

            // Only a MechViewUI3DScreen carries the workshop controller; any other screen type
            // leaves the view unbound.
            var viewScreen = screen as MechViewUI3DScreen;
            if (viewScreen != null)
            {
                Set3DMechView(viewScreen.WorkshopController);
            }
        }

        protected override void OnShowActions()
        {
            base.OnShowActions();
            SubscribeToComponents();
            SetupSelectMech();
            SetupLightSlide();

            // Turns off the object named BGCamera while this screen is shown.
            var bgCam = GameObject.Find("BGCamera");
            bgCam.TrySetActive(false);
        }

        private void SetupSelectMech()
        {
            
            // Offers one entry per mech type, limited to level 1 and rank 1, each paired with its
            // type id.
            var mechs = ShopMechsService.GetServerMechTypes().Filter(x => x.level == 1 && x.rank == 1)
                .Map(x => new RenderMechData(x, x.id));

            _mechs.SetData(mechs);
            // Starts in mech-choosing mode, showing the list and hiding the skins and drag input.
            SwitchState(true);
        }

        private void SubscribeToComponents()
        {
            // Without an assigned input panel, no handlers are attached; UnsubscribeFromComponents
            // mirrors this, and it runs on both hide and destroy.
            if (_touchInput == null)
            {
                return;
            }

            _touchInput.onDragWithData += OnDrag;
            _touchInput.onZoom += OnZoom;
        }

        private void UnsubscribeFromComponents()
        {
            if (_touchInput == null)
            {
                return;
            }

            _touchInput.onDragWithData -= OnDrag;
            _touchInput.onZoom -= OnZoom;
        }

        private void OnValueChanged(float value)
        {
            // Sets each light to its recorded intensity times the slider value.
            _mech3DView.lights.Foreach( x => { x.intensity = _originalLightValues[x] * value; });
        }

        public void OnEquipSelected()
        {
            // Sets the slot entry picked in _equipment to the item type picked in
            // _selectEquipment. It then pushes the mech, rebuilds the slot list and closes the
            // picker.
            var equip = _equipment.Selected.Extract<SlotsKeyValuePair>();
            equip.value.typeId = _selectEquipment.Selected.Extract<FullTypeMessage>().id;
            UpdateSelectedMech();
            UpdateEquipment();
            _selectEquipment.TrySetActive(false);
            
        }
        
        public void SetChooseEquip()
        {
            var items = EquipmentAdapter.GetServerEquipmentTypes();
            // The picker lists level 1, rank 1 equipment and pre-selects the entry whose id
            // matches the selected slot's current type. Selected is assigned before SetData fills
            // the list.
            var equip = items.Filter(x => x.level == 1 && x.rank == 1).Map(x => new RenderMechData(x, x.id));
            var selected = equip.Find( x => x.Extract<FullTypeMessage>().id == _equipment.Selected.Extract<SlotsKeyValuePair>().value.typeId);
            _selectEquipment.Selected = selected;

            _selectEquipment.SetData(equip);
            _selectEquipment.TrySetActive(true);
        }

        public void OnMechSelected()
        {
            var info = _mechs.Selected.May(x => x.Extract<MechFullTypeMessage>());
            // With nothing extracted from the selection, the method returns and leaves the current
            // mech and panels unchanged.
            if (info == null)
            {
                return;
            }
            
            // The new mech takes the type's own level, rank, skin and default equipment. Its fixed
            // id is replaced with a random one in UpdateSelectedMech.
            MechMessage mechMsg = new MechMessage()
            {
                itemId = info.id,
                level = info.level,
                rank = info.rank,
                skin = info.skin,
                slots = info.GetDefaultEquipments(),
                id = "selected mech"
            };
            
            _selectedMech = new MechFullInfo(mechMsg);
            // Switches to editing mode, showing skins and enabling drag, before the lists are
            // refilled.
            SwitchState(false);
            UpdateSelectedMech();
            UpdateSkins();
            UpdateEquipment();
        }

        private void UpdateEquipment()
        {
            var items = _selectedMech.MountedEquipmentAsSlotsKeyValuePair;
            var equipment = items.Map(x => new RenderMechData(x, x.value.typeId));
            _equipment.SetData(equipment);
        }

        private void UpdateSkins()
        {
            var skins = SkinAdapter.GetSkins(_selectedMech.TypeId);
            var skdata = skins.Map(x => new RenderMechData(x, x.id));
            _skins.SetData(skdata);
        }

        public void OnChooseMech()
        {
            SwitchState(true);
        }

        public void ChangeEquipment()
        {
            UpdateSelectedMech();
        }
        
        public void ApplySkin()
        {
            var skin = _skins.Selected;
            // Has no effect until a mech has been chosen.
            if (_selectedMech != null)
            {
                var selectedSkin = skin.Extract<SkinTypeMessage>();
                _selectedMech.SkinId = selectedSkin.id;
                UpdateSelectedMech();
            }
        }
        
        private void SwitchState(bool isChooseMech)
        {
            // The modes are exclusive: true shows only the mech list, and false shows the skins
            // and enables drag input.
            _mechs.TrySetActive(isChooseMech);
            _skins.TrySetActive(!isChooseMech);
            _touchInput.TrySetActive(!isChooseMech);
        }

        private void OnZoom(float value)
        {
            // Each zoom step is limited to ±20 degrees, and the field of view stays within 10 to
            // 130. For example, FOV 120 with a step of 30 is cut to 20, giving 140, which is
            // clamped to 130.
            value = Mathf.Clamp(value, -20f, 20f);
            float resultZoom = Mathf.Clamp(_mech3DView.mechSlotCamera.camera.fieldOfView + value, 10f, 130f);
            _mech3DView.mechSlotCamera.camera.fieldOfView = resultZoom;
        }

        public void Set3DMechView(WorkshopSceneController control)
        {
            _mech3DView = control;
        }

        protected virtual void UpdateSelectedMech()
        {
            if (_mech3DView == null)
            {
                return;
            }
            
            // Gives the mech a new random id, a number followed by "mech", each time before it is
            // assigned to the 3D slot.
            _selectedMech.ServerMechInfo.id = _random.Next() + "mech";
            _mech3DView.mechSlot3D.mech = _selectedMech;
        }

        protected virtual void OnDrag(Vector2 screenPercentOffset, PointerEventData data)
        {
            if (_mech3DView != null)
            {
                // A left drag orbits the camera with vertical motion inverted, a right drag moves
                // the pivot in x and y, and a middle drag spins the pivot about its vertical axis
                // using horizontal motion only.
                switch (data.button)
                {
                    case PointerEventData.InputButton.Left:
                        // For example, an offset of (0.1, 0.05) at speed 360 gives a rotation of
                        // (36, -18).
                        Vector2 camRotDelta = new Vector2(screenPercentOffset.x*_rotationSpeed,
                            -screenPercentOffset.y*_rotationSpeed);
                        _mech3DView.mechSlotCamera.Rotate(camRotDelta);
                        break;
                    case PointerEventData.InputButton.Right:
                    {
                        var newPos = _mech3DView.mechSlot3D.SpawnPoint.position;
                        newPos.y += screenPercentOffset.y * _positionMultiplier;
                        newPos.x += screenPercentOffset.x * _positionMultiplier;
                        _mech3DView.mechSlot3D.SpawnPoint.position = newPos;
                        break;
                    }
                    case PointerEventData.InputButton.Middle:
                        // The Vector2 widens to a Vector3 with z of 0, so this is a turn about y
                        // only; an x offset of 0.25 at speed 360 turns it by -90 degrees.
                        Vector2 mechRotDelta = new Vector2(0.0f, -screenPercentOffset.x*_rotationSpeed);
                        _mech3DView.mechSlot3D.SpawnPoint.Rotate(mechRotDelta);
                        break;
                }
            }
        }

        public void OnBackClick()
        {
            MenuContext.CoreGameUI.UIRoot.ScreensManager.ShowPrevScreen(true);
        }
        
        public void OnMakeShot()
        {
            // Both fields must hold integers, or int.Parse throws. The render is always 2048
            // square, and only the width sets the output scale.
            int width = int.Parse(_width.text);
            int height = int.Parse(_height.text);
            var resultWidth = MaxRenderTextureSize;
            var resultHeight = MaxRenderTextureSize;
            Camera camera = _mech3DView.mechSlotCamera.camera;
            RenderTexture rt = RenderTexture.GetTemporary(resultWidth, resultHeight, 32, RenderTextureFormat.ARGB32);
            rt.filterMode = FilterMode.Trilinear;
            // Clearing to transparent keeps alpha at zero wherever the mech does not cover the
            // frame.
            ClearTexture(rt,Color.clear);
            RenderTexture.active = rt;
            
            camera.targetTexture = rt;
            camera.clearFlags = CameraClearFlags.SolidColor;
            camera.backgroundColor = Color.clear;
            camera.Render();
            
            Texture2D Image = new Texture2D(resultWidth, resultHeight, TextureFormat.ARGB32, false);
            // ReadPixels copies from RenderTexture.active, which is why rt was made active before
            // rendering.
            Image.ReadPixels(new Rect(0, 0, resultWidth, resultHeight), 0, 0);
            Image.Apply();
            RenderTexture.active = null;
            camera.targetTexture = null;
            
            // For example, a width of 512 gives a scale of 0.25, so the 2048 capture shrinks to
            // 512.
            float scale = width * 1.0f / resultWidth;
            var image = TextureUtilities.TextureUtils.ResizeTexture(Image, TextureUtilities.TextureUtils.ImageFilterMode.Average, scale);
            var bytes = image.EncodeToPNG();

            // The name is the mech type id plus the requested size, lower-cased. It is written
            // under Application.dataPath, so this needs both _mech3DView and _selectedMech to be
            // set.
            var path = string.Format("{0}_{1}x{2}.png", _selectedMech.TypeId, width, height).ToLower();
            var savePath = Application.dataPath;
            savePath = Path.Combine(savePath, "Resources/UI/Icons/Items");
            savePath = Path.Combine(savePath, path);
            File.WriteAllBytes(savePath, bytes);
            Destroy(rt);
            
            camera.clearFlags = CameraClearFlags.SolidColor;
        }
        
        
        /// <summary>
        /// Makes the texture active just long enough to clear its colour and depth, then restores
        /// the previous active target.
        /// </summary>
        private static void ClearTexture(RenderTexture texture, Color color) {

            RenderTexture prev = RenderTexture.active;
            RenderTexture.active = texture;
            GL.Clear(true, true, color);
            RenderTexture.active = prev;
            
        }

        protected override void OnHideActions()
        {
            UnsubscribeFromComponents();
            if (_mech3DView != null)
            {
                // Empties the 3D slot so the staged mech does not stay in the shared workshop view
                // after the screen closes.
                _mech3DView.mechSlot3D.mech = null;
            }

            base.OnHideActions();
        }

        protected override void OnDestroy()
        {
            UnsubscribeFromComponents();
            base.OnDestroy();
        }
        
        public void OnSave()
        {
        }
        
        public void OnLoad()
        {
        }
        
        public void OnShowSettingsChange()
        {
            // Toggles the settings panel based on its current active and enabled state.
            _settings.TrySetActive(!_settings.isActiveAndEnabled);
        }

        private void Update()
        {
            // Runs every frame and does nothing until _mech3DView is set. It mirrors the live camera
            // and pivot pose into the read-only settings panel.
            if (_mech3DView == null)
            {
                return;
            }
            _settingsData.CameraRotation = _mech3DView.mechSlotCamera.transform.rotation;
            _settingsData.PivotPosition = _mech3DView.mechSlot3D.SpawnPoint.position;
            _settingsData.PivotRotation = _mech3DView.mechSlot3D.SpawnPoint.rotation;
            _settingsData.FOV = _mech3DView.mechSlotCamera.camera.fieldOfView;
            _settingsData.LightIntensity = _mech3DView.directionalLight.intensity;
            _settings.Setup(_settingsData);
        }
    }
}
