using System;
using System.Collections.Generic;
using Game.Actor;
using Game.Common;
using Game.Equipment;
using Game.Weapon;
using Scripts.Utils;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// Этот компонент слушает коллекцию слотов и если подходящее оружие в слоте или его нет так меняет свойства 
    /// </summary>
    public class HealerInfo : ActorComponent, IHealerInfo
    {
        /// <summary>
        /// Событие изменения возможностей лечения
        /// </summary>
        public event Action HealerChanged;

        /// <summary>
        /// Лечит ли хоть какое нибудь лечебное оружие лично себя
        /// </summary>
        private bool  _canHealSelf;
        
        /// <summary>
        ///  аксессор для _canHealSelf
        /// </summary>
        public bool CanHealSelf { get { return _canHealSelf; } }
        
        /// <summary>
        /// Лечащее оружие которое лечит другие мехи
        /// </summary>
        private bool _canHealOther;
        
        /// <summary>
        /// Аксессор для _canHealOther
        /// </summary>
        public bool CanHealOther { get { return _canHealOther; } }
        

        /// <summary>
        /// Коллекция слотов, нужна для подписки на изменения в обработчиках
        /// </summary>
        private IEquipmentSlotCollection _equipmentSlotCollection;

        /// <summary>
        /// Список слотов, в которых было найдено оружие, которое лечит только меха носителя
        /// </summary>
        private readonly List<int> _canHealSelfList = new List<int>();

        /// <summary>
        /// Список слотов, в которых было найдено оружие, которое лечит как меха носителя так и соседний мех
        /// </summary>
        private readonly List<int> _canHealSelfAndOtherList = new List<int>();

        /// <summary>
        /// Устанавливает внутренние данные и запускает событие изменения состояния меха при необходимости
        /// </summary>
        private void SetHealInfo( bool canHealSelf, bool canHealOther )
        {
            // Raises HealerChanged only when one of the flags actually changes.
            if( _canHealSelf == canHealSelf && _canHealOther == canHealOther )
                return;

            _canHealSelf = canHealSelf;
            _canHealOther = canHealOther;
            HealerChanged.SafeInvoke();
        }
        
        /// <summary>
        /// Инициализация. Подписывается на изменения в слотах
        /// </summary>
        public override void OnActorActivate()
        {
            base.OnActorActivate();

            // The actor must provide an IEquipmentSlotCollection, because the result is used
            // without a null check.
            _equipmentSlotCollection =
                Iface.FindIface<IEquipmentSlotCollection>( actor );
            _equipmentSlotCollection.EquipmentChangedEvent +=
                CheckForHealingWeapon;
            // Every slot is checked once at start, since the event only covers later changes. The
            // handler ignores changeInfo, so null is passed.
            for( int i = 0 ; i < _equipmentSlotCollection.count ; i++ )
            {
                CheckForHealingWeapon( null, _equipmentSlotCollection[ i ] );
            }
        }

        /// <summary>
        /// Отписывается от изменений и сбрасывает информацию о лечении
        /// </summary>
        public override void OnActorDeactivate()
        {
            base.OnActorDeactivate();
            if( _equipmentSlotCollection != null )
            {
                _equipmentSlotCollection.EquipmentChangedEvent -=
                    CheckForHealingWeapon;
                _equipmentSlotCollection = null;
            }
            // The slot lists are cleared so that a later activation starts from a fresh scan.
            // HealerChanged is raised here even when both flags were already false.
            _canHealSelfList.Clear();
            _canHealSelfAndOtherList.Clear();
            _canHealSelf = false;
            _canHealOther = false;
            HealerChanged.SafeInvoke();
        }

        /// <summary>
        /// Проверяет оружие в слоте на лечебное и обновляет информацию о лечении
        /// </summary>
        private void CheckForHealingWeapon( CollectionChangeInfo<IEquipment> changeInfo, IEquipmentSlot slot )
        {
            // Dropping the slot first keeps each slot in at most one list. It also avoids
            // duplicates when the same slot is checked again or emptied.
            _canHealSelfList.Remove( slot.slotIndex );
            _canHealSelfAndOtherList.Remove( slot.slotIndex );
            IEquipment equip = slot.equipment;
            if( equip != null )
            {
                var components = equip.components;
                for( int i = 0 ; i < components.count ; i++ )
                {
                    IWeapon weapon = components[ i ] as IWeapon;
                    if( weapon != null )
                    {
                        // The first healing weapon in the equipment decides. Heal lets the mech
                        // heal itself and others, while HealSelf lets it heal only itself.
                        if( weapon.WeaponDamageType == WeaponDamageType.Heal )
                        {
                            _canHealSelfAndOtherList.Add( slot.slotIndex );
                            break;
                        }
                        else if( weapon.WeaponDamageType == WeaponDamageType.HealSelf )
                        {
                            _canHealSelfList.Add( slot.slotIndex );
                            break;
                        }
                    }
                }
            }
            // A Heal weapon also counts for self healing.
            bool canHealSelf = _canHealSelfList.Count > 0 || _canHealSelfAndOtherList.Count > 0;
            bool canHealOther = _canHealSelfAndOtherList.Count > 0;
            SetHealInfo( canHealSelf, canHealOther );
        }
    }
}
